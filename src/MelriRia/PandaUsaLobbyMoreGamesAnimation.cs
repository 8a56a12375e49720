/*
 * Makes a button sprite pulse: its colour fades to zero alpha over one second and back to the
 * start colour over another second, looping without end. The chain is destroyed along with the
 * component.
 */
using UnityEngine;

namespace MelriRia
{
	public class PandaUsaLobbyMoreGamesAnimation : MonoBehaviour
	{
		public tk2dSprite _buttonSprite;

		private GoTweenChain _chain;

		public PandaUsaLobbyMoreGamesAnimation()
		{
		}

		private void Start()
		{
			// The start colour is captured first so the second tween restores it exactly.
			Color color = this._buttonSprite.color;
			// -1 iterations makes the GoKit chain loop forever.
			this._chain = new GoTweenChain(new GoTweenCollectionConfig().setIterations(-1));
			GoTweenChain goTweenChain = this._chain.append(this.GetButtonFadeTween(new Color(color.r, color.g, color.b, 0f), 1f));
			this._chain.append(this.GetButtonFadeTween(color, 1f));
			this._chain.play();
		}

		private GoTween GetButtonFadeTween(UnityEngine.Color toColor, float fadeTime)
		{
			// Animates the property named _Tint toward toColor as an absolute value, not a
			// relative one.
			ColorTweenProperty prop = new ColorTweenProperty("_Tint", toColor, false);
			GoTweenConfig goTweenConfig = new GoTweenConfig();
			GoTweenConfig goTweenConfig1 = goTweenConfig.addTweenProperty(prop);
			GoTween goTween = new GoTween(this._buttonSprite, fadeTime, goTweenConfig, delegate(AbstractGoTween t)
			{
			});
			return goTween;
		}

		private void Update()
		{

		}

		private void OnDestroy()
		{
			// Destroying the chain stops it tweening the sprite after this object is gone.
			if (this._chain != null)
			{
				this._chain.destroy();
			}
		}
	}
}
