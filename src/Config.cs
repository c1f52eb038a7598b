/*
 * Holds program-wide constants (key bindings, car distance limits) and the chosen language, stored
 * as one Int32 in Config.dat under Unity's persistentDataPath. The static constructor runs Load on
 * first use of the class, so a saved choice replaces the GERMAN default before any read.
 * SetLanguage changes only memory; Save must follow for the choice to last.
 */
using System;
using System.IO;
using UnityEngine;

public class Config
{
    /// <summary>
    /// GameController indexes this by a Language's integer value: value 0 uses F5, 1 uses F6, and
    /// so on.
    /// </summary>
    public static readonly KeyCode[] langSelectionKeyList = new KeyCode[] {
        KeyCode.F5, KeyCode.F6, KeyCode.F7, KeyCode.F8};

    /// <summary>
    /// Matched exactly against the first command-line argument; the matching index is cast to
    /// Language, so entry order decides which value each name gives.
    /// </summary>
    public static readonly string[] languageNameList = new string[] {
        "German", "French", "Italian" };

    public const KeyCode HIDE_HELP_PANEL_KEY = KeyCode.Return;
    public const KeyCode HIDE_SCORE_PANEL_KEY = KeyCode.Return;
    public const KeyCode QUIT_APPLICATION_KEY = KeyCode.Escape;
    public const KeyCode SHOW_HELP_PANEL_KEY = KeyCode.F1;
    public const KeyCode SHOW_SCORE_PANEL_KEY = KeyCode.Escape;

    public const float CAR_AVERAGE_LENGTH = 4.6f;
    public const int CARS_MIN_DIST = 40;
    public const int CAR_BEGIN_STOP_DIST = 30;
    public const int CAR_BEGIN_SLOWDOWN_DIST = 22;
    public const int CAR_FAR_FROM_CROSSROAD = 100;

    protected const string DATA_FILE_NAME = "Config.dat";
    protected static Language language = Language.GERMAN;
    protected static readonly string[] tutorMsgPathList = {
        "Sounds/Tutor/German/", "Sounds/Tutor/French/",
        "Sounds/Tutor/Italian/", "Sounds/Tutor/English/"
    };

    static Config()
    {
        Load();
    }

    public static bool DataFileExist()
    {
        return File.Exists(Application.persistentDataPath + "/" + Config.DATA_FILE_NAME);
    }

    public static Language GetLanguage()
    {
        return Config.language;
    }

    public static string GetTutorMsgPath()
    {
        return Config.tutorMsgPathList[(int)language];
    }

    public static void Load()
    {
        if (!Config.DataFileExist())
            return;

        FileStream file = File.Open(
            Application.persistentDataPath + "/" + Config.DATA_FILE_NAME,
            FileMode.Open);
        BinaryReader reader = new BinaryReader(file);

        // A file shorter than four bytes yields -1, which IsDefined rejects, so the current
        // language stays.
        int languageValue = file.Length >= sizeof(int) ? reader.ReadInt32() : -1;
        file.Close();

        if (!Enum.IsDefined(typeof(Language), languageValue))
            return;

        Config.language = (Language)languageValue;
    }

    public static void Save()
    {
        FileStream file = File.Create(Application.persistentDataPath + "/" + Config.DATA_FILE_NAME);
        BinaryWriter writer = new BinaryWriter(file);
        writer.Write((int)Config.language);
        writer.Flush();
        file.Close();
    }

    public static void SetLanguage(Language newLanguage)
    {
        Config.language = newLanguage;
    }
}
