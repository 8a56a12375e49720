/*
 * Lets the player pick one of three progressive jackpots, bronze, silver or gold, each shown with
 * its minimum bet and current bank. Awake caches the six text components, and init must run next:
 * it fills them from the jackpot parameters, locks tiers above the player's level and attaches the
 * click handlers. A click passes that tier's minimum bet to the completion callback and closes the
 * sibling Screen, while FixedUpdate keeps the bank amounts in step with the player.
 */
using UnityEngine;

namespace MelriRia
{
public class ProgressiveJackpotScreen : MonoBehaviour {

	public GameObject m_BronzeBet;
	public GameObject m_SilverBet;
	public GameObject m_GoldBet;
	
	public tk2dUIItem m_BronzeButton;
	public tk2dUIItem m_SilverButton;
	public tk2dUIItem m_GoldButton;
	
	public GameObject m_BronzeAmount;
	public GameObject m_SilverAmount;
	public GameObject m_GoldAmount;
	
	public GameObject m_SilverLocked;
	public GameObject m_GoldLocked;
	
	public tk2dSprite[] jackpotsSprite;
	
	private ITextComponent m_bronzeBetText;
	private ITextComponent m_silverBetText;
	private ITextComponent m_goldBetText;
	private ITextComponent m_bronzeBankText;
	private ITextComponent m_silverBankText;
	private ITextComponent m_goldBankText;
	
	private IPlayer player;
	
	/// <summary>
	/// Each stays 0 for a tier absent from the parameters passed to init.
	/// </summary>
	private int m_bronzeBet;
	private int m_silverBet;
	private int m_goldBet;
	
	private System.Action<int> m_onJackpotSelected;
	
	private Screen screen;
	
	private void Awake()
	{
		m_bronzeBetText = (ITextComponent) m_BronzeBet.GetComponent(typeof(ITextComponent));
		m_silverBetText = (ITextComponent) m_SilverBet.GetComponent(typeof(ITextComponent));
		m_goldBetText = (ITextComponent) m_GoldBet.GetComponent(typeof(ITextComponent));
		m_bronzeBankText = (ITextComponent) m_BronzeAmount.GetComponent(typeof(ITextComponent));
		m_silverBankText = (ITextComponent) m_SilverAmount.GetComponent(typeof(ITextComponent));
		m_goldBankText = (ITextComponent) m_GoldAmount.GetComponent(typeof(ITextComponent));
		
		screen = GetComponent<Screen>();
	}
	
	public void init(ProgressiveJackpotParams[] progressiveJackpots, IPlayer player, Symbol symbol, System.Action<int> onComplete)
	{
		// The symbol's sprite is copied into every jackpot sprite and the symbol object is then
		// destroyed, so the caller gives it up.
		symbol.gameObject.SetActive(false);
		foreach (tk2dSprite sprite in jackpotsSprite)
		{
			bool success = sprite.SetSprite (symbol.sprite.Collection, symbol.spriteName);
		}
		Destroy(symbol.gameObject);

		this.player = player;
		
		foreach (ProgressiveJackpotParams p in progressiveJackpots)
		{
            // Entries are matched by type; if a type appears twice, the later entry's values
            // replace the earlier ones and its button gains another click handler.
            if (p.jackpotType == eJackpotType.BRONZE)
            {
                m_bronzeBetText.text = Tools.getNumericFormatString(p.minimumBet);
                m_bronzeBet = p.minimumBet;
                m_bronzeBankText.text = Tools.getNumericFormatString(player.BronzeJackpot);
                m_BronzeButton.OnClick += bronzeSelected;
            }
            else if (p.jackpotType == eJackpotType.SILVER)
            {
                // The tier locks when the player's level is below the level needed for its minimum
                // bet, so a requirement of 10 locks it at level 9. The button is disabled, but the
                // handler is still attached.
                int silverLevelRequired = MelriRia.LevelComponent.getLevelNeededForBet(p.minimumBet);
                if (player.getLevel() < silverLevelRequired)
                {
                    m_SilverLocked.SetActive(true);
                    m_SilverButton.enabled = false;
                }
                m_silverBetText.text = Tools.getNumericFormatString(p.minimumBet);
                m_silverBet = p.minimumBet;
                m_silverBankText.text = Tools.getNumericFormatString(player.SilverJackpot);
                m_SilverButton.OnClick += silverSelected;
            }
            else if (p.jackpotType == eJackpotType.GOLD)
            {
                int goldLevelRequired = MelriRia.LevelComponent.getLevelNeededForBet(p.minimumBet);
                if (player.getLevel() < goldLevelRequired)
                {
                    m_GoldLocked.SetActive(true);
                    m_GoldButton.enabled = false;
                }
                m_goldBetText.text = Tools.getNumericFormatString(p.minimumBet);
                m_goldBet = p.minimumBet;
                m_goldBankText.text = Tools.getNumericFormatString(player.GoldJackpot);
                m_GoldButton.OnClick += goldSelected;
            }
            else
            {
                LogManager.sharedManager.LogError("Progressive screen tagets are wrong");
            }
		}
		
		// The selection handlers call this without a null check, so onComplete must not be null.
		m_onJackpotSelected = onComplete;
	}
		
	private void bronzeSelected()
	{
		m_onJackpotSelected(m_bronzeBet);
		screen.Close();
	}
	
	private void silverSelected()
	{
		m_onJackpotSelected(m_silverBet);
		screen.Close();
	}
	
	private void goldSelected()
	{
		m_onJackpotSelected(m_goldBet);
		screen.Close();
	}
	
	private void FixedUpdate()
	{
		// player is null until init runs, so the banks refresh only after that, on every physics
		// step.
		if(player != null)
		{
			m_bronzeBankText.text = Tools.getNumericFormatString(player.BronzeJackpot);
			m_silverBankText.text = Tools.getNumericFormatString(player.SilverJackpot);
			m_goldBankText.text = Tools.getNumericFormatString(player.GoldJackpot);
		}
	}

	private void OnDestroy()
	{
		m_BronzeBet = null;
		m_SilverBet = null;
		m_GoldBet = null;
		
		m_BronzeButton = null;
		m_SilverButton = null;
		m_GoldButton = null;
		
		m_BronzeAmount = null;
		m_SilverAmount = null;
		m_GoldAmount = null;

		jackpotsSprite = null;
		
		m_bronzeBetText = null;
		m_silverBetText = null;
		m_goldBetText = null;
		m_bronzeBankText = null;
		m_silverBankText = null;
		m_goldBankText = null;
		
		player = null;
	 }
}
}
