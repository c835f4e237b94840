/*
 * Prefills the seed field with a random seed; on click stores the entered seed, sets GameStarted
 * to 0 and loads the game scene.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	void Start () {
		// The int overload excludes the upper bound, so seeds run 0 to 999998.
		int seed = Random.Range(0, 999999);
		GameObject.Find("Seed Input").GetComponent<UIInput>().value = seed.ToString();
	}
	
	void OnClick()
	{
		// Anything but a whole number in the field gives seed 0.
		int seed;
		int.TryParse(GameObject.Find("Seed Input").GetComponent<UIInput>().value, out seed);
		PlayerPrefs.SetInt("Seed", seed);
		PlayerPrefs.SetInt("GameStarted", 0);
		GameObject.Find("Loading Label").GetComponent<UILabel>().enabled = true;
		Application.LoadLevel("Game Scene");
	}
}
