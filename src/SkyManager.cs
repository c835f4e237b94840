using UnityEngine;

/// <summary>
/// Sky manager.
/// </summary>
public class SkyManager : MonoBehaviour
{
	/// <summary>
	/// The time of day.
	/// </summary>
    DayTime TimeOfDay;

	/// <summary>
	/// The sea.
	/// </summary>
    Sea sea;

	/// <summary>
	/// The current colour.
	/// </summary>
	Color currentColour,targetColour,lastColour;

	/// <summary>
	/// The day colour.
	/// </summary>
	public Color 
		DayColour = Color.blue, 
		NightColour = Color.black, 
		MorningColour = Color.red, 
		EveningColour = Color.red;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
    {

        sea = GameObject.Find("Sea").GetComponent<Sea>();
		Camera.main.backgroundColor = NightColour;
		currentColour = NightColour;
		GetNewTargetColour();
		// LerpSky uses the frame's deltaTime, not the 0.01 second repeat.
		InvokeRepeating("LerpSky",1,0.01f);
    }

	/// <summary>
	/// Lerps the sky.
	/// </summary>
	void LerpSky()
	{
		Vector3 v1 = new Vector3(currentColour.r, currentColour.g, currentColour.b);
		Vector3 v2 = new Vector3(targetColour.r, targetColour.g, targetColour.b);
		
		// A larger lerp speed means a slower blend. With deltaTime 0.02 and speed 10, each step
		// closes 0.2% of the gap.
		currentColour = Color.Lerp (currentColour,targetColour,Time.deltaTime/GetLerpSpeed());

		if(!sea.Underwater)
			Camera.main.backgroundColor = currentColour;
		if(!sea.Underwater)
			RenderSettings.fogColor = currentColour;

		float dist = Vector3.Distance(v1,v2);

		// The blend only approaches the target, so a 0.1 RGB distance counts as arrived. The
		// distance is measured before this step, and alpha is ignored.
		if(dist < 0.1f)
			GetNewTargetColour();
	}

	/// <summary>
	/// Gets the new target colour.
	/// </summary>
	void GetNewTargetColour()
	{
		lastColour = currentColour; //tenemos el ultimo color

		// Phases advance Night, Morning, Day, Evening, then back to Night.
		switch(TimeOfDay)
		{
			case DayTime.Night:
				TimeOfDay = DayTime.Morning;
				targetColour = MorningColour;
				break;
			case DayTime.Day:
				TimeOfDay = DayTime.Evening;
				targetColour = EveningColour;
				break;
			case DayTime.Morning:
				TimeOfDay = DayTime.Day;
				targetColour = DayColour;
				break;
			case DayTime.Evening:
			default:
				TimeOfDay = DayTime.Night;
				targetColour = NightColour;
				break;
			
		}

	}

	/// <summary>
	/// Gets the lerp speed.
	/// </summary>
	/// <returns>The lerp speed.</returns>
	float GetLerpSpeed()
	{
		// TimeOfDay has already moved on, so this is the speed for the phase being entered.
		// Morning falls to the default.
		switch(TimeOfDay)
		{
			case DayTime.Night: return 10;
			case DayTime.Day: return 10;
			case DayTime.Evening: return 2.5f;
			default: return 2.5f;
		}
	}

}
