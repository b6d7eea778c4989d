/// <summary>
/// The languages the settings hold, saved to the file by name.
/// </summary>
public enum Language
{
    En,
    Ru
}
