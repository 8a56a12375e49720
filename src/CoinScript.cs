using UnityEngine;
using System;

public class CoinScript : MonoBehaviour
{
    Animator coinAnimator;
    public EventHandler CoinCollected;
    public EventHandler CoinHitGround;
    public EventHandler CoinClicked;
	void Start()
	{
		this.coinAnimator = this.GetComponentInChildren<Animator>();
		this.coinAnimator.speed = UnityEngine.Random.Range(0.3f, 0.5f);
	}
    

	// Update is called once per frame
	void Update()
	{
		// Each coin runs its own raycast on each click and reacts only if the hit collider is its
		// own. Overlapping coins mean only the first hit gets the click.
		if (Input.GetMouseButtonDown(0))
		{
			// Get the mouse position.
			var screenMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y); ;


			// Convert it to a point in the world.
			var realWorldPoint = Camera.main.ScreenToWorldPoint(screenMousePos);

			// Test for a hit in the center of the raycast.
			var hit = Physics2D.Raycast(realWorldPoint, Vector2.zero);

			// Check if we have a hit.
			if (hit)
			{
				if (hit.collider.gameObject == this.gameObject)
				{
					if (this.CoinClicked != null)
					{
						this.CoinClicked(this.gameObject, null);
					}
				}
			}
		}

		// Fires every frame while the animator stays in "CoinLaying", not just once. Listeners
		// must cope with repeats.
		var info = this.coinAnimator.GetCurrentAnimatorStateInfo(0);
		if (info.IsName("CoinLaying"))
		{
			if (this.CoinHitGround != null)
			{
				this.CoinHitGround(this.gameObject, EventArgs.Empty);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The collected event depends on the collider carrying the "Tray" tag.
		if (other.tag == "Tray")
		{
			if (this.CoinCollected != null)
			{
				this.CoinCollected(this.gameObject, EventArgs.Empty);
			}
		}
	}

	void OnDestroy()
	{
    }
}
