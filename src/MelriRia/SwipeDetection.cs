/*
 * Turns a single touch or a left mouse drag into swipe events. The press records the start point,
 * moves and the release update the end point, and on release a ray from the start point must hit
 * m_swipeArea on layer 9. A horizontal distance beyond 10% of the screen width then fires an
 * event: a rightward drag invokes OnSwipeLeft and a leftward drag OnSwipeRight.
 */
using UnityEngine;
using System;

namespace MelriRia {
public class SwipeDetection : MonoBehaviour
	{
	public Action OnSwipeLeft;
	public Action OnSwipeRight;
	public BoxCollider m_swipeArea;

	private Vector3 m_startDrag;
	private Vector3 m_endDrag;
	private float swipeThreashold;

	// Use this for initialization
		void Start () {
		// For example, a 1080 pixel wide screen gives a 108 pixel threshold.
		this.swipeThreashold = UnityEngine.Screen.width * 0.1f;
		}
	
		// Update is called once per frame
		void Update () {

		if ( (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0) ) {
			// When any touch is present, the first touch is used instead of the mouse.
			if(Input.touchCount > 0) {
				m_startDrag = Input.GetTouch(0).position;
			}
			else {
				m_startDrag = Input.mousePosition;
			}
		}

		if ( ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved ) || Input.GetMouseButton (0)) {
			if(Input.touchCount > 0) {
				m_endDrag = Input.GetTouch(0).position;
			}
			else {
				m_endDrag = Input.mousePosition;
			}
		}

		if ( (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0) ) {
			if(Input.touchCount > 0) {
				m_endDrag = Input.GetTouch(0).position;
			}
			else {
				m_endDrag = Input.mousePosition;
			}

			RaycastHit hitInfo;
			// The ray uses the start point, so the swipe must begin over the area; it relies on
			// Camera.main.
			Ray ray = Camera.main.ScreenPointToRay(m_startDrag);
			if ( Physics.Raycast(ray, out hitInfo)) {
				if(hitInfo.collider.gameObject.layer == 9 ) {
					if(hitInfo.collider == m_swipeArea) {
						Vector2 dragVector = m_endDrag - m_startDrag;
						if(dragVector.x > swipeThreashold) {
							OnSwipeLeft();
						}
							
						else if(dragVector.x < - swipeThreashold) {
							OnSwipeRight();
						}
					}
				}
			}

		}
	}
}

}
