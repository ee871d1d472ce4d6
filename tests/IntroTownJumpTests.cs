/*
 * Plays the intro, the town and the cube-jumping scenes, and checks them by printed lines, object
 * transforms and private fields read with Play.Field. The town tests hold the move buttons down
 * for set times, then read where the player stops and what the name tag shows. The jump tests
 * watch the cubes under StepCubes through Row, Cubes and Next. They often force the next cube's
 * colour so a tap is known to be right or wrong, and use Hop to jump correctly without being
 * caught by a colour change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 6: the intro, the town and the cube-jumping game.</summary>
public class IntroTownJumpTests
{
    [Fact]
    public void IntroShowsTheBlinkingPromptAfter3Point5SecondsAndLoadsTown()
    {
        var play = new Play("intro");
        // The blinking prompt appears between 3.4 s and 3.6 s.
        Assert.DoesNotContain("ClickStart shown", play.Do("wait 3.4"));
        Assert.Contains("ClickStart shown", play.Do("wait 0.2"));
        var prompt = Play.Get<RawImage>("ClickStart");
        play.Do("wait 0.5");
        // The prompt's alpha is the absolute sine of the manager's timer field, compared with that
        // field stepped back by 2/60.
        Play.Near(Math.Abs(MathF.Sin(Play.Field<float>(Play.Get<introSceneManager>("IntroManager"), "showHideImageF") - 2 / 60f)), prompt.color.a, 0.001f);
        play.Do("tap RobyLoad");
        Assert.Equal("town", play.Runner.SceneName);
    }

    [Fact]
    public void TownPlayerWalksStopsAtTheRightEndAndLoadsJumpPastTheLeft()
    {
        // playerSelNum is static. It is set before the town is built, which spawns Character2, and
        // reset straight away so later tests start from character 0.
        DataStorageScript.playerSelNum = 2;
        var play = new Play("town");
        DataStorageScript.playerSelNum = 0;
        var player = Play.Obj("Player").transform;
        Assert.Equal("Character2(Clone)", player.GetChild(0).name);
        // One second of walking left stops at x −3 facing 90°, with the camera rig following on x.
        play.Do("tap LeftBtn true", "wait 1", "tap LeftBtn false", "wait 1");
        Play.Near(-3, player.position.x, 0.1f);
        Play.Near(90, player.eulerAngles.y, 0.1f);
        Play.Near(player.position.x, Play.Obj("CameraRig").transform.position.x, 0.1f);
        // Ten seconds of walking right stop at x 23, facing 270°.
        play.Do("tap RightBtn true", "wait 10");
        Play.Near(23, player.position.x, 0.1f);
        Play.Near(270, player.eulerAngles.y, 0.1f);
        // For 300 frames the three waves' alphas never fall out of order, and at least once they
        // rise strictly, so they change apart from one another.
        bool inTurn = false;
        for (int frame = 0; frame < 300; frame++)
        {
            play.Do("wait 0.017");
            float[] alpha = Enumerable.Range(0, 3).Select(i => Play.Get<Renderer>("Wave" + i).material.GetColor("_TintColor").a).ToArray();
            Assert.True(alpha[0] <= alpha[1] && alpha[1] <= alpha[2], string.Join(",", alpha));
            inTurn |= alpha[0] < alpha[1] && alpha[1] < alpha[2];
        }
        Assert.True(inTurn);
        // Fourteen seconds to the left walk past the left end and load the jump scene.
        play.Do("tap LeftBtn true", "wait 14");
        Assert.Equal("jump", play.Runner.SceneName);
    }

    [Fact]
    public void TownNameTagSlidesInNearABuildingWithItsGuideAndBackWhenFar()
    {
        var play = new Play("town");
        float[] Guide() => new[] { "HalfBlk", "GuidePortrait", "TextBubble" }.Select(n => Play.Obj(n).transform.localScale.x).ToArray();
        // Select far from a building shows no name tag. Near the house it names House but leaves
        // the guide at scale 0.
        Assert.DoesNotContain("NameTag shown", play.Do("tap SelectBtn", "wait 1"));
        Assert.Contains("BuildingName: House", play.Do("tap LeftBtn true", "wait 2", "tap LeftBtn false", "tap SelectBtn", "wait 1"));
        Assert.Equal(new[] { 0f, 0f, 0f }, Guide());
        play.Do("tap RightBtn true", "wait 3", "tap RightBtn false");
        // At the town hall the tag slides in within 0.55 s, with the half block at full scale
        // while the portrait and bubble are still 0. The bubble reaches 1 by 0.4 s later.
        var shown = play.Do("tap SelectBtn", "wait 0.55");
        Assert.Contains("NameTag shown", shown);
        Assert.Contains("BuildingName: TownHall", shown);
        Assert.Equal("TownHallGuide", Play.Get<Image>("GuidePortrait").sprite.name);
        Assert.Equal(new[] { 1f, 0f, 0f }, Guide());
        play.Do("wait 0.4");
        Assert.Equal(1, Play.Obj("TextBubble").transform.localScale.x);
        // Walking away hides the tag, and further right the forge's guide is shown.
        Assert.Contains("NameTag hidden", play.Do("tap RightBtn true", "wait 1.5", "tap RightBtn false", "wait 1"));
        play.Do("tap RightBtn true", "wait 1", "tap RightBtn false", "tap SelectBtn", "wait 1");
        Assert.Equal("ForgeGuide", Play.Get<Image>("GuidePortrait").sprite.name);
    }

    static Transform Row => Play.Obj("StepCubes").transform;
    /// <summary>
    /// Fish also sit under StepCubes, so only children with a CubeController count as cubes.
    /// </summary>
    static int Cubes => Enumerable.Range(0, Row.childCount).Count(i => Row.GetChild(i).GetComponent<CubeController>() != null);
    /// <summary>
    /// Next is the second entry of GameManager.cubes, the cube the tests set and jump onto.
    /// </summary>
    static CubeController Next => Play.Get<GameManager>("GameManager").cubes[1].GetComponent<CubeController>();

    /// <summary>Jumps with the next cube's colour, once a colour change that would fall within the jump has passed.</summary>
    static void Hop(Play play)
    {
        var next = Next;
        while (Play.Field<float>(next, "clrChangeSpendTime") + 0.3f >= Play.Field<float>(next, "clrChangeTime")) play.Do("wait 0.1");
        // A mix cube needs both buttons in the same step.
        if (next.boxColor == BColor.Mix) play.Do("tap RedBtn", "tap GreenBtn", "wait 0.3");
        else play.Do(next.boxColor == BColor.Red ? "tap RedBtn" : "tap GreenBtn", "wait 0.3");
    }

    [Fact]
    public void JumpRoundStartsOnLoadAndEachButtonOrKeyJumpsAndScores()
    {
        var play = new Play("jump");
        Assert.Contains("Score: 0000", play.Out);
        // A round begins on load with six cubes. A tap adds a seventh ahead; after landing, the
        // row moves back by 4 and is trimmed to six again.
        Assert.Equal(6, Cubes);
        Next.boxColor = BColor.Red;
        play.Do("tap RedBtn");
        Assert.Equal(7, Cubes);
        Assert.Contains("Score: 0001", play.Do("wait 0.3"));
        Play.Near(-4, Row.localPosition.z);
        Assert.Equal(6, Cubes);
        Next.boxColor = BColor.Green;
        Assert.Contains("Score: 0002", play.Do("tap GreenBtn", "wait 0.3"));
        Next.boxColor = BColor.Red;
        // Z and X act as the red and green buttons. After four jumps the row is at −16, which is 4
        // × −4.
        Assert.Contains("Score: 0003", play.Do("key Z", "wait 0.3"));
        Next.boxColor = BColor.Green;
        Assert.Contains("Score: 0004", play.Do("key X", "wait 0.3"));
        Play.Near(-16, Row.localPosition.z);
        // The background houses sit at z −1 and y 0 after four jumps.
        var houses = Play.Obj("BgHouses01").transform.position;
        Play.Near(-1, houses.z, 0.1f);
        Play.Near(0, houses.y);
        Next.boxColor = BColor.Red;
        // Pressing green on a red cube prints the round-over line.
        Assert.Contains("으앙 듀금!", play.Do("key X", "wait 0.3"));
    }

    [Fact]
    public void JumpTimerRunsOutThenTheStartWindowPopsUpAndStartsAFreshRound()
    {
        var play = new Play("jump");
        var slider = Play.Get<Slider>("EndTimeSlider");
        Hop(play);
        // After a hop and 2.7 s the timer slider is below 0.7, and about 4.5 s later the round
        // ends.
        play.Do("wait 2.7");
        Assert.True(slider.value < 0.7f, slider.value.ToString());
        Assert.Contains("으앙 듀금!", play.Do("wait 4.5"));
        // The start window appears between 1 s and 1.4 s after the end. Until StartBtnDown is
        // tapped, colour taps print nothing.
        Assert.DoesNotContain("StartWindow shown", play.Do("wait 1"));
        Assert.Contains("StartWindow shown", play.Do("wait 0.4"));
        Assert.Empty(play.Do("tap RedBtn", "wait 0.5"));
        var restart = play.Do("tap StartBtnDown");
        Assert.Contains("StartWindow hidden", restart);
        // Restarting clears the score and fills the slider back to 1.
        Assert.Contains("Score: 0000", restart);
        Assert.Equal(1, slider.value);
        play.Do("tap ToTown");
        Assert.Equal("town", play.Runner.SceneName);
    }

    [Fact]
    public void JumpCubesCycleColoursFromStageStepOneWithARippleHint()
    {
        var play = new Play("jump");
        // Sixteen hops bring cube 20 into the row. Cubes numbered under 20 show no ripple, while
        // cube 20 does.
        for (int i = 0; i < 16; i++) Hop(play);
        var cubes = Play.Get<GameManager>("GameManager").cubes.Select(t => t.GetComponent<CubeController>()).ToList();
        Assert.All(cubes.Where(c => c.boxNumber < 20), c => Assert.False(c.waterWave[0].gameObject.activeSelf));
        var cycling = cubes.Single(c => c.boxNumber == 20);
        Assert.True(cycling.waterWave[0].gameObject.activeSelf);
        var seen = new HashSet<BColor>();
        // Sampling every 0.5 s for 20 s sees cube 20 take more than one colour.
        for (int i = 0; i < 40; i++)
        {
            play.Do("wait 0.5");
            seen.Add(cycling.boxColor);
        }
        Assert.True(seen.Count > 1);
        Assert.True(cycling.waterWave[0].GetComponent<Renderer>().material.GetColor("_TintColor").a > 0);
    }

    [Fact]
    public void JumpMixNeedsTheOtherButtonWithinATenthOfASecond()
    {
        var play = new Play("jump");
        var game = Play.Get<GameManager>("GameManager");
        Next.boxColor = BColor.Mix;
        // Green 0.05 s after red is inside the 0.1 s window and selects Mix. Red 0.15 s after
        // green is too late, so green alone stays selected.
        play.Do("tap RedBtn", "wait 0.05", "tap GreenBtn", "wait 0.03");
        Assert.Equal(BColor.Mix, Play.Field<BColor>(game, "selectedColor"));
        play.Do("wait 0.3", "tap GreenBtn", "wait 0.15", "tap RedBtn", "wait 0.03");
        Assert.Equal(BColor.Green, Play.Field<BColor>(game, "selectedColor"));
    }

    [Fact]
    public void JumpLandingGivesTimeBackButNotInTheFrameTheTimerRunsOut()
    {
        var play = new Play("jump");
        var game = Play.Get<GameManager>("GameManager");
        Hop(play);
        play.Do("wait 2");
        // timeToEnd counts up toward gameEndTimeMax, and reaching it ends the round.
        float before = Play.Field<float>(game, "timeToEnd");
        Hop(play);
        // A hop takes about 0.3 s and its landing takes 1.2 s off, so a timer at 2.3 reads about
        // 1.4 afterwards.
        Play.Near(before + 0.3f - 1.2f, Play.Field<float>(game, "timeToEnd"), 0.05f);
        Next.boxColor = BColor.Red;
        play.Do("tap RedBtn");
        while (Play.Field<float>(game, "jumpLerpVal") <= 1) play.Do("wait 0.0167");
        Scenes.Set(game, new { timeToEnd = game.gameEndTimeMax });
        // Within two frames the round ends, so the landing did not pull the timer back from the
        // limit.
        Assert.Contains("으앙 듀금!", play.Do("wait 0.0167", "wait 0.0167"));
    }

    [Fact]
    public void JumpFishGoBackToTheirPoolsWhenLeftAndOnRestart()
    {
        var play = new Play("jump");
        var pools = new[] { "ObstFishPool", "GoldFishPool" }.Select(n => Play.Obj(n).transform).ToArray();
        var game = Play.Get<GameManager>("GameManager");
        for (int round = 0; round < 16; round++)
        {
            // Long rounds of 30 hops alternate with short rounds of 2, 16 rounds in all.
            for (int i = 0; i < (round % 2 == 0 ? 30 : 2); i++)
            {
                Hop(play);
                var fish = Enumerable.Range(0, Row.childCount).Select(Row.GetChild).Where(t => t.GetComponent<CubeController>() == null).ToList();
                // Every fish under the row belongs to some cube, and the fish in play plus the
                // pooled fish always total 20.
                Assert.All(fish, f => Assert.Contains(game.cubes, c => c.GetComponent<CubeController>().fish == f));
                Assert.Equal(20, fish.Count + pools.Sum(p => p.childCount));
            }
            // Twelve seconds outlast the timer. Restarting returns all fish, ten per pool and all
            // inactive, and leaves only the six cubes.
            play.Do("wait 12", "tap StartBtnDown");
            Assert.Equal(new[] { 10, 10 }, pools.Select(p => p.childCount));
            Assert.All(pools.SelectMany(p => Enumerable.Range(0, p.childCount).Select(p.GetChild)), f => Assert.False(f.gameObject.activeSelf));
            Assert.Equal(6, Row.childCount);
        }
    }
}
