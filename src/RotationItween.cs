using UnityEngine;

public class RotationItween : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", 180f, "time", 1.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
