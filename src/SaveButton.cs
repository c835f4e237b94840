/*
 * Saves the player, calls CloseAll on the UIManager, then shows a saved confirmation on the HUD.
 */
using UnityEngine;

public class SaveButton : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("Player").GetComponent<PlayerController>().Save();
		GameObject.Find("UI Root").GetComponent<UIManager>().CloseAll();
		GameObject.Find("HUD Message").GetComponent<HUDMessage>().ShowMessage("Saved successfully");
	}
}
