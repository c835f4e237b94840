/// <summary>
/// Stored as its integer in PlayerPrefs "Sensitivity"; Normal is 0, so a missing key reads as Normal.
/// </summary>
public enum OptionsMeasure
{
    Normal,
    VLow,
    Low,
    High,
    Ultra
}
