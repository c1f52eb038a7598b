/// <summary>
/// Four selectable languages, with German first and default.
/// </summary>
public enum Language
{
    GERMAN,
    FRENCH,
    ITALIAN,
    ENGLISH
}
