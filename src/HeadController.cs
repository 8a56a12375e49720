/*
 * Slides a mouth object down by a set offset with a Go tween. When the tween completes it fires
 * the optional finishedPreperations callback, so listeners can start their next step once the
 * mouth is open.
 */
using UnityEngine;
using System.Collections;
using System;

public class HeadController : MonoBehaviour 
{
	public GameObject mouthPeice;
	public float mouthOpenOffset;
	public float mouthOpenMoveTime;

	public Action finishedPreperations = null;

	public void OpenMouth()
	{
		StartCoroutine(openMouth());
	}

	IEnumerator openMouth()
	{
        // The target keeps x and z and lowers only y, measured from wherever the mouth stands now.
        // A second call therefore lowers it a further mouthOpenOffset.
        GoTween mouthGoTween = mouthPeice.transform.localPositionTo(mouthOpenMoveTime, new Vector3(mouthPeice.transform.localPosition.x, mouthPeice.transform.localPosition.y - mouthOpenOffset, mouthPeice.transform.localPosition.z));
        mouthGoTween.setOnCompleteHandler(tween =>
        {
            if (finishedPreperations != null)
            {
                finishedPreperations();
            }
        });

        // The coroutine only queues the tween and yields once. The callback fires later, when Go
        // completes the tween, not when the coroutine ends.
        Go.addTween(mouthGoTween);
        yield return null;
	}
}
