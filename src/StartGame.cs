using UnityEngine;

public class StartGame : MonoBehaviour {
	void Start () {
		// The integer overload excludes the maximum, so the seed runs from 0 to 999998.
		int seed = Random.Range(0, 999999);
		GameObject.Find("Seed Input").GetComponent<UIInput>().value = seed.ToString();
	}
	
	void OnClick()
	{
		// int.Parse throws if the field holds anything but a whole number.
		int seed = int.Parse(GameObject.Find("Seed Input").GetComponent<UIInput>().value);
		PlayerPrefs.SetInt("Seed", seed);
		PlayerPrefs.SetInt("GameStarted", 0);
		GameObject.Find("Loading Label").GetComponent<UILabel>().enabled = true;
		Application.LoadLevel("Game Scene");
	}
}
