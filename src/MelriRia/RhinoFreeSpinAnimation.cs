/*
 * On every enable and at Start, the object returns to its Awake local position and rises 100 units
 * over two seconds.
 */
using UnityEngine;

namespace MelriRia
{
	public class RhinoFreeSpinAnimation : MonoBehaviour {

		private Vector3 init;

		void Awake()
		{

			// Stored once, so each replay starts from the same place.
			this.init = transform.localPosition;

		}
		
		// Use this for initialization
		void Start () {
		
			runAnimation ();

		}
		
		void OnEnable()
		{
		
			runAnimation ();

		}

		private void runAnimation()
		{
			transform.localPosition = this.init;
			var goTween = transform.localPositionTo(2f, new Vector3(0, 100f, 0), true);
			Go.addTween(goTween);
		}
		
	}
}
