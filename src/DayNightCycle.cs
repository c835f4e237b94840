using UnityEngine;

/// <summary>
/// The Day/Night Cycle
/// </summary>
public class DayNightCycle : MonoBehaviour
{
	/// <summary>
	/// The fog night.
	/// </summary>
	public Color FogNight;
	
	/// <summary>
	/// The day fog.
	/// </summary>
    public Color FogDay;
	
	/// <summary>
	/// The sun.
	/// </summary>
    public Light sun;
	
	/// <summary>
	/// The modifier.
	/// </summary>
    public float Modifier = 10;
	
	/// <summary>
	/// The start hour.
	/// </summary>
    public float StartHour = 9;
	
	/// <summary>
	/// The sunbrightness.
	/// </summary>
    public float Sunbrightness;
	
	/// <summary>
	/// The slider.
	/// </summary>
    public float slider;
    
	/// <summary>
	/// The hour.
	/// </summary>
    public int Hour;

	/// <summary>
	/// The sea.
	/// </summary>
    Sea sea;


	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
    {
        // The sea is looked up here and not in UpdateTime, so an object named "Sea" with a Sea
        // component must exist.
        SetHour(StartHour);//set time
        sea = GameObject.Find("Sea").GetComponent<Sea>();
    }

	/// <summary>
	/// Fixs the update.
	/// </summary>
	void FixedUpdate()
    {
        // A paused game freezes the clock.
        if(Time.timeScale == 0)
            return;

        UpdateTime();
    }

    void UpdateTime()
    {
        // Slider runs 0 to 1 over one day and wraps before the hour is read, so Hour stays 0 to
        // 24.
        if (slider > 1)
            slider = 0;

        Hour = (int)(slider * 24);
        // One day lasts Modifier seconds; with 10 the whole cycle takes 10 seconds.
        slider += Time.deltaTime / Modifier;

        if (slider <= 0.5)
        {
            // Brightness rises to Sunbrightness + 0.5 at slider 0.5, then falls back.
            sun.intensity = Sunbrightness + slider;
            // Fog is left alone underwater so the underwater colour stays.
            if (!sea.Underwater)
                RenderSettings.fogColor = Color.Lerp(FogNight, FogDay, slider / 0.5f);
            Camera.main.backgroundColor = Color.Lerp(FogNight, FogDay, slider / 0.5f);
        }
        if (slider > 0.5)
        {
            sun.intensity = Sunbrightness + (1 - slider);
            if (!sea.Underwater)
                RenderSettings.fogColor = Color.Lerp(FogDay, FogNight, (slider - 0.5f) / 0.5f);
            Camera.main.backgroundColor = Color.Lerp(FogDay, FogNight, (slider - 0.5f) / 0.5f);
        }

    }

    public void SetHour(float hour)
    {
        // StartHour 9 gives slider 0.375.
        slider = hour / 24;
    }
}
