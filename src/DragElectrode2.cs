/*
 * Lets the player drag an electrode onto a fixed target and then plays a staged scene change. A
 * press shows the Pointer target, a drag moves the electrode with the cursor, and a release before
 * contact tweens it home. Overlapping the Pointer snaps the electrode there and sets isDrag, after
 * which the press, drag and release handlers do nothing. If ElectrodeAfterPick2 already sits at
 * its placed spot, a chain of iTween and Invoke callbacks moves the Machine, shows the Xray
 * objects, fades in the Background and moves the tools on screen; the last step removes this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode2 : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject ElectrodeAfterPick2;
	public GameObject Background;
	public GameObject Machine;
	public GameObject Xray;
	public GameObject XrayPointer;
	public GameObject Bottle;
	public GameObject Picker;
	public GameObject Cotton;
	public GameObject ToolParticle;


	private bool isDrag;
	private bool isMachine;

	
	void OnMouseDown()
	{
		if (!isDrag)
		{
			ToolParticle.SetActive (false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// Offset is the electrode position minus the cursor's world point, so adding it back
			// while dragging keeps the grab point under the cursor. An electrode at (0.32, -3.67)
			// grabbed at world (0.5, -3.5) gets offset (-0.18, -0.17); moving the cursor to world
			// (1, 0) then places it at (0.82, -0.17).
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			Pointer.transform.position = new Vector3(0.82f,0.89f, 0);
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.SetActive(true);
		}
	}
	void OnMouseUp()
	{
		if (!isDrag)
		{
			// A release without a snap returns the electrode to its rest spot (0.32, -3.67) in 0.3
			// s and turns its ScaleTo back on.
			iTween.MoveTo(gameObject,iTween.Hash("x",0.32f,"y",-3.67f,"time",0.3f));
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive(false);
		}
	}
	public void ShowXrayPointer()	
	{
		XrayPointer.SetActive(true);
		// iTween finds each callback by its name string on this object, so renaming RemoveMachine
		// or onComplete breaks the chain.
		iTween.ScaleTo (XrayPointer,iTween.Hash("x",0.7f,"y",0.7f,"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"oncompleteTarget",gameObject,"oncomplete","RemoveMachine"));
	}
	public void RemoveMachine()
	{
		iTween.MoveTo(Machine,iTween.Hash("x",-0.3f,"time",2f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
	}
	public void ShowXrayAnim()
	{
		Xray.SetActive (true);
		Invoke ("ShowXrayPointer",1);
	}
	void OnMouseDrag()
	{	
		
		if (isDrag) {
			return;
		}
		
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		
		transform.position = currentPosition;
		
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			Pointer.SetActive(false);
			gameObject.transform.position = Pointer.transform.position;

			// The machine sequence starts only when ElectrodeAfterPick2 is at exactly x -1.02 and
			// y 0.6. Otherwise the electrode still snaps and locks, but nothing further runs from
			// here.
			if(ElectrodeAfterPick2.transform.position.x == -1.02f)
			{
				if(ElectrodeAfterPick2.transform.position.y == 0.6f)
				{
					iTween.MoveTo(Machine,iTween.Hash("x",-0.3f,"time",1.0f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowXrayAnim"));
					isMachine = true;
				}
			}


			// This flag is set after the snap, so the current drag frame finishes its work; from
			// then on drag, press and release are all ignored.
			isDrag = true;
		}
	}
	void Update()
	{
		if(isMachine)
		{
			// Once the machine has started, the Background gains 0.01 alpha per frame, about 100
			// frames from fully clear to opaque. RGB is forced to white at the same time.
			if (Background.GetComponent<tk2dSprite> ().color.a < 1) {
				Background.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, Background.GetComponent<tk2dSprite> ().color.a + 0.01f);
			}
		}
	}
	void onComplete()
	{
		ToolParticle.SetActive (true);
		Background.SetActive (false);
		iTween.MoveTo (Machine, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (ElectrodeAfterPick2, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Bottle, iTween.Hash ("x", -2.09f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Picker, iTween.Hash ("x", 1.66f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Cotton, iTween.Hash ("x", -0.33f, "time", 1f, "easetype", iTween.EaseType.linear));

		// Removing this component ends both its mouse handling and the Update fade.
		Destroy (gameObject.GetComponent<DragElectrode2> ());
	}
}
