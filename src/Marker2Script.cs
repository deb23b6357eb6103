/*
 * Plays this marker's animation on a single press, fades LineEffect, and after four seconds hides
 * itself and activates Marker3.
 */
using UnityEngine;

public class Marker2Script : MonoBehaviour
{
    public GameObject LineEffect, Marker3;
    private Vector3 screenPoint;
    private Vector3 offset;
    private bool isFade;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isFade)
        {
            // Alpha drops by 0.002 per frame, so a full fade from 1 takes about 500 frames. Once
            // alpha reaches 0 or below, fading stops.
            if (LineEffect.GetComponent<tk2dSprite>().color.a > 0)
            {
                LineEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, LineEffect.GetComponent<tk2dSprite>().color.a - 0.002f);
            }
            else
            {
                isFade = false;
            }
        }

    }

	private void OnMouseDown()
	{
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		gameObject.GetComponent<Animator>().enabled = true;
		// Disabling the collider stops further presses, so the sequence starts only once.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

        isFade = true;
        Invoke("OnDone", 4f);
	}

    public void OnDone()
    {
        // Deactivating this object also stops Update, which halts any fade still in progress.
        gameObject.SetActive(false);
        Marker3.SetActive(true);
    }
}
