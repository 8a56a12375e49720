/*
 * Shows a win screen whose parts all start at zero scale and grow in on one timed flow. The header
 * starts at 0s, the cat at 0.3s, the glow at 0.8s and the button at 1.0s. A one-second score tween
 * also starts at 0.3s. Coins start only once the cat has finished scaling, and the button is
 * enabled only when the score tween completes.
 */
using UnityEngine;

namespace MelriRia
{
	public class AliceSideBarWinningScreen : SymbolSideBarWinScreen
	{
		public GameObject m_Cat;
		public GameObject m_Glow;
		public GameObject m_Header;
		public ParticleSystem m_Coins;
		public AudioClip WinSound;

		/// <summary>
		/// Used for the four scale-ins only; the score count uses QuadOut.
		/// </summary>
		public GoEaseType easeType = GoEaseType.BounceOut;
		
		private long _winAmount;
		public long WinAmount
		{
			get { return _winAmount; }
			// The formatted value is written only once scoreText has been resolved.
			set
			{
				_winAmount = value;

				if (scoreText != null)
					scoreText.text = Tools.getNumericFormatString (value);
			}
		}
		
		void Awake()
		{
			// scoreText must be resolved in Awake so the score tween in Start has a target.
			if (scoreText == null)
				scoreText = (ITextComponent)scoreTextObj.GetComponent(typeof(ITextComponent));
			
			// The button stays hidden and unclickable until the score has finished counting.
			button.enabled = false;
			button.transform.localScale = Vector3.zero;
			
			m_Glow.transform.localScale = Vector3.zero;
			m_Cat.transform.localScale = Vector3.zero;
			m_Header.transform.localScale = Vector3.zero;
			
			m_Coins.Stop ();
		}
		
		void Start()
		{
			playAnimation ();
		}
		
		private void playAnimation()
		{
			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().playEffect(WinSound);
			var sequenceanim = new GoTweenFlow();
			
			var goTween = m_Header.transform.scaleTo(0.5f, Vector3.one, false);
			goTween.easeType = easeType;
			
			var goTween1 = m_Cat.transform.scaleTo(0.5f, Vector3.one, false);
			goTween1.easeType = easeType;
			//ensure to start the coin animation after the cat has appeared
			goTween1.setOnCompleteHandler((t) => {
				
				m_Coins.Play ();
				
			});
			
			var goTween2 = m_Glow.transform.scaleTo(0.5f, Vector3.one, false);
			goTween2.easeType = easeType;
			
			var goTween3 =  button.transform.scaleTo(0.5f,Vector3.one, false); 
			goTween3.easeType = easeType;
			
			GoTweenConfig scoreTween = new GoTweenConfig();
			// Tweens the "scoreText.value" property path on this object toward winAmount.
			scoreTween.addTweenProperty (new LongTweenProperty ("scoreText.value", winAmount, false));
			scoreTween.setEaseType (GoEaseType.QuadOut);
			
			// Completes at 0.3 + 1.0 = 1.3s, by which time the button is already growing in (1.0
			// to 1.5s).
			GoTween fakeTween = new GoTween (this, 1.0f, scoreTween, 
			                                 delegate(AbstractGoTween tween) {
				
				button.enabled = true;
				
			});
			
			var goTween4 = sequenceanim.insert(0.3f, fakeTween);
			var goTween5 = sequenceanim.insert(0.0f, goTween);
			var goTween6 = sequenceanim.insert(0.3f, goTween1);
			var goTween7 = sequenceanim.insert(0.8f, goTween2);
			var goTween8 = sequenceanim.insert(1.0f, goTween3);
			
			sequenceanim.play ();
		}
	}
}
