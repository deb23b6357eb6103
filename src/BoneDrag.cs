/*
 * Lets each bone be dragged onto a tray: a press slides the tray in, a release snaps the bone back
 * to Xpos, Ypos and slides the tray away, and touching the tray during a drag places the bone.
 * Every instance adds to the shared GameManager.Instance.BoneCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoneDrag : MonoBehaviour
{
    public GameObject NextButton;
    public GameObject BaloonPart;
    /// <summary>
    /// Index of the tray child that is shown when this bone is placed.
    /// </summary>
    public int child;

    public GameObject Tray;
    private Vector3 ScreenPoint;
    private Vector3 Offset;

    /// <summary>
    /// World position the bone returns to when it is released.
    /// </summary>
    public float Xpos, Ypos;
    public bool IsDone;
    int count;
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
        if (IsDone == false)
        {
            gameObject.GetComponent<ScaleTo>().enabled = false;
            ScreenPoint = Camera.main.WorldToScreenPoint(transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            iTween.MoveTo(Tray, iTween.Hash("x", -1.70f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        }

    }

    void OnMouseUp()
    {
        if (IsDone == false)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            gameObject.transform.position = new Vector3(Xpos, Ypos);
            iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        }
    }

    void OnMouseDrag()
    {
        if (isDragging == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // Placement needs only an overlap with the enabled tray collider during the drag, with no
        // check on release.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && Tray.GetComponent<BoxCollider>().enabled == true)
        {
            // IsDone stops press and release handling and isDragging stops drag handling, so each
            // bone is counted once.
            IsDone = true;
            isDragging = true;
            gameObject.GetComponent<ScaleTo>().enabled = false;
            Tray.transform.GetChild(child).gameObject.SetActive(true);
            gameObject.GetComponent<BoxCollider>().enabled = false;
            this.gameObject.SetActive(false);
            GameManager.Instance.BoneCount = GameManager.Instance.BoneCount + 1;
            // The count is shared by all bones, so the finish runs only for the drop that brings
            // the total to exactly 13.
            if (GameManager.Instance.BoneCount == 13)
            {
                iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                NextButton.SetActive(true);
                BaloonPart.SetActive(true);
                print("AllBonesPicked");
            }
        }
    }

}
