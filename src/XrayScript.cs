/*
 * Logs an XrayScene analytics event on start; the buttons load the Operation scene forward or
 * CheckUp back by name.
 */
using UnityEngine;
using Firebase.Analytics;

public class XrayScript : MonoBehaviour
{
	void Start()
	{
        FirebaseAnalytics.LogEvent("XrayScene");
	}

    public void onNextClick()
    {
        Application.LoadLevel("Operation");
    }

    public void onBackClick()
    {
        Application.LoadLevel("CheckUp");
    }

    void Update()
    {

    }
}
