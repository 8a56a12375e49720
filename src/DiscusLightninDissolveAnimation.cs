/*
 * Drives a sprite material's "_Fade" value as a short pulse that rises and then falls over the
 * first 0.3 seconds after spawn.
 */
using UnityEngine;

public class DiscusLightninDissolveAnimation : MonoBehaviour {

	private Material cachedSpriteMaterial;
	private static readonly string FADE_PROPERTY = "_Fade";

	// Use this for initialization
	void Awake () {
		cachedSpriteMaterial = GetComponent<SpriteRenderer> ().material;
	}

	private float spawnTime;
	void Start() {
		spawnTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		// The value is 0 at spawn, 0.5 at 0.075 s, 1 at 0.15 s, back to 0 at 0.3 s, and is clamped
		// to 0 from then on.
		cachedSpriteMaterial.SetFloat (FADE_PROPERTY, Mathf.Max(1.0f - Mathf.Abs (Time.time - spawnTime - 0.15f) / 0.15f, 0.0f));
	}
}
