/*
 * Drives the ear-wiping step: while the tissue is dragged over ear-foam pieces, each overlapping
 * piece fades a little on every drag frame until it is switched off. When all the pieces are gone
 * it shows the balloons and stars, slides Next in and the tissue box out, and the box's tween then
 * destroys the box through DestroyTissue.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTissue : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject TissueBox;
    public GameObject EarFoam;
    public GameObject StarParticles;
    public GameObject Next;
    public GameObject Baloons;

    int count;
    bool isDone = false;
    void OnMouseDown()
    {
        if (isDone == false)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // The tissue shows only while it is held; release hides it again and puts it back at
            // its spot by the box.
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            TissueBox.GetComponent<ScaleTo>().enabled = false;
        }
    }

    void OnMouseUp()
    {
        if (isDone == false)
        {
            gameObject.transform.localPosition = new Vector3(-0.09f, 0.74f,0);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<AudioSource>().enabled = false;
            TissueBox.GetComponent<ScaleTo>().enabled = true;
        }
    }

    void OnMouseDrag()
    {
        if (isDone == true)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        for (int i = 0; i < EarFoam.transform.childCount; i++)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(EarFoam.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && EarFoam.transform.GetChild(i).GetComponent<BoxCollider>().enabled == true)
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                // Each overlapping drag frame takes 0.006 off the alpha, so a fully opaque piece
                // needs 134 frames to fall from 1 to 0.196, and the next overlapping frame removes
                // it.
                if (EarFoam.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0.2)
                {
                    // The colour is rebuilt as white with the lower alpha, so any tint the sprite
                    // had is replaced.
                    EarFoam.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, EarFoam.transform.GetChild(i).GetComponent<tk2dSprite>().color.a - 0.006f);
                    
                }
                else
                {
                    Debug.Log(count);
                    // Turning off both the collider and the object keeps a removed piece from
                    // being counted again.
                    EarFoam.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                    EarFoam.transform.GetChild(i).gameObject.SetActive(false);
                    count++;
                }
                
            }

            // This check sits inside the loop, so completion fires in the same frame the last
            // piece is removed; the loop ends there, and isDone then stops all later drag handling.
            if(count == EarFoam.transform.childCount)
            {
                isDone = true;
                gameObject.GetComponent<AudioSource>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                onComplete();
                break;
            }
        }
    }

    public void DestroyTissue()
    {
        Destroy(TissueBox);
    }

    void onComplete()
    {
        Baloons.SetActive(true);
         gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        iTween.MoveTo(Next, iTween.Hash("x", 2.55f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // DestroyTissue runs once the box reaches x = -8 and removes only the box.
        iTween.MoveTo(TissueBox, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear,  "oncompletetarget", gameObject, "oncomplete", "DestroyTissue"));
    }
}
