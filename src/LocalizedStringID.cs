/// <summary>
/// Keys for localized strings: four language names, LANGAUGE and LANGUAGE_NAME.
/// </summary>
public enum LocalizedStringID
{
    FRENCH,
    GERMAN,
    ITALIAN,
    ENGLISH,
    LANGAUGE,
    LANGUAGE_NAME,
}
