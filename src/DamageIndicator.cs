/*
 * Shows its GUITexture for 0.2 seconds after a hit; each new hit restarts that time.
 */
using UnityEngine;

public class DamageIndicator : MonoBehaviour
{
    void Start()
    {
        Hide();
    }

    public void FlashWhenHit()
    {
        guiTexture.enabled = true;
        CancelInvoke("Hide");
        Invoke("Hide", 0.2f);
    }

    private void Hide()
    {
        guiTexture.enabled = false;
    }
}
