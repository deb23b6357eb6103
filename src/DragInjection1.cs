/*
 * Gives the patient one injection. A press shrinks and tilts the syringe and shows the pointer.
 * Dragging the collider onto the pointer locks the syringe, turns it and moves it beside the
 * pointer, and the end of that move calls injectPatient. injectPatient plays the sound, pushes the
 * plunger, empties the barrel and starts Update fading DetEffect, and unless isSkincutting is set
 * it swaps the happy face for the sad one. The end of the plunger's move calls MoveOut, which
 * restores the face, slides the syringe out and the machine light in. onComplete then shows the
 * next button, balloons and stars.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection1 : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject InjectionCollider;
    public GameObject Pullar;
    public GameObject Filler;
    public GameObject Pointer;
    public GameObject DetEffect;
    public GameObject MachineLight;
    public GameObject Baloons;
    public GameObject Next;
    public GameObject HappyFace;
    public GameObject SadFace;
    public GameObject StarParticle;

    bool isDrag;
    bool isFill;
    bool iscollide;
    /// <summary>
    /// When true, injectPatient and MoveOut both skip the face swap, so the faces stay as they are.
    /// </summary>
    public bool isSkincutting;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(.7f, .7f, .7f);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 43.63f), 0.2f);
            Pointer.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            Pointer.SetActive(false);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 90), 0.2f);
            GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", -4.14f, "time", 0.3f));
        }
    }
    public void injectPatient()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        isFill = true;
        if (!isSkincutting)
        {
            // The face used is the child of HappyFace and SadFace at the character's index, so
            // both need one child per character ID.
            HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
            SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        }
        // MoveOut is chained to the plunger's two-second move, so it runs before the filler's
        // 2.3-second emptying ends.
        iTween.MoveTo(Pullar, iTween.Hash("x", Pullar.transform.position.x - 0.45f, "y", Pullar.transform.position.y - 0.3f, "time", 2f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","MoveOut"));
        iTween.ScaleTo(Filler, iTween.Hash("y", 0f, "time", 2.3f, "easetype", iTween.EaseType.linear));
    }
    public void MoveOut()
    {
        if (!isSkincutting)
        {
            HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
            SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
        }
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
        iTween.MoveTo(MachineLight, iTween.Hash("x", 3.55f, "time", 1f, "easetype", iTween.EaseType.linear));
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 destination = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = destination;
        if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            // No shown code clears these flags, so after this point later presses, releases and
            // drags do nothing.
            iscollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            iTween.RotateTo(gameObject, iTween.Hash("z", 124f, "time", 1f, "easetype", iTween.EaseType.linear));
            // The injection starts only when this one-second move ends, through injectPatient.
            iTween.MoveTo(gameObject, iTween.Hash("x", Pointer.transform.position.x + 0.65f, "y", Pointer.transform.position.y + 0.4f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","injectPatient"));
        }
    }
    void Update()
    {
        if (isFill)
        {
            // Alpha falls by 0.007 a frame, so starting from 1 the effect fades out in about 143
            // frames. Clearing isFill then stops the fade.
            if (DetEffect.GetComponent<tk2dSprite>().color.a > 0)
            {
                // Only the alpha is lowered. The colour is reset to white each frame.
                DetEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, DetEffect.GetComponent<tk2dSprite>().color.a -0.007f);
            }
            else
            {
                isFill = false;
            }
        }
    }
    void onComplete()
    {
        iTween.MoveTo(Next, iTween.Hash("x", 2.55f, "time", 1f, "easetype", iTween.EaseType.linear));
        MachineLight.transform.GetChild(0).gameObject.SetActive(true);
        StarParticle.SetActive(false);
        // Turning the effect off and then on restarts the stars.
        StarParticle.SetActive(true);
        Baloons.SetActive(true);
        Destroy(gameObject.GetComponent<DragInjection1>());
    }
}
