/*
 * Gates the app on stored consent: once the "Accepted" preference holds 1, every launch goes
 * straight to scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrivacyPolicyScript : MonoBehaviour
{
    public GameObject Panel;

    // Use this for initialization
    void Awake()
    {
        // GetInt returns 0 for a key that was never set, so on first launch the panel stays up.
        if (PlayerPrefs.GetInt("Accepted") == 1)
        {
            Panel.SetActive(false);
            SceneManager.LoadScene(1);
        }
    }
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void AcceptPolicy()
    {
        PlayerPrefs.SetInt("Accepted", 1);
        SceneManager.LoadScene(1);
    }

    public void readMore()
    {
        Application.OpenURL("http://www.taldefen.example/privacy-policy/");
    }
}
