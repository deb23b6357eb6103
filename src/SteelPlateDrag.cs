/*
 * Lets the player drag a steel plate onto the tray. A press straightens the plate and shows
 * SteelPointer. A release before success returns the plate to its rest spot, tilted to 20 degrees.
 * On overlap the plate snaps into a fixed place, scales to 1, starts the star particles and slides
 * the screw in. IsDone and isDragging are set at that moment and the plate's BoxCollider is
 * destroyed, so the plate takes no further mouse input.
 */
using UnityEngine;

public class SteelPlateDrag : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject Screw;
	public GameObject SteelPointer;
	Vector3 ScreenPoint;
	Vector3 Offset;
	public bool IsDone;
	public GameObject Tray;
	int count;
	bool isDragging;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){		
		if(!IsDone){
			gameObject.GetComponent<ScaleTo>().enabled = false;
			SteelPointer.SetActive(true);
			iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.7f,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		}		
	}
	void OnMouseUp(){
		if(!IsDone){
			gameObject.GetComponent<ScaleTo>().enabled = true;
			SteelPointer.SetActive(false);
			iTween.RotateTo(gameObject,iTween.Hash("z",20f,"time",0.7f,"easetype",iTween.EaseType.linear));
		gameObject.transform.position=new Vector3(-0.318f , -3.894f);
	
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
		// This also needs the tray's collider to be enabled, so disabling that collider prevents
		// the plate from being placed.
		if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects (Tray.GetComponent<BoxCollider>().bounds) && Tray.GetComponent<BoxCollider>().enabled == true) {
			gameObject.GetComponent<ScaleTo>().enabled = false;
			SteelPointer.SetActive(false);
			IsDone=true;
			isDragging=true;
			// The placed position is fixed world coordinates and is not taken from the tray.
			gameObject.transform.position = new Vector3(-0.32f, 2.16f, 0f);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
			StarParticles.SetActive(true);
			Destroy(gameObject.GetComponent<BoxCollider>());
			Screw.SetActive(true);
			iTween.MoveTo(Screw,iTween.Hash("x",-0.12f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
	}
}
