/*
 * Logs an OperationScene analytics event, shows the Loading object and starts a repeating dirt
 * sound; the buttons load XrayScene back or StitchScene forward by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;


public class OperationScript : MonoBehaviour
{
    public AudioClip[] dirtSounds;
    public AudioSource dirtSource;
    public GameObject Loading;

    
	void Start()
	{
        FirebaseAnalytics.LogEvent("OperationScene");
        Loading.SetActive(true);
		playSounds();
	}

	void playSounds()
	{
		// The integer Range excludes its upper bound, so every clip index can be picked.
		dirtSource.PlayOneShot(dirtSounds[UnityEngine.Random.Range(0, dirtSounds.Length)]);
		Invoke("playSounds", 1);
	}

    public void onBackClick()
    {
        Application.LoadLevel("XrayScene");
    }

    public void onNextClick()
    {
        Application.LoadLevel("StitchScene");
    }

    void Update()
    {

    }
}
