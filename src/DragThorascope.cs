using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragThorascope : MonoBehaviour {

	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Pointer;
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
			Pointer.transform.position = new Vector3 (-0.57f, 0.9991689f, 0);
			Pointer.SetActive (true);
		}
	}

	/// <summary>
	/// OnMouseUp is called when the user has released the mouse button.
	/// </summary>
	void OnMouseUp() {
		if (isCollide == false) {
			iTween.MoveTo (gameObject, new Vector3 (0, -4.17f, 0), 0.2f);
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
		if (gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			Pointer.SetActive (false);
			isCollide = true;
			gameObject.transform.position = new Vector3 (-0.78f, 0.49f, 0);
			StarParticles.SetActive (false);
			StarParticles.SetActive (true);
			Invoke ("onComplete", 1f);
		}

	}

	void onComplete() {
		Application.LoadLevel ("Operation");
	}
}
