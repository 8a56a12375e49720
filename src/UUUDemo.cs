/*
 * Lets the user drag UIWidgetsContainer with the left or right mouse button. While a button is
 * held, the position is the position from the end of the last drag plus the mouse movement since
 * the press. For example, a base of (100, 50), a press at (400, 300) and the mouse now at (430,
 * 280) give (130, 30). Release stores the result as the next base.
 */
using UnityEngine;

public class UUUDemo : MonoBehaviour
{
	public RectTransform UIWidgetsContainer;
	
	bool leftMouseDown;
	Vector3 originalPos;
	Vector3 widgetOriginalPos;
	Vector3 clickDownPos;
    // Use this for initialization
    void Start()
    {
		widgetOriginalPos = UIWidgetsContainer.anchoredPosition;
		originalPos = widgetOriginalPos;
    }

    // Update is called once per frame
    void Update()
    {
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			leftMouseDown = true;
			clickDownPos = Input.mousePosition;
		}

		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
			leftMouseDown = false;
			widgetOriginalPos = UIWidgetsContainer.anchoredPosition;
		}

		if(leftMouseDown)
		{
			originalPos.x = widgetOriginalPos.x + (Input.mousePosition.x - clickDownPos.x);
			originalPos.y = widgetOriginalPos.y + (Input.mousePosition.y - clickDownPos.y);
			UIWidgetsContainer.anchoredPosition = originalPos;
		}
    }
}
