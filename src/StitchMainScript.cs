using UnityEngine;
using UnityEngine.SceneManagement;

public class StitchMainScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void nextButton(){
		SceneManager.LoadScene(9);
	}

	public void backButton(){
		SceneManager.LoadScene(7);
	}


}
