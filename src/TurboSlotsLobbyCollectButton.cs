/*
 * Collect button that shows either a collect sprite or a countdown text and raises OnCollectPress.
 * setEnabled turns input on or off and dims the collect sprite to half alpha when collecting is
 * not possible.
 */
using UnityEngine;

public class TurboSlotsLobbyCollectButton : MonoBehaviour 
{
    public tk2dUIItem button;
    public tk2dTextMesh textMesh;
    public tk2dSprite buttonGraphic;
    public GameObject collectSprite;
    public System.Action OnCollectPress;

    bool _hideBonusTime;

    // Use this for initialization
    void Start () 
    {
        // Subscribes to OnDown, so collecting fires on press rather than on release.
        button.OnDown += onCollect;
    }

    void onCollect()
    {
        OnCollectPress ();
    }

    public void Display(bool canCollect, string newTimeString)
    {
        // When collecting is possible, the button is made visible and opaque and the text is
        // cleared. Otherwise only the sprite is hidden and the time string is shown.
        if(canCollect){
            _hideBonusTime = true;
            buttonGraphic.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            textMesh.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
            gameObject.SetActive (true);
            collectSprite.SetActive (true);
            textMesh.text = string.Empty;
        } else {
            collectSprite.SetActive (false);
            textMesh.text = newTimeString;
        }
    }

    public void setEnabled(bool isEnabled) {
        this.button.enabled = isEnabled;
        if (isEnabled) {
            collectSprite.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        } else {
            collectSprite.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        }
    }

    // Update is called once per frame
    void Update () 
    {
        
    }
}
