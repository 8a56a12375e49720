/*
 * Controls the pot. Start hides it. SetVisible toggles every renderer on it and its children
 * together with its BoxCollider2D, so a hidden pot also stops colliding. SetFillLevel swaps the
 * tk2d sprite by level.
 */
using UnityEngine;
using MelriRia;

public class PotScript : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{
	
	}

	void Start()
	{
		this.SetVisible(false);
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void SetVisible(bool visible)
	{
		var meshes = this.GetComponentsInChildren<Renderer>();
		foreach (var mesh in meshes)
		{
			mesh.enabled = visible;
		}
		this.GetComponent<Renderer>().enabled = visible;

		// Dissable the collider too.
		var collidder = this.GetComponent<BoxCollider2D>();
		collidder.enabled = visible;
    }

	public void SetFillLevel(int level)
    {
		// Levels outside 0–3 are only logged and keep the current sprite. Level 2, for example,
		// selects the sprite name ending in 02.
		if ( (level >= 0) && (level <= 3))
        {
            var tk2D = this.GetComponent<tk2dSprite>();
            tk2D.SetSprite(string.Format("YellowPotLatter0{0}", level));
        }
        else
        {  
            LogManager.sharedManager.Log(string.Format("Invalid pot fill level = {0}", level));
			return;
        }
    }
}
