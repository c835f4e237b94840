using UnityEngine;

public class CraftScreen : MonoBehaviour
{
    public Craftable Craftable;

    public void Craft()
    {
        // The create button shows while a blueprint is chosen and crafts it.
        GameObject.Find("Player").GetComponent<Crafting>().CurrentBlueprint = Craftable;
        GameObject.Find("UI Root").GetComponent<UIManager>().CloseAll();
    }
}
