/*
 * Drives a horizontal slider whose button is dragged between two boundary objects and snaps to
 * tick points, reporting the chosen tick index through onSetSlider. Dragging moves the button,
 * clips the green bar and reports a tick within 20 units. Releasing snaps the button to the nearer
 * surrounding tick. A coroutine replays the arrow particles every six seconds while the slider is
 * enabled and not dragged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {

	public class SliderController : MonoBehaviour {

		public tk2dClippedSprite greenProgress;
		public GameObject sliderButton;
		public ParticleSystem arrowsLeft;
		public ParticleSystem arrowsRight;
		public GameObject leftBoundryForButton;
		public GameObject rightBoundryForButton;
		public List<GameObject> tickPointsForSlider;
		/// <summary>
		/// This field hides the inherited Behaviour.enabled, so the drag, release and arrow code
		/// check it themselves.
		/// </summary>
		public bool enabled = true;

		private float widthOfProgress;
		private float xPositionOfButton;
		/// <summary>
		/// Starts at 0, so tick 0 is not reported until another index has been chosen.
		/// </summary>
		private int lastChosenIndex;
		public int LastChosenIndex{get{return lastChosenIndex;}}
		private bool isDown;

		public System.Action<int> onSetSlider;

		// Use this for initialization
		void Start () {
			widthOfProgress = rightBoundryForButton.transform.position.x - leftBoundryForButton.transform.position.x;
			xPositionOfButton = transform.position.x;
			//snap the button to the closest tick point
			setSliderToClosestTickPoint();
			Coroutine cr = StartCoroutine(playSliderArrowsWhenNotClicking());
		}

		IEnumerator playSliderArrowsWhenNotClicking() {
			while(true){
				if(!isDown) {
					if(enabled) {
						arrowsLeft.Play();
						arrowsRight.Play();
					}
				}
				yield return new WaitForSeconds(6f);
			}
		}

		public void Disable() {

			enabled = false;
			StopCoroutine(playSliderArrowsWhenNotClicking());
		}

		void OnMouseDrag() {

			isDown = true;
			if(enabled) {
				//Calculate the difference between Z value of game object and camera
				float DistanceGameObjectCam = Camera.main.WorldToScreenPoint(gameObject.transform.position).z;
				
				//Mouse position with Z value of camera
				//Convert to World position when moving the mouse

				Vector3 MoveToNewPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,DistanceGameObjectCam));
				
				// Both checks are strict, so a drag at or past either boundary leaves the button
				// where it is.
				if (leftBoundryForButton.transform.position.x < MoveToNewPosition.x) {

					if (rightBoundryForButton.transform.position.x > MoveToNewPosition.x) {
						transform.position = new Vector3(MoveToNewPosition.x, transform.position.y, transform.position.z);
						clipGreenProgressAccordingToCurrentPosition(MoveToNewPosition.x);

						xPositionOfButton = MoveToNewPosition.x;


						for (int i = 0 ; i < tickPointsForSlider.Count; i++){
							if (i != lastChosenIndex){

								// With a tick at x 100, any button x from 80 to 120 selects it.
								if (xPositionOfButton >= tickPointsForSlider[i].transform.position.x - 20){
									if (xPositionOfButton <= tickPointsForSlider[i].transform.position.x + 20){
										lastChosenIndex = i;
										if (onSetSlider != null)
											onSetSlider(i);
									}
								}
							}

						}
					}
				}
			}

		}

		void OnMouseUp() {
			isDown = false;
			if(enabled) {
				arrowsLeft.Stop();
				arrowsRight.Stop();
				setSliderToClosestTickPoint();
			}
		}

		void setSliderToClosestTickPoint() {

			// Expects ticks in ascending x. Only a button strictly between two neighbours snaps,
			// and a button on a tick or outside the outer ticks does not move. Ties go right: with
			// ticks at 0 and 100, x 50 snaps to 100 and x 30 snaps to 0.
			for (int i = 0; i < tickPointsForSlider.Count-1;i++){
				
				if (xPositionOfButton > tickPointsForSlider[i].transform.position.x){
					if (xPositionOfButton < tickPointsForSlider[i+1].transform.position.x){
						float distanceFromTickLeft = Mathf.Abs(xPositionOfButton - tickPointsForSlider[i].transform.position.x);
						float distanceFromTickRight = Mathf.Abs(xPositionOfButton - tickPointsForSlider[i+1].transform.position.x);
						
						if (distanceFromTickLeft < distanceFromTickRight){
							transform.position = new Vector3(tickPointsForSlider[i].transform.position.x, transform.position.y, transform.position.z);
							int newIndex = i;
							notify(newIndex);

						}
						else {
							transform.position = new Vector3(tickPointsForSlider[i+1].transform.position.x, transform.position.y, transform.position.z);
							int newIndex = i+1;
							notify(newIndex);
						}
					}
				}
			}
		}

		void notify(int chosenIndex){
			if (chosenIndex != lastChosenIndex) {
				lastChosenIndex = chosenIndex;
				if (onSetSlider != null) {
					onSetSlider(lastChosenIndex);
				}
			}

			clipGreenProgressAccordingToCurrentPosition(transform.position.x);
		}

		void clipGreenProgressAccordingToCurrentPosition(float currentButtonPositionX) {
			float progressionUntilButton = currentButtonPositionX - leftBoundryForButton.transform.position.x;
			// With boundaries at 0 and 200 and the button at 50, this gives 0.25 and shows the
			// left quarter of the bar.
			float normalizedClippingPercentage = progressionUntilButton / widthOfProgress;
			greenProgress.ClipRect = new Rect(0, 0, normalizedClippingPercentage, 1f);
		}

	}

}
