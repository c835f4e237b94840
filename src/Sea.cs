using UnityEngine;

public class Sea : MonoBehaviour
{
    public bool Underwater;
    public Color SeaColour;

    void Update()
    {
        // DayNightCycle and SkyManager leave the fog alone while this is set.
        Underwater = Camera.main.transform.position.y < transform.position.y;
        if (Underwater)
        {
            RenderSettings.fogColor = SeaColour;
        }
    }
}
