/*
 * Checks the climbing level that the host builds for scn_game: the climb, the tile map, deaths,
 * wins, and the level and pause timers. Each test sets dataGame fields with "set" before "scene
 * scn_game", because the map and timers follow those values when the scene loads. It then advances
 * time with "wait" or host.RunFrames. Results come from Run's printed output, the "screen" dump or
 * live objects. GamePlayer.isDie is static and is read as the current level's death flag, and a
 * printed end moves the host to scn_main.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The climbing level (scn_game) as the host builds it, and the rules it rests on.
/// </summary>
public class ClimbingLevelTests : GameTest
{
    /// <summary>
    /// Returns the first live object of that type through Unity's FindObjectOfType, or null when
    /// none is live.
    /// </summary>
    private static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The tiles GameSystem built under _Map_, start piece first.
    private static Transform[] Map()
    {
        // First throws when no _Map_ object is live, so this works only after scn_game has loaded.
        GameObject map = EngineLoop.LiveObjects().First(o => o.name == "_Map_");
        // Children come in sibling order: index 0 is the start piece and tile k sits near y = k ×
        // 25.6, so 51, 77 and 102 are tiles 2, 3 and 4 rounded.
        return Enumerable.Range(0, map.transform.childCount).Select(i => map.transform.GetChild(i)).ToArray();
    }

    [Fact]
    public void ClimbDragIntoABlockDieRestartAndTheLossIsReported()
    {
        // The account lets the loss reach the server, which adds ", reported" to the printed
        // result.
        SignUpAndLogin();
        // With blocks off, twelve seconds of climbing carry the player to about y 60.
        Run("set dataGame.isLevelBlock false", "scene scn_game", "wait 12");
        GamePlayer player = Find<GamePlayer>();
        Transform body = player.transform;
        Assert.InRange(body.position.y, 59.9f, 60.2f);
        // The camera follows 5 units above the player, compared to three decimals.
        Assert.Equal(body.position.y + 5f, Find<GameCamera>().transform.position.y, 3);
        // The start piece and the lowest tile are hidden, the tile two above shown.
        Assert.Equal(new[] { 51, 77, 102 }, Map().Where(t => t.gameObject.activeSelf).Select(t => (int)Math.Round(t.position.y)));

        // 384 px of a 1920 px high screen is 3 units: into the super-easy tiles' blocks.
        Run("touch 540 960", "touch 924 960", "release");
        Assert.Equal(3f, body.position.x, 3);
        // Steps one frame at a time, at most 600, and stops on the frame isDie turns true, so the
        // position read next is where the player died.
        for (int i = 0; i < 600 && !GamePlayer.isDie; i++)
        {
            host.RunFrames(1);
        }
        Assert.True(GamePlayer.isDie);
        Vector3 death = body.position;
        // The death effect's particles, taken by field name, are checked now and again after the
        // restart.
        GameObject[] particles = Make.Get<GameObject[]>(Find<GamePlayerDeadEffect>(), "particles");
        // One second after the death the loss is not yet printed.
        Assert.DoesNotContain("Level 1 lost", Run("wait 1"));
        // The dead body does not move.
        Assert.Equal(death.y, body.position.y);
        Assert.All(particles, p => Assert.True(p.activeInHierarchy && p.transform.position == death));

        // Space restarts in place, but the loss already under way is still reported.
        string restarted = Run("key Space", "screen");
        // The restart puts the level timer back to 30.
        Assert.Contains("UIGameplay/TimeCountDown: 30", restarted);
        Assert.False(GamePlayer.isDie);
        Assert.InRange(body.position.y, 0f, 0.1f);
        // Take(5) keeps the lowest five active tiles: after the restart the start piece and tile 1
        // show again.
        Assert.Equal(new[] { 0, 26, 51, 77, 102 }, Map().Where(t => t.gameObject.activeSelf).Select(t => (int)Math.Round(t.position.y)).Take(5));
        Assert.All(particles, p => Assert.False(p.activeSelf));
        // By 2.2 s after the death the loss is printed, and the report sends the host back to
        // scn_main.
        Assert.Contains("Level 1 lost, reported", Run("wait 1.2"));
        Assert.Equal("scn_main", EngineLoop.ActiveScene);
    }

    /// <summary>
    /// Blocks off gives level 1's map whatever the level: 13 tiles, none hard, Start1; with blocks
    /// on, levels 2 and 3 grow to 19 and 25 tiles, 10 and 25 of them hard.
    /// </summary>
    [Theory]
    [InlineData(false, 3, 13, 0, 1)]
    [InlineData(true, 1, 13, 0, 1)]
    [InlineData(true, 2, 19, 10, 2)]
    [InlineData(true, 3, 25, 25, 3)]
    public void TileCountAndHardShareFollowTheLevel(bool blocked, int level, int tiles, int hard, int start)
    {
        // bool.ToString gives "True" or "False" for the set command.
        Run("set dataGame.isLevelBlock " + blocked, "set dataGame.iLevelChoose " + level, "scene scn_game");
        Transform[] map = Map();
        // Unity appends "(Clone)" to the name of an instantiated prefab.
        Assert.Equal("Start" + start + "(Clone)", map[0].name);
        // Skip(1) drops the start piece so only TileMap tiles are counted.
        TileMap[] placed = map.Skip(1).Select(t => t.GetComponent<TileMap>()).ToArray();
        Assert.Equal(tiles, placed.Length);
        // The hard tiles are the lowest ones; the others show their easy object only.
        Assert.All(placed.Take(hard), m => Assert.True(m.hardObject.activeSelf && !m.easyObject.activeSelf));
        // A tile past the hard ones has no hard object at all.
        Assert.All(placed.Skip(hard), m => Assert.True(m.hardObject == null && m.easyObject.activeSelf));
        // The top tile sits at tiles × 25.6: 13 × 25.6 = 332.8 rounds to 333, and 25 × 25.6 = 640.
        Assert.Equal(Math.Round(tiles * 25.6f), Math.Round(placed.Last().transform.position.y));
    }

    [Theory]
    [InlineData("Die", false, true)]
    [InlineData("Untagged", false, false)]
    [InlineData("Die", true, false)]
    public void OnlyASolidBoxTaggedDieKillsThePlayer(string tag, bool isTrigger, bool dies)
    {
        Run("scene scn_game");
        // The block is built in code, so only its tag and collider decide the outcome.
        GameObject block = new GameObject("Block");
        block.tag = tag;
        block.AddComponent<BoxCollider2D>().isTrigger = isTrigger;
        // Two units above the player, in its climbing path.
        block.transform.position = Find<GamePlayer>().transform.position + Vector3.up * 2f;
        Run("wait 1");
        Assert.Equal(dies, GamePlayer.isDie);
        // Regex.Match gives an empty Value when nothing matches, so a surviving player must print
        // no loss in the next 2.1 s.
        Assert.Equal(dies ? "Level 1 lost" : "", Regex.Match(Run("wait 2.1"), "Level 1 lost").Value);
    }

    [Fact]
    public void TheFinishWinsAndStopsThePlayer()
    {
        Run("set dataGame.isLevelBlock false", "scene scn_game");
        GamePlayer player = Find<GamePlayer>();
        Vector3 finish = EngineLoop.LiveObjects().First(o => o.name == "Finish").transform.position;
        // The finish stands one step past the last of the 13 tiles: 14 × 25.6 = 358.4, rounded to
        // 358.
        Assert.Equal(Math.Round(14 * 25.6f), Math.Round(finish.y));
        // One unit below the finish, so the player reaches it within the next 0.3 s.
        player.transform.position = finish - Vector3.up;
        string output = Run("wait 0.3");
        // Zero speed shows that the player was stopped at the finish.
        Assert.Equal(0f, player.Speed);
        Assert.Contains("Level 1 won", output);
    }

    /// <summary>
    /// The level timer runs 30 s and outlasting it wins; an in-game stop or an app pause that
    /// outlasts the 30 s pause budget loses.
    /// </summary>
    [Theory]
    [InlineData("wait 31", "Level 1 won")]
    [InlineData("click UIGameplay.OnClickStop;wait 32.5", "Level 1 lost")]
    [InlineData("pause;wait 31.5;resume;wait 2.5", "Level 1 lost")]
    public void LevelTimerOutWinsPauseBudgetOutLosesOnce(string commands, string result)
    {
        Run("set dataGame.isLevelBlock false", "scene scn_game");
        // Each row packs its commands with ';'.
        string output = Run(commands.Split(';'));
        // Exactly one end is printed, so a level ends only once.
        Assert.Equal(new[] { result }, Regex.Matches(output, "Level 1 (won|lost)").Select(m => m.Value));
        Assert.Equal("scn_main", EngineLoop.ActiveScene);
    }

    /// <summary>
    /// App time away comes off the budget in whole seconds, so 12.5 s leaves 18; a stop spends 10
    /// s, an app pause and return keep the remaining 20, and a fresh stop refills the budget to 30.
    /// </summary>
    [Theory]
    [InlineData("pause;wait 12.5;resume", "18")]
    [InlineData("pause;wait 30.5;resume", "30")]
    [InlineData("click UIGameplay.OnClickStop;wait 10;click UIGameplay.OnClickPlay;pause;resume", "20")]
    [InlineData("click UIGameplay.OnClickStop;wait 10;click UIGameplay.OnClickPlay;click UIGameplay.OnClickStop", "30")]
    public void PauseBudgetIsKeptOnAppResumeAndRefilledByStop(string commands, string left)
    {
        Run("set dataGame.isLevelBlock false", "scene scn_game");
        // "screen" is appended so the dump is taken after the commands have run.
        string screen = Run(commands.Split(';').Concat(new[] { "screen" }).ToArray());
        Assert.Contains("UIGameplay/Pause/TimeRemaining: " + left, screen);
        // The level timer does not run while paused.
        Assert.Contains("UIGameplay/TimeCountDown: 30", screen);
        Assert.False(GamePlayer.isDie);
    }

    [Fact]
    public void TheAppReturnAsTheLevelStartsLeavesItRunning()
    {
        // Unity sends OnApplicationPause(false) as the objects start.
        string screen = Run("set dataGame.isLevelBlock false", "scene scn_game", "resume", "wait 2", "screen");
        Assert.DoesNotContain("UIGameplay/Pause", screen);
        // The return at the start neither pauses the level nor stops its timer, so two seconds
        // take it from 30 to 28.
        Assert.Contains("UIGameplay/TimeCountDown: 28", screen);
    }

    [Fact]
    public void AfterTheLossNeitherPlayNorAnAppReturnEndsTheLevelAgain()
    {
        // The stop opens the pause, whose 30 s budget will run out and kill the player.
        Run("set dataGame.isLevelBlock false", "scene scn_game", "click UIGameplay.OnClickStop");
        List<bool> ends = new List<bool>();
        // Collects every end the level raises from here on.
        GameSystem.State.onGameEnd += isWin => ends.Add(isWin);
        // At most 2400 frames are allowed for the budget to run out.
        for (int i = 0; i < 2400 && !GamePlayer.isDie; i++)
        {
            host.RunFrames(1);
        }
        // Play after the loss shows an empty budget.
        Assert.Contains("UIGameplay/Pause/TimeRemaining: 00", Run("click UIGameplay.OnClickPlay", "screen"));
        Run("pause", "wait 31", "resume");
        // Only the one loss is raised; neither Play nor the 31 s app pause adds another.
        Assert.Equal(new[] { false }, ends);
    }

    [Fact]
    public void ATriggerStartsItsObstacleAndResetPutsItBack()
    {
        // Level 3 with blocks on is used because its map holds a GameTrigger; the wait lets the
        // map build.
        Run("set dataGame.isLevelBlock true", "set dataGame.iLevelChoose 3", "scene scn_game", "wait 1");
        GameTrigger trigger = Find<GameTrigger>();
        // The first obstacle the trigger starts, taken by field name; its pose is kept to check
        // the reset.
        GameElementTrigger element = Make.Get<GameElementTrigger[]>(trigger, "triggers")[0];
        Vector3 position = element.transform.position;
        Quaternion rotation = element.transform.rotation;
        Assert.False(element.enabled);

        Transform player = Find<GamePlayer>().transform;
        // Placing the player on the trigger sets it off within the next second.
        player.position = trigger.transform.position;
        Run("wait 1");
        Assert.True(element.enabled);
        // The started obstacle has moved or turned.
        Assert.False(element.transform.position == position && element.transform.rotation == rotation);

        // The player runs into the moved obstacle; Space after the end stops it and puts it back.
        player.position = element.transform.position;
        Run("wait 0.1");
        Assert.True(GamePlayer.isDie);
        // Space after the death restarts the level, which disables the obstacle and puts it back.
        Run("key Space", "wait 1");
        Assert.False(element.enabled);
        Assert.True(element.transform.position == position && element.transform.rotation == rotation);
    }
}
