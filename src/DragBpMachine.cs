/*
 * Runs the blood-pressure cuff drag. Pressing shows a Pointer placed for the chosen character, and
 * dragging the cuff onto it hides the cuff's mesh and shows the BpMachine in its place. ShowBpAnim
 * turns the machine's dial 45 degrees per call; after eight calls RemoveMachine brings the cuff
 * back, and that move's callback plays the stars, slides Cotton in and removes this script.
 * iscollide keeps a release after the drop from sending the cuff back.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBpMachine : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject BpMachine,Cotton,Pointer, StarParticle;
    private bool isDrag, iscollide;
    private int count;
    private void OnMouseDown()
    {
        if (!iscollide)
        {
            gameObject.GetComponent<ScaleTo>().enabled = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.SetActive(true);
            // Positions exist for characterID 0, 1 and 2; any other ID leaves the Pointer where it
            // was.
            if (GameManager.Instance.characterID == 2)
            {
                Pointer.transform.position = new Vector3(1.68f, -1.12f, 0);
            }
            if (GameManager.Instance.characterID == 1)
            {
                Pointer.transform.position = new Vector3(1.62f, -1.79f, 0);
            }
            if (GameManager.Instance.characterID == 0)
            {
                Pointer.transform.position = new Vector3(1.38f, -1.19f, 0);
            }
        }
    }


    private void OnMouseUp()
    {
        if (!iscollide)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            // Returns the cuff to its resting spot at y -4.14 when it is released before reaching
            // the target.
            iTween.MoveTo(gameObject, new Vector3(0, -4.14f, 0), 0.3f);
            Pointer.SetActive(false);
        }
       
    }

    private void OnMouseDrag()
    {
        if (isDrag) { return; }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // Once the bounds overlap, isDrag makes every later drag frame return early, so this block
        // runs once for the cuff.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;
            if (GameManager.Instance.characterID == 2)
            {
                Pointer.transform.position = BpMachine.transform.GetChild(1).position;
                BpMachine.transform.position = new Vector3(2.13f, 0.765f, 0);
                BpMachine.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
                if (GameManager.Instance.characterID == 0)
                {
                    Pointer.transform.position = BpMachine.transform.GetChild(1).position;
                    BpMachine.transform.position = new Vector3(1.84f, 0.765f, 0);
                    BpMachine.SetActive(true);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
                
                if (GameManager.Instance.characterID == 1)
                {
                    Pointer.transform.position =new Vector3(2.53f, -0.22f, 0);
                    BpMachine.transform.position = new Vector3(2.01f, 0.19f, 0);
                    BpMachine.SetActive(true);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
            else
            {
                Pointer.transform.position = BpMachine.transform.GetChild(1).position;
                BpMachine.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    public void ShowBpAnim()
    {
        // Rotation is relative to the dial's current z angle, so repeated calls keep turning it:
        // eight calls of 45 degrees come to a full 360.
        iTween.RotateTo(BpMachine.transform.GetChild(0).gameObject, iTween.Hash("z", BpMachine.transform.GetChild(0).localRotation.eulerAngles.z - 45, "time", 0.5f, "easetype", iTween.EaseType.linear));
        count++;
        // Exactly 8 triggers removal; the half-second delay equals the duration of the last dial
        // tween.
        if (count == 8)
        {
            Invoke("RemoveMachine", 0.5f);
        }
    }

    public void RemoveMachine()
    {
        // The cuff tweens back near its tray; onComplete runs only when this move finishes.
        iTween.MoveTo(gameObject, iTween.Hash("x",-0.1751425f,"y",-3.81f,"time",0.4f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
        Pointer.SetActive(false);
        // Re-shows the cuff mesh hidden on drop and hides the machine.
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        BpMachine.SetActive(false);
    }

    void onComplete()
    {
        // Deactivating first means SetActive(true) re-enables the particles even if they were
        // already active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Cotton, iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragBpMachine>());
    }
}
