/*
 * Waits 35 seconds in a coroutine started from Start, then loads TUTO_LEGS with the legacy
 * Application.LoadLevel call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Intro : MonoBehaviour
{
    public void Start() {
	    StartCoroutine(WaitAndLoad(35f, "TUTO_LEGS"));
	}

	public IEnumerator WaitAndLoad(float seconds, string scene) {
		yield return new WaitForSeconds(seconds);
		Application.LoadLevel(scene);
	}
}
