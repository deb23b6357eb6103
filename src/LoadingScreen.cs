/*
 * Shows a loading overlay while its first child's x scale grows to 1 over three seconds, then
 * deactivates the whole overlay.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public bool isInter;
	// Use this for initialization
	void Start () {
		iTween.ScaleTo (gameObject.transform.GetChild (0).gameObject, iTween.Hash ("x", 1, "time", 3f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetLoadingFalse"));
	}

	public void CallAds() {
		Debug.Log ("Ads");
	}

	public void SetLoadingFalse() {
		gameObject.SetActive (false);

	}
}
