using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragThermometer: MonoBehaviour {

	private Vector3 screenPoint;

	private Vector3 offset;
	public GameObject ThermoCollider;
	public GameObject ThermoAnim;
	public GameObject Pointer;
	public GameObject StethoScop;
	public GameObject StarParticle;
	public GameObject SadFace;
	public GameObject HappyFace;
	private bool isDrag;
	private bool iscollide;

	/// <summary>
	/// OnMouseDown is called when the user has pressed the mouse button while
	/// over the GUIElement or Collider.
	/// </summary>
	void OnMouseDown() {
		if (iscollide == false) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 68), 0.2f);
			Pointer.SetActive (true);
			gameObject.GetComponent<ScaleTo> ().enabled = false;
		}

	}

	/// <summary>
	/// OnMouseUp is called when the user has released the mouse button.
	/// </summary>
	void OnMouseUp() {
		if (iscollide == false) {
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 105), 0.2f);
			iTween.MoveTo (gameObject, new Vector3 (0f, -4.35f, 0), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);

		}
	}

	/// <summary>
	/// OnMouseDrag is called when the user has clicked on a GUIElement or Collider
	/// and is still holding down the mouse.
	/// </summary>
	void OnMouseDrag() {
		if (isDrag) {
			return;
		}

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;

		if (ThermoCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			isDrag = true;
			iscollide = true;
			Pointer.SetActive (false);
			Debug.Log ("collide");
			ThermoAnim.SetActive (true);
			SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
			HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (false);
			gameObject.transform.position = new Vector3 (0.88f, 1.7f, 0);

			Invoke ("onComplete", 3.0f);

		}

	}

	void onComplete() {
		StarParticle.SetActive (true);
		SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (false);
		HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		ThermoAnim.SetActive (false);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (StethoScop, iTween.Hash ("x", 0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragThermometer> ());
	}
}
