/*
 * Logs a SplashStory event, shows the character chosen by GameManager.Instance.characterID and
 * slides it and the Doctor in over 0.7 seconds; navigation appears after one second, and the
 * buttons load build index 4 or 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class SplashStory : MonoBehaviour {
    public GameObject Characters;
    public GameObject Navigation;
    public GameObject Doctor;

	// Use this for initialization
	void Start () {

        FirebaseAnalytics.LogEvent("SplashStory");
        Characters.transform.GetChild((GameManager.Instance.characterID)).gameObject.SetActive(true);
        iTween.MoveTo(Doctor, iTween.Hash("x",1.83f, "time", 0.7f, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(Characters.transform.GetChild((GameManager.Instance.characterID)).gameObject, iTween.Hash("x", -1.15f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        // The one-second delay lets the 0.7-second slides finish before navigation appears.
        Invoke("navigation",1f);
	}
	
    public void navigation()
    {
        Navigation.SetActive(true);
    }

    public void NextButton()
    {
        SceneManager.LoadScene(4);
    }

    public void BackButton()
    {
        SceneManager.LoadScene(2);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
