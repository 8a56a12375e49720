using UnityEngine;
using System;

public class CloudRow : MonoBehaviour {
	private Cloud[] clouds;
	
	public Action<CloudRow> onCloudSelect;
	
	private Cloud selected;
	public CloudRow() {}
	
	// Use this for initialization
	void Awake () {
		// Runs once, so only the Cloud children present at wake are collected and subscribed to.
		clouds = GetComponentsInChildren<Cloud>();
		foreach(Cloud cloud in clouds) {
			cloud.onCloudPress += OnCloudPressed;
		}
	}
	
	/// <summary>
	/// Every cloud, the pressed one included, ends up disabled, so the row accepts one choice until
	/// Enable is called; onCloudSelect needs a subscriber before any press.
	/// </summary>
	void OnCloudPressed(Cloud pressedCloud) {
		foreach(Cloud cloud in clouds) {
			if(cloud != pressedCloud) {
				cloud.Disable();
			}
		}
		pressedCloud.Disable();
		selected = pressedCloud;
		onCloudSelect(this);
	}
	
	/// <summary>
	/// Valid only after a press has set selected.
	/// </summary>
	public void Display(int win) {
		selected.Display(win);
	}
	
	public void Enable() {
		foreach (Cloud cloud in clouds) {
			cloud.Enable();
		}
	}
	
	public void Disable() {
		foreach (Cloud cloud in clouds) {
			cloud.Disable();
		}
	}
	
	public Cloud GetSelectedCloud() {
		return selected;
	}

    public Cloud[] getAllClouds()
    {
        return clouds;
    }
	
	public void ShowSelected(bool isEnabled) {
		foreach(Cloud cloud in clouds) {
			cloud.ShowSelected(isEnabled);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
