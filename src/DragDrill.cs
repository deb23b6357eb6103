/*
 * Drills ten holes in order. A press swaps the drill's mesh for its first child, resets its scale
 * and places the pointer on the current hole. Dragging the drill's second child onto the pointer
 * pins the drill beside that hole and scales the hole to full size over two seconds. When that
 * finishes, openDrag advances count and either returns the drill to its rest spot or, after the
 * tenth hole, slides the drill away, brings in the rod and destroys the drill.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragDrill : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Holes;
    public GameObject Rod;
    public GameObject StarParticle;

    /// <summary>
    /// Index of the next hole among the children of Holes, from 0 up to 10.
    /// </summary>
    int count;
    bool isCollide;
    bool isDrag;

    void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            Pointer.transform.position = Holes.transform.GetChild(count).transform.position;
            // The release and openDrag swap the mesh and the first child back, so only one of the
            // two shows at a time.
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            Pointer.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        // isCollide stays set while a hole is being drilled, so releasing doesn't move the drill
        // away mid-animation.
        if (!isCollide)
        {
            iTween.MoveTo(gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            Pointer.SetActive(false);     
        }   
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 destination = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = destination;

        if (gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            iTween.ScaleTo(Holes.transform.GetChild(count).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openDrag"));
            // The drill sits 1.85 to the right of the hole and 0.55 above it for the whole
            // two-second animation.
            gameObject.transform.position = new Vector3(Holes.transform.GetChild(count).gameObject.transform.position.x + 1.85f, Holes.transform.GetChild(count).gameObject.transform.position.y + 0.55f, 0f);
            isCollide = true;
            isDrag = true;
        }
    }
    public void openDrag()
    {
        
        // count is raised before the test. The first nine completions give values 1 to 9 and
        // return the drill, and the tenth gives 10 and ends the task.
        count = count + 1;
        if (count < 10)
        {
            iTween.MoveTo(gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            isCollide = false;
        }
        else
        {
            StarParticle.SetActive(false);
            StarParticle.SetActive(true);
            // The drill is destroyed only when its slide to the left finishes, through onComplete.
            iTween.MoveTo(gameObject, iTween.Hash("x", -8f,"time",0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
            iTween.MoveTo(Rod, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
    void onComplete()
    {
        Destroy(gameObject);
    }
}
