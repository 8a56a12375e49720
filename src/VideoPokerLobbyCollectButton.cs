/*
 * Drives a lobby collect button. Pressing down forwards to OnCollectPress, and Display switches
 * between a collectable look (collect text, coin, collect sprite) and a waiting look (timer
 * showing the given string, collected sprite). m_currentGraphicState remembers the last look
 * shown, so the coin and sprite swap in onStateChange runs only when availability changes.
 */
using UnityEngine;
using TMPro;

public class VideoPokerLobbyCollectButton : MonoBehaviour 
{
	public tk2dUIItem button;
	public TextMeshPro timeText;
	
	public tk2dSprite buttonGraphic;
	public GameObject collectSprite;
	
	public System.Action OnCollectPress;
	private tk2dSprite m_collectSprite;

	public GameObject collectTextObject = null;
	public GameObject timerObject = null;
	
	public string CollectSprite;
	public string CollectedSprite;
	
	private static readonly int stateNewCollected;
	private static readonly int stateUncollected = 1;
	private static readonly int stateCollected = 2;
	/// <summary>
	/// stateNewCollected has no initializer and is 0, so a first Display call with canCollect true
	/// counts as a change.
	/// </summary>
	private int m_currentGraphicState = stateNewCollected;
	
	public GameObject m_coin;
	
	private void Awake()
	{
		button.OnDown += OnCollect;
		m_collectSprite = collectSprite.GetComponent<tk2dSprite>();
	}
	
	private void Start() 
	{

	}
	
	
	/// <summary>
	/// OnCollectPress is invoked without a null check, so it must be assigned before the first
	/// press.
	/// </summary>
	private void OnCollect()
	{
		OnCollectPress();
	}
	
	
	private void OnDestroy()
	{
		button.OnClick -= OnCollectPress;
	}

	
	public void Display(bool canCollect, string newTimeString)
	{
		// && binds tighter than ||, so this holds for uncollected to not collectable, or for new
		// or collected to collectable.
		if((m_currentGraphicState == stateUncollected && canCollect == false) || (m_currentGraphicState == stateNewCollected) && canCollect == true || (m_currentGraphicState == stateCollected) && canCollect == true)
		{
			onStateChange(canCollect);
		}
		
		if(canCollect)
		{
			timerObject.SetActive(false);
			collectTextObject.SetActive(true);
			
			m_currentGraphicState = stateUncollected;
			gameObject.SetActive(true);
			collectSprite.SetActive(true);
		}
		else
		{
			m_currentGraphicState = stateCollected;
			timerObject.SetActive(true);
			collectTextObject.SetActive(false);
			
			timeText.text = newTimeString;
			
			m_collectSprite.SetSprite(CollectedSprite);
		}
	}
	
	
	private void onStateChange(bool canCollect)
	{
		if(canCollect)
		{
			m_coin.SetActive(true);
			m_collectSprite.SetSprite(CollectSprite);
		}
		else
		{
			m_coin.SetActive(false);
			m_collectSprite.SetSprite(CollectedSprite);
		}
		
	}
	
	/// <summary>
	/// Turns only the tk2dUIItem component on or off; the graphics are left as they are.
	/// </summary>
	public void setEnabled(bool isEnabled)
	{
		this.button.enabled = isEnabled;
	}
}
