/*
 * Drives a drag-to-stitch needle through nine stitches over three wounds. A press shows the
 * NeedelPoint target, and a drag moves the needle under the pointer. When its box collider
 * overlaps the target's enabled box collider, a case chosen by count places needle and target and
 * tweens the needle sideways with iTween. iTween then calls onComplete by name, which advances the
 * stitch sprites and returns the needle to rest; the ninth stitch calls onCompleteLast, which
 * plays the stars and brings in the bandage.
 */
using UnityEngine;

public class NeedelScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject Bandage;
    public GameObject NeedelPoint;
    public GameObject WoundS;
    /// <summary>
    /// 1-based wound number; values 1 to 3 select children 0 to 2 of WoundS in onComplete, and
    /// counts 3 and 6 of OnMouseDrag advance it.
    /// </summary>
    private int WoundCount=1;
    /// <summary>
    /// Index of the visible stitch stage inside the current wound group, reset to 0 when a new
    /// wound starts; each group is stepped from 0 up to 3, so each needs at least four children.
    /// </summary>
    int stitchcount=0;

    Vector3 ScreenPoint;
    Vector3 Offset;
    /// <summary>
    /// Stitches finished, 0 to 8; it selects the placement case in OnMouseDrag and in this class is
    /// incremented only by onComplete and onCompleteLast.
    /// </summary>
    public int count=0;
    



    /// <summary>
    /// True from a hit until onComplete; while set, OnMouseDown and OnMouseUp do nothing, so a
    /// release during the stitch tween doesn't snap the needle away.
    /// </summary>
    bool IsDone=false;
    /// <summary>
    /// Set on a hit so later drag events don't fight the tween; cleared by the next press once
    /// IsDone is false again.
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
            NeedelPoint.SetActive(true);
        WoundS.SetActive(true);
        IsDone = false;
        isDragging = false;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        //convert current needle world position to screen position

                ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        //calculate the offset from the position of the needle to the mouse press

                Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
                // The ScaleTo component stays off while the needle is held and is turned back on
                // by OnMouseUp or onComplete.
                gameObject.GetComponent<ScaleTo>().enabled = false;
        }

    }


    void OnMouseUp()
    {
        // A release without a hit returns the needle to its rest pose at (0,-4.35), scale 0.7, z
        // rotation 50, the same pose onComplete sets.
        if(!IsDone)
        {
            NeedelPoint.SetActive(false);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 50.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(0, -4.35f, 0);
        gameObject.GetComponent<ScaleTo>().enabled = true;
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
        // Adding Offset keeps the grabbed spot under the pointer: needle at (0,-4.35) pressed
        // where the pointer maps to (0.2,-4.0) gives Offset (-0.2,-0.35), and that gap is kept
        // while dragging.
        transform.position = Curposworld;

        // The hit test compares axis-aligned bounds, and the target's collider must also be
        // enabled.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(NeedelPoint.GetComponent<BoxCollider>().bounds) && NeedelPoint.GetComponent<BoxCollider>().enabled)
        {
            // The stitching sound is tied to the AudioSource being enabled; onComplete and
            // onCompleteLast disable it.
            gameObject.GetComponent<AudioSource>().enabled = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 90.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            IsDone = true;
            isDragging = true;

            // The cases are separate ifs, but count doesn't change here, so at most one runs; each
            // sets a stitch start, hides the target and tweens local x over one second.
            if (count == 0 )
            {
                
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
                NeedelPoint.SetActive(false);
                gameObject.transform.position = new Vector3(1.77f, 2.33f, 0);
                // iTween sends onComplete by name to this object when the move ends, so renaming
                // that method stops the sequence.
                iTween.MoveTo(gameObject, iTween.Hash("x", 0.13f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
            }

            if(count == 1)
            {
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
                NeedelPoint.SetActive(false);
                gameObject.transform.position = new Vector3(1.77f, 2.07f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.21f, "time", 1.0f, "easetype", iTween.EaseType.linear,"islocal",true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
            }
            if (count == 2)
            {
                // Instead of lowering, the target jumps to a fixed point for the next stitch,
                // which starts the second wound.
                NeedelPoint.transform.position = new Vector3(-0.86f, 1.11f, 0);
                NeedelPoint.SetActive(false);
                gameObject.transform.position = new Vector3(1.95f, 1.75f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.21f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
            }
            if (count == 3)
            {
                // The wound switch happens before the tween, so onComplete works in the new group
                // starting at stage 0.
                WoundCount++;
                stitchcount = 0;

                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
                NeedelPoint.SetActive(false);
                gameObject.transform.position = new Vector3(0.24f, 1.01f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", -1.08f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
            }
            if (count == 4)
            {
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
                NeedelPoint.SetActive(false);
                gameObject.transform.position = new Vector3(0.27f, 0.8f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", -1.8f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
            }
            if (count == 5)
            {
                NeedelPoint.SetActive(false);
                // The target jumps to a fixed point for the next stitch, which starts the third
                // wound.
                NeedelPoint.transform.position = new Vector3(1.53f, 0.53f, 0);
                gameObject.transform.position = new Vector3(0.27f, 0.46f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", -1.8f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
            }
            if (count == 6)
            {
                WoundCount++;
                stitchcount = 0;


                NeedelPoint.SetActive(false);
                gameObject.transform.position= new Vector3(2.52f, 0.46f, 0);
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", 0.77f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true,   "oncomplete", "onComplete", "oncompletetarget",gameObject));
            }
            if (count == 7)
            {
                gameObject.transform.position = new Vector3(2.52f,0.18f,0);
                NeedelPoint.SetActive(false);
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
                iTween.MoveTo(gameObject, iTween.Hash("x", 0.77f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal",true,  "oncomplete", "onComplete", "oncompletetarget",gameObject));
            }
            if (count == 8)
            {
                gameObject.transform.position = new Vector3(2.52f,-0.12f,0);
                NeedelPoint.SetActive(false);
                NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 0.3f, 0);
               // The last stitch ends in onCompleteLast instead of onComplete.
               iTween.MoveTo(gameObject, iTween.Hash("x", 0.77f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onCompleteLast", "oncompletetarget", gameObject));
            }


        }



    }

    /// <summary>
    /// Trace for the first stitch: WoundCount 1, stitchcount 0, so child 0 of WoundS hides its
    /// stage 0, stitchcount and count become 1, and stage 1 is shown.
    /// </summary>
    public void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;

        if (WoundCount == 1)
                        WoundS.transform.GetChild(0).transform.GetChild(stitchcount).gameObject.SetActive(false);
                    if (WoundCount == 2)
                        WoundS.transform.GetChild(1).transform.GetChild(stitchcount).gameObject.SetActive(false);

                    if (WoundCount == 3)
                        WoundS.transform.GetChild(2).transform.GetChild(stitchcount).gameObject.SetActive(false);
        stitchcount++;
                    count++;

                    if (WoundCount == 1)
                        WoundS.transform.GetChild(0).transform.GetChild(stitchcount).gameObject.SetActive(true);
                    if (WoundCount == 2)
                        WoundS.transform.GetChild(1).transform.GetChild(stitchcount).gameObject.SetActive(true);

                    if (WoundCount == 3)
                        WoundS.transform.GetChild(2).transform.GetChild(stitchcount).gameObject.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", 50.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(0, -4.35f, 0);
        // Clearing IsDone reopens press handling for the next stitch.
        IsDone = false;
        gameObject.GetComponent<ScaleTo>().enabled = true;
    }

    public void onCompleteLast()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        // Reached only from count 8, in the third wound, so group index 2 is used directly; with
        // stitchcount 2 it hides stage 2 and shows stage 3.
        WoundS.transform.GetChild(2).transform.GetChild(stitchcount).gameObject.SetActive(false);
        count++;
        stitchcount++;
        WoundS.transform.GetChild(2).transform.GetChild(stitchcount).gameObject.SetActive(true);
        // Turning the particles off before on makes them activate anew even if already active.
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);

        // The needle is hidden for good while the bandage is shown and slid to x 0 over 0.7
        // seconds.
        gameObject.SetActive(false);
        Bandage.SetActive(true);
        iTween.MoveTo(Bandage, iTween.Hash("x", 0.0f, "time", 0.7f,  "easetype", iTween.EaseType.linear));
    }
}
