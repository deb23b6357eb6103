/*
 * Lets a germ be tapped away and checks whether the whole group is cleared. A press shrinks the
 * germ to zero over 0.5 s and plays its sound. RemoveGerm then hides it, and if every child of
 * Germs is inactive it silences GermSound, shows StarParticle and slides Hook to x = 0.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class GermSmashing : MonoBehaviour {

	private Vector3 screenPoint;

	private Vector3 offset;
	public GameObject Germs;
	public GameObject Hook;
	public GameObject StarParticle;
	public GameObject GermSound;

	private int count;

	/// <summary>
	/// OnMouseDown is called when the user has pressed the mouse button while
	/// over the GUIElement or Collider.
	/// </summary>
	void OnMouseDown() {
		screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.0f,"y",0.0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveGerm"));
		gameObject.GetComponent<AudioSource>().Play();
	}


	public void RemoveGerm(){

		gameObject.SetActive (false);
		// count ends up equal to the number of children only when none of them is active; finding
		// any active child sets it to 0. With eight inactive children count is 8, which the next
		// check requires.
		for (int i = 0; i < Germs.transform.childCount; i++) {
			if (Germs.transform.GetChild (i).gameObject.activeSelf == true) {
				count = 0;
				break;

			} else {
				count++;
			}
		}
		if (count == 8) {
			GermSound.GetComponent<AudioSource> ().enabled = false;
			StarParticle.SetActive (true);
			iTween.MoveTo (Hook, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}
		
}
