/*
 * Plays the steps game's menus through Play and the Home helpers: pause, the info panel, sound
 * toggles, the back key, the character and gold shops, links, and handlers called by animation
 * events. Results are read from printed lines, Time.timeScale, the camera blur, the mixer's
 * volumes, object states and the encrypted saves.
 */
using System.IO;
using System.Linq;
using EncryptSystem;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 16 to 21: the steps game's menus, shops and links.</summary>
public class MenuTests
{
    [Fact]
    public void PauseStopsTimeAndBlursButNotUnderTheContinueWindow()
    {
        var play = Home.Run();
        var blur = Play.Get<UnityStandardAssets.ImageEffects.Blur>("MainCamera");
        Assert.Contains("PausePanel shown", play.Do("tap Pause"));
        // Pause stops time and blurs the camera, and a second tap restores both.
        Assert.Equal(0, Time.timeScale);
        Assert.True(blur.enabled);
        Assert.Contains("PausePanel hidden", play.Do("tap Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(blur.enabled);
        // Pause still works in a later game started from home. Once a death has brought up the
        // continue window, Pause shows nothing.
        play.Do("tap Pause", "tap GoToHome", "wait 0.6", "tap PlayGame", "wait 0.6");
        Assert.Contains("PausePanel shown", play.Do("tap Pause"));
        play.Do("tap Pause");
        Home.Jump(play, right: false);
        play.Do("wait 1");
        Assert.DoesNotContain("PausePanel shown", play.Do("tap Pause"));
    }

    [Fact]
    public void InfoPanelShowsTheTutorialModeWhichIsToggledAndSaved()
    {
        var play = new Play("home");
        var shown = play.Do("tap ToggleInfo");
        Assert.Contains("InfoPanel shown", shown);
        Assert.Contains("TutMode: ON", shown);
        // Switching tutorial mode off saves isTutComplete as True, and switching it on again saves
        // False.
        Assert.Contains("TutMode: OFF", play.Do("tap TutOnOff"));
        Assert.Equal("True", Home.Saved("isTutComplete"));
        Assert.Contains("TutMode: ON", play.Do("tap TutOnOff"));
        Assert.Equal("False", Home.Saved("isTutComplete"));
        Assert.Contains("InfoPanel hidden", play.Do("tap ToggleInfo"));
    }

    [Fact]
    public void MusicAndSoundToggleTheMixerAndButtonsSound()
    {
        var play = new Play("home");
        var mixer = Play.Field<AudioMixer>(Home.Mgr, "masterMixer");
        play.Do("tap ToggleMusic", "tap ToggleSound");
        // Each toggle mutes its mixer group at −80, and a second tap sets it back to 0.
        Assert.True(mixer.GetFloat("BgmVol", out float bgm) && mixer.GetFloat("FXVol", out float fx) && bgm == -80 && fx == -80);
        play.Do("tap ToggleMusic", "tap ToggleSound");
        Assert.True(mixer.GetFloat("BgmVol", out bgm) && mixer.GetFloat("FXVol", out fx) && bgm == 0 && fx == 0);
        play.Do("tap BtnSound");
        Assert.True(Play.Get<AudioSource>("BtnSndFx").isPlaying);
    }

    [Fact]
    public void BackKeyActsOnEveryScreen()
    {
        var play = new Play("home");
        // Escape closes the info panel and each shop, and in a run it opens and closes pause.
        Assert.Contains("InfoPanel hidden", play.Do("tap ToggleInfo", "key Escape"));
        Assert.Contains("CharShopWin hidden", play.Do("tap ShowCharPurchaseWin", "wait 0.6", "key Escape", "wait 0.6"));
        Assert.Contains("GoldShopWin hidden", play.Do("tap ShowGoldPurchaseWin", "wait 0.6", "key Escape", "wait 0.6"));
        play.Do("tap TutOnOff", "tap PlayGame", "wait 0.6");
        Assert.Contains("PausePanel shown", play.Do("key Escape"));
        Assert.Contains("PausePanel hidden", play.Do("key Escape"));
        Home.Jump(play);
        Home.End(play);
        // After a death, Escape moves from the best score window to the game end window and then
        // home. On the home screen it quits.
        Assert.Contains("GameEndWin shown", play.Do("key Escape"));
        Assert.Contains("HomeWin shown", play.Do("key Escape", "wait 0.6"));
        play.Do("key Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void CharacterShopBuysWithEnoughGoldSelectsOwnedOnesAndKeepsTheirStates()
    {
        // The first Play only makes a data folder. The gold of 20 written after it is loaded by
        // the second Play on the same folder.
        string data = new Play("home").Data;
        EncryptC.SetString("Gold", "20", EncryptC.SecKey());
        var play = new Play("home", data: data);
        var icon = Home.Mgr.charPurchaseIconAnim[0];
        play.Do("wait 0.2");
        // With 20 gold, the first character's purchase icon animates.
        Assert.True(icon.enabled);
        var shop = play.Do("tap ShowCharPurchaseWin", "wait 0.6");
        Assert.Contains("CharShopWin shown", shop);
        Assert.Contains("HomeWin hidden", shop);
        var tabs = Enumerable.Range(0, 3).Select(i => Play.Get<CharTabScript>("CharTab" + i)).ToArray();
        // Tab 2 stays unbought and gold stays at 20, while tab 1 is bought for all 20.
        play.Do("tap CharTab 2");
        Assert.Equal(ChState.noPurchase, tabs[2].chState);
        Assert.Equal("20", Home.Saved("Gold"));
        play.Do("tap CharTab 1");
        Assert.Equal(ChState.Purchase, tabs[1].chState);
        Assert.Equal("0", Home.Saved("Gold"));
        Assert.False(icon.enabled);
        // A second tap on an owned character selects it, saves SelChar 1 and puts that character
        // alone on the pedestal, matched by keyColor.
        play.Do("tap CharTab 1");
        Assert.Equal(new[] { ChState.Purchase, ChState.selected, ChState.noPurchase }, tabs.Select(t => t.chState));
        Assert.Equal("1", Home.Saved("SelChar"));
        var pedestal = Play.Obj("PStep").transform;
        Assert.Equal(1, pedestal.childCount);
        Assert.Equal(Play.Get<CharSetScript>("Char1").keyColor, pedestal.GetChild(0).GetComponent<CharSetScript>().keyColor);
        Assert.Contains("HomeWin shown", play.Do("tap HideCharPurchaseWin", "wait 0.6"));
        play.Do("tap TutOnOff", "tap PlayGame", "wait 0.6");
        // The next run spawns Char1.
        Assert.Equal("Char1(Clone)", Play.Obj("CharPos").transform.GetChild(1).name);
        Home.End(play);
        play.Do("tap HideBestScoreWin");
        // Opened from the game end window, the shop returns there when closed instead of going
        // home.
        var fromEnd = play.Do("tap ShowCharPurchaseWin", "wait 0.6", "tap HideCharPurchaseWin", "wait 0.6");
        Assert.Contains("GameEndWin hidden", fromEnd);
        Assert.Contains("GameEndWin shown", fromEnd.SkipWhile(l => l != "GameEndWin hidden"));
        // A new Play on the same data restores the owned, selected and unbought tabs.
        new Play("home", data: data);
        Assert.Equal(new[] { ChState.Purchase, ChState.selected, ChState.noPurchase },
            Enumerable.Range(0, 3).Select(i => Play.Get<CharTabScript>("CharTab" + i).chState));
    }

    [Fact]
    public void GoldShopPurchasesAreNeverPaidSoNothingIsGranted()
    {
        var play = new Play("home");
        Assert.Contains("GoldShopWin shown", play.Do("tap ShowGoldPurchaseWin", "wait 0.6"));
        // Every billing call is answered unpaid, so gold stays 0, no noAds key appears, and the
        // no-ads icon and the banner stay.
        var asked = play.Do("tap AskPurchase NoAds", "tap StartPurchaseItem noads", "tap InAppPurchase_iOS buyapp_001", "tap RestorePurchase");
        Assert.True(Home.Mgr.isAskNoAds);
        Assert.Contains("GoogleIAB.purchaseProduct noads: not paid", asked);
        Assert.Contains("StoreKitBinding.purchaseProduct buyapp_001: not paid", asked);
        Assert.Contains("StoreKitBinding.restoreCompletedTransactions: nothing paid to restore", asked);
        Assert.Equal("0", Home.Saved("Gold"));
        Assert.False(PlayerPrefs.HasKey("noAds"));
        Assert.True(Play.Obj("NoAdsIcon").activeSelf);
        Assert.True(Play.Get<GoogleMobileAdsDemoScript>("GoogleAdmob").bannerShown);
        Assert.Contains("HomeWin shown", play.Do("tap HideGoldPurchaseWin", "wait 0.6"));
    }

    [Fact]
    public void LinksSharingPanelsAndAnimationEvents()
    {
        var play = Home.Run();
        // Each link button prints the URL it opens. Leaderboards and achievements report not
        // signed in, because sign-in always fails.
        var links = play.Do("tap OpenFB", "tap OpenGooglePlayPage", "tap GetLeaderBoard", "tap GetAchievements");
        Assert.Contains("OpenURL http://www.facebook.com/dralavelgames", links);
        Assert.Contains("OpenURL market://details?id=com.dralavelgames.stepmonster", links);
        Assert.Contains("PlayGamesPlatform.ShowLeaderboardUI LEADERBOARD_ID_PLACEHOLDER: not signed in", links);
        Assert.Contains("Social.ShowAchievementsUI: not signed in", links);
        var shared = play.Do("tap ShareScreenshotV");
        // Sharing saves one PNG named by date and time in the data folder, and calls startActivity
        // on the current activity through the Android bridge.
        var png = Directory.GetFiles(play.Data, "*.png").Single();
        Assert.Matches(@"\d{4}-\d\d-\d\d-\d{6}\.png$", png);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        Assert.Contains(shared, l => l.StartsWith("Android: currentActivity.startActivity("));
        var white = Play.Get<Animator>("WhitePanel");
        play.Do("tap ShowWhitePanel");
        // ShowWhitePanel sets ScnChange and clears IsDefault, and ScnChangeFalse sets IsDefault.
        Assert.True(white.GetBool("ScnChange") && !white.GetBool("IsDefault"));
        play.Do("tap ScnChangeFalse");
        Assert.True(white.GetBool("IsDefault"));
        // The remaining taps are animation event handlers: removing the banner, swapping the music
        // icon and hiding the pause button.
        Assert.Contains("Admob: banner removed", play.Do("tap DestroyGoogleAdmob"));
        play.Do("tap SpriteChange");
        Assert.True(Play.Obj("MusicOffIcon").activeSelf);
        Assert.Contains("Pause hidden", play.Do("tap AnimEnd"));
    }
}
