/*
 * Resets time scale to 1, saves the player and loads the main menu.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour {
	void OnClick()
	{
		Time.timeScale = 1;
		GameObject.Find("Player").GetComponent<PlayerController>().Save();
		Application.LoadLevel("Main Menu");
	}
}
