/*
 * Drives a screwdriver over six screws, one at a time. A press hides the mesh, shows child 0 as
 * the held tool and puts Pointer on Screw's child at index count. When child 0's collider overlaps
 * Pointer, ScrewDriverAnim appears beside the matching ScrewAfterTigt child and count advances.
 * Three seconds later OpenDrag swaps that screw for its ScrewAfterTigt counterpart. After the
 * sixth screw, OpenDrag slides Next in and this object out, and onComplete then destroys both this
 * object and ScrewDriverAnim.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScrewDriver : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer, Screw, ScrewAfterTigt, ScrewDriverAnim, LargeBone, StarParticle, Baloons, Next;
	private bool isCollide, isDrag;

	private int count = 0;

	void OnMouseDown()
	{
		if (!isCollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);

			Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
			Pointer.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		// This is guarded by isCollide rather than isDrag, so a release during the three-second
		// animation leaves the tool where it is.
		if (!isCollide)
		{
			iTween.MoveTo(gameObject, new Vector3(0f, -3.89f, 0f), 0.2f);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.GetComponent<ScaleTo>().enabled = true;

			Pointer.SetActive(false);
		}
	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;


		if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isCollide = true;
			isDrag = true;
			Pointer.SetActive(false);
			ScrewDriverAnim.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			// The animation sits 0.8 to the right of and 0.35 below the target screw. count still
			// holds the current index here because it is incremented afterwards.
			ScrewDriverAnim.transform.position = new Vector3(ScrewAfterTigt.transform.GetChild(count).transform.position.x + 0.8f , (ScrewAfterTigt.transform.GetChild(count).transform.position.y - 0.35f), 0f);

			Invoke("OpenDrag", 3f);
			count += 1;
		}

	}

	public void OpenDrag()
	{
		// count was already incremented, so count - 1 is the screw just driven. The sixth hit
		// gives count 6, which takes the else branch.
		if (count < 6)
		{
			ScrewDriverAnim.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
			ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);

			iTween.MoveTo(gameObject, new Vector3(0f, -3.89f, 0f), 0.2f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.GetComponent<ScaleTo>().enabled = true;

			isCollide = false;
		}
		else
        {
			// Turning StarParticle off and then on restarts it even if it was already active.
			StarParticle.SetActive(false);
			StarParticle.SetActive(true);
			ScrewDriverAnim.SetActive(false);
			Screw.transform.GetChild(count - 1).gameObject.SetActive(false);
			ScrewAfterTigt.transform.GetChild(count - 1).gameObject.SetActive(true);

			Next.SetActive(true);
			iTween.MoveTo(Next, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
		}
	}

	void onComplete()
    {
		Destroy(ScrewDriverAnim);
		Destroy(gameObject);
	}
}
