/*
 * Drives the spray step: dragging the spray so its hit-area child overlaps foam pieces makes each
 * piece pop in and disables its collider, which the razor step later reads as sprayed. When all
 * pieces are covered it plays stars, shows the razor, grows the first ear-foam piece, and slides
 * the spray out while the razor slides in. The razor's arrival calls onComplete here, which hides
 * the current character's hair and destroys the spray.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpray : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject foam;
    public GameObject Earfoam;
    public GameObject Hairs;
    public GameObject Razor;
    public GameObject StarParticles;


    bool isDone = false;
    int count;

    void OnMouseDown()
    {
        if (isDone == false)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 30);
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }
    }

    void OnMouseUp()
    {
        if (isDone == false)
        {
            iTween.MoveTo(gameObject, new Vector3(0, -3.21f, 0), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    void OnMouseDrag()
    {
        if (isDone == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        for (int i = 0; i < foam.transform.childCount; i++)
        {
            // Overlap is tested with child 1's collider, and a piece qualifies only while its
            // collider is still enabled, so disabling it below counts it once.
            if (gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(foam.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled == true)
            {
                // Pieces past index 75 also grow an ear-foam piece, chosen by counting back from
                // the foam's child count: with 80 foam children, i = 76 picks ear-foam child 4 and
                // i = 79 picks child 1. Ear-foam child 0 is never reached here, and it is grown on
                // completion instead.
                if (i > 75)
                {
                    Earfoam.transform.GetChild(foam.transform.childCount - i).transform.localScale = new Vector3(0, 0, 0);
                    Earfoam.transform.GetChild(foam.transform.childCount - i).GetComponent<MeshRenderer>().enabled = true;
                    iTween.ScaleTo(Earfoam.transform.GetChild(foam.transform.childCount - i).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                // Scaling from zero up to one with the renderer switched on gives the pop-in
                // effect.
                foam.transform.GetChild(i).transform.localScale = new Vector3(0, 0, 0);
                foam.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
                iTween.ScaleTo(foam.transform.GetChild(i).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                count++;
            }
        }

        if (count == foam.transform.childCount)
        {
            StarParticles.SetActive(false);
            StarParticles.SetActive(true);
            Razor.SetActive(true);
            Earfoam.transform.GetChild(0).transform.localScale = new Vector3(0, 0, 0);
            Earfoam.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            iTween.ScaleTo(Earfoam.transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            isDone = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // The completion callback rides on the razor's tween but targets this object, so
            // onComplete runs here once the razor reaches x = 0.
            iTween.MoveTo(Razor, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }
    }


    void onComplete()
    {
        // characterID picks the same child of Hairs that ShavingScene activates at start.
        Hairs.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
        Destroy(gameObject);
    }


}
