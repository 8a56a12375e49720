/*
 * Passes finishedOpen calls on to fanOpened, skipping them when it is unset.
 */
using UnityEngine;

namespace MelriRia
{
	public class FanController : MonoBehaviour 
	{

		public System.Action fanOpened; 
		public void finishedOpen()
		{
			fanOpened?.Invoke ();
		}
	}
}
