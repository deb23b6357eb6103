/*
 * Shows the character and happy face picked earlier, after logging analytics and showing an
 * interstitial; the buttons load build index 5 or go back to the story splash.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class CheckUpScript : MonoBehaviour
{
    public GameObject Chracters, HappyFace, Loading;
    /* Use this for initialization */
    void Start()
    {
        FirebaseAnalytics.LogEvent("CheckUpScene");
        AdsCalling.Instance.ShowInterstitial();
     

        // characterID is used as a child index, so each parent needs more children than that ID.
        Chracters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
    }


    public void onNextClick()
    {
        Application.LoadLevel(5);
    }

    public void onBackClick()
    {
        Application.LoadLevel("SplashStory");
    }
    /* Update is called once per frame */
    void Update()
    {

    }
}
