/*
 * On click, forwards an ad-removal request to the scene's StoreManager.
 */
using UnityEngine;

public class RemoveAds : MonoBehaviour {
	void OnClick()
	{
		GameObject.Find("Store Manager").GetComponent<StoreManager>().RemoveAds();
	}
}
