/*
 * Applies this tube to germs one at a time until three have been treated. A press tilts the tube
 * to rotationDegree_OnClick and shows Pointers. While dragging, the tube's child 1 collider is
 * tested against every Germs child whose collider is still enabled. A hit parks the tube beside
 * that germ, disables the germ's collider so it cannot be treated again, and grows the germ's
 * child 0 to full size. openDrag then shrinks the germ and either returns the tube or, on the
 * third treatment, runs onComplete to bring NextTool in and remove Pointers, Germs and the tube.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTube : MonoBehaviour
{

	private Vector3 screenPoint;
	private Vector3 offset;
	private bool isDrag, isCollide, isFading;
	public float XPos_moveOnActive, rotationDegree_OnClick, delayTime, time;
	public GameObject Germs, Pointers, NextTool, StarParticles;
	private GameObject treatedGerm;

	private int woundNumber = 0;

	void OnMouseDown()
	{
		if (!isCollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

			iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));


			gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointers.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if (!isCollide)
		{
			Pointers.SetActive(false);
			// A release without a hit snaps the tube back to its rest position and undoes the
			// tilt.
			iTween.MoveTo(gameObject, new Vector3(0f, -4f, 0f), 0.2f);
			iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.1f));
			gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;

		for (int i=0; i<= Germs.transform.childCount - 1; i++)
        {
			if (transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(Germs.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && Germs.transform.GetChild(i).GetComponent<BoxCollider>().enabled == true)
			{
				isCollide = true;
				isDrag = true;
				// Pointers children are indexed in step with Germs children, so index i hides the
				// marker for the germ just hit.
				Pointers.transform.GetChild(i).gameObject.SetActive(false);
				gameObject.transform.localPosition = new Vector3(Germs.transform.GetChild(i).transform.position.x + 0.8f, Germs.transform.GetChild(i).transform.position.y + 1.4f, Germs.transform.GetChild(i).transform.position.z);
				gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				Germs.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
				gameObject.transform.GetChild(0).gameObject.SetActive(true);
				Germs.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
				// openDrag is called on this object when the 1.8 s growth ends. isCollide stays
				// true until then, which blocks presses and releases.
				iTween.ScaleTo(Germs.transform.GetChild(i).transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1.8f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openDrag"));
				
				treatedGerm = Germs.transform.GetChild(i).gameObject;
			}
		}
		
	}
	public void openDrag()
	{
		iTween.ScaleTo(treatedGerm, iTween.Hash("x", 0f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		gameObject.transform.GetChild(0).transform.localScale = new Vector3(0f, 0f, 0f); 
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		// woundNumber counts the treatments finished before this one. Values 0 and 1 return the
		// tube, so the third call, which sees 2, finishes the task.
		if (woundNumber < 2)
		{
			isCollide = false;
			woundNumber += 1;
			iTween.MoveTo(gameObject, new Vector3(0f, -4f, 0f), 0.2f);
			iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.1f));
			gameObject.GetComponent<ScaleTo>().enabled = true;
		}
        else
        {
			onComplete();
        }
	}

	public void DestroyObject()
    {
		Destroy(Pointers);
		Destroy(Germs);
		Destroy(gameObject);
    }

	void onComplete()
    {
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);

		iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObject"));
	}

}
