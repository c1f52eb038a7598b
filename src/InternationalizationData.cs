/// <summary>
/// Looks up UI text in a table with one row per language, ordered German, French, Italian, English,
/// and six entries per row. The current Config language's integer value picks the row and the
/// LocalizedStringID's integer value picks the column.
/// </summary>
public class InternationalizationData
{
    protected static readonly string[,] localizedStrings = new string[,] {
        //***************
        //German
        //***************
        { 
        "Französisch", "Deutsch", "Italienisch", "Englisch", "Sprache", "Deutsch"
        },
        //***************
        //French
        //***************
        { 
        "Français", "Allemand", "Italien", "Anglais", "Langue", "Français"
        },
        //***************
        //Italian
        //***************
        { 
        "Francese", "Tedesco", "Italiano", "Inglese", "Lingua", "Italiano"
        },
        //***************
        //English
        //***************
        { 
        "French", "German", "Italian", "English", "Language", "English"
        }
    };

    public InternationalizationData()
    {
    }

    public static string GetLocalizedString(LocalizedStringID stringID)
    {
        return localizedStrings[(int)Config.GetLanguage(), (int)stringID];
    }
}
