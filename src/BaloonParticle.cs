using UnityEngine;

public class BaloonParticle : MonoBehaviour {
	
	void Start(){
		iTween.MoveTo(gameObject,  iTween.Hash("y", 16.8f, "time", 1.5f, "easetype",  iTween.EaseType.linear));
	}

	// Update is called once per frame
	void Update () {
	}
}
