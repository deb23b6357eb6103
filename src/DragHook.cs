/*
 * Lets the player drag a hook onto the Pointer target. On contact the hook locks, slides into its
 * hold pose while SkinToHold stretches, and one second later the Scalpel is brought in. isCollide
 * gates all mouse handling once contact is made.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragHook : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject SkinToHold;
	public GameObject Scalpel;
	public GameObject StarParticles;

	private bool isCollide;
	
	void OnMouseDown()
	{
		if (!isCollide) {
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.SetActive (true);
		}
	}
	void OnMouseUp()
	{
		if (!isCollide) {
			// A release without contact tweens the hook back to (0, -3.89) in 0.2 s.
			iTween.MoveTo(gameObject,new Vector3(0,-3.89f,0),0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive(false);
		}
	}
	void OnMouseDrag()
	{	
		
		if (isCollide) {
			return;
		}
		
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		
		transform.position = currentPosition;
		
		
		// Contact is tested with the first child's collider rather than the hook's own, so that
		// child has to carry a BoxCollider.
		if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			isCollide = true;
			gameObject.transform.position = new Vector3(0.4f,-0.5f,0);
			iTween.MoveTo(gameObject,iTween.Hash("x",0.55f,"y",-1.02f,"time",1f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo(SkinToHold,iTween.Hash("y",1f,"time",1f,"easetype",iTween.EaseType.linear));
			SkinToHold.GetComponent<AudioSource>().enabled = true;
			// The 1 s delay matches the length of the move and scale tweens above.
			Invoke("onComplete",1f);
		}
	}
	void onComplete()
	{
		SkinToHold.GetComponent<AudioSource>().enabled = false;
		// Deactivating before activating makes the particles object go through activation again,
		// even if it was already on.
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		iTween.MoveTo (Scalpel, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
}
