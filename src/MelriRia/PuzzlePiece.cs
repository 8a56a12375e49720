/*
 * Shows one puzzle piece: picks its sprite from a list of atlases looked up by name, plays a glow
 * sound with a particle burst, and fades its background. A missing atlas is logged and the sprite
 * is left as it was.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{


	[Serializable]
	public class PuzzleAtlas
	{
		public string atlasName;
		public tk2dSpriteCollectionData atlas;
	}



	public class PuzzlePiece : MonoBehaviour
	{
		public GameObject puzzlePieceObject;
		public tk2dSprite puzzlePieceSprite;
		public SpriteRenderer puzzlePieceBackground;
		public List<PuzzleAtlas> puzzlePieceAtlases = new List<PuzzleAtlas>();


		public ParticleSystem flashSystem;

		public AudioClip pieceGlowSound;

		public void setPuzzlePiece(string itemName, string atlasName)
		{
			PuzzleAtlas atlas = puzzlePieceAtlases.Find(delegate(PuzzleAtlas obj) { return obj.atlasName == atlasName; });
			if (atlas == null)
			{
				LogManager.sharedManager.LogError("Missing Puzzle Atlas named - " + atlasName + " - in PuzzlePiece Script");
				return;
			}
			// The sprite name is the item name plus "2d", so "star" becomes "star2d".
			bool spriteSet = puzzlePieceSprite.SetSprite(atlas.atlas, itemName + "2d");
		}

		public void Flash()
		{
			SoundManager.sharedManager().playEffect(pieceGlowSound);
			flashSystem.Play();
		}

		public void FadeBackground()
		{
			// Fades to transparent over 0.5s; the tween runs once it is added to Go.
			var tween = puzzlePieceBackground
				.Fade(.5f, 0);
			
			Go.addTween(tween);
		}
	}
}
