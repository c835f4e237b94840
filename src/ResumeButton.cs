/*
 * On click, calls CloseAll on the UIManager found on UI Root.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<UIManager>().CloseAll();		
	}
}
