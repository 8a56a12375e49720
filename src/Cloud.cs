using System;
using UnityEngine;

/// <summary>
/// One pickable cloud of a CloudRow in a bonus round: it raises onCloudPress when tapped, can be
/// enabled or disabled, and shows the amount it reveals once picked.
/// </summary>
public class Cloud : MonoBehaviour
{
	public Action<Cloud> onCloudPress;

	public tk2dUIItem cloudButton;
	/// <summary>
	/// Hidden until Display shows the amount.
	/// </summary>
	public tk2dTextMesh winText;
	/// <summary>
	/// The highlight that ShowSelected turns on for the cloud that was pressed.
	/// </summary>
	public GameObject selectedIndication;

	private bool m_pressed;

	void Awake()
	{
		winText.gameObject.SetActive(false);
		selectedIndication.SetActive(false);
		cloudButton.OnClick += onClick;
	}

	void onClick()
	{
		m_pressed = true;
		if (onCloudPress != null)
		{
			onCloudPress(this);
		}
	}

	public void Disable()
	{
		cloudButton.enabled = false;
	}

	public void Display(int win)
	{
		winText.text = Tools.getNumericFormatString(win);
		winText.gameObject.SetActive(true);
	}

	public void Enable()
	{
		cloudButton.enabled = true;
	}

	public void ShowSelected(bool isEnabled)
	{
		selectedIndication.SetActive(isEnabled && m_pressed);
	}
}
