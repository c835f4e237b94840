/*
 * Weapon pickup that removes itself at start if already owned, else grants the weapon on player
 * contact.
 */
using UnityEngine;

public class WeaponDrop : MonoBehaviour {
	public Weapon Weapon;
	// Use this for initialization
	void Start () {
		if (GameObject.Find("Player").GetComponent<WeaponManager>().Weapons.Contains(Weapon))
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider collider) 
	{
		if (collider.gameObject.tag == "Player") 
		{
			if (!collider.gameObject.GetComponent<WeaponManager>().Weapons.Contains(Weapon)) 
			{
				collider.gameObject.GetComponent<WeaponManager>().AddWeapon(Weapon);
				GameObject.Find("HUD Message").GetComponent<HUDMessage>().ShowMessage("Picked up " + Weapon);
			}
			// Destroyed on any player contact, even if the weapon is already owned.
			Destroy(gameObject);
		}
	}
}
