/*
 * Keeps the four game windows mutually exclusive: each toggle closes every window before flipping
 * its own, and CloseAll also sets Time.timeScale back to 1. Opening the menu then sets timeScale
 * to 0. Once the death window shows, every toggle is blocked until CloseAll runs.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject InventoryWindow;
    public GameObject RecipesWindow;
    public GameObject MenuWindow;
    public GameObject DeathWindow;

    void Start()
    {
        CloseAll();
    }

    public bool WindowOpen()
    {
        return InventoryWindow.activeSelf || RecipesWindow.activeSelf || MenuWindow.activeSelf || DeathWindow.activeSelf;
    }

    public void CloseAll()
    {
        InventoryWindow.SetActive(false);
        RecipesWindow.SetActive(false);
        MenuWindow.SetActive(false);
        DeathWindow.SetActive(false);
        Time.timeScale = 1;
    }

    public void ToggleInventory()
    {
        Toggle(InventoryWindow);
    }

    public void ToggleRecipes()
    {
        Toggle(RecipesWindow);
    }

    /// <summary>
    /// The open menu pauses the game.
    /// </summary>
    public void ToggleMenu()
    {
        Toggle(MenuWindow);
        // Set only after Toggle, because Toggle's CloseAll resets timeScale to 1; closing the
        // menu, or opening another window, therefore resumes the game.
        if (MenuWindow.activeSelf)
        {
            Time.timeScale = 0;
        }
    }

    public void ShowDeathMenu()
    {
        CloseAll();
        DeathWindow.SetActive(true);
    }

    /// <summary>
    /// Opens the window alone, or shuts it when open. The death window stays until Try Again.
    /// </summary>
    private void Toggle(GameObject window)
    {
        if (DeathWindow.activeSelf)
        {
            return;
        }
        // Read before CloseAll, which deactivates this window too; otherwise the flip would always
        // open it.
        bool open = window.activeSelf;
        CloseAll();
        window.SetActive(!open);
    }
}
