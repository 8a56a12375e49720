using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the object also bobs in the editor.
/// </summary>
[ExecuteInEditMode]
public class HoverAnimation : MonoBehaviour
{

    public float hoverRadius = 1;

    public float speedMultiplier = 1;


    private Vector3 newPosition = Vector3.zero;
    private float lastSin = 0;

    void Start()
    {

    }


    void Update()
    {
        // Only the change in the sine is added, so other movement of the object is kept while it
        // bobs within plus or minus hoverRadius.
        float sin = Mathf.Sin(Time.time * speedMultiplier) * hoverRadius;
        newPosition = transform.localPosition;
        newPosition.y += sin - lastSin; 
        transform.localPosition = newPosition;


        lastSin = sin;
    }


    void OnDisable()
    {
        // Remove the current bob offset so the base height is kept across reloads and play mode.
        newPosition = transform.localPosition;
        newPosition.y -= lastSin;
        transform.localPosition = newPosition;

        lastSin = 0;
    }
}
