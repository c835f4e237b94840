/*
 * On click, saves the player, then reloads the game scene.
 */
using UnityEngine;

public class TryAgainButton : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("Player").GetComponent<PlayerController>().Save();
		Application.LoadLevel("Game Scene");
	}
}
