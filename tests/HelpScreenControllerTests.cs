using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HelpScreenControllerTests : Lesson
{
    HelpScreenController help;
    Dropdown dropdown;

    void Build()
    {
        Learner(Vector3.zero, Route());
        dropdown = Object("Language").AddComponent<Dropdown>();
        // Four blank options for the screen to relabel. The values 2 and 3 index both the options
        // and the sprite lists.
        for (int i = 0; i < 4; i++)
        {
            dropdown.options.Add(new Dropdown.OptionData(""));
        }
        help = Add<HelpScreenController>(Object("Help Screen"),
            "helpScreenPanel", Object("Help Panel"), "loadingSignImage", Object("Loading Sign"), "weiterButton", Object("Weiter"),
            "languageDropdown", dropdown, "continueButtonController", Button("Continue"),
            "backgroundImage", Object("Help Background").AddComponent<Image>(), "backgroundImageSpriteList", Sprites(),
            "loadingImage", Object("Loading Image").AddComponent<Image>(), "loadingImageSpriteList", Sprites());
        // Hidden up front so the later assert shows that the finished scene load turned it on.
        help.weiterButton.SetActive(false);
        Host.Run(1);
    }

    [Fact]
    public void HelpIsUpAtStartAndReturnResumesGreetingOnceWhileF5ShowsItAgain()
    {
        Build();
        GameController game = GameController.GetGameController();
        TutorController tutor = TutorController.GetTutor();
        // The help screen holds the game paused from the first frame.
        Assert.True(game.IsGamePaused());

        Host.Run(1, "Return");
        Assert.False(game.IsGamePaused());
        Assert.False(help.helpScreenPanel.activeSelf);
        Assert.Equal(TutorMessage.MSGN_SIM2_GREETING, tutor.GetCurrentMessage());
        tutor.PlayMessage(TutorMessage.NONE);
        // After F5, the second Return resumes without replaying, so the greeting plays only once.
        Host.Run(1, "F5");
        Assert.True(game.IsGamePaused());
        Assert.True(help.helpScreenPanel.activeSelf);
        Host.Run(1, "Return");
        Assert.False(game.IsGamePaused());
        Assert.Equal(TutorMessage.NONE, tutor.GetCurrentMessage());

        // The loading sign shows as soon as an async load starts. A frame later the weiter button
        // replaces it.
        SceneManager.LoadSceneAsync("Sim2_H1V1", LoadSceneMode.Additive);
        Assert.True(help.loadingSignImage.activeSelf);
        Host.Run(1);
        Assert.False(help.loadingSignImage.activeSelf);
        Assert.True(help.weiterButton.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChosenLanguageIsSavedAndRelabelsTheScreen()
    {
        Build();
        Sprite[] backgrounds = (Sprite[])Get(help, "backgroundImageSpriteList");
        Image background = (Image)Get(help, "backgroundImage");

        dropdown.value = 2;
        // The handler is invoked by hand with the dropdown it reads.
        help.LanguageDropdownValueChangedHandler(dropdown);
        Assert.Equal(Language.ITALIAN, Config.GetLanguage());
        Assert.Equal(new byte[] { 2, 0, 0, 0 }, File.ReadAllBytes(Path.Combine(dataPath, "Config.dat")));
        // Option 0 is relabelled in the chosen language: "Tedesco" here, "German" after F8.
        Assert.Equal("Tedesco", dropdown.options[0].text);
        Assert.Same(backgrounds[2], background.sprite);

        // F8 selects language 3, which moves the dropdown and both sprites to index 3.
        Host.Run(1, "F8");
        Assert.Equal("German", dropdown.options[0].text);
        Assert.Equal(3, dropdown.value);
        Assert.Same(backgrounds[3], background.sprite);
        Assert.Same(((Sprite[])Get(help, "loadingImageSpriteList"))[3], ((Image)Get(help, "loadingImage")).sprite);
        Assert.Empty(Host.Errors);
    }
}
