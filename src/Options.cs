/*
 * On click, switches the main menu to the options panel.
 */
using UnityEngine;

public class Options : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<MainMenuManager>().ShowOptions();
	}
}
