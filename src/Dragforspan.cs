/*
 * Rubs this tool over CottonEffect until that sprite has faded out, then slides the tool off
 * screen and destroys it. A press hides the mesh and shows child 0, whose collider is the one
 * tested during the drag. A release before the fade finishes restores the mesh and returns the
 * tool to its rest position.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Dragforspan : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject CottonEffect, pointer;

	private bool isDone;	

	void Start()
	{
		
	}

	void OnMouseDown()
	{
		if (!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.2f);

			pointer.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if (!isDone)
		{
			gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo(gameObject, new Vector3(0f, -4.1026f, 0f), 0.2f);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			pointer.SetActive(false);
		}
	}

	void OnMouseDrag()
	{
		if (isDone)
			return;

		var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;


		if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
		{
			// Each overlapping drag frame lowers alpha by 0.005, so a full fade from 1 takes about
			// 200 frames. The first frame that finds alpha at 0 or below ends the task.
			if (CottonEffect.GetComponent<tk2dSprite>().color.a > 0f)
			{
				pointer.SetActive(false);
				CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, CottonEffect.GetComponent<tk2dSprite>().color.a - 0.005f);
			}
			else
            {
				isDone = true;
				onComplete();
			}
		}

	}

	public void NextTool()
    {
		Destroy(gameObject);
    }

	void onComplete()
    {
			// NextTool is called when this slide ends and destroys the object.
			iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "NextTool"));
	}

}
