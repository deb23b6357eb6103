/*
 * Places the electrode and ends the X-ray step. Dragging the electrode onto the Pointer snaps it
 * there, and if the second electrode already sits at (0.82, 0.89) the Machine slides in while
 * Update fades Background in. The machine move's callback shows the X-ray and, a second later, the
 * pulsing X-ray pointer; then RemoveMachine and onComplete clear the machine, both electrodes and
 * the background and bring the bottle, picker and cotton on screen.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode1 : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer,ElectrodeAfterPick2,Background,Machine,Xray,XrayPointer,Bottle,Picker,Cotton,ToolParticle;
    /// <summary>
    /// isDrag locks the electrode after it snaps; isMachine starts the background fade in Update.
    /// </summary>
    private bool isDrag, isMachine;
    private void OnMouseDown()
    {
        if (!isDrag)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.transform.position = new Vector3(-1.02f, 0.6f, 0);
            gameObject.GetComponent<ScaleTo>().enabled = false;
            Pointer.SetActive(true);
        }
    }

    private void OnMouseUp()
    {
        if (!isDrag)
        {
            // A release before reaching the target sends the electrode back to (-0.9, -3.67).
            iTween.MoveTo(gameObject, iTween.Hash("x", -0.9f, "y", -3.67f, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    public void ShowXrayAnim()
    {
      Xray.SetActive(true);
      Invoke("ShowXrayPointer",1f);
    }

    public void ShowXrayPointer()
    {
        XrayPointer.SetActive(true);
        // The pingPong loop keeps the pointer pulsing; its oncomplete is what leads on to
        // RemoveMachine.
        iTween.ScaleTo(XrayPointer, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "oncompleteTarget", gameObject, "oncomplete", "RemoveMachine"));
    }

    public void RemoveMachine()
    {
        // Moves Machine to x -0.3 again over 2 seconds; the end of this move is what calls
        // onComplete.
        iTween.MoveTo(Machine, iTween.Hash("x", -0.3f, "time", 2f, "easetype", iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","onComplete"));
    }
    private void OnMouseDrag()
    {
        if (isDrag) { return; }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Pointer.SetActive(false);
            gameObject.transform.position = Pointer.transform.position;
            // Without the second electrode at exactly that spot, the first one still locks in
            // place but the machine never arrives.
            if (ElectrodeAfterPick2.transform.position.x == 0.82f)
            {
                if (ElectrodeAfterPick2.transform.position.y == 0.89f)
                {
                    iTween.MoveTo(Machine, iTween.Hash("x",-0.3f,"time",1f,"easetype",iTween.EaseType.linear,"oncompleteTarget",gameObject,"oncomplete","ShowXrayAnim"));
                    isMachine = true;
                }
            }
            isDrag = true;
        }
    }

    void Update()
    {
        if (isMachine)
        {
            if (Background.GetComponent<tk2dSprite>().color.a < 1)
            {
                // Adds 0.01 alpha per frame, so from 0 the background is fully opaque after about
                // 100 frames; it stops growing at 1.
                Background.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Background.GetComponent<tk2dSprite>().color.a + 0.01f);
            }
        }
    }

    void onComplete()
    {
        ToolParticle.SetActive(false);
        ToolParticle.SetActive(true);
        Background.SetActive(false);
        iTween.MoveTo(Machine, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(ElectrodeAfterPick2, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Bottle, iTween.Hash("x", -2.09f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Picker, iTween.Hash("x", 1.66f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Cotton, iTween.Hash("x", -0.33f, "time", 1f, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragElectrode1>());
    }
}
