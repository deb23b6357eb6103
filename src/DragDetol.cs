/*
 * Handles cotton swabbing. The player drags this object over a Pointer spot chosen by character,
 * and while DetCollider overlaps CottonEffect each drag frame raises CottonEffect's alpha and
 * plays the sound. When the alpha reaches 1, the stars play, Injection slides in, this object
 * slides away and the script removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragDetol : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject CottonEffect, DetCollider,Pointer,Injection,StarParticle;
    private void OnMouseDown()
    {
        // Character 0 has its own spot; every other ID shares x -1.53.
        if (GameManager.Instance.characterID == 0)
        {
            Pointer.transform.position = new Vector3(-1.11f, -0.56f, 0);
        }
        else
        {
            Pointer.transform.position = new Vector3(-1.53f, -0.56f, 0);
        }
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        // The effect sprite is placed on the target so the overlap test in OnMouseDrag uses the
        // same spot.
        CottonEffect.transform.position = Pointer.transform.position;
        iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
        iTween.ScaleTo(gameObject, new Vector3(1,1,1), 0.2f);
        Pointer.SetActive(true);
    }

    private void OnMouseUp()
    {
        // Release restores the resting pose: tilted 55 degrees at y -4.1026, silent, with ScaleTo
        // back on.
        iTween.RotateTo(gameObject, new Vector3(0, 0, 55), 0.2f);
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(0,-4.1026f,0), 0.2f);
        Pointer.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    private void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;
        if (DetCollider.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
		{
            Pointer.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = true;
            // Alpha grows by 0.005 per overlapping drag frame, so from 0 it takes about 200 frames
            // to reach 1; frames without overlap mute the sound and add nothing.
            if (CottonEffect.GetComponent<tk2dSprite>().color.a < 1)
            {
                CottonEffect.GetComponent<tk2dSprite>().color = new Color(1,1,1,CottonEffect.GetComponent<tk2dSprite>().color.a + 0.005f);
            }
            else
            {
               
             onComplete();
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }
    void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(Injection, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragDetol>());
    }
}
