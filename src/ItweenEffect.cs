/*
 * Rocks the object forever: Start and onComplete name each other as tween callbacks, rotating z to
 * -8 and then to 8 degrees, half a second each.
 */
using UnityEngine;

public class ItweenEffect : MonoBehaviour
{

    /* Use this for initialization */
    void Start()
    {  iTween.RotateTo(gameObject, iTween.Hash("z", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
    }

    public void onComplete() {
        iTween.RotateTo(gameObject, iTween.Hash("z", 8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Start", "oncompletetarget", gameObject));
    }

    /* Update is called once per frame */
    void Update()
    {

    }
}
