/*
 * Disables the button unless the GameStarted preference is nonzero; a click loads the game scene
 * and shows the loading label.
 */
using UnityEngine;

public class Continue : MonoBehaviour {
	void Start()
	{
		if (PlayerPrefs.GetInt("GameStarted") == 0)
		{
			gameObject.GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick()
	{
		Application.LoadLevel("Game Scene");
		GameObject.Find("Loading Label").GetComponent<UILabel>().enabled = true;
	}
}
