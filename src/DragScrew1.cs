using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScrew1 : MonoBehaviour {

	private Vector3 screenPoint;

	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Ports;
	public GameObject ThoraScop;
	public GameObject StarParticle;

	private bool isCollide;
	private bool isDrag;
	private int count;

	/// <summary>
	/// OnMouseDown is called when the user has pressed the mouse button while
	/// over the GUIElement or Collider.
	/// </summary>
	void OnMouseDown() {
		if (isCollide == false) {
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			Pointer.transform.position = Ports.transform.GetChild (count).transform.position;
			Pointer.SetActive (true);

		}
	}

	/// <summary>
	/// OnMouseUp is called when the user has released the mouse button.
	/// </summary>
	void OnMouseUp() {
		if (isDrag == false) {
			iTween.MoveTo (gameObject, new Vector3 (0, -4.13f, 0), 0.2f);
			gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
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
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			isCollide = true;
			isDrag = true;
			Pointer.SetActive (false);
			Ports.transform.GetChild (count).gameObject.SetActive (true);
			gameObject.transform.position = new Vector3 (0, -6, 0);
			count = count + 1;
			if (count < 3) {
				gameObject.transform.localRotation = Quaternion.Euler (0, 0, 0);
				iTween.MoveTo (gameObject, iTween.Hash ("y", -4.13f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
			} else {
				Debug.Log ("hahahaha");
				StarParticle.SetActive (false);
				StarParticle.SetActive (true);
				iTween.MoveTo (ThoraScop, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
			}
		}
	}

	public void OpenDrag() {
		iTween.MoveTo (gameObject, new Vector3 (0, -4.13f, 0), 0.2f);
		gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		gameObject.GetComponent<ScaleTo> ().enabled = true;
		isCollide = false;
	}

	void onComplete() {
		Destroy (gameObject);
	}
}
