/*
 * Handles one drag of a rod onto a Pointer placed at (0, -1.22). A hit locks the rod at (0,
 * -1.18), reveals the Screw and slides it to x = 0. It also enables the rod's AudioSource, raises
 * its draw order and restarts the star particles. Releasing before a hit returns the rod to (0,
 * -4.13) with a -30 degree tilt.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
public class DragRod : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointer;
	public GameObject Screw;
	public GameObject StarParticles;

	bool isCollide;
	bool isDrag;
	int count;

	void OnMouseDown()
	{
		if (!isCollide) {
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

			gameObject.GetComponent<ScaleTo> ().enabled = false;
			// The rod is straightened and enlarged to 1.2 while held; OnMouseUp restores scale 1
			// and the tilt.
			gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			Pointer.transform.position=new Vector3 (0f, -1.22f, 0f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) {
			iTween.MoveTo (gameObject, new Vector3 (0f, -4.13f, 0f),0.2f);
			gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			gameObject.transform.localRotation =  Quaternion.Euler (0f, 0f, -30f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	void OnMouseDrag()
	{
		if (!isDrag) {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
			transform.position = curPosition;
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
			{
				isCollide = true;
				isDrag = true;
				Pointer.SetActive (false);
				gameObject.transform.position = new Vector3 (0f, -1.18f, 0f);
				gameObject.transform.localScale = new Vector3 (1, 1, 1);
				Screw.SetActive(true);
				gameObject.GetComponent<AudioSource>().enabled=true;
				// Order 7 draws the rod over sprites with lower sorting orders.
				gameObject.GetComponent<tk2dSprite> ().SortingOrder = 7;
				iTween.MoveTo (Screw, iTween.Hash("x",0f,"time",0.5f,"easetype", iTween.EaseType.linear));
				StarParticles.SetActive(false);
				// Switching off then on re-enables the particle object even if it was already
				// active.
				StarParticles.SetActive(true);
			}
		}
	}
	void onComplete()
	{
		Destroy (gameObject);
	}
}
