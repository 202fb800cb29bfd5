/// <summary>
/// Values are Unknown 2, Male 1 and Female 0, so a default zero reads as Female.
/// </summary>
public enum GoogleGenger
{
    Unknown = 2,
    Male = 1,
    Female = 0
}
