using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSkinCutter : MonoBehaviour {

	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Pointer;
	public GameObject SkinToHold;
	public GameObject SkinLayer;
	public GameObject Hook;
	public GameObject Suction;
	public GameObject StarParticles;
	private bool isCollide;

	/// <summary>
	/// OnMouseDown is called when the user has pressed the mouse button while
	/// over the GUIElement or Collider.
	/// </summary>
	void OnMouseDown() {
		if (isCollide == false) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

			gameObject.GetComponent<ScaleTo> ().enabled = false;
			gameObject.transform.localRotation = Quaternion.Euler (0, 0, 0);
			Pointer.transform.position = new Vector3 (1.37f, -0.68f, 0);
			Pointer.SetActive (true);
		}
	}

	/// <summary>
	/// OnMouseUp is called when the user has released the mouse button.
	/// </summary>
	void OnMouseUp() {
		if (isCollide == false) {
			gameObject.transform.localRotation = Quaternion.Euler (0, 0, 45f);
			iTween.MoveTo (gameObject, new Vector3 (0f, -4.28f, 0), 0.2f);

			gameObject.GetComponent<ScaleTo> ().enabled = true;

			Pointer.SetActive (false);
		}
	}

	/// <summary>
	/// OnMouseDrag is called when the user has clicked on a GUIElement or Collider
	/// and is still holding down the mouse.
	/// </summary>
	void OnMouseDrag() {
		if (isCollide) {
			return;
		}

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;

		if (gameObject.transform.GetChild(0).GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			Pointer.SetActive (false);
			isCollide = true;
			gameObject.GetComponent<Animator> ().enabled = true;
			gameObject.GetComponent<AudioSource> ().enabled = true;

			Invoke ("SortObject", 4.0f);
			Invoke ("onComplete", 7.0f);
		}
	}

	public void SortObject() {
		gameObject.GetComponent<tk2dSprite> ().SortingOrder = 14;
	}

	void onComplete() {
		gameObject.GetComponent<AudioSource> ().enabled = false;
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		iTween.MoveTo (SkinLayer, iTween.Hash ("x", 9f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Hook, iTween.Hash ("x", 9f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (SkinToHold, iTween.Hash ("x", 9f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Suction, iTween.Hash ("x", 0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		gameObject.GetComponent<Animator> ().enabled = false;
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 1.0f, "easetype", iTween.EaseType.linear));
	}
}
