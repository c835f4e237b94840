/*
 * Touch button that cycles the player's weapon. Changes are at least 500 ms apart, and a sound
 * plays when the new selection is a real weapon.
 */
using UnityEngine;
using System;

public class NextWeaponButton : MonoBehaviour {
	
	private PlayerController playerController;
	private WeaponManager weaponManager;
	private UIManager uiManager;
	
	private DateTime lastChange = DateTime.Now;
	
	// Use this for initialization
	void Start () {
		playerController = GameObject.Find ("Player").GetComponent<PlayerController>();
		weaponManager = GameObject.Find ("Player").GetComponent<WeaponManager>();
		uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// Attacking is cleared every frame before any other check, so a true set elsewhere lasts
		// at most until this runs again.
		playerController.Attacking = false;
		
		if(playerController.Dead){ return; }
		
		if(Input.touchCount > 0) { 
			foreach(Touch touch in Input.touches){
				if (guiTexture.HitTest(touch.position)){
					if(uiManager.WindowOpen()){ return; }
					// lastChange updates only after an accepted change, so a held touch changes
					// the weapon at most twice a second.
					if ((DateTime.Now - lastChange).TotalMilliseconds < 500){ return; }
					lastChange = DateTime.Now;
					weaponManager.NextWeapon();
					if(weaponManager.SelectedWeapon != Weapon.None){ GameObject.Find("Sound - Chop Bush").GetComponent<AudioSource>().Play(); }
					return;
				}
			}
		}
	}
}
