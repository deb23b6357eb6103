/*
 * Runs a drag tool that drains the Water object. A press swaps the tool's mesh for its first child
 * and shows Pointer. Dragging follows the mouse until that child's collider meets Pointer; the
 * tool then snaps into place, and a chain of a delayed call and iTween callbacks runs SuckBlood,
 * MoveBack and onComplete in that order. isCollide is set on contact and never cleared, so
 * afterwards all three mouse handlers do nothing.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragSuctionGun : MonoBehaviour {

	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Pointer;
	public GameObject Water;
	public GameObject Next;
	public GameObject StarParticles;
	public GameObject Baloons;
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
			// While the tool is held, the mesh is hidden and child 0 is shown; OnMouseUp reverses
			// both if no contact was made.
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.transform.GetChild (0).gameObject.SetActive (true);
			Pointer.transform.position = new Vector3 (0.20f, -0.96f, 0);
			Pointer.SetActive (true);
		}
	}

	/// <summary>
	/// OnMouseUp is called when the user has released the mouse button.
	/// </summary>
	void OnMouseUp() {

		if (isCollide == false) {
			iTween.MoveTo (gameObject, new Vector3 (0f, -4.17f, 0), 0.2f);
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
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
			// From this snap point the tool moves to (-0.81, -3.57) over 4 s. SuckBlood starts 1 s
			// in, so the 4.2 s Water shrink runs from about 1 s to 5.2 s and overlaps the end of
			// this move.
			gameObject.transform.position = new Vector3 (0.76f, -0.46f, 0);
			Water.GetComponent<Animator> ().enabled = false;
			gameObject.transform.GetChild (0).GetComponent<tk2dSprite> ().SortingOrder = 9;
			iTween.MoveTo (gameObject, iTween.Hash ("x", -0.81f, "y", -3.57f, "time", 4.0f, "easetype", iTween.EaseType.linear));
			Invoke ("SuckBlood", 1f);
		}
	}

	public void SuckBlood() {
		gameObject.GetComponent<AudioSource> ().enabled = true;
		// Scaling Water's y to 0 empties it; MoveBack is called on this object once that finishes.
		iTween.ScaleTo (Water, iTween.Hash ("y", 0f, "time", 4.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveBack"));
	}

	public void MoveBack() {
		gameObject.GetComponent<AudioSource> ().enabled = false;
		// Returns the tool to the snap point over 2 s, and onComplete runs only after that move.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0.76f, "y", -0.46f, "time", 2.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
	}

	void onComplete() {
		// Off then on re-enables the particle object even if it is already active.
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		Baloons.SetActive (true);
		// The tool leaves to x = -10 while Next comes in to x = 2.52, both over one second.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -10f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Next, iTween.Hash ("x", 2.52f, "time", 1.0f, "easetype", iTween.EaseType.linear));
	}
}
