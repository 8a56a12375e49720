using UnityEngine;


/// <summary>
/// Holds the lobby scroll position on a separate object, so it outlives the lobby GUI.
/// </summary>
public class TurboSlotsLobbyPersistentData : MonoBehaviour 
{
    public float _lastScrollAreaPosition;
    // Use this for initialization
    void Start () 
    {
        // Runs after the lobby's Awake has already read the value on a new object.
        this._lastScrollAreaPosition = 0;
    }

    // Update is called once per frame
    void Update () 
    {
        
    }
}
