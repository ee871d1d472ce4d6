/*
 * Plays the steps game's home scene through Play and the Home helpers, and checks HomeManger by
 * what it prints, what it saves under the encrypted keys and the state of scene objects. Every
 * test opens a fresh Play, most of them through Home.Run, which switches the tutorial off and
 * starts a run. It then taps, waits and jumps before asserting. Score, gold and best score are
 * read back with Home.Score and Home.Saved. A few branches are reached by changing settings
 * mid-run with Scenes.Set or with the static Advertisement fields.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 7 to 15 and 22: the steps game run by HomeManger.</summary>
public class HomeTests
{
    [Fact]
    public void FirstLaunchSavesItsKeysShowsHomeAndPoolsTheItems()
    {
        var play = new Play("home");
        // A first launch writes all four keys even though nothing has been bought or played yet.
        Assert.All(new[] { "Gold", "SelChar", "noAdsKey", "startTime" }, key => Assert.True(PlayerPrefs.HasKey(key), key));
        Assert.Contains("HomeGold: <color=#FFCC00FF>G</color> 0", play.Out);
        Assert.Contains("HomeWin shown", play.Out);
        // Social.localUser.Authenticate always calls back with false, so the home screen reports a
        // failed login.
        Assert.Contains("StatusText: Login Fail!!", play.Out);
        Assert.True(Play.Obj("BGM").activeSelf);
        Assert.Equal("SelCh", Play.Obj("PStep").transform.GetChild(0).name);
        // The pools start full before any play takes from them: 100 steps, 20 gold items and 20
        // grey items.
        Assert.Equal(new[] { 100, 20, 20 }, new[] { "Steps", "Golds", "Greys" }.Select(n => Play.Obj(n).transform.childCount));
        play.Do("wait 0.2");
        // With 0 gold the first character's purchase icon stays still. The character shop test
        // loads 20 gold and sees the icon enabled after the same 0.2 s.
        Assert.False(Home.Mgr.charPurchaseIconAnim[0].enabled);
    }

    [Fact]
    public void TutorialTakesItsStagesIgnoresWrongTapsAndPaysTwentyGoldOnce()
    {
        var play = new Play("home");
        play.Do("tap PlayGame", "wait 0.6");
        // The tutorial opens by hinting red, and its hint text pulses, so its font size has
        // changed 0.35 s later.
        Assert.True(Home.Mgr.redTextScale.enabled);
        int size = Play.Get<Text>("RedHint").fontSize;
        play.Do("wait 0.35");
        Assert.NotEqual(size, Play.Get<Text>("RedHint").fontSize);
        // A blue tap while red is asked for scores nothing.
        play.Do("tap ClickRightCon", "wait 0.4");
        Assert.Equal(0, Home.Score);
        // Leaving through pause abandons the tutorial, and Home.Tutorial then starts it again from
        // PlayGame.
        play.Do("tap Pause", "tap GoToHome", "wait 0.6");
        Home.Tutorial(play);
        // Each of the two rounds scores three (red, blue and a mix), and the three hinted taps add
        // three more: 2 × 3 + 3 = 9.
        Assert.Equal(9, Home.Score);
        Assert.Equal("20", Home.Saved("Gold"));
        Assert.Equal("True", Home.Saved("isTutComplete"));
        Assert.Contains(play.Out, l => l.StartsWith("Social.ReportProgress TUTORIAL_ACHIEVEMENT_ID_PLACEHOLDER"));
        // TutOnOff turns the finished tutorial back on. A second full run still scores 9 but
        // leaves gold at 20, so the reward is paid only once.
        play.Do("tap TutOnOff", "tap Pause", "tap GoToHome", "wait 0.6");
        Home.Tutorial(play);
        Assert.Equal(9, Home.Score);
        Assert.Equal("20", Home.Saved("Gold"));
        play.Do("tap ToggleInfo");
        Assert.Equal("OFF", Play.Get<Text>("TutMode").text);
    }

    [Fact]
    public void PlayLaysTenStepsSpawnsTheCharacterAndScoresTheRightColour()
    {
        var play = Home.Run();
        Assert.Equal(10, Play.Obj("PlaySteps").transform.childCount);
        // Child 1 of CharPos is the spawned character, and with SelChar still 0 it is Char0.
        Assert.Equal("Char0(Clone)", Play.Obj("CharPos").transform.GetChild(1).name);
        Home.Jump(play);
        Assert.Equal(1, Home.Score);
        // GreyStep makes the next step grey, which only a mix clears; the mix moves the score from
        // 1 to 3.
        Home.Next.GreyStep();
        Home.Mix(play);
        Assert.Equal(3, Home.Score);
        Home.Jump(play, right: false);
        // A wrong colour kills: the death particles play, the character is hidden, and the
        // continue window comes up a second later.
        Assert.True(Play.Get<ParticleSystem>("DeathParticle").isPlaying);
        Assert.False(Play.Obj("CharPos").transform.GetChild(1).gameObject.activeSelf);
        Assert.Contains("ContinueWin shown", play.Do("wait 1"));
    }

    [Fact]
    public void MixCountsOnlyWhenTheSecondTapIsWithinATenthOfASecond()
    {
        var play = Home.Run();
        Home.Next.GreyStep();
        // The right tap comes 0.15 s after the left, past the 0.1 s mix window, so the score stays
        // at 1 instead of reaching a mix's total.
        play.Do("tap ClickLeftCon", "wait 0.15", "tap ClickRightCon", "wait 0.3");
        Assert.Equal(1, Home.Score);
    }

    [Fact]
    public void StepsBehindVanishAfterTheFirstJumpAndThePlayerFalls()
    {
        var play = Home.Run();
        var pool = Play.Obj("Steps").transform;
        Home.Jump(play);
        // After the first jump three steps are queued to vanish, and 1.3 s later one of them has
        // gone.
        Assert.Equal(3, Home.Mgr.disapearList.Count);
        play.Do("wait 1.3");
        Assert.Equal(2, Home.Mgr.disapearList.Count);
        play.Do("wait 1.2");
        Assert.Equal(91, pool.childCount);
        // Standing still lets the steps keep vanishing, so the character falls below y −15 and the
        // continue window opens.
        Assert.Contains("ContinueWin shown", play.Do("wait 3"));
        Assert.True(Play.Obj("CharPos").transform.position.y < -15);
    }

    [Fact]
    public void FeverGrowsTheCharacterScoresTheStreakForgivesAWrongColourAndDrains()
    {
        var play = Home.Run();
        var charPos = Play.Obj("CharPos").transform;
        // Up to 60 correct jumps are allowed to build the streak that starts fever, and fever
        // scales the character to 1.5.
        for (int i = 0; i < 60 && !Home.Fever; i++) Home.Jump(play);
        Assert.True(Home.Fever);
        Assert.Equal(1.5f, charPos.localScale.x);
        int streak = Play.Field<int>(Home.Mgr, "feverCount"), score = Home.Score;
        Home.Jump(play);
        Home.Jump(play);
        // In fever each jump adds the streak after it grows. With feverCount 10 and a score of 50,
        // two jumps give 50 + 11 + 12 = 73.
        Assert.Equal(score + (streak + 1) + (streak + 2), Home.Score);
        while (Home.Next.sClr == stepClr.grey) Home.Jump(play);
        // With the grey steps passed by the loop above, a wrong colour in fever costs nothing: the
        // score is kept and there is no death.
        score = Home.Score;
        Home.Jump(play, right: false);
        Assert.Equal(score, Home.Score);
        Assert.False(Play.Field<bool>(Home.Mgr, "isDeath"));
        Home.Jump(play);
        // The next right jump adds only 1, so the wrong colour ended the streak bonus.
        Assert.Equal(score + 1, Home.Score);
        // Fever drains within 30 more jumps, and the character returns to scale 1.
        for (int i = 0; i < 30 && Home.Fever; i++) Home.Jump(play);
        Assert.False(Home.Fever);
        Assert.Equal(1f, charPos.localScale.x);
    }

    /// <summary>Puts an item on the next step, as StationSteps does for a random few.</summary>
    static Transform PlaceItem(Transform pool, Transform playParent, bool grey)
    {
        // Moves the first pooled item under the play parent and flags the next step, so landing
        // there applies the item and hands it back through itemT.
        var item = pool.GetChild(0);
        item.parent = playParent;
        (grey ? ref Home.Next.isStepGreyItem : ref Home.Next.isHasGold) = true;
        Home.Next.itemT = item;
        return item;
    }

    [Fact]
    public void GoldItemAddsGoldAndGreyItemTurnsTheNextStepsGrey()
    {
        var play = Home.Run();
        var golds = Play.Obj("Golds").transform;
        var gold = PlaceItem(golds, Play.Obj("PlayGolds").transform, grey: false);
        Home.Jump(play);
        // Landing on the gold item saves 1 gold and returns the item to the Golds pool.
        Assert.Equal("1", Home.Saved("Gold"));
        Assert.Same(golds, gold.parent);
        var greys = Play.Obj("Greys").transform;
        var item = PlaceItem(greys, Play.Obj("PlayGreys").transform, grey: true);
        Home.Jump(play);
        play.Do("wait 1.2");
        // Once the grey item's effect has had 1.2 s to spread, four or five of the listed steps
        // are grey, and the item is back in Greys.
        int grey = Home.Mgr.stepList.Count(s => s.GetComponent<StepScript>().sClr == stepClr.grey);
        Assert.InRange(grey, 4, 5);
        Assert.Same(greys, item.parent);
        // A mix on a grey step adds 2, taking the score from 2 to 4.
        Home.Mix(play);
        Assert.Equal(4, Home.Score);
    }

    [Fact]
    public void ContinueResumesInFeverOnceThenTheGameEndsWithTheBestScore()
    {
        var play = Home.Run();
        Home.Jump(play);
        Home.Jump(play);
        Home.Jump(play, right: false);
        // The ad finishes, so the continue hides its window and resumes the run.
        var shown = play.Do("wait 1", "tap ShowAdsContinue", "wait 0.6");
        Assert.Contains("ContinueWin hidden", shown);
        // The continue keeps the score of 2 and resumes in fever at scale 1.5. The next jump adds
        // 1, the first step of the streak.
        Assert.Equal(2, Home.Score);
        Assert.True(Home.Fever);
        Assert.Equal(1.5f, Play.Obj("CharPos").transform.localScale.x);
        Home.Jump(play);
        Assert.Equal(3, Home.Score);
        // After fever has drained, a second death offers no continue. It goes straight to the best
        // score window and reports the score and the ACHIEVEMENT_10 progress.
        for (int i = 0; i < 30 && Home.Fever; i++) Home.Jump(play);
        Home.Jump(play, right: false);
        var end = play.Do("wait 1.1");
        Assert.DoesNotContain("ContinueWin shown", end);
        Assert.Contains("BestScoreWin shown", end);
        Assert.Contains(end, l => l.StartsWith("Social.ReportScore " + Home.Score));
        Assert.Contains(end, l => l.StartsWith("Social.ReportProgress ACHIEVEMENT_10"));
        Assert.Contains("BestScore: BESTSCORE: " + Home.Score, end);
        // Buttons on hidden windows only print that they are not on screen, so neither a second
        // continue nor a new game starts here.
        Assert.Equal(new[] { "ShowAdsContinue is not on screen", "PlayGame is not on screen" }, play.Do("tap ShowAdsContinue", "tap PlayGame"));
        var gameEnd = play.Do("tap HideBestScoreWin");
        // Hiding the best score window shows the game end window, here as type 03.
        Assert.Contains("GameEndWin shown", gameEnd);
        Assert.Contains("GameEndType03 shown", gameEnd);
    }

    [Fact]
    public void BestScoreIsKeptOnlyWhenBeatenAndGameEndTypesFollowTheirIntervals()
    {
        var play = Home.Run();
        Home.Jump(play);
        // One jump and then a death set the best score to 1. A following game with no jumps leaves
        // it at 1.
        Home.End(play);
        Assert.Equal("1", Home.Saved("bestScore"));
        play.Do("tap HideBestScoreWin", "tap PlayGame", "wait 0.6");
        Home.End(play);
        Assert.Equal("1", Home.Saved("bestScore"));
        // The newest GameEndType01 shown after its last hiding means the second game also ended
        // with type 01.
        Assert.Contains("GameEndType01 shown", play.Out.Skip(play.Out.LastIndexOf("GameEndType01 hidden")));
        // An ads gold interval of "0" makes the ad-gold end type due at once, so this game's best
        // of 2 ends with type 02.
        Scenes.Set(Home.Mgr, new { adsGoldInterval = "0" });
        play.Do("tap PlayGame", "wait 0.6");
        Home.Jump(play);
        Home.Jump(play);
        Home.End(play);
        Assert.Equal("2", Home.Saved("bestScore"));
        Assert.Contains("GameEndType02 shown", play.Do("tap HideBestScoreWin"));
    }

    [Fact]
    public void EveryFifthGameShowsAnInterstitialEvenWhenItTookAContinue()
    {
        var play = Home.Run();
        // Four games end without an interstitial; the fifth shows one even though it took a
        // continue first.
        for (int game = 1; game <= 4; game++)
        {
            Home.End(play);
            play.Do("tap HideBestScoreWin", "tap PlayGame", "wait 0.6");
        }
        Assert.DoesNotContain("Admob: interstitial shown", play.Out);
        Home.Jump(play, right: false);
        play.Do("wait 1", "tap ShowAdsContinue", "wait 0.6");
        for (int i = 0; i < 30 && Home.Fever; i++) Home.Jump(play);
        Home.End(play);
        Assert.Contains("Admob: interstitial shown", play.Out);
    }

    [Fact]
    public void ContinueWithNoAdReadyEndsTheGame()
    {
        var play = Home.Run();
        Home.Jump(play, right: false);
        play.Do("wait 1");
        // With no ad ready, the continue button ends the game at once.
        UnityEngine.Advertisements.Advertisement.ready = false;
        Assert.Contains("BestScoreWin shown", play.Do("tap ShowAdsContinue"));
    }

    [Fact]
    public void PresentAndAdsGoldArePaidOnceAGame()
    {
        var play = Home.Run();
        // The default ad prints only its result and the result handler's line.
        Assert.Equal(new[] { "Ad shown (defaultZone): Finished", "AdsResult: Finished" }, play.Do("tap ShowAdsDefault"));
        Home.End(play);
        // Two present taps pay 5 gold only once.
        play.Do("tap HideBestScoreWin", "tap AddPresentGold", "tap AddPresentGold");
        Assert.Equal("5", Home.Saved("Gold"));
        Scenes.Set(Home.Mgr, new { adsGoldInterval = "0" });
        play.Do("tap PlayGame", "wait 0.6");
        Home.End(play);
        // With the ads gold interval at 0, the reward ad pays 20 once (5 + 20 = 25), and a skipped
        // ad pays nothing.
        play.Do("tap ShowAdsReward", "tap ShowAdsReward");
        Assert.Equal("25", Home.Saved("Gold"));
        play.Do("tap PlayGame", "wait 0.6");
        Home.End(play);
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Skipped;
        play.Do("tap ShowAdsReward");
        Assert.Equal("25", Home.Saved("Gold"));
    }

    [Fact]
    public void GoToHomeReturnsEveryStepAndItemToItsPool()
    {
        var play = Home.Run();
        Home.Jump(play);
        Home.End(play);
        // Going home from the game end window hides the play window and puts every step and item
        // back, restoring 100, 20 and 20.
        var home = play.Do("tap HideBestScoreWin", "tap GoToHome", "wait 0.6");
        Assert.Contains("HomeWin shown", home);
        Assert.Contains("PlayWin hidden", home);
        Assert.Equal(new[] { 100, 20, 20 }, new[] { "Steps", "Golds", "Greys" }.Select(n => Play.Obj(n).transform.childCount));
        // Only the one child that CharPos holds before a run is left, so the spawned character is
        // gone.
        Assert.Equal(1, Play.Obj("CharPos").transform.childCount);
    }

    [Fact]
    public void SavesAreEncryptedAndReadBackAfterARestart()
    {
        var play = new Play("home");
        Home.Tutorial(play);
        Home.End(play);
        // The prefs file holds neither "True" nor a plain gold entry of 20, so saved values are
        // not written as plain text.
        string file = File.ReadAllText(Path.Combine(play.Data, "PlayerPrefs.txt"));
        Assert.DoesNotContain("True", file);
        Assert.DoesNotContain("Gold\t20", file);
        // A new Play on the same data reads them back: 20 gold, the tutorial done, and the
        // tutorial's 9 kept as the best score.
        var again = new Play("home", data: play.Data);
        Assert.Contains("HomeGold: <color=#FFCC00FF>G</color> 20", again.Out);
        again.Do("tap PlayGame", "wait 0.6");
        Assert.True(Play.Field<bool>(Home.Mgr, "isTutComplete"));
        Assert.Equal("9", Home.Saved("bestScore"));
    }
}
