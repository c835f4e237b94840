/*
 * Switches the main menu between three panels so only one is active, each Show method hiding all
 * before activating its own.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {
    public GameObject MenuPanel;
    public GameObject SeedPanel;
    public GameObject OptionsPanel;
	
	void Start()
	{
		ShowMenu();
	}
	
	void Update()
	{
		// Escape quits from the top-level menu and otherwise returns to it.
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			if (MenuPanel.activeSelf) 
			{
				Application.Quit();
			}
			else 
			{
				ShowMenu();
			}
		}
	}
	
	public void ShowMenu() 
	{
		CloseAll();
		MenuPanel.SetActive(true);
	}
	
	public void ShowSeed()
	{
		CloseAll();
		SeedPanel.SetActive(true);
	}
	
	public void ShowOptions()
	{
		CloseAll();
		OptionsPanel.SetActive(true);
	}
	
	public void CloseAll()
	{
		MenuPanel.SetActive(false);
		SeedPanel.SetActive(false);
		OptionsPanel.SetActive(false);
	}
}
