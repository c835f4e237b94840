/*
 * On click, calls ToggleRecipes on the UIManager found on UI Root.
 */
using UnityEngine;

public class ToggleRecipes : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<UIManager>().ToggleRecipes();
	}
}
