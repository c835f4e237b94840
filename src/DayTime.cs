/// <summary>
/// The four parts of a day, Night through Evening.
/// </summary>
public enum DayTime
{
    Night,
    Morning,
    Day,
    Evening
}
