/*
 * On click, calls ToggleMenu on the UIManager found on UI Root.
 */
using UnityEngine;

public class ToggleMenu : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<UIManager>().ToggleMenu();
	}
}
