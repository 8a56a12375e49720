/*
 * Destroys any object that enters this trigger and carries a GemObject; it ignores every other
 * collider.
 */
using UnityEngine;

public class GemDestroyer : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        GemObject gem = other.gameObject.GetComponent<GemObject>();
        if (gem == null)
        {
            return;
        }
        GameObject.Destroy(other.gameObject);
    }
}
