/*
 * Central player state: health and energy with their HUD sliders, attacks, death and saving.
 * Attack casts a ray through the screen centre, sends the hit to chopping, mining, damage or
 * pickup code by the hit object's tag, and delays the particle effects with Invoke. Tick restores
 * health and energy every 10 seconds. TakeDamage drives Die, and the Dead flag makes Update and
 * other input components stop early.
 */
using UnityEngine;
using System;

public class PlayerController : MonoBehaviour {
	
	public GameObject ArmsModel;
	public GameObject ChoppingWoodChips;
	public GameObject ChoppingBushLeaves;
	public GameObject Blood;
	
	public float Health = 100;
	public float Energy = 100;
	
	/// <summary>
	/// Start sets this true, and nothing in this class sets it back, so the mouse and keyboard
	/// branch in Update runs only if that changes.
	/// </summary>
	private bool useTouch;
	
	private WeaponManager weaponManager;
	private Inventory inventory;
	private Crafting crafting;
	
	public float Speed = 8;
	
	public bool Dead;
	
	private DateTime lastAttack = DateTime.Now;
	
	public bool Attacking;
	
	public AudioClip SwooshClip;
	public AudioClip BowClip;
	
	private UISlider healthBar;
	private UISlider energyBar;
	
	private TerrainGenerator terrainGenerator;
	
	/// <summary>
	/// Holds the last hit point so that effects started later through Invoke appear where the blow
	/// landed.
	/// </summary>
	private Vector3 lastHit = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		weaponManager = GetComponent<WeaponManager>();
		inventory = GetComponent<Inventory>();
		crafting = GetComponent<Crafting>();
		
		terrainGenerator = GameObject.Find("Terrain Generator").GetComponent<TerrainGenerator>();
		
		healthBar = GameObject.Find("Health Bar").GetComponent<UISlider>();
		energyBar = GameObject.Find("Energy Bar").GetComponent<UISlider>();
		
		// The first Tick comes after 10 seconds, then one every 10 seconds.
		InvokeRepeating("Tick", 10, 10);
		
		useTouch = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The sliders take 0 to 1, so Health 75 shows as 0.75. They refresh before the Dead check
		// and so keep updating after death.
		healthBar.sliderValue = Health / 100;
		energyBar.sliderValue = Energy / 100;
		
		if(Dead){ return; }
		
