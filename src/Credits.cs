/*
 * Waits 27 seconds in a coroutine started from Start, then loads MainMenu with the legacy
 * Application.LoadLevel call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Credits : MonoBehaviour
{
	public void Start() {
	    StartCoroutine(WaitAndLoad(27f, "MainMenu"));
	}

	public IEnumerator WaitAndLoad(float seconds, string scene) {
		yield return new WaitForSeconds(seconds);
		Application.LoadLevel(scene);
	}
}
