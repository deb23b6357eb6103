/*
 * A single press starts the marker's Animator, disables its collider so it can't be pressed again,
 * and starts fading LineEffect. Five seconds later OnDone stops the animation, parks the marker,
 * and shows the marker line and star particles. 0.3 s after that, AllDone slides the marker off to
 * x -8 and brings the scalpel in to x 0.
 */
using UnityEngine;

public class marker3Script : MonoBehaviour {
	public GameObject Scalpel;
	public GameObject Starparticles;
	public GameObject Markerline;
	public GameObject MarkerlineObj;
	public GameObject LineEffect;
	private Vector3 screenPoint;
	private Vector3 offset;
	bool isFade;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isFade){
			// Alpha drops by 0.002 per frame, so a full alpha of 1 takes about 500 frames to fade.
			// The last step can end slightly below 0 before isFade stops.
			if(LineEffect.GetComponent<tk2dSprite>().color.a>0){
				// RGB is set to white on every step, so any tint on the sprite is lost once fading
				// starts.
				LineEffect.GetComponent<tk2dSprite>().color =new Color(1f,1f,1f,LineEffect.GetComponent<tk2dSprite>().color.a-0.002f); 	
			}else{
				isFade = false;
			}
}
	}
	void OnMouseDown(){		
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		gameObject.GetComponent<Animator>().enabled = true;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		isFade = true;
		Invoke("OnDone",5);
	}
	public void OnDone(){
		gameObject.GetComponent<Animator>().enabled = false;
		gameObject.transform.position = new Vector3(-0.007f,-3.9124f,0f);
		Starparticles.SetActive(true);
		Markerline.SetActive(true);
		MarkerlineObj.SetActive(false);
		Invoke("AllDone",0.3f);
	}

	public void AllDone(){
			iTween.MoveTo(gameObject ,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
		Scalpel.SetActive(true);
		iTween.MoveTo(Scalpel,iTween.Hash("x",0f,"time",1f,"easetype",iTween.EaseType.linear));
	}
}
