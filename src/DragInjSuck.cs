/*
 * Drains four wounds with a syringe. Pressing straightens and shrinks the syringe and shows the
 * marker child of each wound. Dragging the syringe's collider onto a wound with a positive X scale
 * pins the syringe under it. Over two seconds the plunger pulls down, the barrel fills and the
 * wound shrinks to zero. When the fill finishes, MoveOut empties the barrel, lifts the plunger and
 * returns the syringe, or after the fourth wound it runs onComplete, which brings in the dropper
 * and destroys the syringe once the dropper arrives.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjSuck : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject InjectionCollider;
    public GameObject Pullar;
    public GameObject Filler;
    public GameObject Wounds;
    public GameObject Droper;
    public GameObject StarParticles;

    bool isDrag;
    bool isFill;
    bool iscollide;
    /// <summary>
    /// Wounds drained so far. OnMouseDrag raises it before the two-second animation, so MoveOut
    /// sees 4 after the fourth wound.
    /// </summary>
    int count;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(.6f,.6f,1f);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
            // Markers are shown on wounds 0 to 3, so Wounds needs at least four children. A
            // drained wound's marker keeps the renderer the drag handler turned off.
            Wounds.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            iTween.RotateTo(gameObject, new Vector3(0, 0, 80.34f), 0.2f);
            GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", -4f, "time", 0.3f));
        }
    }
    public void MoveOut()
    {
        // count reaches 4 only after the fourth wound, so the first three calls reset the syringe
        // and the fourth finishes the task.
        if(count == 4)
        {
            onComplete();
        }
        else
        {
            Filler.transform.localScale = new Vector3(1, 0f, 1f);
            // Adds back the 0.6 the drag handler lowered the plunger by, which restores its
            // starting height.
            Pullar.transform.position = new Vector3(Pullar.transform.position.x, Pullar.transform.position.y + .6f, 0);
            iscollide = false;
            iTween.RotateTo(gameObject, new Vector3(0, 0, 80.34f), 0.2f);
            GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", -4f, "time", 0.3f));
        }
        // Both branches turn the sound off.
        gameObject.GetComponent<AudioSource>().enabled = false;
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 destination = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = destination;
        for (int i =0; i < Wounds.transform.childCount; i ++)
        {
            // A drained wound has been scaled to 0, so this test skips it and each wound counts
            // once.
            if (Wounds.transform.GetChild(i).transform.localScale.x > 0)
            {
                if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    Wounds.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    iscollide = true;
                    isDrag = true;
                    count = count + 1;
                    // Pins the syringe 0.7 below the wound's centre while the wound drains.
                    gameObject.transform.position = new Vector3(Wounds.transform.GetChild(i).transform.position.x,Wounds.transform.GetChild(i).transform.position.y - .7f, 0);
                    iTween.MoveTo(Pullar, iTween.Hash("y", Pullar.transform.position.y - .6f, "time", 2f, "easetype", iTween.EaseType.linear));
                    // Only the filler's scale calls MoveOut. The plunger and wound tweens last the
                    // same two seconds.
                    iTween.ScaleTo(Filler, iTween.Hash("y",1,"time",2f, "easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","MoveOut"));
                    iTween.ScaleTo(Wounds.transform.GetChild(i).gameObject, iTween.Hash("x", 0, "y", 0, "time", 2f, "easetype", iTween.EaseType.linear));
                    gameObject.GetComponent<AudioSource>().enabled = true;
                }
            }
        }
    }
    public void DestroyObect()
    {
        Destroy(gameObject);
    }
    void onComplete()
    {
        Droper.SetActive(true);
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", .5f, "easetype", iTween.EaseType.linear));
        // Once the dropper finishes its half-second slide in, DestroyObect destroys the syringe.
        iTween.MoveTo(Droper, iTween.Hash("x", 0f, "time", .5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
