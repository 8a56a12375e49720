/*
 * Scrolls the sprite material's _ScrollX value every frame to sweep a repeating shine across it.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ShineAnimationController : MonoBehaviour
{
	private const string _ScrollX = "_ScrollX";

	private Renderer _renderer;

	public float speedMult = 1.0f;
	public float animationTime = 6.0f;

	void Awake ()
	{
		_renderer = this.GetComponent<Renderer>();
	}

	void Update ()
	{
		// With the defaults, the value runs from 1 down toward -5 and wraps back every 6 seconds.
		_renderer.material.SetFloat(@"_ScrollX", -( (Time.time*speedMult) % animationTime - 1.0f));  
	}
}
