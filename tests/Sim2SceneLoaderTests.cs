/*
 * Checks the start screen and the move into the lesson. French is saved and then loaded back. The
 * start scene's loader should show the language names in French with French selected and pick the
 * sprites at index 1, then load the lesson scene in place of the start scene. In the lesson, the
 * help screen is expected to hide the loading sign and show the Weiter button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Sim2SceneLoaderTests : Lesson
{
    static Sprite[] Art()
    {
        return new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
    }

    static Dropdown Languages()
    {
        Dropdown dropdown = Object("Language").AddComponent<Dropdown>();
        foreach (string label in new[] { "Deutsch", "Französisch", "Italienisch", "Englisch" })
            dropdown.options.Add(new Dropdown.OptionData(label));
        return dropdown;
    }

    [Fact]
    public void StartUpScreenShowsTheSavedLanguageAndOpensTheLessonWhoseHelpScreenSwapsItsLoadingSign()
    {
        Config.SetLanguage(Language.FRENCH);
        Config.Save();
        Config.SetLanguage(Language.GERMAN);
        // German is set in memory between Save and Load, so French can win only if Load really
        // reads the saved setting.
        Config.Load(); // as Config's first use in a fresh start does
        Sprite[] backgrounds = Art(), loadings = Art();
        Dropdown dropdown = null;
        Image background = null, loading = null;
        GameObject sign = null, weiter = null;
        Host.RegisterScene(0, "Start", () =>
        {
            dropdown = Languages();
            Add<Sim2SceneLoader>(Object("Scene Loader"), "languageDropdown", dropdown,
                "backgroundImage", background = Object("Background").AddComponent<Image>(), "backgroundImageSpriteList", backgrounds,
                "loadingImage", loading = Object("Loading").AddComponent<Image>(), "loadingImageSpriteList", loadings);
        });
        Host.RegisterScene(1, "Lesson", () =>
        {
            Game();
            sign = Object("Loading Sign");
            weiter = Object("Weiter");
            weiter.SetActive(false);
            Add<HelpScreenController>(Object("Help Screen"), "helpScreenPanel", Object("Help Panel"), "loadingSignImage", sign, "weiterButton", weiter,
                "languageDropdown", Languages(), "backgroundImage", Object("Help Background").AddComponent<Image>(), "backgroundImageSpriteList", Art(),
                "loadingImage", Object("Help Loading").AddComponent<Image>(), "loadingImageSpriteList", Art(),
                "continueButtonController", Add<PanelButtonAnimationController>(Object("Continue"), "mouseOverSprite", Art(), "mouseOutsideSprite", Art(),
                    "buttonImage", Object("Continue Image").AddComponent<Image>()));
        });

        Host.LoadScene(0);
        Host.Run(2);

        // The same four options keep their order but now carry French labels.
        Assert.Equal(new[] { "Allemand", "Français", "Italien", "Anglais" }, dropdown.options.ConvertAll(o => o.text));
        Assert.Equal((int)Language.FRENCH, dropdown.value);
        // French is second in the option list, and its sprites are the ones at index 1.
        Assert.Same(backgrounds[1], background.sprite);
        Assert.Same(loadings[1], loading.sprite);
        // The start scene is gone, so the lesson replaced it rather than being added beside it.
        Assert.False(SceneManager.GetSceneByName("Start").isLoaded);
        Assert.True(SceneManager.GetSceneByName("Lesson").isLoaded);
        Assert.False(sign.activeSelf);
        // Weiter was made inactive when the lesson scene was built, so the help screen must have
        // turned it on.
        Assert.True(weiter.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
