/*
 * Checks the flappy-bird timer screen through host commands, reading the count-down, level timer
 * and pause budget from "screen" dumps and the level ends from printed output.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The second game's timer screen (scn_game_flapy). Its count-down takes 4.5 s, then the
/// level timer ticks each second, so at 6 s it has ticked once.
/// </summary>
public class FlapyTests : GameTest
{
    public FlapyTests()
    {
        // These static flags outlive a test, so each test starts with the player neither ready nor
        // paused.
        flapyBird.PlayerController.isReady = false;
        flapyBird.PlayerController.isPause = false;
    }

    [Fact]
    public void CountDownLeadsIntoTheLevelTimerWhoseEndWinsTheLevel()
    {
        SignUpAndLogin();
        // Starts level 1 on the server so that its end can be reported.
        Run("api Action_StartLevel 1 101", "set dataGame.isLevelBlock true");
        string start = Run("scene scn_game_flapy", "screen");
        Assert.Contains("CountDown: 3", start);
        Assert.Contains("TimeLevel: 60", start);
        // After two seconds the count-down shows 2.
        Assert.Contains("CountDown: 2", Run("wait 2", "screen"));
        string running = Run("wait 4", "screen");
        Assert.Contains("TimeLevel: 59", running);
        Assert.DoesNotContain("CountDown", running);
        // The level timer runs out 60 s after the count-down and the win is reported; the server
        // then holds a notification for it.
        Assert.Contains("Level 1 won, reported", Run("wait 60"));
        Assert.Equal("scn_main", EngineLoop.ActiveScene);
        Assert.Contains("You won", Run("api Get_Notifications 1"));
    }

    [Theory]
    [InlineData(true, 2, "90")]
    [InlineData(false, 2, "30")]
    public void LevelTimeComesFromTheTableOnlyWhenLevelsAreBlocked(bool blocked, int level, string shown)
    {
        // Blocked level 2 takes 90 from the table; unblocked shows 30 whatever the level.
        Run("set dataGame.isLevelBlock " + blocked, "set dataGame.iLevelChoose " + level);
        Assert.Contains("TimeLevel: " + shown, Run("scene scn_game_flapy", "screen"));
    }

    [Fact]
    public void PlayCountsDownIgnoringPausesThenResumesAndAFreshPauseRefillsTheBudget()
    {
        Run("scene scn_game_flapy", "wait 6", "click UIGamePlayFlappyBird.OnClickStop");
        string paused = Run("wait 2", "screen");
        // Two seconds of the stop leave 28 of the 30 s budget, while the level timer stays at 29.
        Assert.Contains("PausePanel/TimeRemaining: 28", paused);
        Assert.Contains("TimeLevel: 29", paused);
        // Play restarts the count-down; the stop during it is ignored, so no pause panel shows.
        string counting = Run("click UIGamePlayFlappyBird.OnClickPlay", "click UIGamePlayFlappyBird.OnClickStop", "wait 1", "screen");
        Assert.Contains("CountDown: 3", counting);
        Assert.DoesNotContain("PausePanel", counting);
        // After the 4.5 s count-down the timer ticks twice in the time left, from 29 to 27.
        Assert.Contains("TimeLevel: 27", Run("wait 6", "screen"));
        // A fresh stop refills the budget to 30.
        Assert.Contains("PausePanel/TimeRemaining: 30", Run("click UIGamePlayFlappyBird.OnClickStop", "screen"));
        Run("click UIGamePlayFlappyBird.OnClickHome", "wait 0.1");
        Assert.Equal("scn_main", EngineLoop.ActiveScene);
    }

    [Fact]
    public void TimeAwayComesOffThePauseBudgetInWholeSeconds()
    {
        // The app has been up a while when Unity sends OnApplicationPause(false) as the objects
        // start; only the time away after a pause counts.
        EngineLoop.AdvanceRealtime(1);
        // 7.5 s away after the pause cost 7 whole seconds: 30 − 7 = 23.
        string screen = Run("scene scn_game_flapy", "resume", "wait 6", "pause", "wait 7.5", "resume", "screen");
        Assert.Contains("PausePanel/TimeRemaining: 23", screen);
    }

    [Fact]
    public void BudgetOutLosesTheLevelAndOnlyTheFirstEndIsReported()
    {
        SignUpAndLogin();
        Run("api Action_StartLevel 1 101", "scene scn_game_flapy", "wait 6", "click UIGamePlayFlappyBird.OnClickStop");
        // Forty seconds away exceed the 30 s budget, so the level is lost before FakeWin is
        // clicked.
        string end = Run("pause", "wait 40", "resume", "click UIGamePlayFlappyBird.FakeWin", "wait 1");
        Assert.Contains("Level 1 lost, reported", end);
        Assert.DoesNotContain("won", end);
        // Only one end request reached the server.
        Assert.Single(Regex.Matches(end, "api/game/end"));
    }
}
