/*
 * Saves this button's OptionsMeasure as the Sensitivity preference and shows the main menu.
 */
using UnityEngine;

public class SetSensitivity : MonoBehaviour {
	public OptionsMeasure Sensitivity;
	void OnClick()
	{
		PlayerPrefs.SetInt("Sensitivity", (int)Sensitivity);
		GameObject.Find("UI Root").GetComponent<MainMenuManager>().ShowMenu();
	}
}
