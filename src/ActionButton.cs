/*
 * Sets the player's Attacking flag each frame only while a touch lies on this object's GUI
 * texture, no UI window is open and the player is alive.
 */
using UnityEngine;

public class ActionButton : MonoBehaviour
{
    private PlayerController playerController;
    private UIManager uiManager;

    void Start()
    {
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
    }

    void Update()
    {
        // Cleared first on every frame, so an attack lasts only while the button is held; a dead
        // player returns with the flag already false.
        playerController.Attacking = false;
        if (playerController.Dead)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (guiTexture.HitTest(touch.position))
                {
                    if (uiManager.WindowOpen())
                    {
                        return;
                    }
                    playerController.Attacking = true;
                    return;
                }
            }
        }
        return;
    }
}
