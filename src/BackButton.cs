/*
 * On click, returns the main menu to its top-level panel.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<MainMenuManager>().ShowMenu();
	}
}
