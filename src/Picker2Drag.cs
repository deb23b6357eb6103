/*
 * Handles a picker that the player drags first to the tray and then onto the PickerStuff1 target.
 * Touching the tray activates PickerStuff1 and swaps the tray's child 0 for the picker's own child
 * 0. Touching PickerStuff1 while its collider is enabled disables the picker's collider, which
 * shuts off the tray branch, swaps several scene objects and schedules AllDone. After that, IsDone
 * blocks presses and releases, and isDragging stops drag moves. AllDone brings the needle in and
 * moves the tray and the picker out.
 */
using UnityEngine;

public class Picker2Drag : MonoBehaviour {
	public GameObject needle;
	public GameObject Screws;
	public GameObject SkinAfter;
	public GameObject skinLayer;
	public GameObject StarParticles;
	public GameObject IceCubes;
	public GameObject Tray;
	public GameObject PickerStuff1;
	Vector3 ScreenPoint;
	Vector3 Offset;
	public bool IsDone;
	int count;
	bool isDragging;
	void Start () {
		// The drop branch in OnMouseDrag checks this flag and clears it on success, so that branch
		// can fire only once.
		PickerStuff1.GetComponent<BoxCollider> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown(){
		if(!IsDone){
		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.3f));
		iTween.MoveTo(Tray, iTween.Hash("x", -1.78f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
		Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}
	void OnMouseUp(){
		if(!IsDone){
			// A release before the drop snaps the picker to its rest spot, tilts it to 30 degrees
			// and slides the tray out, undoing what OnMouseDown did.
			gameObject.transform.position=new Vector3(0.05f,-3.95f);			
			iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));			
			iTween.RotateTo(gameObject,iTween.Hash("z",30f,"time",0.3f));
			gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
	void OnMouseDrag()
	{	
		if(isDragging){
			return;
		}
		Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + Offset;
		transform.position = cursorPosition;
		// This check runs before the tray check on the same drag frame. Once it disables the
		// picker's collider, the tray check below is skipped.
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects (PickerStuff1.GetComponent<BoxCollider>().bounds) && PickerStuff1.GetComponent<BoxCollider>().enabled == true ) {
			IsDone=true;
			isDragging=true;
			transform.GetChild(0).gameObject.SetActive(false);
			GetComponent<MeshRenderer> ().enabled = true;
			GetComponent<BoxCollider> ().enabled = false;
			SkinAfter.SetActive(false);
			Screws.SetActive(false);
			skinLayer.SetActive(true);
			PickerStuff1.SetActive(false);
			PickerStuff1.GetComponent<BoxCollider> ().enabled = false;
			gameObject.transform.position=new Vector3(0.05f,-3.95f);
			Invoke("AllDone",0.2f);	
			
		}
		// Nothing clears this overlap, so the branch repeats its activations and tray slide-out on
		// every drag frame while the bounds still touch.
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects (Tray.GetComponent<BoxCollider>().bounds) && GetComponent<BoxCollider>().enabled == true) {
			PickerStuff1.SetActive(true);
			Tray.transform.GetChild(0).gameObject.SetActive(false);
			GetComponent<MeshRenderer> ().enabled = false;
			transform.GetChild(0).gameObject.SetActive(true);
			iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			gameObject.GetComponent<ScaleTo>().enabled = false;
		}	
	}
	public void AllDone(){
		StarParticles.SetActive(false);
		// Turning the particles off before on makes the activation happen again even when they are
		// already active.
		StarParticles.SetActive(true);
		needle.SetActive(true);
		iTween.MoveTo(needle,iTween.Hash("x",-0.2f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Tray,iTween.Hash("x",-7f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("x",-7f,"time",0.5f,"easetype",iTween.EaseType.linear));		
	}
}
