/*
 * Tapping the object hides it, shows OffButton, plays its clip and turns on child 2 of OxiScreen;
 * three seconds later AfterMask gives the chosen character its happy face and animation, shows
 * balloons, hides steam, replays the stars and slides the Next button in while mask and screen
 * slide off to x -8.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class OxiScript : MonoBehaviour
{
    public GameObject OxiScreen;
    public GameObject OxiMask;
    public GameObject OffButton; 
    public GameObject Baloons;
    public GameObject NextButton;
    public GameObject HappyFace;
    public GameObject Characters;
    public GameObject SadFace;
    public GameObject Steam;

    Vector3 screenPoint;
    public GameObject StarParticles;
    Vector3 offset;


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

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));

        OffButton.SetActive(true);
        gameObject.SetActive(false);
        // PlayClipAtPoint is used because the object was just deactivated, and an AudioSource on
        // an inactive object can't play.
        AudioSource.PlayClipAtPoint(gameObject.GetComponent<AudioSource>().clip, gameObject.transform.position);
        OnMask();
    }
    public void OnMask()
    {
        OxiScreen.transform.GetChild(2).gameObject.SetActive(true);
        Invoke("AfterMask", 3f);
    }
    public void AfterMask()
    {
        // characterID indexes children of Characters, HappyFace and SadFace alike, so all three
        // must keep the same child order.
        Characters.transform.GetChild((GameManager.Instance.characterID)).transform.GetChild(0).GetComponent<Animator>().enabled = true;
        HappyFace.transform.GetChild((GameManager.Instance.characterID)).gameObject.SetActive(true);
        SadFace.transform.GetChild((GameManager.Instance.characterID)).gameObject.SetActive(false);
        OxiScreen.transform.GetChild(2).GetComponent<AudioSource>().enabled = false;
        Baloons.SetActive(true);
        Steam.SetActive(false);
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.55f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiMask, iTween.Hash("x", -8f, "time", 2f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiScreen, iTween.Hash("x", -8f, "time", 1.0f, "easetype", iTween.EaseType.linear));
    }
}
