/*
 * Drags the cream tube onto unhealed wounds: a hit snaps the tube beside that wound, Update fades
 * the wound's alpha, then the tube returns to rest. isCollide blocks mouse input during a fade and
 * isDrag halts dragging after a hit. The third finished fade runs onComplete.
 */
using UnityEngine;
using Firebase.Analytics;

// Require a box collider.
[RequireComponent(typeof(BoxCollider))]
public class DragCreame : MonoBehaviour {

	Vector3 screenPoint;
	Vector3 offset;

	public GameObject Wound;
	public GameObject Blanket;
	public GameObject StarParticles;
	/// <summary>
	/// Finished fades; the scene completes when this reaches exactly 3, whatever Wound's child
	/// count is.
	/// </summary>
	int count;

	/// <summary>
	/// Wound child being faded; if the tube overlaps several, the drag loop keeps the last index.
	/// </summary>
	int Id;
	bool isDrag,isFading,isCollide;
	//Detect when there is a mouse click on this object.
	void OnMouseDown()
	{
		// Ignored while a wound is fading. Clearing isDrag here is what lets a new drag start
		// after the previous heal.
		if (isCollide == false) {
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			iTween.ScaleTo (gameObject, new Vector3(1, 1, 1), 0.2f);

			// Needs at least three Wound children, each with its own child; those markers show
			// while the tube is held.
			Wound.transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			Wound.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
			Wound.transform.GetChild (2).transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (isCollide == false) {
			Wound.transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (false);
			Wound.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (false);
			Wound.transform.GetChild (2).transform.GetChild (0).gameObject.SetActive (false);
			iTween.MoveTo (gameObject, new Vector3 (0.0f, -4.04f, 0), 0.2f);
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 331), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
		}
	}

	void OnMouseDrag()
	{
		if (isDrag) {
			return;
		}

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		for (int i = 0; i < Wound.transform.childCount; i++) {
			// Only wounds with alpha above 0 can be hit, so healed ones are skipped.
			if (Wound.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a > 0) {
				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Wound.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
					Wound.transform.GetChild (i).transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;

					isCollide = true;
					isDrag = true;
					isFading = true;
					gameObject.GetComponent<AudioSource> ().enabled = true;
					iTween.RotateTo (gameObject, new Vector3 (0.0f, 0.0f, 0.0f), 0.2f);
					iTween.MoveTo (gameObject, new Vector3 (Wound.transform.GetChild (i).transform.position.x + 1, Wound.transform.GetChild (i).transform.position.y + 1.8f, 0), 0.2f);
					// Deactivating then reactivating the child restarts it even if it was already
					// active.
					gameObject.transform.GetChild (0).gameObject.SetActive (false);
					gameObject.transform.GetChild (0).gameObject.SetActive (true);
					Id = i;
				}
			}
		}
	}

	void Update()
	{
		if (isFading) {
			if (Wound.transform.GetChild (Id).GetComponent<tk2dSprite> ().color.a > 0) {
				// Lowers alpha by 0.007 per frame with RGB forced to white; from 1 that takes
				// about 143 frames, roughly 2.4 s at 60 fps. Slightly negative alpha still ends
				// the fade.
				Wound.transform.GetChild (Id).GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, Wound.transform.GetChild (Id).GetComponent<tk2dSprite> ().color.a - 0.007f);
			} else {
				gameObject.transform.GetChild (0).gameObject.SetActive (false);
				isFading = false;
				// isFading was cleared first, so Update no longer touches Wound after onComplete
				// destroys it.
				count = count + 1;
				if (count == 3) {
					gameObject.GetComponent<AudioSource> ().enabled = false;
					onComplete ();
				} else {
					gameObject.GetComponent<AudioSource> ().enabled = false;
					isCollide = false;
					iTween.MoveTo (gameObject, new Vector3 (0.0f, -4.04f, 0), 0.2f);
					iTween.RotateTo (gameObject, new Vector3 (0, 0, 331), 0.2f);
					gameObject.GetComponent<ScaleTo> ().enabled = true;
				}
			}
		}
	}
	/// <summary>
	/// Invoked by name from the blanket tween's oncomplete, so renaming it breaks the tube's
	/// removal.
	/// </summary>
	public void DestroyObect()
	{
		Destroy (gameObject);
	}
	void onComplete()
	{
		
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		Destroy (Wound);
		Blanket.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash (
			"x", -8.0f,
			"time", 0.5f, 
			"easetype", iTween.EaseType.linear));
		iTween.MoveTo (Blanket, iTween.Hash (
			"x", 0.0f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "DestroyObect"));
	}
}
