/*
 * Runs the final scene: it shows the chosen character, logs an analytics event, requests cross
 * promotion, and handles the buttons for links, going home and a next-patient popup.
 */
using Firebase.Analytics;
using UnityEngine;

public class LastScene : MonoBehaviour {
	public GameObject characters;
	public GameObject popup;
	public GameObject Loading;

	// Use this for initialization
	void Start () {
		characters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);

		FirebaseAnalytics.LogEvent("HappyFaceScene");
		AdsCalling.Instance.ShowCrossPromotion ();
	}

	public void MoreFun() {

		Application.OpenURL (RALNELOR.Instance.ShowMoreFun());
	}

	public void RateUs() {
		Debug.Log ("RateUs");
		Application.OpenURL (RALNELOR.Instance.ShowRateUs());
	}

	public void onYesClick(){
		GameManager.Instance.Home = true;
		Application.LoadLevel ("CharactersSelection");
	}
	public void NextPatient() {
		popup.SetActive(true);
	}

	public void Home() {
		Application.LoadLevel ("MainMenu");
	}


	void Update () {
		
		// Escape only hides the popup; it does not leave the scene.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			popup.SetActive (false);
		}
	}
}
