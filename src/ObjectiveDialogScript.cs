/*
 * Shows the level objective before play. On load it hides the gameplay buttons, and OK brings them
 * back and sets GameplayScript.isGameStarted so the countdown starts.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

	public GameObject ObjectiveDialog;
	public GameObject[] Objanim;
	// Use this for initialization
	void Start () {
		FindObjectOfType<GameplayScript>().HideGameButtons();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowObjectiveDialog() {
		ObjectiveDialog.SetActive(true);
	}

	public void HideObjectiveDialog() {
		// Only sets Close on the animators; ObjectiveDialog itself is not deactivated here.
		foreach(GameObject obj in Objanim)
		{
			obj.GetComponent<Animator>().SetBool("Close",true);
		}
	}

	public void OkButtonClicked() {
		FindObjectOfType<GameplayScript>().ShowGameButtons();
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog();
	}
}
