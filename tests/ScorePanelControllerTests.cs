using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScorePanelControllerTests : Lesson
{
    [Fact]
    public void EscapeShowsACheckPerStepPlacedForTheLanguageAndReturnHidesIt()
    {
        Learner(Vector3.zero, Route(Sequence(ScoreEventSequenceType.Start,
            new[] { ScoreEvent.START_ENGINE, ScoreEvent.PASS_BY_CRITICAL_POINT, ScoreEvent.RELEASE_HANDBRAKE })));
        ScorePanelController scores = ScorePanel();
        Host.Run(1);
        GameController game = GameController.GetGameController();
        GameObject ui = scores.transform.Find("UI").gameObject;
        ScoreEventLogger.logger.Log(ScoreEvent.START_ENGINE);
        Host.Run(1, "F6");

        Host.Run(1, "Escape");
        Assert.True(game.IsGamePaused());
        Assert.True(ui.activeSelf);
        Image[] checks = (Image[])Get(scores, "startCheckGroup");
        Assert.Same(Get(scores, "checkMarkSprite"), checks[0].sprite);
        Assert.Same(Get(scores, "crossMarkSprite"), checks[1].sprite);
        Assert.Equal(Vector3.up, ((RectTransform)checks[1].transform).anchoredPosition3D);
        Host.Run(1, "Return");
        Assert.False(game.IsGamePaused());
        Assert.False(ui.activeSelf);
        Assert.False(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("Return")]
    public void KeyQuitsOnTheOpenPanelOrOnceTheGameIsFinished(string key)
    {
        Learner(Vector3.zero, Route());
        ScorePanel();
        Host.Run(1);
        if (key == "Return")
        {
            GameController.GetGameController().FinishGame();
        }
        else
        {
            Host.Run(1, "Escape");
        }
        Host.Run(1);
        Assert.False(Host.QuitRequested);
        Host.Run(1, key);
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }
}
