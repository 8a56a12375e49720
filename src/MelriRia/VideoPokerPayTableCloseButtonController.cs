/*
 * Destroys the assigned pay table object when the tk2d button on this object is clicked.
 */
using UnityEngine;

namespace MelriRia
{
	public class VideoPokerPayTableCloseButtonController : MonoBehaviour
	{
		public GameObject m_payTable;
		// Use this for initialization
		void Awake()
		{
			gameObject.GetComponent<tk2dUIItem>().OnClick += () => {
				Destroy(m_payTable);
			};
		}
	}
}
