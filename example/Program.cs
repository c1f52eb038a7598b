using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the lesson: registers the start-up scene (build index 0) and the
/// lesson scene (build index 1), loads scene 0 and runs frames at a fixed step. Each line of
/// standard input is one step: a count of frames, then the keys and buttons held during them,
/// separated by ';' ("name=value" sets an axis; '#' starts a comment). After each step it prints
/// one line of what the screen shows. It stops at the end of input or when the game quits.
/// </summary>
static class Program
{
    static string shownTutorText = "";

    static int Main()
    {
        Host.RegisterScene(0, "Start", BuildStartScene);
        Host.RegisterScene(1, "Lesson", LessonScene.Build);
        Host.LoadScene(0);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim();
            if (line.Length == 0)
            {
                continue;
            }
            int space = line.IndexOf(' ');
            Host.SetInput(space < 0 ? new string[0] : line.Substring(space + 1).Split(';'));
            for (int frames = int.Parse(space < 0 ? line : line.Substring(0, space)); frames > 0 && !Host.QuitRequested; frames--)
            {
                Host.Frame();
            }
            Console.WriteLine(Screen());
        }
        // The engine has written each error to standard error as it came.
        return Host.Errors.Count == 0 ? 0 : 1;
    }

    /// <summary>
    /// The start-up screen: the language-matched art and the language dropdown.
    /// </summary>
    static void BuildStartScene()
    {
        LessonScene.Add<Sim2SceneLoader>(new GameObject("Scene Loader"), "languageDropdown", LanguageDropdown(),
            "backgroundImage", LessonScene.Image("Background"), "backgroundImageSpriteList", Art("Background"),
            "loadingImage", LessonScene.Image("Loading"), "loadingImageSpriteList", Art("Loading"));
    }

    /// <summary>
    /// Four options in Language order, labelled as the German scene has them.
    /// </summary>
    internal static Dropdown LanguageDropdown()
    {
        Dropdown dropdown = new GameObject("Language Dropdown").AddComponent<Dropdown>();
        foreach (string label in new[] { "Deutsch", "Französisch", "Italienisch", "Englisch" })
        {
            dropdown.options.Add(new Dropdown.OptionData(label));
        }
        return dropdown;
    }

    /// <summary>
    /// One blank placeholder sprite per language.
    /// </summary>
    internal static Sprite[] Art(string name)
    {
        return Array.ConvertAll((Language[])Enum.GetValues(typeof(Language)), language => new Sprite { name = name + " " + language });
    }

    static string Screen()
    {
        PlayerController player = LessonScene.player;
        List<string> lamps = new List<string>();
        if (LessonScene.engineLamp.shared[0] == LessonScene.lampOn)
        {
            lamps.Add("engine");
        }
        if (LessonScene.handbrakeLamp.shared[0] == LessonScene.lampOn)
        {
            lamps.Add("handbrake");
        }
        if (LessonScene.arrow.enabled)
        {
            // Braking shows the forward material turned round: its x axis points against the car's heading.
            string arrow = LessonScene.arrow.shared[0].source.name;
            bool turnedRound = Vector3.Angle(LessonScene.arrowTransform.rotation * new Vector3(1f, 0f, 0f), player.transform.forward) > 90f;
            lamps.Add("arrow " + (arrow == "forward" && turnedRound ? "brake" : arrow));
        }
        string light = "";
        foreach (Renderer lens in LessonScene.lenses)
        {
            Color emission;
            if (lens.shared[0].colors.TryGetValue("_EmissionColor", out emission) && emission != Color.black)
            {
                light += (light.Length > 0 ? "+" : "") + lens.name.Split(' ')[0].ToLowerInvariant();
            }
        }
        string screen = string.Format(CultureInfo.InvariantCulture, "t={0,6:F2} car=({1:F1}, {2:F1}) heading={3:F0} gear={4} blinker={5}{6} lamps=[{7}] help={8} score={9} light={10}",
            Time.time, player.transform.position.x, player.transform.position.z, player.transform.eulerAngles.y,
            LessonScene.gearLamp.shared[0].mainTexture == null ? "-" : LessonScene.gearLamp.shared[0].mainTexture.name,
            LessonScene.leftBlinker.shared[0] == LessonScene.blinkerOn ? "<" : "-", LessonScene.rightBlinker.shared[0] == LessonScene.blinkerOn ? ">" : "-",
            string.Join(", ", lamps), LessonScene.helpPanel.activeSelf ? "up" : "-", LessonScene.scoreUI.activeSelf ? "up" : "-", light.Length > 0 ? light : "dark");
        TutorMessagePanelController panel = LessonScene.tutorPanel;
        string tutorText = panel.messageText.enabled ? panel.messageText.text : panel.warningMessageText.enabled ? "(!) " + panel.warningMessageText.text : "";
        if (tutorText != shownTutorText)
        {
            shownTutorText = tutorText;
            screen += " tutor=\"" + tutorText.Replace("\n", " ") + "\"";
        }
        if (LessonScene.scoreUI.activeSelf)
        {
            screen += " marks:";
            for (int i = 0; i < LessonScene.checkGroups.Length; i++)
            {
                screen += " " + (ScoreEventSequenceType)(i + 1) + " ";
                foreach (Image check in LessonScene.checkGroups[i])
                {
                    screen += check.sprite == LessonScene.checkMark ? "+" : "-";
                }
            }
        }
        return screen;
    }
}
