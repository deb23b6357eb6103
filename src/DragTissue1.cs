/*
 * Wipes a blood mark by rubbing this tissue over it. A press shows the tissue and DustPointer.
 * Each drag frame spent over Blood's collider plays the audio and lowers the alpha of Blood's
 * tk2dSprite; leaving the collider mutes the audio. Once the alpha is 0.2 or less, Blood and
 * DustPointer are removed and isDone locks input. onComplete then brings NextTool in and sends
 * TissueBox off, and DestroyTissue destroys TissueBox when that slide ends.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTissue1 : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject TissueBox, Blood, DustPointer, StarParticles, NextTool;

	private int count;
	private bool isDone;

	void OnMouseDown()
	{
		if (!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			DustPointer.SetActive(true);
			TissueBox.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		if (!isDone)
		{
			// A release returns the tissue to a fixed local position and hides it again.
			gameObject.transform.localPosition = new Vector3(-0.09f, 0.74f, 0f);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<AudioSource>().enabled = false;
			TissueBox.GetComponent<ScaleTo>().enabled = true;
			DustPointer.SetActive(false);
		}
	}

	void OnMouseDrag()
	{
		if (isDone)
			return;
		var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;


		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.GetComponent<BoxCollider>().bounds))
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			if (Blood.GetComponent<tk2dSprite>().color.a > 0.2f)
			{
				// Each overlapping drag frame removes 0.006 alpha and resets RGB to white. From
				// alpha 1 it takes about 134 such frames to reach 0.2.
				Blood.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Blood.GetComponent<tk2dSprite>().color.a - 0.006f);
			}
			else
			{
				Debug.Log(count);
				Blood.GetComponent<BoxCollider>().enabled = false;
				Blood.SetActive(false);
				Destroy(DustPointer);
				isDone = true;
				gameObject.GetComponent<AudioSource>().enabled = false;
				gameObject.GetComponent<MeshRenderer>().enabled = false;

				onComplete();
			}
		}
		else
        {
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
	}

	public void DestroyTissue()
    {
		Destroy(TissueBox);
    }

	void onComplete()
    {
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		NextTool.SetActive(true);
		iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(TissueBox, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyTissue"));
	}
}
