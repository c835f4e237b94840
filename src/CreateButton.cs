/*
 * On-screen craft button that shows its GUITexture only while the player's Crafting has a current
 * blueprint. It crafts that blueprint when any touch hits the texture or V is pressed, unless the
 * player is dead.
 */
using UnityEngine;

public class CreateButton : MonoBehaviour {

	private PlayerController playerController;
	private Crafting crafting;

	// Use this for initialization
	void Start () {
		playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		crafting = GameObject.Find("Player").GetComponent<Crafting>();
	}
	
	// Update is called once per frame
	void Update () {
		if(crafting.CurrentBlueprint == Craftable.None){
			GetComponent<GUITexture>().enabled = false;
			return;
		}else{
			GetComponent<GUITexture>().enabled = true;
		}

		// The visibility check comes first, so the button still shows or hides after death even
		// though crafting is blocked.
		if(playerController.Dead){ return; }

		if(Input.touchCount > 0) { 
			foreach(Touch touch in Input.touches){
				if (guiTexture.HitTest(touch.position)){
					crafting.Craft(crafting.CurrentBlueprint);
					return;
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.V)){
			crafting.Craft(crafting.CurrentBlueprint);
		}
	}
}
