/*
 * Places an electrode on a fixed spot, then runs a timed sequence on StethoMachine's child 0
 * before handing over to OxiMask. Dragging into Pointer, which is set to (0.7, -0.34) on press,
 * locks input and slides StethoMachine in. It also chains Invoke calls: ShowCurrent 0.8 s after
 * the hit, OnComplete 5 s after that, and onDone 1 s later.
 */
using UnityEngine;

public class ElectrodeScript : MonoBehaviour
{

	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone, isDragging;
	public GameObject StethoMachine, Pointer, StarParticle, OxiMask, Mask;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnMouseDown()
	{
		if (!IsDone)
		{
			gameObject.GetComponent<ScaleTo>().enabled = false;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			Pointer.SetActive(true);
			Pointer.transform.position = new Vector3(0.7f, -0.34f, 0f);
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			Offset = gameObject.transform.position -
				Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}

	void OnMouseUp()
	{
		if (!IsDone)
		{
			gameObject.GetComponent<ScaleTo>().enabled = true;
			Pointer.SetActive(false);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			iTween.MoveTo(gameObject, new Vector3(0f, -3.84f, 0f), 0.2f);
		}
	}

	void OnMouseDrag()
	{
		if (isDragging)
			return;
		var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

		var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
		transform.position = curPosition;


		// This tests this object's own BoxCollider; the mouse events above also need a collider on
		// this object.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			IsDone = true;
			isDragging = true;
			iTween.MoveTo(StethoMachine, iTween.Hash("x", -2.33f, "time", 0.8f, "easetype", iTween.EaseType.linear));
			gameObject.transform.position = Pointer.transform.position;
			Pointer.SetActive(false);
			// The 0.8 s delay matches the StethoMachine slide time, so child 0 appears once the
			// machine has arrived.
			Invoke("ShowCurrent", 0.8f);

		}
	}

	public void ShowCurrent()
	{
		StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = true;
		StethoMachine.transform.GetChild(0).gameObject.SetActive(true);
		Invoke("OnComplete", 5f);
	}

	public void OnComplete()
	{
		StethoMachine.transform.GetChild(0).gameObject.SetActive(false);
		StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = false;
		StarParticle.SetActive(false);
		StarParticle.SetActive(true);
		iTween.MoveTo(StethoMachine, iTween.Hash("x", -8f, "time", 0.8f, "easetype", iTween.EaseType.linear));
		// StethoMachine and the electrode leave while OxiMask slides to x 0. onDone runs just
		// after these 0.8 s slides end.
		iTween.MoveTo(gameObject, iTween.Hash("x", -5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
		Invoke("onDone", 1f);
		iTween.MoveTo(OxiMask, iTween.Hash("x", 0f, "time", 0.8f, "easetype", iTween.EaseType.linear));
	}

	public void onDone()
	{
		Mask.SetActive(false);
		// The electrode is parked off screen before it is deactivated.
		gameObject.transform.position = new Vector3(-8f, -2.6f, 0f);
		gameObject.SetActive(false);
	}
}
