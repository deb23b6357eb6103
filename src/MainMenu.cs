/*
 * Drives the main menu. Start logs analytics, shows RALNELOR's custom panel and sets the music
 * buttons and background audio from GameManager.Instance.isMute; the sound buttons flip that flag
 * so the choice is kept on GameManager. Escape toggles the exit panel, and the remaining buttons
 * quit, open URLs or load scene 2.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject MusicButton, BgSound, SoundOffButton, ExitMenu;
    
    /* Use this for initialization */
    void Start()
    {
        FirebaseAnalytics.LogEvent("MainMenu");
        RALNELOR.Instance.ShowCustomMoreFun();
        // Exactly one of the two sound buttons is active, matching the mute state.
        if (GameManager.Instance.isMute)
        {
            SoundOffButton.SetActive(true);
            BgSound.GetComponent<AudioSource>().mute = true;
            MusicButton.SetActive(false);
        }
        else
        {
            SoundOffButton.SetActive(false);
            MusicButton.SetActive(true);
            BgSound.GetComponent<AudioSource>().mute = false;
        }

    }

    public void LevelSelection()
    {
        // Hidden here, as Start showed it, before loading build index 2.
        RALNELOR.Instance.HideCustomMoreFun();
        SceneManager.LoadScene(2);
    }


    /* Update is called once per frame */
    void Update()
    {
        // Each Escape press flips the exit panel's visibility.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitMenu.activeSelf)
            {
                ExitMenu.SetActive(false);
            }
            else
            {
                ExitMenu.SetActive(true);
            }
        }
    }

    public void Soundoff()
    {
        SoundOffButton.SetActive(true);
      
        GameManager.Instance.isMute = true;
        BgSound.GetComponent<AudioSource>().mute = true;
        MusicButton.SetActive(false);

    }

    public void SoundOn()
    {
        GameManager.Instance.isMute = false;
        SoundOffButton.SetActive(false);
        MusicButton.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = false;
    }

    public void ExitPanel()
    {
        ExitMenu.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void RateUs()
    {
     Debug.Log("RateUs");
     // The URL opened is whatever string RALNELOR.Instance.ShowRateUs returns.
     Application.OpenURL(RALNELOR.Instance.ShowRateUs());
    }

    public void MoreFun()
    {
        Debug.Log("More Fun");
        Application.OpenURL(RALNELOR.Instance.ShowMoreFun());
    }

    public void OpenFB()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    }
