/*
 * Checks the score panel. With one step logged in each of two sequences, Escape pauses the game
 * and shows a check or cross for each scored step. Return then hides the panel and resumes without
 * quitting. The theory shows that Escape on the open panel, or Return once the game is finished,
 * requests quit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScorePanelControllerTests : Lesson
{
    [Fact]
    public void EscapeShowsACheckPerStepPlacedForTheLanguageAndReturnHidesIt()
    {
        Learner(Vector3.zero, Route(Sequence(ScoreEventSequenceType.Start,
            new[] { ScoreEvent.START_ENGINE, ScoreEvent.PASS_BY_CRITICAL_POINT, ScoreEvent.RELEASE_HANDBRAKE }),
            Sequence(ScoreEventSequenceType.Seitenstrasse3, new[] { ScoreEvent.ACCELERATE, ScoreEvent.PRESS_BRAKE })));
        ScorePanelController scores = ScorePanel();
        Host.Run(1);
        GameController game = GameController.GetGameController();
        GameObject ui = scores.transform.Find("UI").gameObject;
        ScoreEventLogger.logger.Log(ScoreEvent.START_ENGINE);
        ScoreEventLogger.logger.currentEventSequenceType = ScoreEventSequenceType.Seitenstrasse3;
        // Seitenstrasse3 is made current so that PRESS_BRAKE counts there rather than in Start.
        ScoreEventLogger.logger.Log(ScoreEvent.PRESS_BRAKE);
        Host.Run(1, "F6");

        Host.Run(1, "Escape");
        Assert.True(game.IsGamePaused());
        Assert.True(ui.activeSelf);
        Image[] checks = (Image[])Get(scores, "startCheckGroup");
        Assert.Same(Get(scores, "checkMarkSprite"), checks[0].sprite);
        // The critical point in Start takes no slot, so the second mark belongs to
        // RELEASE_HANDBRAKE, which was never logged.
        Assert.Same(Get(scores, "crossMarkSprite"), checks[1].sprite);
        Assert.Equal(Vector3.up, ((RectTransform)checks[1].transform).anchoredPosition3D);
        Image[] seitenstrasse3 = (Image[])Get(scores, "seitenstrasse3CheckGroup");
        Assert.Same(Get(scores, "crossMarkSprite"), seitenstrasse3[0].sprite);
        // ACCELERATE was not logged and PRESS_BRAKE was, which gives a cross and then a check.
        Assert.Same(Get(scores, "checkMarkSprite"), seitenstrasse3[1].sprite);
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
        // An idle frame before the key shows that getting into this state does not request quit by
        // itself.
        Host.Run(1);
        Assert.False(Host.QuitRequested);
        Host.Run(1, key);
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }
}
