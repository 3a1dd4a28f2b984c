// One short test for each thing the game does, then the rules it rests on, each through the four
// scripts in the scene that example/ builds, with the presses it plays and the line it prints.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-ins keep static state (the scene, time, prefs), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Only the prefs are cleared before each test. Each Play replaces the scene, while Time.time
    /// and the admob instance carry over from earlier tests.
    /// </summary>
    public GameTests() => PlayerPrefs.DeleteAll();

    static void Play(string level, params string[] presses)
    {
        Level.Load(level);
        // An unknown press fails the test, and the press itself is the failure message.
        foreach (string press in presses) Assert.True(Level.Press(press), press);
    }

    /// <summary>
    /// Line("") starts with an empty press, so every field, the first one too, is preceded by a
    /// space. A value is either a quoted string or a run of non-spaces; for example, result="Level
    /// Failed !" reads as Level Failed !.
    /// </summary>
    static string Read(string key) => Regex.Match(Level.Line(""), $" {key}=(\"[^\"]*\"|\\S+)").Groups[1].Value.Trim('"');

    static void FramesUntil(Func<bool> done)
    {
        // The cap of 1000 frames (20 s) ends the loop when the condition never holds, and the
        // assertion that follows then fails.
        for (int i = 0; i < 1000 && !done(); i++) Level.Frames(1);
    }

    /// <summary>
    /// Find returns only an active person, so this works only inside a level scene.
    /// </summary>
    static Rotate Hero => GameObject.Find("person").GetComponent<Rotate>();

    [Fact]
    public void LevelStartFramesTheLevelAndTheStartButtonZoomsOnTheHeroOnce()
    {
        Play("7");
        Assert.Equal(("(-43.50,-11.40)", "4.60", "off", "-0.14"), (Read("camera"), Read("size"), Read("dialog"), Read("scale")));
        Play("1", "start");
        Assert.Equal(("(0.00,0.00)", "2.00", "music"), (Read("camera"), Read("size"), Read("sound")));
        // After the failure, a second start is expected to leave the camera as it was, while the
        // sound changes to acid.
        Level.Press("acid");
        Level.Press("start");
        Assert.Equal(("(0.00,0.00)", "2.00", "acid"), (Read("camera"), Read("size"), Read("sound")));
    }

    [Fact]
    public void LevelNineKeepsItsScaleAndAMutedStartPlaysNoMusic()
    {
        // Mute is set before the load so that it is already stored when the scene's scripts start.
        PlayerPrefs.SetInt("Mute", 1);
        Play("9", "start");
        Assert.Equal(("0.14", "none"), (Read("scale"), Read("sound")));
    }

    [Fact]
    public void WalkingMovesOneUnitASecondFacingTheWayWithTheStepSound()
    {
        Play("1");
        Hero.Walk2RightDown();
        // Fifty frames are one second, and the hero is expected to end one unit to the right.
        Level.Frames(50);
        Assert.Equal(("(1.00,0.00)", "-0.14", "step", "true"), (Read("hero"), Read("scale"), Read("sound"), Read("walk")));
        Hero.Walk2RightUp();
        // The left walk of 25 frames (0.5 s) is expected to bring x from 1.00 back to 0.50.
        Level.Press("left:25");
        Assert.Equal(("(0.50,0.00)", "0.14", "none"), (Read("hero"), Read("scale"), Read("sound")));
    }

    [Fact]
    public void WalkingTurnsWithGravityAndStopsAtTheEnd()
    {
        Play("1", "turnleft", "right:50");
        Assert.Equal("(0.00,-1.00)", Read("hero"));
        Play("1", "exit", "right:50");
        Assert.Equal("(0.00,0.00)", Read("hero"));
    }

    [Fact]
    public void JumpPushesAwayFromTheFloorOnceUntilLanding()
    {
        Play("1", "turnleft", "jump");
        // After one left turn, gravity points to -x, as the turn tests show, so the expected push
        // of 200 is along +x. The second jump is expected to add nothing until landing.
        Assert.Equal(("(200.00,0.00)", "true"), (Read("force"), Read("jump")));
        Level.Press("jump");
        Assert.Equal("(200.00,0.00)", Read("force"));
        Level.Press("land");
        Assert.Equal(("false", "land"), (Read("jump"), Read("sound")));
        Level.Press("turnleft");
        Assert.Equal(("180.00", "(0.00,9.80)"), (Read("rot"), Read("gravity")));
        Level.Press("fall");
        Assert.Equal("true", Read("jump"));
    }

    [Fact]
    public void QuarterTurnsCycleGravityBothWays()
    {
        Play("1", "turnright");
        Assert.Equal(("90.00", "(9.80,0.00)"), (Read("rot"), Read("gravity")));
        // Each left turn adds 270 degrees, so three of them give 810 mod 360 = 90, the same as one
        // right turn. A fourth brings the rotation back to 0.
        Play("1", "turnleft", "turnleft", "turnleft");
        Assert.Equal(("90.00", "(9.80,0.00)"), (Read("rot"), Read("gravity")));
        Level.Press("turnleft");
        Assert.Equal(("0.00", "(0.00,-9.80)"), (Read("rot"), Read("gravity")));
        Play("1");
        // RotateLeft is called without its 20 frames. The test expects the turnright pressed at
        // once after it to have no effect, leaving 270.
        Hero.RotateLeft();
        Level.Press("turnright");
        Assert.Equal(("270.00", "(-9.80,0.00)"), (Read("rot"), Read("gravity")));
    }

    [Fact]
    public void NoTurnWhileAirborneOrAfterTheEnd()
    {
        Play("1", "jump", "turnleft");
        Assert.Equal("0.00", Read("rot"));
        Play("1", "exit", "turnleft");
        Assert.Equal("0.00", Read("rot"));
    }

    [Fact]
    public void ExitWithTheLevelsGravityUnlocksTheNextLevelAndShowsTheDialog()
    {
        // Level 3 is expected to count the exit only after two right turns, with the rotation at
        // 180.
        Play("3", "turnright", "turnright", "exit");
        Assert.Equal(("4", "off"), (Read("Level"), Read("dialog")));
        // Eighty frames (1.6 s) are expected to pass before the dialog shows and the hero has
        // faded out.
        Level.Press("wait:80");
        Assert.Equal(("on", "on", "none"), (Read("dialog"), Read("next"), Read("sound")));
        Assert.True(GameObject.Find("person").GetComponent<SpriteRenderer>().color.a <= 0);
    }

    [Fact]
    public void ExitWithTheWrongGravityDoesNothing()
    {
        Play("3", "exit", "wait:80");
        Assert.Equal(("1", "off", "1.00"), (Read("Level"), Read("dialog"), Read("alpha")));
    }

    [Fact]
    public void TheLastLevelStoresSixteenHidesNextAndLevelIsNeverLowered()
    {
        // Level 15 stores 16. The exit on level 2 afterwards is expected to leave that value as it
        // is.
        Play("15", "exit", "wait:80");
        Assert.Equal(("16", "off"), (Read("Level"), Read("next")));
        Play("2", "exit");
        Assert.Equal("16", Read("Level"));
    }

    [Fact]
    public void AcidFailsTheLevelAndCountsItOnce()
    {
        // The second acid press is expected to add nothing, so FailCount stays at 1.
        Play("2", "start", "acid", "acid");
        Assert.Equal(("on", "Level Failed !", "if_Warning_31226", "off"), (Read("dialog"), Read("result"), Read("star"), Read("next")));
        Assert.Equal(("1", "acid", "none", ""), (Read("FailCount"), Read("sound"), Read("force"), Read("countdown")));
    }

    [Fact]
    public void TheThirdFailureShowsACountdownOfFiveMinutesFromTheFailure()
    {
        PlayerPrefs.SetInt("FailCount", 2);
        // The failure comes 60 s after the load, yet the countdown reads 04:59 one frame later and
        // 03:59 after another 60 s. This shows that the five minutes count from the failure.
        Play("2", "wait:3000", "acid");
        Assert.Equal("04:59", Read("countdown"));
        Level.Press("wait:3000");
        Assert.Equal(("03:59", "3"), (Read("countdown"), Read("FailCount")));
    }

    [Fact]
    public void DialogButtonsAndEscapeLoadScenes()
    {
        // Replay loads the same scene and is expected to keep the single failure in FailCount.
        Play("2", "acid", "replay");
        Assert.Equal(("2", "off", "1"), (Read("scene"), Read("dialog"), Read("FailCount")));
        Play("4", "next");
        Assert.Equal("5", Read("scene"));
        Play("4", "menu");
        Assert.Equal("MainMenu", Read("scene"));
        Play("4", "escape");
        Assert.Equal("MainMenu", Read("scene"));
    }

    [Fact]
    public void ReplayAtThreeFailuresWaitsUnlessARewardedVideoIsReady()
    {
        PlayerPrefs.SetInt("FailCount", 2);
        Play("2", "acid");
        // Showing the video uses it up, so the first replay is expected to wait. Loading it again
        // makes it ready, and the second replay then goes through.
        Rotate.ad.showRewardedVideo();
        Level.Press("replay");
        Assert.Equal(("on", "3"), (Read("dialog"), Read("FailCount")));
        Rotate.ad.loadRewardedVideo("");
        Level.Press("replay");
        Assert.Equal("off", Read("dialog"));
    }

    [Fact]
    public void VolumeButtonTogglesMuteMusicAndSprite()
    {
        Play("1", "start", "volume");
        Assert.Equal(("1", "mute-2-128", "none"), (Read("Mute"), Read("volume"), Read("sound")));
        Level.Press("volume");
        Assert.Equal(("0", "volume-up-4-128", "music"), (Read("Mute"), Read("volume"), Read("sound")));
    }

    [Fact]
    public void SteamJetRunsInItsCyclePushesCratesAndFailsTheLevel()
    {
        Play("1", "wait:100");
        Assert.Equal("off", Read("steam"));
        Level.Press("wait:50");
        Assert.Equal("on", Read("steam"));
        Assert.True(GameObject.Find("steam").GetComponent<AudioSource>().isPlaying);
        Level.Press("spray");
        // One event with velocity (1, 0, 0) is expected to add (10, 0, 0) to the crate.
        Assert.Equal("(10.00,0.00,0.00)", Read("crate"));
        Level.Press("steam");
        Assert.Equal(("on", "Level Failed !", "none", "1"), (Read("dialog"), Read("result"), Read("sound"), Read("FailCount")));
        Level.Press("wait:200");
        Assert.Equal("off", Read("steam"));
        Assert.False(GameObject.Find("steam").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SteamLeaves2DBodiesAloneAndStartsNoJetAfterAFailure()
    {
        Play("1");
        // The person has only a Rigidbody2D, so a spray on it is expected to leave its force at
        // zero.
        Level.Spray(GameObject.Find("person"));
        Assert.Equal("(0.00,0.00)", Read("force"));
        Play("1", "acid", "wait:150");
        Assert.Equal("off", Read("steam"));
    }

    [Fact]
    public void PlatformOpensFromTheFirstFadingFrameAndBlocksFromTheFirstFadeInFrame()
    {
        Play("1", "wait:100");
        Assert.Equal("1.00/solid", Read("platform"));
        var renderer = GameObject.Find("platform").GetComponent<SpriteRenderer>();
        // The loop stops at the first frame with alpha below 1, where the platform is expected to
        // be open at 0.95.
        FramesUntil(() => renderer.color.a < 1);
        Assert.Equal(("0.95/open", "00:02"), (Read("platform"), Read("chrono")));
        FramesUntil(() => renderer.color.a == 0);
        // The loop stops at the first fade-in frame, where the platform is expected to be solid
        // again.
        FramesUntil(() => renderer.color.a > 0);
        Assert.Equal(("0.05/solid", "00:05"), (Read("platform"), Read("chrono")));
    }

    [Fact]
    public void OneAdEachSceneLoadAndTheRewardedVideoFromThreeFailuresResetsTheCount()
    {
        Play("1");
        Assert.Equal((false, true), (Rotate.ad.isInterstitialReady(), Rotate.ad.isRewardedVideoReady()));
        PlayerPrefs.SetInt("FailCount", 3);
        // With FailCount at 3, a frame in the same scene is expected to leave it unchanged. The
        // next scene load is expected to reset it to 0 and use the rewarded video, leaving the
        // interstitial ready.
        Level.Frames(1);
        Assert.Equal(("3", true), (Read("FailCount"), Rotate.ad.isRewardedVideoReady()));
        Play("1");
        Assert.Equal(("0", true, false), (Read("FailCount"), Rotate.ad.isInterstitialReady(), Rotate.ad.isRewardedVideoReady()));
        Rotate.removebanner();
    }
}
