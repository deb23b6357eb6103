/*
 * Shrinks three bumps as the player rubs the ice bag over them. Pressing shows the bump markers
 * and straightens the bag. While the bag is dragged, each active bump it overlaps plays the sound
 * and loses 0.008 of scale per frame, and a bump at or below 0.4 is hidden. The third hidden bump
 * ends the task: the next tool slides in, the bag slides away, and onComplete replays the stars
 * and destroys the bumps and the bag.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragIceBag : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject bumps;
    public GameObject bumsPointers;
    public GameObject StarParticles;
    public GameObject NextTool;
    bool isDone;
    /// <summary>
    /// Number of bumps already cleared. The clear that finds it at 2 is the last one.
    /// </summary>
    int count;

    void OnMouseDown()
    {
        if (isDone)
            return;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        bumsPointers.SetActive(true);
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
        GetComponent<ScaleTo>().enabled = false;
    }
    void OnMouseUp()
    {
        if (!isDone)
        {
            iTween.MoveTo(gameObject, new Vector3(0f, -4.14f, 0f), 0.2f);
            bumsPointers.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = false;
            // Turns the bag back to its resting angle of -90 degrees.
            iTween.RotateTo(gameObject, iTween.Hash("z", -90f, "time", 0.3f));
            GetComponent<ScaleTo>().enabled = true;
        }      
    }
    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 destination = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = destination;
        for (int i = 0; i < bumps.transform.childCount; i++)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(bumps.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && bumps.transform.GetChild(i).gameObject.activeSelf)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                // For example, a bump at scale 1 needs about 75 frames of contact at 0.008 a frame
                // to reach 0.4. The next frame then hides it.
                if (bumps.transform.GetChild(i).transform.localScale.x > .4)
                {
                    bumps.transform.GetChild(i).transform.localScale = new Vector3(bumps.transform.GetChild(i).transform.localScale.x - .008f, bumps.transform.GetChild(i).transform.localScale.y - .008f, 0);
                }
                else
                {
                    bumps.transform.GetChild(i).gameObject.SetActive(false);
                    // Checked before count++, so the clears with count at 0 and 1 only hide their
                    // marker, and the one with count at 2 finishes: three bumps in all.
                    if (count == 2)
                    {
                        // isDone stops further drag updates and makes the release skip its reset,
                        // so the exit animation isn't undone.
                        isDone = true;
                        NextTool.SetActive(true);
                        Destroy(bumsPointers);
                        gameObject.GetComponent<AudioSource>().enabled = false;
                        iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
                    }
                    else
                    {
                        // Hides the marker child with the same index as the bump, so the children
                        // of bumsPointers must line up with those of bumps.
                        bumsPointers.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                        count++;
                    }
                }
                
            }
        }
    }
    void onComplete()
    {
       StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        Destroy(bumps);
        Destroy(gameObject);
    }
}
