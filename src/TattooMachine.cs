/*
 * Drags the tattoo tool over the patient. Touching a tagged mask piece hides it and starts the
 * tool's sound, and touching each tagged end collider fills the progress bar by one step. Start
 * gathers both tag sets and empties the bar, while pressing and releasing tilt the tool and show
 * or hide the bar. At the thirteenth end collider, OpenCamera locks dragging and swaps the mask
 * for the skin parts. After a short delay, AllDone slides the tool off to the left and brings the
 * forceps in.
 */
using UnityEngine;

public class TattooMachine : MonoBehaviour
{
    public GameObject Forcep;
    public GameObject SkinParts;
    public GameObject maskOBJ;
    /// <summary>
    /// Start fills this from every object tagged Mask, so any value set in the inspector is
    /// replaced.
    /// </summary>
    public GameObject[] Mask;
    public GameObject[] EndCollider;
    public GameObject Clone;
    public GameObject PBar;
  
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    private bool isDone;
    public int count;
    bool isDragging;
    bool IsDone;

    // Use this for initialization
    void Start()
    {
        maskOBJ.SetActive(true);
        // The bar's first child is its fill. A Y scale of 0 shows it empty, and each end collider
        // adds 0.2, up to 1 for full.
        PBar.transform.GetChild(0).localScale = new Vector3(1, 0, 1);
        Mask = GameObject.FindGameObjectsWithTag("Mask");
        EndCollider = GameObject.FindGameObjectsWithTag("Collider");
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {     
        if (!isDone)
        {
            PBar.SetActive(true);
            iTween.RotateTo(gameObject, iTween.Hash("z", 20f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Offset keeps the grab point under the pointer. ScreenToWorldPoint with z 0 gives the
            // world point under the pointer, and OnMouseDrag adds Offset back so the tool's pivot
            // doesn't jump to the pointer.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        }
    }
    void OnMouseUp()
    {
        if (!isDone)
        {
            PBar.SetActive(false);

            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Snaps the tool back to its resting point, the same one OpenCamera uses.
            gameObject.transform.position = new Vector3(0f, -3.91f, -0.85f);
           
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }
    void OnMouseDrag()
    {
        // OpenCamera sets this flag, so the tool stops following the pointer once the work is
        // finished.
        if (isDragging)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 destination = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = destination;
        for (int i = 0; i < Mask.Length; i++)
        {
            // The box on the tool's first child is the part that touches. A mask piece only counts
            // while its own box is enabled.
            if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Mask[i].GetComponent<BoxCollider>().bounds) && Mask[i].GetComponent<BoxCollider>().enabled)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                Mask[i].SetActive(false);
            }
        }
        for (int a = 0; a < EndCollider.Length; a++)
        {
            if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(EndCollider[a].GetComponent<BoxCollider>().bounds) && EndCollider[a].GetComponent<BoxCollider>().enabled)
            {
                // The handler runs every frame while the tool is held, so disabling the collider
                // right after counting it makes each end collider count only once.
                count++;
                EndCollider[a].GetComponent<BoxCollider>().enabled = false;
                Debug.Log(count);
                PBar.transform.GetChild(0).transform.localScale = new Vector3(1, Mathf.Min(PBar.transform.GetChild(0).transform.localScale.y + 0.2f, 1f), 1);
                if (count == 13)
                {
                    PBar.SetActive(false);
                    OpenCamera();
                }

            }
        }
    }
    public void OpenCamera()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        isDragging = true;
        isDone = true;
        maskOBJ.SetActive(false);
        SkinParts.SetActive(true);
        gameObject.transform.position = new Vector3(0f, -3.91f, -0.85f);

        // AllDone runs 0.3 seconds later, after the skin parts have been shown.
        Invoke("AllDone", 0.3f);
    }
    public void AllDone()
    {
        Forcep.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Forcep, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
    }
}