		// PC
		if(!useTouch){
		
			if(Input.GetMouseButton(0)){
				Attack();
			}
			
			if(Input.GetKeyUp(KeyCode.Alpha1)){
				crafting.Craft(Craftable.TriceratopsSkull);
			}
			
			if(Input.GetKeyUp(KeyCode.K)){ // Emergency save
				Save();
			}
			
		}else{
			
			// In touch mode Attack runs every frame while this flag is set, and the cooldown in
			// Attack limits how often it really fires.
			if(Attacking){
				Attack();
			}
			
			GetComponent<MouseLook>().enabled = false;
			Camera.main.GetComponent<MouseLook>().enabled = false;
		}
	}
	
	/// <summary>
	/// Each call adds 0.5 energy and 1 health. Each is checked against 100 before the add.
	/// </summary>
	void Tick(){
		if(Energy < 100){
			Energy += 0.5f;
		}
		if(Health < 100){
			Health += 1;
		}
	}
	
	public void Attack(){
		
		if(weaponManager.SelectedWeapon == Weapon.None){
			// The tool hint appears only when the weapon list holds exactly one entry. With no
			// weapon selected, the method returns either way.
			if(weaponManager.Weapons.Count == 1){
				GameObject.Find ("HUD Message").GetComponent<HUDMessage>().ShowMessage("You should find something\nto use as a tool");
			}
			return;
		}
		
		if(Energy <= 0){ return; }
		
		TimeSpan diff = (DateTime.Now - lastAttack);
		WeaponInfo info = weaponManager.GetWeaponInfo();
		// info.Speed is the minimum gap between attacks in milliseconds. The timer resets only
		// after the open-window check passes.
		if (diff.TotalMilliseconds > info.Speed){
			
			// Make sure we arn't using an open window
			UIManager ui = GameObject.Find("UI Root").GetComponent<UIManager>();
			if(ui.WindowOpen()){ return; }
			
			lastAttack = DateTime.Now;
			
			bool playSwoosh = true;
			
			// The viewport point (0.5, 0.5) aims the ray at the screen centre.
			Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
			
			if(weaponManager.SelectedWeapon == Weapon.Bow){
				
				// One arrow is used per shot, aimed at the point Range units along the ray. The
				// melee raycast below still runs for the same attack. With no arrows, the cooldown
				// has already been spent before the return.
				if(inventory.GetNumItemsOfType(Item.Arrow) > 0){
					
					inventory.RemoveFromBag(Item.Arrow, 1);
					GetComponent<AudioSource>().PlayOneShot(BowClip);
					playSwoosh = false;
					ShootProjectile(ray.origin + (ray.direction * info.Range));
					
				}else{
					
					GameObject.Find ("HUD Message").GetComponent<HUDMessage>().ShowMessage("You must craft some arrows");
					return;
					
				}	
			}
			
			ArmsModel.animation.Play(weaponManager.GetWeaponAnimation());
			
			RaycastHit hit;
			// Trees, rocks, bushes and mobs cost energy. Logs, berries and flax are pickups: they
			// cost none, stop the arm animation and skip the swoosh.
			if (Physics.Raycast(ray, out hit, info.Range)){
				if(hit.transform.gameObject.tag == "Tree"){
					UseEnergy();
					Tree tree = hit.transform.gameObject.GetComponent<Tree>();
					lastHit = hit.point;
					// Felled is read before Chop, so the chop that fells the tree still shows
					// chips.
					if(!tree.Felled){
						Invoke("PlayWoodChips", 0.5f);
					}
					tree.Chop(info.DamageVTrees);
				}else if(hit.transform.gameObject.tag == "Rocks"){
					UseEnergy();
					lastHit = hit.point;
					Rocks rocks = hit.transform.gameObject.GetComponent<Rocks>();
					rocks.Mine(info.DamageVRocks);
				}else if(hit.transform.gameObject.tag == "Bush"){
					UseEnergy();
					lastHit = hit.point;
					Bush bush = hit.transform.gameObject.GetComponent<Bush>();
					bush.Chop(info.DamageVBushes);
					Invoke("PlayLeaves", 0.5f);
				}else if(hit.transform.gameObject.tag == "Log"){
					ArmsModel.animation.Stop();
					playSwoosh = false;
					inventory.AddToBag(Item.Log, 1);
					Destroy (hit.transform.gameObject);
					GameObject.Find ("HUD Message").GetComponent<HUDMessage>().ShowMessage("Picked up log");
					GameObject.Find("Sound - Chop Bush").GetComponent<AudioSource>().Play();
				}else if(hit.transform.gameObject.tag == "Mob"){
					UseEnergy();
					lastHit = hit.point;
					Mob mob = hit.transform.gameObject.GetComponent<Mob>();
					if(!mob.Dead){
						Invoke("PlayBlood", 0.5f);
					}
					mob.TakeDamage(info.Damage);
				}else if(hit.transform.gameObject.tag == "Berries"){
					lastHit = hit.point;
					PlayLeaves();
					GameObject.Find("Sound - Chop Bush").GetComponent<AudioSource>().Play();
					ArmsModel.animation.Stop();
					playSwoosh = false;
					Energy = 100;
					Destroy (hit.transform.gameObject);
					GameObject.Find ("HUD Message").GetComponent<HUDMessage>().ShowMessage("You eat some berries");
					// The picked item's position is added to the same list as felled trees.
					terrainGenerator.FelledTrees.Add (hit.transform.position); // Reuse this list
				}else if(hit.transform.gameObject.tag == "Flax"){
					lastHit = hit.point;
					PlayLeaves();
					GameObject.Find("Sound - Chop Bush").GetComponent<AudioSource>().Play();
					ArmsModel.animation.Stop();
					playSwoosh = false;
					Destroy (hit.transform.gameObject);
					GameObject.Find ("HUD Message").GetComponent<HUDMessage>().ShowMessage("You gain some flax");
					inventory.AddToBag(Item.Flax, 1);
					terrainGenerator.FelledTrees.Add (hit.transform.position); // Reuse this list
				}else if(hit.transform.gameObject.tag == "Building"){
					Building building = hit.transform.gameObject.GetComponent<Building>();
					// A building loses 1 health per hit whatever the weapon. At 0 or below, the
					// ingredients of its OriginalBlueprint recipe go back to the inventory.
					building.Health --;
					if(building.Health <= 0){
						Craftable recipe = hit.transform.gameObject.GetComponent<Building>().OriginalBlueprint;
						var ingredients = crafting.RecipeList[recipe];
						foreach(Ingredient ingredient in ingredients){
							inventory.AddToBag(ingredient.Item, ingredient.Quantity);
							Destroy (hit.transform.gameObject);
							GameObject.Find ("HUD Message").GetComponent<HUDMessage>().ShowMessage("Reclaimed materials");
						}
					}
				}
			}
			
			if(playSwoosh){
				// The swoosh plays 0.25 s after the swing starts.
				Invoke("PlaySwoosh", 0.25f);
			}
			
		}
		
	}
	
	public void ShootProjectile(Vector3 destination){
		
		// The aim point is shifted 0.5 down along every axis before the shot.
		destination = new Vector3(destination.x - 0.5f,destination.y - 0.5f,destination.z - 0.5f);
	
		var original = Resources.Load("Projectiles/Arrow") as GameObject;
	
		// The arrow spawns at the "Projectile Source" child and flies toward the destination.
		var arrow = Instantiate(original, transform.FindChild("Projectile Source").position, Quaternion.identity) as GameObject;
	
		arrow.GetComponent<Projectile>().ShootTowards(destination);
		
	}
	
	void PlaySwoosh(){
		GetComponent<AudioSource>().PlayOneShot(SwooshClip);
	}
	
	/// <summary>
	/// Each costing hit takes 5 energy, never going below 0. At 12, one hit leaves 7 and shows the
	/// low-energy message.
	/// </summary>
	void UseEnergy(){
		Energy -= 5;
		if(Energy < 0){
			Energy = 0;
		}
		if(Energy < 10){
			GameObject.Find("HUD Message").GetComponent<HUDMessage>().ShowMessage("You are low on energy\nEat something or rest by a fire");
		}
	}
	
	void PlayBlood(){
		Instantiate(Blood, lastHit, Quaternion.identity);
	}
	
	void PlayWoodChips(){
		Instantiate(ChoppingWoodChips, lastHit, Quaternion.identity);
	}

	void PlayLeaves(){
		Instantiate(ChoppingBushLeaves, lastHit, Quaternion.identity);
	}
	
	public void TakeDamage(float amount){
		GameObject.Find("DamageIndicator").SendMessage("FlashWhenHit");
		Health -= amount;
		// Health is clamped to 0 before Die, so the bar reads empty.
		if(Health <= 0){
			Health = 0;
			Die();
		}
	}
	
	void Die(){
		Dead = true;
		// Besides setting Dead, this disables the CharacterController, turns on the grayscale
		// camera effect and opens the death menu.
		GetComponent<CharacterController>().enabled = false;
		Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
		GameObject.Find("UI Root").GetComponent<UIManager>().ShowDeathMenu();
	}
	
	public void Save(){
		// Force save everything to disk
		GameObject.Find("Terrain Generator").GetComponent<TerrainGenerator>().Save ();
		inventory.Save ();
		weaponManager.Save ();
		crafting.Save ();
		// The GameStarted key records that a save has been written.
		PlayerPrefs.SetInt ("GameStarted", 1);
	}
}
