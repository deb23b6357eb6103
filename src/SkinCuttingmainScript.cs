/*
 * Resets GameManager's BoneCount when the scene starts; the buttons load scenes by build index, 7
 * forward and 5 back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkinCuttingmainScript : MonoBehaviour {
	void Start(){
		GameManager.Instance.BoneCount =0;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void NextButton(){
		SceneManager.LoadScene(7);		
	}
	public void Backbutton(){
		SceneManager.LoadScene(5);		
	}
}
