/*
 * Runs a three-stage tool task with one draggable picker. First the player drags it onto Cotton,
 * which swaps in the PickerWithCotton look. Next the player drags it onto Bottle, which locks the
 * picker and plays the chain ShowCottonWithMedic, MoveToolUp, MoveToolDown, BackToPosition,
 * OpenDrag; this leaves PickerWithMedic showing and unlocks dragging. Finally the player rubs it
 * over CottonEffect until that sprite is fully opaque, after which it slides off, brings the
 * Scalpel in and removes this component. The activeSelf state of Cotton, PickerWithCotton and
 * PickerWithMedic decides which stage OnMouseDrag tests.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPicker : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Cotton;
	public GameObject PickerWithCotton;
	public GameObject PickerWithMedic;
	public GameObject Bottle;
	public GameObject Pointer;
	public GameObject Scalpel;
	public GameObject CottonEffect;
	public GameObject ToolParticle;
	
	private bool isDrag;
	private bool iscollide;

		
	void OnMouseDown()
	{
			if(!iscollide)
			{
				ToolParticle.SetActive (false);
				// isDrag is reset on each press because OpenDrag clears only iscollide. Without
				// this reset the picker would stay frozen after the bottle dip.
				isDrag = false;
				screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
				Cotton.GetComponent<ScaleTo>().enabled = true;
				gameObject.GetComponent<ScaleTo> ().enabled = false;
				// For character 1, CottonEffect is moved first, so the Pointer set below follows
				// it.
				if (GameManager.Instance.characterID == 1) {
					CottonEffect.transform.position = new Vector3(-1.36f,-1.5f,0);
				}
				Pointer.transform.position = CottonEffect.transform.position;
				iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1,"time",0.3f));
				if(PickerWithMedic.activeSelf)
				{
					Pointer.SetActive (true);
				}
			}
	}
	void OnMouseUp()
	{
			if(!iscollide)
			{
				// The home spot depends on the stage: x 1.8 before the medicine is on the picker,
				// x 0 after.
				if (!PickerWithMedic.activeSelf) {
					iTween.MoveTo(gameObject,iTween.Hash("x",1.8f,"y",-4.197214f,"time",0.3f));
				} else {
					iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.197214f,"time",0.3f));
				}
				iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.3f));
				Cotton.GetComponent<ScaleTo>().enabled = false;
				gameObject.GetComponent<ScaleTo> ().enabled = true;
				Pointer.SetActive(false);
				gameObject.GetComponent<AudioSource>().enabled = false;
			}
	}
	public void BackToPosition(){
		Bottle.GetComponent<AudioSource>().enabled = false;
		PickerWithMedic.SetActive (true);
		PickerWithCotton.SetActive (false);
		iTween.MoveTo (Bottle, iTween.Hash ("y", -9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		// OpenDrag re-enables pressing only after the picker has returned home.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.197214f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
	}
	public void OpenDrag()
	{
		iscollide = false;
		gameObject.GetComponent<ScaleTo> ().enabled = true;
	}
	public void ShowCottonWithMedic()
	{
		Bottle.GetComponent<AudioSource>().enabled = true;
		// Each dip step reads the current y when it starts. From -1.8 the picker goes to -2.3,
		// then up to -2.1, then down to -2.3, taking 0.7 s each.
		iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y - 0.5f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveToolUp"));
	}
	public void MoveToolUp(){
		iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y + 0.2f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveToolDown"));
		
	}
	public void MoveToolDown(){
		iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y - 0.2f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "BackToPosition"));
		
	}
	void OnMouseDrag()
	{	
		if(isDrag)
		{
			return;
		}
		gameObject.GetComponent<ScaleTo>().enabled = false;
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		
		transform.position = currentPosition;

		// Stage one: until the medicine is on, touching Cotton hides the bare picker mesh and
		// Cotton, and shows PickerWithCotton.
		if (!PickerWithMedic.activeSelf) {
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Cotton.GetComponent<BoxCollider> ().bounds)) {
				PickerWithCotton.SetActive (true);
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
				Cotton.SetActive (false);
			}
		}
		// Stage two runs only while Cotton is gone and PickerWithCotton is showing. BackToPosition
		// hides PickerWithCotton, so this stage does not repeat in this component's own flow.
		if(!Cotton.activeSelf && PickerWithCotton.activeSelf)
		{
		
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottle.GetComponent<BoxCollider>().bounds))
			{
				isDrag = true;
				iscollide = true;
				iTween.RotateTo(gameObject,iTween.Hash("z",90f,"time",1f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(gameObject,iTween.Hash("x",-1.6f,"y",-1.8f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ShowCottonWithMedic"));
			}
		}
		if(PickerWithMedic.activeSelf)
		{
		
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
			{
				gameObject.GetComponent<AudioSource>().enabled = true;
				Pointer.SetActive(false);
				// Alpha rises by 0.01 per drag frame of overlap, so from 0 it takes about 100 such
				// frames. Leaving the area stops the sound but keeps the alpha already reached.
				if(CottonEffect.GetComponent<tk2dSprite>().color.a < 1)
				{
					CottonEffect.GetComponent<tk2dSprite>().color = new Color(1,1,1,CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
				}
				else
				{
					isDrag = true;
					iscollide = true;
					// Once fully opaque, the picker locks and slides to x -7 before onComplete
					// runs.
					iTween.MoveTo(gameObject,iTween.Hash("x",-7f,"time",0.3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
				}
			}
			else
			{
				gameObject.GetComponent<AudioSource>().enabled = false;
			}
		}
	}
	void onComplete()
	{
		gameObject.GetComponent<AudioSource>().enabled = false;
		ToolParticle.SetActive (true);
		iTween.MoveTo (Scalpel, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		// Removing the component stops all further mouse handling of the picker.
		Destroy (gameObject.GetComponent<DragPicker> ());
	}
}
