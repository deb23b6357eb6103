/*
 * Drives the razor step: dragging the razor over foam pieces that the spray step left with
 * disabled colliders shrinks each one away, and once every piece is shaved it plays the star
 * effect, slides the tissue in and removes itself and the foam. The foam colliders' enabled flag
 * is the marker shared between the steps: disabled means sprayed but not yet shaved, enabled means
 * shaved.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRazor : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject foam;
    public GameObject Tissue;
    public GameObject StarParticles;
    bool isDone = false;
    int count;


    void OnMouseDown()
    {
        if (isDone == false)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the grab point under the finger, so the razor does not jump to put
            // its pivot at the pointer when the drag starts.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }
    }

    void OnMouseUp()
    {
        if (isDone == false)
        {
            // Releasing before the step is done snaps the razor back to its rest spot and restores
            // its idle pose, while count keeps the progress so far.
            iTween.MoveTo(gameObject, new Vector3(0, -4.07f, 0), 0.2f);
            gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 40);
            gameObject.GetComponent<AudioSource>().enabled = false;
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
            // A piece qualifies only while its collider is disabled, and enabling it right away
            // means it is counted once even though the drag keeps overlapping it.
            if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(foam.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled == false)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                foam.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
                iTween.ScaleTo(foam.transform.GetChild(i).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                count++;

            }
        }

        // Equality means every foam child has been shaved, since each child can add to count only
        // once.
        if (count == foam.transform.childCount)
        {
            StarParticles.SetActive(false);
            StarParticles.SetActive(true);
            isDone = true;
            gameObject.GetComponent<AudioSource>().enabled = false;
            Tissue.SetActive(true);
            iTween.MoveTo(Tissue, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // onComplete is called by iTween only after the razor reaches x = -8, so the foam and
            // the razor are destroyed after the exit slide.
            iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }
    }


    void onComplete()
    {
        Destroy(foam);
        Destroy(gameObject);
    }


}
