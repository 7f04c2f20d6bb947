/*
 * Plays the game frame by frame through Scene and checks screens, scores, the saved best score,
 * ads and reported scores. Launch resets GameState's flags, points PlayerPrefs at the test's own
 * temporary file, clears Social's lists, rebuilds the scene and runs one frame. Step gives a typed
 * line to its first frame only, and Hit and Lose play a ball out by counting frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's and the game's static state, run one at a time.
public class JobTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, which PlayerPrefs reads as holding no keys, and
    /// Dispose deletes it.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    Scene scene;

    public JobTests() => Launch();
    public void Dispose() => File.Delete(prefs);

    void Launch()
    {
        GameState.Start = GameState.Finish = GameState.bStartAgain = false;
        GameState.iReklamCounter = 0;
        PlayerPrefs.path = prefs;
        Social.scores.Clear();
        Social.achievements.Clear();
        scene = Scene.Build();
        Step(null);
    }

    void Step(string line, int frames = 1)
    {
        scene.Frame(line);
        // For example, Step("", 10) is one tap followed by nine frames without input.
        for (int i = 1; i < frames; i++) scene.Frame(null);
    }

    GameObject[] Balls() => GameObject.FindGameObjectsWithTag("ball");
    float Top() => scene.parts[0].transform.position.y;
    string Printed(Action play)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        play();
        Console.SetOut(console);
        return printed.ToString();
    }

    // Waits for the next ball, turns the ring if it must to meet its own part (or the other), and waits until it is gone.
    void Hit(bool own)
    {
        // The throw sits inside the condition, so it fires only after 100 frames (2 s) pass with
        // no ball.
        for (int i = 0; Balls().Length == 0; i++) Step(i < 100 ? null : throw new Exception("no ball comes"));
        var ball = Balls()[0].GetComponent<Ball>();
        // A ball moving up (iDirection 1) meets the lowest part, so y is negated to pick that
        // part.
        var facing = scene.parts.MaxBy(p => ball.iDirection == 1 ? -p.transform.position.y : p.transform.position.y);
        // One tap turns the ring half a turn, which swaps the parts that face the ball.
        if ((facing.iType == ball.iType) != own) Step("");
        // The ball leaves Engine.scene at the end of the frame on which it is destroyed; 200
        // frames is 4 s.
        for (int i = 0; Engine.scene.Contains(ball.gameObject); i++) Step(i < 200 ? null : throw new Exception("the ball meets no part"));
    }

    void Lose() { Hit(false); Step(null, 25); }

    [Fact]
    public void LaunchShowsStartScreenAndReadsBestScore()
    {
        Assert.True(scene.level.StartScene.activeSelf);
        Assert.False(scene.level.ScoreScene.activeSelf);
        Assert.True(PlayerPrefs.HasKey("maxscore"));
        Assert.NotNull(GameState.GpgsService);
        Assert.NotNull(GameState.AdManager);
        PlayerPrefs.SetInt("maxscore", 7);
        Launch();
        Assert.Equal(7, GameState.iMaxScore);
    }

    [Fact]
    public void TapStartsRoundAndBallsComeFromSpawnPoints()
    {
        Step("");
        Assert.False(scene.level.StartScene.activeSelf);
        Assert.Equal("0", scene.level.tScore.text);
        Step(null, 49);
        Assert.Empty(Balls());
        Step(null, 2);
        var ball = Balls().Single().GetComponent<Ball>();
        Assert.Contains(ball.iType, new[] { 1, 2 });
        Assert.Equal(ball.transform.position.y < 0 ? 1 : 2, ball.iDirection);
        Assert.Equal(ball.colors[ball.iType - 1], ball.GetComponent<SpriteRenderer>().color);
        Assert.Equal(0.95f, scene.level.fSpawnSecond);
    }

    [Fact]
    public void TapTurnsRingHalfATurnOnlyDuringRound()
    {
        // The first tap only starts the round, so part 0 is still at y 1.
        Step("", 10);
        Assert.Equal(1, Top(), 3);
        Step("");
        // A tap during the round turns the ring 5 degrees on that frame, so y = cos 5° = cos(π/36)
        // ≈ 0.996.
        Assert.Equal(Math.Cos(Math.PI / 36), Top(), 3);
        Step(null, 35);
        // 36 frames of 5 degrees make 180 degrees, which puts part 0 at y −1.
        Assert.Equal(-1, Top(), 3);
        Hit(false);
        float top = Top();
        Step("", 40);
        Assert.Equal(top, Top());
    }

    [Fact]
    public void BallMeetingOwnPartScores()
    {
        Step("");
        Hit(true);
        Assert.Equal("1", scene.level.tScore.text);
        Assert.False(scene.level.ScoreScene.activeSelf);
    }

    [Fact]
    public void BallMeetingOtherPartEndsRoundAndKeepsBestScore()
    {
        Step("");
        Hit(true);
        Hit(false);
        Assert.Empty(Balls());
        Assert.True(scene.level.ScoreScene.activeSelf);
        Assert.Equal(("1", "1"), (scene.level.tBigScore.text, scene.level.tMaxScore.text));
        Assert.Equal(1, PlayerPrefs.GetInt("maxscore"));
        Assert.Equal(new long[] { 1 }, Social.scores);
        // The relaunch keeps the same file, so a round of 0 leaves the saved best at 1.
        Launch();
        Step("");
        Hit(false);
        Assert.Equal(("0", "1"), (scene.level.tBigScore.text, scene.level.tMaxScore.text));
        Assert.Equal(1, PlayerPrefs.GetInt("maxscore"));
    }

    [Fact]
    public void PlayAgainIsIgnoredForHalfASecondThenReturnsToStart()
    {
        Step("");
        Hit(true);
        Hit(false);
        // Play Again right after the loss is ignored, but 25 frames (0.5 s) later it returns to
        // the start screen.
        Step("p");
        Assert.True(scene.level.ScoreScene.activeSelf);
        Step(null, 25);
        Step("p");
        Assert.True(scene.level.StartScene.activeSelf && !scene.level.ScoreScene.activeSelf);
        Assert.Equal(0, scene.level.iScore);
    }

    [Fact]
    public void PlusOneShowsAdAndContinuesOncePerScoreScreenUntilPlayAgain()
    {
        Step("");
        Hit(true);
        Lose();
        Assert.Contains("Interstitial shown", Printed(() => Step("+")));
        Assert.False(scene.level.ScoreScene.activeSelf);
        Assert.Equal("1", scene.level.tScore.text);
        Lose();
        // A second +1 is refused because the button is no longer interactable, and Play Again
        // makes it usable again.
        Step("+");
        Assert.True(scene.level.ScoreScene.activeSelf);
        Step("p");
        Step("");
        Lose();
        Step("+");
        Assert.False(scene.level.ScoreScene.activeSelf);
    }

    [Fact]
    public void EveryFifthRoundShowsAdAndResumes()
    {
        // Rounds one to four end on the score screen, but the fifth loss shows an ad and resumes
        // play instead.
        for (int round = 1; round < 5; round++)
        {
            Step("");
            Lose();
            Assert.True(scene.level.ScoreScene.activeSelf);
            Step("p");
        }
        Step("");
        Assert.Contains("Interstitial shown", Printed(() => Hit(false)));
        Assert.False(scene.level.ScoreScene.activeSelf);
        Assert.True(GameState.Start && !GameState.Finish);
        Step(null, 45);
        Assert.Empty(Balls());
    }

    [Fact]
    public void LeaderboardShowsReportedScores()
    {
        Step("");
        Hit(true);
        Lose();
        Assert.Contains("Leaderboard: 1", Printed(() => Step("l")));
    }

    [Fact]
    public void AchievementsReachedAreReportedCumulatively()
    {
        Step("");
        // Setting the score to 60 before losing reaches the 10, 25 and 50 point achievements, but
        // not 100.
        scene.level.iScore = 60;
        Hit(false);
        var shown = Printed(() => Step("a"));
        Assert.Contains(GpgsIds.achievement_10_points, shown);
        Assert.Contains(GpgsIds.achievement_25_points, shown);
        Assert.Contains(GpgsIds.achievement_50_points, shown);
        Assert.DoesNotContain(GpgsIds.achievement_100_points, shown);
    }

    [Fact]
    public void BackQuits()
    {
        Step("q");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SpawnWaitStopsShrinkingNearHalfASecond()
    {
        Step("");
        // With both parts inactive they have no contacts, so no ball meets a part and spawning
        // goes on for 600 frames (12 s).
        foreach (var part in scene.parts) part.gameObject.SetActive(false);
        Step(null, 600);
        float wait = scene.level.fSpawnSecond;
        Step(null, 100);
        Assert.Equal(wait, scene.level.fSpawnSecond);
        Assert.InRange(wait, 0.4f, 0.5f);
    }
}
