/*
 * Handles a one-time drag of the stethoscope onto StethoPoint. On overlap it locks input, snaps
 * the scope to a fixed spot and slides StethoMachine in. After 0.8 seconds ScaleHeart pulses the
 * machine's first child with sound for five seconds. OnComplete then replays the stars, slides
 * machine and scope off and brings BPMachine to x 0, and onDone parks and hides the scope a second
 * later.
 */
using UnityEngine;


public class StethoScript : MonoBehaviour
{
    public GameObject BPMachine;
    public GameObject StethoMachine;
    public GameObject StethoPoint;
    Vector3 ScreenPoint;
    public GameObject StarParticle;
    Vector3 Offset;
    bool IsDone = false;
    /// <summary>
    /// IsDone and isDragging are set on a hit and never cleared in this class, so the scope can be
    /// placed only once.
    /// </summary>
    bool isDragging;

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
        if(!IsDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            StethoPoint.SetActive(true);
            // The target is put back at the same fixed point on every press.
            StethoPoint.transform.position = new Vector3(.7f, -0.34f, 0);
            //convert current stethoscope world position to screen position

                    ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            //calculate the offset from the position of the stethoscope to the mouse press

                    Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        }

    }

    void OnMouseUp()
    {
        if(!IsDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            StethoPoint.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            // A release without a hit returns the scope to its rest spot at (0,-4.39), scale 0.9.
            iTween.MoveTo(gameObject, new Vector3(0, -4.39f, 0), 0.2f);
        }

    }
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        //track mouse position

        Vector3 CurrentposScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        //convert screen position to world position

       

        Vector3 Curposworld = Camera.main.ScreenToWorldPoint(CurrentposScreen) + Offset;
        transform.position = Curposworld;

        // The hit test compares axis-aligned bounds of the two box colliders.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            isDragging = true;
            iTween.MoveTo(StethoMachine, iTween.Hash("x", 2.26f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            
            gameObject.transform.position = new Vector3(0.61f, -1.3f, 0);
            StethoPoint.SetActive(false);

            // The 0.8-second delay matches the machine's slide-in time.
            Invoke("ScaleHeart", 0.8f);
        }
    }
    public void ScaleHeart()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = true;
        // pingPong scales toward 0.8 and back repeatedly, giving a beat.
        iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        Invoke("OnComplete",5f);
    }

    public void OnComplete()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(StethoMachine, iTween.Hash("x", 5, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        // onDone runs one second later, after the 0.8-second slide-off has ended.
        Invoke("onDone", 1);
        iTween.MoveTo(BPMachine, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));

    }

    public void onDone()
    {
        gameObject.transform.position = new Vector3(-8, -2.6f, 0);
        gameObject.SetActive(false);
        
    }
}
