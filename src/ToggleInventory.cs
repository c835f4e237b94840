/*
 * On click, calls ToggleInventory on the UIManager found on UI Root.
 */
using UnityEngine;

public class ToggleInventory : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<UIManager>().ToggleInventory();
	}
}
