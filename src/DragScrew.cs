/*
 * Lets the player drag this object onto a marker over one of six screw slots, revealing a screw at
 * each hit. A press moves Pointer onto Screw's child at index count. An overlap while dragging
 * locks input, shows that child and advances count. Below six hits the object drops to y -6 and
 * iTween slides it back, calling OpenDrag to unlock it. The sixth hit hides the mesh, slides
 * ScrewDriver to x 0 and then destroys this object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScrew : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer, Screw, ScrewDriver, StarParticle;
	private bool isCollide, isDrag;

	private int count = 0;

	void OnMouseDown()
	{
		// isCollide stays true from a hit until OpenDrag runs, so presses during the return slide
		// are ignored.
		if (!isCollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

			Pointer.transform.position = Screw.transform.GetChild(count).transform.position;
			Pointer.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		// After a hit isDrag is still true on release, so this snap back is skipped and the slide
		// started in OnMouseDrag is not interrupted.
		if (!isDrag)
		{
			iTween.MoveTo(gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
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


		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			isCollide = true;
			isDrag = true;
			Pointer.SetActive(false);
			Screw.transform.GetChild(count).gameObject.SetActive(true);
			gameObject.transform.position = new Vector3(0f, -6f, 0f);
			count += 1;
			// Example: the sixth hit raises count from 5 to 6, which takes the else branch.
			if (count < 6)
			{
				gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				iTween.MoveTo(gameObject, iTween.Hash("y", -4.13f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
				
			}
			else
			{
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				iTween.MoveTo(ScrewDriver, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
			}
			
		}

	}

	public void OpenDrag()
	{
		iTween.MoveTo(gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.GetComponent<ScaleTo>().enabled = true;

		isCollide = false;
	}

	void onComplete()
	{
		Destroy(gameObject);
	}
}
