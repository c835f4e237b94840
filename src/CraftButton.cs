/*
 * On click, asks the CraftScreen on the parent object to craft.
 */
using UnityEngine;

public class CraftButton : MonoBehaviour {
	void OnClick()
	{
		transform.parent.gameObject.GetComponent<CraftScreen>().Craft();
	}
}
