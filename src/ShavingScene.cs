/*
 * Sets up the shaving scene by logging an analytics event, requesting an interstitial and showing
 * the chosen character's hair, while its buttons move to the next or previous scene by build
 * index.
 */
using UnityEngine;
using Firebase.Analytics;

public class ShavingScene : MonoBehaviour
{
    public GameObject Hairs;
    public GameObject Loading;


    // Use this for initialization
    void Start ()
    {
        FirebaseAnalytics.LogEvent("ShavingScene");
        AdsCalling.Instance.ShowInterstitial();
        Hairs.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
	}

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
        
       
    }

    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
        
        
    }
}
