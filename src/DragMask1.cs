/*
 * Same drag-to-target mask step as DragMask, but with a timed release. Contact snaps the mask to
 * the Pointer, freezes the character's animation, and shows the sad face and steam. Four seconds
 * later onComplete restores the character, slides the mask away and moves Detole to y 3.29.
 * iscollide and isDrag stay set, so the mask cannot be picked up again.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMask1 : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject MaskCollider;
	public GameObject Detole;
	public GameObject StarParticle;
	public GameObject Characters;
	public GameObject HappyFace;
	public GameObject SadFace;
	public GameObject Pointer;
	public GameObject Steam;
	
	private bool isDrag;
	private bool iscollide;
	
	void OnMouseDown()
	{
			if(!iscollide)
			{
				screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
				Pointer.transform.position = new Vector3(0.1f,1.4f,0);
				gameObject.transform.localScale = new Vector3(1,1,1);
				Pointer.SetActive (true);
				gameObject.GetComponent<ScaleTo> ().enabled = false;
			}
	}
	void OnMouseUp()
	{
			if(!iscollide)
			{
				// Scale is reset on release as it is on press, so the mask is at full size before
				// it tweens back to (-0.1751425, -4.16) in 0.2 s.
				gameObject.transform.localScale = new Vector3(1,1,1);
				iTween.MoveTo(gameObject,new Vector3(-0.1751425f,-4.16f,0),0.2f);
				gameObject.GetComponent<ScaleTo> ().enabled = true;
				Pointer.SetActive(false);
			}
	}
	void OnMouseDrag()
	{	
		
		if (isDrag) {
			return;
		}
		
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		
		transform.position = currentPosition;
		
		if(MaskCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isDrag = true;
			iscollide = true;
			Pointer.SetActive (false);
			Debug.Log ("collide");
			// characterID indexes the children of Characters, HappyFace and SadFace. onComplete
			// undoes exactly these four changes.
			Characters.transform.GetChild (GameManager.Instance.characterID).transform.GetChild (0).GetComponent<Animator> ().enabled = false;
			Characters.transform.GetChild (GameManager.Instance.characterID).transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
			HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive(false);
			SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
			// The mask snaps to the Pointer's current spot, which was set to (0.1, 1.4) on press.
			gameObject.transform.position = Pointer.transform.position;
			Steam.SetActive (true);

			// onComplete is found by name after 4 s, so the mask stays on the character for that
			// long.
			Invoke("onComplete",4);
		}
	}
	void onComplete()
	{
		HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive(true);
		SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (false);
		Characters.transform.GetChild (GameManager.Instance.characterID).transform.GetChild (0).GetComponent<Animator> ().enabled = true;
		Characters.transform.GetChild (GameManager.Instance.characterID).transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		// The mask slides off to x -8 while Detole moves to y 3.29, both over 1 s.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Detole, iTween.Hash ("y", 3.29f, "time", 1f, "easetype", iTween.EaseType.linear));
	}
}
