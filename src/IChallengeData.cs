/*
 * A MonoBehaviour whose Start and Update are both empty, so it adds no behaviour.
 */
using UnityEngine;

public class IChallengeData : MonoBehaviour
{

	void Start()
	{
	
	}


	void Update()
	{
	
	}
}
