/*
 * Runs a three-step bandage drag. Each press shows a Pointer target for the current step, and
 * dragging the bandage onto it snaps it in place and grows the matching BanApply child; that
 * tween's callback advances count. After the third step the balloons, stars and next button appear
 * and the script removes itself. isColide locks the bandage while a step plays, and isDrag stops
 * further dragging and the release reset once the bandage has snapped.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBandage1 : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer,BanApply;
    /// <summary>
    /// Number of finished steps, from 0 to 3; it picks both the pointer position and the BanApply
    /// child, so BanApply needs at least three children.
    /// </summary>
    private int count;
    private bool isDrag,isColide;
    public GameObject Baloons, NextButton,StarParticle;

    private void OnMouseDown() {
        if (!isColide)
        {
            // Cleared here rather than on drop so the snapped state lasts until the next press;
            // isColide must already be false, which openDrag sets.
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            if (count == 0)
            {
                Pointer.transform.position = new Vector3(0.97f, 2.37f, 0);
            }
            else if (count == 1)
            {
                Pointer.transform.position = new Vector3(-0.86f, 1.11f, 0);
            }
            else if (count == 2)
            {
                Pointer.transform.position = new Vector3(1.53f, 0.53f, 0);
            }
            Pointer.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = false;
        }
	}

    private void OnMouseUp()
    {
        // Released without reaching the target: reset scale and rotation and send the bandage back
        // to its tray at y -4.09.
        if (!isDrag)
        {
            gameObject.transform.localScale = new Vector3(1,1,1);
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject, new Vector3(0, -4.09f, 0), 0.2f);
            Pointer.SetActive(false);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }

    public void openDrag()
    {
        // Called by the ScaleTo oncomplete set in OnMouseDrag; for example count 2 becomes 3 and
        // finishes the step sequence, otherwise the bandage returns for the next press.
        count++;
        if (count == 3)
        {
            onComplete();
        }
        else
        {
            isColide = false;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject, new Vector3(0, -4.09f, 0), 0.2f);
            Pointer.SetActive(false);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }

    private void OnMouseDrag()
    {
        if (isDrag) { return; }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            isColide = true;
            Pointer.SetActive(false);

            if (count == 0)
            {
                gameObject.transform.position = new Vector3(1.11f, 2.23f, 0);
            }
            else if (count == 1)
            {
                gameObject.transform.position = new Vector3(-0.71f, 0.97f, 0);
            }
            else
            {
                gameObject.transform.position = new Vector3(1.57f, 0.4f, 0);
            }
            // Slides the bandage 0.6 down while the BanApply strip grows to full height over the
            // same second.
            iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 0.6f, "time", 1f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(BanApply.transform.GetChild(count).gameObject, iTween.Hash("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "openDrag"));
        }
    }

    void onComplete()
    {
        Baloons.SetActive(true);
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.52f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        // Removing only this component lets the object keep sliding to x -8 but stops any further
        // input handling by this script.
        Destroy(gameObject.GetComponent<DragBandage1>());
    }
}
