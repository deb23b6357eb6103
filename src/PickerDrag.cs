/*
 * Handles a picker that is dragged first onto PickerStuff1, which reveals the bone pieces and
 * shows the picker's child 0. Then, with that child touching the tray, the picker drops it there
 * and finishes. The two steps pass control through colliders: the first enables child 0's collider
 * and disables PickerStuff1's, and the second needs child 0's collider enabled. The thirteen
 * bone-piece colliders are off from the first step until the drop. After the drop, IsDone blocks
 * presses and releases, isDragging stops drag moves, and AllDone moves the tray and picker out.
 */
using UnityEngine;

public class PickerDrag : MonoBehaviour {
	public GameObject BoneTexture;
	public GameObject BonePieces;
	public GameObject SkinAfter;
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
		PickerStuff1.GetComponent<BoxCollider> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown(){
		if(!IsDone){
		
		iTween.MoveTo(Tray, iTween.Hash("x", -1.78f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		// This is cleared on every accepted press. It is only set together with IsDone, which
		// stops presses, so it stays set once the drop happens.
		isDragging=false;
		ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
		Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}
	void OnMouseUp(){
		if(!IsDone){
			gameObject.transform.position=new Vector3(0.05f,-3.95f);
			iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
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
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects (PickerStuff1.GetComponent<BoxCollider>().bounds) && PickerStuff1.GetComponent<BoxCollider>().enabled == true) {
			
				transform.GetChild(0).gameObject.SetActive(true);
				transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled =true;				
				GetComponent<MeshRenderer> ().enabled = false;
				SkinAfter.SetActive(false);
				PickerStuff1.SetActive(false);
				PickerStuff1.GetComponent<BoxCollider> ().enabled = false;
			BonePieces.SetActive(true);
			BoneTexture.SetActive(true);
			// The loop covers indices 0 to 12 inclusive, so BonePieces must have at least 13
			// children or GetChild throws.
			for(int i =0;i<=12;i++){
				BonePieces.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
			}			
		}
		// Child 0 must carry a BoxCollider even before the first step. Its enabled check keeps
		// this branch off until the first step turns it on.
		if (this.gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().bounds.Intersects (Tray.GetComponent<BoxCollider>().bounds ) && this.gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().enabled == true) {
			IsDone=true;
			isDragging=true;
			Tray.transform.GetChild(0).gameObject.SetActive(true);
			GetComponent<MeshRenderer> ().enabled = true;
			transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.position=new Vector3(0.05f,-3.95f);		
			gameObject.GetComponent<ScaleTo>().enabled = false;
			// Turns back on the same 13 colliders that were switched off in the first step.
			for(int i =0;i<=12;i++){
				BonePieces.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			Invoke("AllDone",0.2f);	
			
		}	
	}
	public void AllDone(){
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		iTween.MoveTo(Tray,iTween.Hash("x",-7f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("x",-7f,"time",0.5f,"easetype",iTween.EaseType.linear));		
	}
}
