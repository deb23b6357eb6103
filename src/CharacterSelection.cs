/*
 * Character choice screen: Start logs analytics, shows an interstitial and slides the scroller in.
 * A character button records its index in GameManager, keeps that character on screen and slides
 * the rest off. The next button stores the index again and loads the story scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class CharacterSelection : MonoBehaviour
{
    public GameObject Loading, Characters, Next, MyScroller;

    /* Use this for initialization */
    void Start()
    {
        FirebaseAnalytics.LogEvent("CharacterSelection");
        FirebaseAnalytics.SetCurrentScreen("CharacterSelection", "CharacterSelection");
        AdsCalling.Instance.ShowInterstitial();
        iTween.MoveTo(MyScroller, iTween.Hash("x", -0.05f, "time", 1f, "easetype", iTween.EaseType.linear));
    }

    public void onButtonClick(GameObject Charac)
    {
        // The clicked object's name must be a plain integer matching its child index under
        // Characters; any other name makes int.Parse throw.
        GameManager.Instance.characterID = int.Parse(Charac.name);
        int pos = int.Parse(Charac.name);
        for (int i = 0; i < Characters.transform.childCount; i++)
        {
            // Example with three children and a click on "2": child 2 moves to x -1.5, while
            // children 0 and 1 move to x -6, off screen.
            if (i == pos)
            {
                if (pos == 0)
                {
                    iTween.MoveTo(Characters.transform.GetChild(i).gameObject, iTween.Hash("x", -0.59f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                }
                else
                {
                    iTween.MoveTo(Characters.transform.GetChild(i).gameObject, iTween.Hash("x", -1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
            }
            else
            {
                iTween.MoveTo(Characters.transform.GetChild(i).gameObject, iTween.Hash("x", -6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
        iTween.MoveTo(Next, iTween.Hash("x", 2.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

    public void onNextClick(tk2dUIItem Charac)
    {
        GameManager.Instance.characterID = int.Parse(Charac.name);
        Application.LoadLevel("SplashStory");
    }
    public void onBackClick()
    {
        Application.LoadLevel("MainMenu");
    }

  
}
