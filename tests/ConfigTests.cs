using System.IO;
using Xunit;

public class ConfigTests : Lesson
{
    [Fact]
    public void SavedLanguageLoadsBackWhileAShortFileOrAStrayArgumentChangesNothing()
    {
        Config.SetLanguage(Language.ITALIAN);
        GameController.CheckCommandLineArgs();
        // Command line arguments neither write a data file nor change the language.
        Assert.False(Config.DataFileExist());
        Assert.Equal(Language.ITALIAN, Config.GetLanguage());

        Config.SetLanguage(Language.FRENCH);
        Config.Save();
        Config.SetLanguage(Language.ENGLISH);
        Config.Load();
        Assert.Equal(Language.FRENCH, Config.GetLanguage());
        // A two-byte file does not load, so the language saved earlier stays.
        File.WriteAllBytes(Path.Combine(dataPath, "Config.dat"), new byte[] { 3, 0 });
        Config.Load();
        Assert.Equal(Language.FRENCH, Config.GetLanguage());
    }
}
