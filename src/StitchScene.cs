/*
 * Each clip click disables that clip's button, hides its first child and slides it off to x -10;
 * the fourth click shows ToolParticles and slides the Needle to x 0. The buttons load Operation or
 * LastScene by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class StitchScene : MonoBehaviour
{
    int count;
    public GameObject Clips;
    public GameObject Needle;
    public GameObject ToolParticles;

	void Start()
	{
        FirebaseAnalytics.LogEvent("StitchScene");
	}

    public void onClipClick(GameObject Clip)
    {
        // The first click enables every clip's button and shows each first child before the
        // clicked one is turned off.
        if (count == 0)
        {
            for (int i = 0; i < Clips.transform.childCount; i++)
            {
                Clips.transform.GetChild(i).GetComponent<tk2dButton>().enabled = true;
                Clips.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);

            }
        }

        Clip.GetComponent<tk2dButton>().enabled = false;
        Clip.transform.GetChild(0).gameObject.SetActive(false);
        iTween.MoveTo(Clip, iTween.Hash("x", -10f, "time", 1.0f, "easetype", iTween.EaseType.linear));

        count++;
        if(count == 4)
        {
            ToolParticles.SetActive(true);
            iTween.MoveTo(Needle, iTween.Hash("x", 0, "time", 1.0f, "easetype", iTween.EaseType.linear));
        }
    }

    public void onBackClick()
    {
        Application.LoadLevel("Operation");
    }

    public void onNextClick()
    {
        Application.LoadLevel("LastScene");
    }

    void Update()
    {

    }
}
