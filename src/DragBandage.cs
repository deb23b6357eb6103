/*
 * Applies three bandage strips one after another. A press enlarges the bandage and places the
 * pointer beside the current strip. Dragging onto the pointer locks the bandage and slides it to
 * the matching final position, while the strip scales up in Y over two seconds. When that scale
 * finishes, openDrag either returns the bandage for the next strip or, after the third strip, runs
 * onComplete, which shows the buttons and balloons, replays the stars and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBandage : MonoBehaviour
{
    public GameObject Backbutton;
    public GameObject NextButton;
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject BanApply;
    /// <summary>
    /// Index of the current strip among the children of BanApply and FinalPosition. It takes the
    /// values 0, 1 and 2, so both need at least three children.
    /// </summary>
    private int count;
    bool isDrag;
    bool isColide;
    public GameObject Baloons;
    public GameObject FinalPosition;
    public GameObject StarParticle;

    void OnMouseDown()
    {
        if (!isColide)
        {
            // Each new grab must clear isDrag, because the previous strip left it set.
            isDrag = false;
            Debug.Log(count);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            Pointer.transform.position = BanApply.transform.GetChild(count).transform.position + new Vector3(0.5f, 0.2f, 0f);
            Pointer.SetActive(true);
            GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        // Skipped once the bandage has reached the pointer, so releasing it doesn't pull it back
        // while the strip animates.
        if (!isDrag)
        {

            gameObject.transform.localScale = new Vector3(1, 1, 1);
            iTween.MoveTo(gameObject, new Vector3(0f, -4.09f, 0f), 0.2f);
            Pointer.SetActive(false);
            GetComponent<ScaleTo>().enabled = true;
        }      
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 destination = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = destination;
        
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            isColide = true;
          Pointer.SetActive(false);
            gameObject.transform.position = Pointer.transform.position;
            iTween.MoveTo(gameObject, iTween.Hash("x", FinalPosition.transform.GetChild(count).transform.position.x, "y", FinalPosition.transform.GetChild(count).transform.position.y, "time", 2f, "easetype", iTween.EaseType.linear));
            // When the strip's scale finishes, it calls openDrag on this object. That is the only
            // way the bandage is freed for the next strip.
            iTween.ScaleTo(BanApply.transform.GetChild(count).gameObject, iTween.Hash("y", 1f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openDrag"));
        }
    }
    public void openDrag()
    {
        // With count at 0 or 1 the bandage returns for another strip. The call with count at 2
        // ends the task, so three strips are laid in all.
        if (count < 2)
        {
            isColide = false;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            iTween.MoveTo(gameObject, new Vector3(0f, -4.09f, 0f), 0.2f);
            Pointer.SetActive(false);
            GetComponent<ScaleTo>().enabled = true;
            count = count + 1;
        }
        else
        {
            onComplete();
        }
    }
    void onComplete()
    {
        Backbutton.SetActive(true);
        Baloons.SetActive(true);
        NextButton.SetActive(true);
        // Turning the effect off and then on restarts it, even if it was already active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.52f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
        // Only this script is removed, so the bandage object stays and finishes its slide off to
        // the left.
        Destroy(gameObject.GetComponent<DragBandage>());
    }
}
