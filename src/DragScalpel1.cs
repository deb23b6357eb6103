/*
 * Drives a drag-to-cut tool that makes three cuts in turn along the children of Cut. OnMouseDown
 * lifts the tool and places Pointer just above the current cut child. OnMouseDrag moves the tool
 * with the mouse until ScalCollider touches Pointer, then plays a one-second cut that scales that
 * child up and calls onComplete through iTween. onComplete either advances count and sends the
 * tool back to rest, or after the third cut slides Port in and the tool out and removes this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScalpel1 : MonoBehaviour {
	private Vector3 screenPoint;

	private Vector3 offset;
	public GameObject Cut;
	public GameObject ScalCollider;
	public GameObject Pointer;

	public GameObject Port;
	/// <summary>
	/// Index into Cut's children for the cut being made; it runs 0, 1, 2, so Cut needs at least
	/// three children.
	/// </summary>
	private int count;
	public GameObject StarParticle;
	private bool isCollide;
	private bool IsDrag;

	/// <summary>
	/// OnMouseDown is called when the user has pressed the mouse button while
	/// over the GUIElement or Collider.
	/// </summary>
	void OnMouseDown() {
		// isCollide is set when a cut starts and cleared only in onComplete, so a press while the
		// cut is animating does nothing.
		if (isCollide == false) {
			IsDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// Offset between the tool and the mouse point in world space, so dragging keeps the
			// grab point instead of jumping the tool's pivot to the cursor.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.transform.position = new Vector3 (Cut.transform.GetChild (count).transform.position.x, Cut.transform.GetChild (count).transform.position.y + 0.2f, 0);
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 0), 0.2f);
			iTween.ScaleTo (gameObject, new Vector3 (0.7f, 0.7f, 0.7f), 0.2f);
			Pointer.SetActive (true);
		}
	}

	/// <summary>
	/// OnMouseUp is called when the user has released the mouse button.
	/// </summary>
	void OnMouseUp() {


		// IsDrag is true once a cut has started, so releasing the mouse then leaves the tool on
		// its cut path instead of sending it back to rest.
		if (IsDrag == false) {
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 47.212f), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3 (0, -4.24f, 0), 0.2f);
			Pointer.SetActive (false);
		}

	}

	/// <summary>
	/// OnMouseDrag is called when the user has clicked on a GUIElement or Collider
	/// and is still holding down the mouse.
	/// </summary>
	void OnMouseDrag() {
		if (IsDrag) {
			return;
		}

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;

		if (ScalCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			IsDrag = true;
			isCollide = true;

			Pointer.SetActive (false);
			gameObject.GetComponent<AudioSource> ().enabled = true;
			// Snaps the tool beside the cut child, then moves it by (+0.08, -0.5) over one second,
			// e.g. from child x + 0.82 to x + 0.9, along the cut.
			gameObject.transform.position = new Vector3 (Cut.transform.GetChild (count).transform.position.x + 0.82f, Cut.transform.GetChild (count).transform.position.y - 0.8f, 0);
			iTween.MoveTo (gameObject, iTween.Hash ("x", Cut.transform.GetChild (count).transform.position.x + 0.9f, "y", Cut.transform.GetChild (count).transform.position.y - 1.3f, "time", 1.0f, "easetype", iTween.EaseType.linear));

			// Completion is routed to this object, so onComplete runs when the child's scaling
			// ends rather than when the tool's own move ends.
			iTween.ScaleTo (Cut.transform.GetChild (count).gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
		}


	}

	void onComplete() {
		gameObject.GetComponent<AudioSource> ().enabled = false;
		// count is 0 after the first cut and 1 after the second, so this branch runs twice; the
		// third completion finds count at 2 and finishes the task.
		if (count < 2) {
			count = count + 1;


			iTween.RotateTo (gameObject, new Vector3 (0, 0, 47.212f), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3 (0, -4.24f, 0), 0.2f);
			Pointer.SetActive (false);
			// Clearing isCollide allows the next press to start a new cut; IsDrag is reset by
			// OnMouseDown.
			isCollide = false;
		} else {
			// Turning the particle object off and then on re-enables it even if it is already
			// active.
			StarParticle.SetActive (false);
			StarParticle.SetActive (true);
			iTween.MoveTo (Port, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// Removing only this component leaves the tool object in place for its move to x = -8
			// while ending all further mouse handling.
			Destroy (gameObject.GetComponent<DragScalpel1> ());
		}
	}
}
