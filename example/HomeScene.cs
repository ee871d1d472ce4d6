using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    /// <summary>The steps game, run by HomeManger.</summary>
    static void Home(Scene s)
    {
        var prefabs = Obj("Prefabs", null, false);
        var home = Obj("HomeManager");
        var hMgr = home.AddComponent<HomeManger>();

        // The step prefab: its animation clips end by calling the step's own methods.
        var step = Add<StepScript>("Step", prefabs);
        var stepAnim = step.gameObject.AddComponent<Animator>();
        stepAnim.clips["StepSpringAnim"] = (0.3f, "isSpringFalse");
        stepAnim.clips["StepTopAnim"] = (0.2f, "IsTopScaleFalse");
        var textures = new[] { Tex("Red"), Tex("Blue"), Tex("Mix"), Tex("Grey") };
        Set(step, new
        {
            tex = textures,
            ringTex = textures,
            ring = Add<Renderer>("Ring", step.gameObject).transform,
            stepObj = Add<Renderer>("StepObj", step.gameObject).transform,
            stepBase = Add<Renderer>("Base", step.gameObject).transform,
            stepTop = Obj("Top", step.gameObject).transform,
            ringScale = new[] { new Vector3(0.1f, 1, 0.1f), new Vector3(1, 1, 1) },
            ringTexScale = new[] { new Vector2(1, 1), new Vector2(0.5f, 0.5f) },
        });
        var characters = new Transform[3];
        for (int i = 0; i < characters.Length; i++)
            characters[i] = Set(Add<CharSetScript>("Char" + i, prefabs), new { keyColor = new Color(i / 2f, 1 - i / 2f, 0.5f) }).transform;

        var pool = Obj("Pool");
        var moving = Obj("MovingObjs");
        var charPos = Obj("CharPos").AddComponent<CharPosScript>();
        Obj("Shadow", charPos.gameObject);
        var mainCamera = Obj("MainCamera");
        var camPos = Obj("CamPos");

        var canvas = Obj("Canvas");
        var homeWin = Obj("HomeWin", canvas);
        var charShop = Obj("CharShopWin", canvas, false);
        var goldShop = Obj("GoldShopWin", canvas);
        var playWin = Obj("PlayWin", canvas);
        playWin.AddComponent<Animator>();
        playWin.AddComponent<PlayWinScript>();
        var pauseButton = Obj("Pause", playWin);
        var gameEnd = Obj("GameEndWin", canvas);
        gameEnd.AddComponent<Animator>();
        var endTypes = new[] { Obj("GameEndType01", gameEnd), Obj("GameEndType02", gameEnd), Obj("GameEndType03", gameEnd) };
        var pausePanel = Obj("PausePanel", canvas, false);
        var bestScoreWin = Obj("BestScoreWin", canvas);
        var continueWin = Obj("ContinueWin", canvas);
        var info = Obj("InfoPanel", canvas);
        var infoAnim = info.AddComponent<Animator>();
        var whitePanel = Obj("WhitePanel", canvas);
        whitePanel.AddComponent<Animator>();
        whitePanel.AddComponent<WhiteFadePanelScript>();
        var controllers = new[] { Add<Image>("RedController", playWin).gameObject, Add<Image>("BlueController", playWin).gameObject };
        foreach (var c in controllers) c.AddComponent<Animator>();
        var tabs = Obj("CharTabs", charShop);
        var pedestal = Obj("Pedestal");
        var show = Set(pedestal.AddComponent<IntroShowCharScript>(), new { pStep = Obj("PStep", pedestal).transform, hMgr });
        string[] prices = { "0", "20", "50" };
        for (int i = 0; i < prices.Length; i++)
            Set(Add<CharTabScript>("CharTab" + i, tabs), new { chState = i == 0 ? ChState.selected : ChState.noPurchase, price = prices[i], charNum = i, hMgr, showChar = show });
        var scoreText = Add<Text>("ScoreText", playWin);
        scoreText.gameObject.AddComponent<Animator>();
        var inGameGold = Add<Text>("InGameGold", playWin);
        inGameGold.gameObject.AddComponent<Animator>();
        var hints = new[] { Add<Text>("RedHint", playWin).gameObject.AddComponent<TutTextScale>(), Add<Text>("BlueHint", playWin).gameObject.AddComponent<TutTextScale>() };
        foreach (var hint in hints) hint.enabled = false;
        var ads = Set(Add<UsingUnityAdsScript>("UnityAds"), new { txt = Add<Text>("AdsResult", canvas), hMgr });
        var admob = Add<GoogleMobileAdsDemoScript>("GoogleAdmob");
        var blur = mainCamera.AddComponent<Blur>();
        blur.enabled = false;
        var escape = Set(Add<EscapeControl>("EscapeControl"), new { hMgr, infoPanel = info });
        var billing = Obj("Billing");
        var iab = billing.AddComponent<IABUIManager>();
        var ios = billing.AddComponent<InApp_iOS_Prime31>();
        var bgTex = new Texture2D[7];
        for (int i = 0; i < bgTex.Length; i++) bgTex[i] = Tex("Background" + i);
        var musicOff = Obj("MusicOffIcon", homeWin, false);

        Set(hMgr, new
        {
            masterMixer = new AudioMixer(),
            txt = Add<Text>("StatusText", canvas),
            BGM = Obj("BGM", null, false),
            achievements = new[] { "ACHIEVEMENT_10", "ACHIEVEMENT_50", "ACHIEVEMENT_100" },
            achieveScore = new[] { "10", "50", "100" },
            logo = Obj("Logo", canvas),
            homeBtnsWin = homeWin,
            CharPurchaseWin = charShop,
            goldPurchaseWin = goldShop,
            whitePanel,
            whitePanel2 = Obj("WhitePanel2", canvas, false),
            gameEndBtnsWin = gameEnd,
            gameEndType01 = endTypes[0],
            gameEndType02 = endTypes[1],
            gameEndType03 = endTypes[2],
            pausePanel,
            bestScoreWin,
            continueWin,
            playWin,
            controller = controllers,
            HomeBaseCharShow = pedestal,
            goldUI = new[] { Add<Text>("HomeGold", homeWin), Add<Text>("CharShopGold", charShop), Add<Text>("GoldShopGold", goldShop), inGameGold },
            character = characters,
            step = step.gameObject,
            gold = Obj("GoldItem", prefabs),
            stepGreyItem = Obj("GreyItem", prefabs),
            stepsPool = Obj("Steps", pool, false).transform,
            goldsPool = Obj("Golds", pool, false).transform,
            stepGreyItemsPool = Obj("Greys", pool, false).transform,
            playSteps = Obj("PlaySteps", moving).transform,
            playGolds = Obj("PlayGolds", moving).transform,
            playstepGreyItems = Obj("PlayGreys", moving).transform,
            charPos = charPos.transform,
            movingObjs = moving.transform,
            BG = Add<Renderer>("BG").transform,
            bgTex,
            clouds = Obj("Clouds").transform,
            CloudMat = new Material(),
            scoreTxt = scoreText,
            inGameGold = inGameGold.transform,
            stepList = new List<Transform>(),
            disapearList = new List<Transform>(),
            destParticle = Add<Renderer>("DeathParticle").gameObject.AddComponent<ParticleSystem>(),
            bestScoreTxt = Add<Text>("BestScore", bestScoreWin),
            postingIcon = Add<Image>("PostingIcon", bestScoreWin),
            unityAds = ads,
            googleAdmob = admob,
            adsGoldIcon = Obj("AdsGoldIcon", endTypes[1]),
            addedGoldText = Add<Text>("AdsGoldText", endTypes[1]).gameObject,
            presentGoldIcon = Obj("PresentIcon", endTypes[2]),
            presentGoldText = Add<Text>("PresentText", endTypes[2]).gameObject,
            noAdsIcon = new[] { Obj("NoAdsIcon", homeWin), Obj("NoAdsProduct", goldShop) },
            jumpFx = Add<AudioSource>("JumpFx"),
            goldFx = Add<AudioSource>("GoldFx"),
            bigFx = Add<AudioSource>("BigFx"),
            smallFx = Add<AudioSource>("SmallFx"),
            btnSndFx = Add<AudioSource>("BtnSndFx"),
            camPos = camPos.transform,
            camPosVector = new[] { new Vector3(0, 9, -11), new Vector3(0, 6, -8) },
            feverSlider = Add<Slider>("FeverSlider", playWin),
            feverTime = 5f,
            chPurchaseTab = tabs.transform,
            redTextScale = hints[0],
            blueTextScale = hints[1],
            camBlur = blur,
            eCon = escape,
            tutModeOnOffText = Add<Text>("TutMode", info),
            charPurchaseIconAnim = new[] { Obj("CharShopIcon", homeWin).AddComponent<Animator>(), Obj("GameEndCharShopIcon", gameEnd).AddComponent<Animator>() },
            happyJumping = Obj("HappyJumping", playWin, false),
        });

        foreach (var window in new[] { homeWin, charShop, goldShop, playWin, pauseButton, gameEnd, endTypes[0], endTypes[1], endTypes[2], pausePanel, bestScoreWin, continueWin })
            s.Window(window);
        s.Window("InfoPanel", () => infoAnim.GetBool("show"));

        s.Button("PlayGame", hMgr, on: homeWin);
        s.Button("PlayGame", hMgr, on: gameEnd);
        s.Button("ClickLeftCon", hMgr, controllers[0].GetComponent<Animator>(), playWin);
        s.Button("ClickRightCon", hMgr, controllers[1].GetComponent<Animator>(), playWin);
        s.Button("Pause", hMgr, on: playWin);
        s.Button("ShowAdsContinue", ads, on: continueWin, also: () => continueWin.SetActive(false));
        s.Button("InGameEnd", hMgr, on: continueWin, also: () => continueWin.SetActive(false));
        s.Button("ShowAdsReward", ads, on: endTypes[1]);
        s.Button("AddPresentGold", hMgr, on: endTypes[2]);
        s.Button("GoToHome", hMgr, on: gameEnd);
        s.Button("GoToHome", hMgr, on: pausePanel);
        s.Button("ShowCharPurchaseWin", hMgr, homeWin, homeWin);
        s.Button("ShowCharPurchaseWin", hMgr, gameEnd, gameEnd);
        s.Button("HideCharPurchaseWin", hMgr, on: charShop);
        s.Button("ShowGoldPurchaseWin", hMgr, homeWin, homeWin);
        s.Button("ShowGoldPurchaseWin", hMgr, charShop, charShop);
        s.Button("HideGoldPurchaseWin", hMgr, on: goldShop);
        s.Button("AskPurchase", hMgr, on: goldShop);
        s.Button("StartPurchaseItem", iab, on: goldShop);
        s.Button("InAppPurchase_iOS", ios, on: goldShop);
        s.Button("RestorePurchase", ios, on: goldShop);
        s.Button("ToggleInfo", hMgr, info);
        s.Button("ShowWhitePanel", hMgr, whitePanel);
        s.Button("SpriteChange", hMgr, musicOff);
        foreach (var name in new[] { "HideBestScoreWin", "TutOnOff", "ToggleMusic", "ToggleSound", "BtnSound", "OpenFB", "OpenGooglePlayPage",
            "GetLeaderBoard", "GetAchievements", "ShareScreenshotV", "DestroyGoogleAdmob" })
            s.Button(name, hMgr);
        s.Button("ShowAdsDefault", ads);
        s.Button("AnimEnd", null, text => playWin.SendMessage("AnimEnd"));
        s.Button("ScnChangeFalse", null, text => whitePanel.SendMessage("ScnChangeFalse"));
        s.Button("CharTab", charShop, text => tabs.transform.GetChild(int.Parse(text)).GetComponent<CharTabScript>().ClickTab());
    }
}
