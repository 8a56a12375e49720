/*
 * Shows a premium-coin spin prompt whose OK and Cancel buttons report true or false through
 * onPremiumSpinApprovalClick and then close the Screen on the same object.
 */
using UnityEngine;
using System;

public class PremiumCoinSpinIndicationScript : MonoBehaviour {
	
	MelriRia.Screen selfSlotsScreen;
	
	public tk2dUIItem m_OkButton;
	public tk2dUIItem m_CancelButton;
	public Action<bool> onPremiumSpinApprovalClick;
	
	
	void Awake()
	{
		m_OkButton.OnClick += onApproveButtonClick;
		m_CancelButton.OnClick += onCancelClick;
	}
	
	void Start()
	{
		selfSlotsScreen = GetComponent<MelriRia.Screen>();
	}
	
	#region Screen buttons
	private void onApproveButtonClick()
	{
		closeScreenWithAnswer(true);
	}
	
	private void onCancelClick()
	{
		closeScreenWithAnswer(false);
	}
	
	private void closeScreenWithAnswer(bool shouldSpin)
	{
		// Unhooking both buttons first means a second click cannot answer or close the screen
		// again.
		m_OkButton.OnClick -= onApproveButtonClick;
		m_CancelButton.OnClick -= onCancelClick;
		
		if(onPremiumSpinApprovalClick != null)
		{
			onPremiumSpinApprovalClick(shouldSpin);
		}
		
		selfSlotsScreen.Close();
	}	
	#endregion
	
}
