/*
 * Lets the player rub a machine over a wound. While dragging, each Wound child whose BoxCollider
 * overlaps MachineCollider shrinks a little per drag event until it falls under 0.2. At that point
 * it is zeroed, its same-index Pointers child is hidden and count rises. Once count equals the
 * Wound child count, onComplete destroys the wound, brings in NextTool and slides the machine off,
 * and DestroyObect then removes what is left.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
public class DragMachine : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Wound;
	public GameObject NextTool;
	public GameObject MachineCollider;
	public GameObject StarParticles;
	public GameObject Pointers;

	bool isDone;
	int count;

	void OnMouseDown()
	{
		if (!isDone) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

			gameObject.GetComponent<ScaleTo> ().enabled = false;
			// The AudioSource is enabled only while the machine is held; OnMouseUp and onComplete
			// turn it off.
			gameObject.GetComponent<AudioSource> ().enabled = true;
			iTween.ScaleTo (gameObject, new Vector3 (1f, 1f, 1f), 0.2f);
			Pointers.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDone) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
			iTween.MoveTo (gameObject, new Vector3 (0f, -4.08f, 0f), 0.3f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;

			Pointers.SetActive (false);
		}
	}

	void OnMouseDrag()
	{
		if (!isDone) {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
			transform.position = curPosition;
			for (int i = 0; i < Wound.transform.childCount; i++) {
				if (MachineCollider.GetComponent<BoxCollider> ().bounds.Intersects (Wound.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
					// Each overlapping event takes 0.01 off x and y, so a child starting at 0.5
					// drops below 0.2 after about 31 events. Zeroing it afterwards keeps it from
					// passing the 0.2 test again, so each child adds to count only once.
					if (Wound.transform.GetChild (i).transform.localScale.x > 0.2) {
						if (Wound.transform.GetChild (i).transform.localScale.x > 0.2) {
							Wound.transform.GetChild (i).transform.localScale = new Vector3 (Wound.transform.GetChild (i).transform.localScale.x - 0.01f, Wound.transform.GetChild (i).transform.localScale.y - 0.01f, 1f);
						}
						if (Wound.transform.GetChild (i).transform.localScale.x < 0.2) {
							// Pointers children are matched to Wound children by index, so both
							// need the same order and at least as many entries.
							Pointers.transform.GetChild (i).gameObject.SetActive (false);
							count += 1;
							Wound.transform.GetChild (i).transform.localScale=new Vector3(0f,0f,0f);
						}
					}
				}
			}
			// With no Wound children this is true on the first drag event.
			if (count == Wound.transform.childCount) {
				isDone = true;
				onComplete ();
			}
		}
	}

	public void DestroyObect()
	{
		Destroy (Pointers);
		Destroy (Wound);
		Destroy (gameObject);
	}
	void onComplete()
	{
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		Destroy (Wound);
		gameObject.GetComponent<AudioSource> ().enabled = false;
		iTween.MoveTo (NextTool, iTween.Hash ("x", 0,"time",1f, "easetype", iTween.EaseType.linear));
		// iTween calls DestroyObect by name when the slide to x = -8 ends.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","DestroyObect"));
	}
}
