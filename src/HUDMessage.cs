using UnityEngine;

public class HUDMessage : MonoBehaviour
{
    public float Duration = 3;

    /// <summary>
    /// A newer message replaces the shown one and gets the full duration.
    /// </summary>
    public void ShowMessage(string message)
    {
        GetComponent<UILabel>().text = message;
        CancelInvoke("Hide");
        Invoke("Hide", Duration);
    }

    private void Hide()
    {
        GetComponent<UILabel>().text = "";
    }
}
