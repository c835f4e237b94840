/*
 * On click, switches the main menu to the seed panel.
 */
using UnityEngine;

public class NewGame : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<MainMenuManager>().ShowSeed();
	}
}
