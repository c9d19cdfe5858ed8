/// <summary>
/// Rating kinds; None is zero, so it is the value an unset field of this type holds.
/// </summary>
public enum PerfectType
{
    None = 0,
    Countered = 1,
    Flawless = 2,
    Perfect = 3,
    Excellent = 4,
    Good = 5,
    Headshot = 6,
    Dodged = 7
}
