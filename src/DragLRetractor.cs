/*
 * Drives a two-step drag of one tool. On each press a Pointer target appears beside Retracter1 or
 * Retracter2, depending on count. Dragging the tool onto the Pointer's BoxCollider snaps it in and
 * reveals that retractor. The first hit ends in OpenDrag, which re-arms the tool and advances
 * count to 2. The second hit hides the tool's mesh and runs OpenSkin, whose tween completion calls
 * onComplete to finish the scene and remove this component. iTween calls OpenDrag, OpenSkin and
 * onComplete by their string names, so renaming any of them breaks the chain.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
public class DragLRetractor : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointer;
	public GameObject Retracter1;
	public GameObject Retracter2;
	public GameObject SkinOpening;
	public GameObject Cut;
	public GameObject StarParticle;
	public GameObject Baloons;
	public GameObject Next;

	bool isZoom;
	bool isZoomOut;
	bool isDrag;
	bool iscollide;
	/// <summary>
	/// Step counter: 1 targets Retracter1 and 2 targets Retracter2; only OpenDrag raises it.
	/// </summary>
	int count = 1;

	void OnMouseDown()
	{
		if (!iscollide) {
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// OnMouseDrag adds this offset back, so the grabbed spot stays under the cursor
			// instead of the object's centre jumping to it.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

			// ScaleTo is switched off while the tool is held so it doesn't compete with the iTween
			// scale-up; OnMouseUp turns it back on.
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.3f));

			if (count==1) {
				// The Pointer sits 0.5 below Retracter1 on step 1 and 0.5 above Retracter2 on step
				// 2.
				Pointer.transform.position = new Vector3 (Retracter1.transform.position.x, Retracter1.transform.position.y-0.5f,0);
				iTween.RotateTo (gameObject, iTween.Hash ("z", 66f, "time", 0.3f));
				Pointer.SetActive (true);
			}
			if (count==2) {
				Pointer.transform.position = new Vector3 (Retracter2.transform.position.x, Retracter2.transform.position.y+0.5f,0);
				iTween.RotateTo (gameObject, iTween.Hash ("z", 106f, "time", 0.3f));
				Pointer.SetActive (true);
			}
		}
	}

	void Update()
	{
	}

	void OnMouseUp()
	{
		if (!iscollide) {
			if (count == 1) {
				iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.3f));
			}
			if (count == 2) {
				iTween.RotateTo (gameObject, iTween.Hash ("z", 213f, "time", 0.01f));
			}

			iTween.MoveTo (gameObject, iTween.Hash("x", 0f,"y",-4.28f, "time", 0.3f));
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time", 0.3f));
			gameObject.GetComponent<ScaleTo> ().enabled = true;

			Pointer.SetActive (false);
		}
	}

	public void OpenDrag()
	{
		gameObject.GetComponent<ScaleTo> ().enabled = true;
		iscollide = false;
		count += 1;
	}

	public void OpenSkin()
	{
		iTween.MoveTo (Retracter1, iTween.Hash ("y", Retracter1.transform.position.y-0.7f, "time", 0.75f, "easetype", iTween.EaseType.linear));
		// Only Retracter2's tween carries the callback, but both run 0.75 s, so onComplete fires
		// as the pair finishes moving 0.7 units apart each.
		iTween.MoveTo (Retracter2, iTween.Hash ("y", Retracter2.transform.position.y+0.7f, "time", 0.75f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		SkinOpening.SetActive(true);
	}

	void OnMouseDrag()
	{
		// isDrag turns true on a hit and stays true until OnMouseDown clears it, and iscollide
		// blocks OnMouseDown until OpenDrag runs.
		if (!isDrag) {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
			transform.position = curPosition;
			if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
			{

				gameObject.transform.position = new Vector3 (0f, -6.7f, 0f);
				iTween.RotateTo (gameObject, iTween.Hash ("z", 213f, "time", 0.01f));
				if (count == 1) {
					iscollide = true;
					isDrag = true;
					Pointer.SetActive (false);
					Retracter1.SetActive (true);
					// The one-second return ends in OpenDrag, which re-enables input for step 2.
					iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.2f, "time", 1f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
				}

				if (count == 2) {
					iscollide = true;
					isDrag = true;
					Pointer.SetActive (false);
					Retracter2.SetActive (true);
					gameObject.GetComponent<MeshRenderer>().enabled=false;
					iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -6f, "time", 0.01f,"oncompletetarget",gameObject,"oncomplete","OpenSkin"));              
					isZoom = true;
				}


			}
		}
	}
	void onComplete()
	{
		iTween.MoveTo (Next, iTween.Hash ("x",2.55f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Baloons.SetActive (true);
		isZoomOut = false;
		StarParticle.SetActive (false);
		// Switching off then on re-enables the particles even if they were already active.
		StarParticle.SetActive (true);
		Cut.SetActive (false);
		// Removes only this script and leaves the object itself in the scene.
		Destroy (gameObject.GetComponent<DragLRetractor>());
	}
}
