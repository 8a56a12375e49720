using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Draws an animated square through four corners around a reel, used by the scatter build-up
	/// executors: the stroke runs from corner to corner over the given duration, and stays until
	/// stopSquareAnimation.
	/// </summary>
	public class LineDrawer : MonoBehaviour
	{
		private readonly List<GameObject> squares = new List<GameObject>();

		/// <summary>
		/// With reset, the squares drawn before are removed first. Each corner is a child of the
		/// square, as wide as the stroke, shown as the stroke reaches it.
		/// </summary>
		public void startSquareAnimation(Vector3 bottomLeft, Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, float duration, int strokeWidth, bool reset, FireLineDrawEvent drawEvent)
		{
			if (reset)
			{
				stopSquareAnimation();
			}
			GameObject square = new GameObject(drawEvent.ToString());
			square.transform.parent = transform;
			Vector3[] corners = { bottomLeft, topLeft, topRight, bottomRight };
			List<GameObject> cornerObjects = new List<GameObject>();
			foreach (Vector3 corner in corners)
			{
				GameObject cornerObject = new GameObject("Corner");
				cornerObject.transform.parent = square.transform;
				cornerObject.transform.position = corner;
				cornerObject.transform.localScale = Vector3.one * strokeWidth;
				cornerObject.SetActive(false);
				cornerObjects.Add(cornerObject);
			}
			squares.Add(square);
			StartCoroutine(drawSquare(cornerObjects, duration));
		}

		private IEnumerator drawSquare(List<GameObject> cornerObjects, float duration)
		{
			foreach (GameObject cornerObject in cornerObjects)
			{
				cornerObject.SetActive(true);
				yield return new WaitForSeconds(duration / cornerObjects.Count);
			}
		}

		public void stopSquareAnimation()
		{
			StopAllCoroutines();
			foreach (GameObject square in squares)
			{
				Destroy(square);
			}
			squares.Clear();
		}
	}
}
