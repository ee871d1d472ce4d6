/*
 * Runs a two-button color-jumping game: the home and shop windows, a run where steps are laid out
 * from object pools, the character jumping on each red or blue press, and the landing check that
 * compares the pressed color with the step's color. Awake builds the pools, reads saved values
 * through EncryptC and signs in to Play Games. PlayGame then goes through PlayGameI,
 * DefaultPostionView, StationSteps and SetChar, in that order, to reset and lay out a run. Each
 * press goes to CharJumpAnim, which scrolls the world and adds one step; Update animates the jump
 * and, on landing, calls JumpEnd and then either scores or kills the character. A death leads to
 * the continue window or to InGameEnd, which saves the best score and picks an end-screen variant.
 * The lists stepList and disapearList, the pools, and the flags isInGame, isDeath, isTutComplete
 * and btnClr are shared by all of these methods.
 */
using UnityEngine;
using System.Collections;

public class HomeManger : MonoBehaviour
{

    #region Source
    /// <summary>
    /// Leaderboard id that GetLeaderBoard passes to ShowLeaderboardUI.
    /// </summary>
    [SerializeField]
    private string leaderBoardStr = "LEADERBOARD_ID_PLACEHOLDER";

    //Score
    private string scoreCount = "0";

    //Character Moving.
    private Vector3 intervalMoving = new Vector3(0f, 0f, -2f);
    /// <summary>
    /// Offsets applied once per jump after the first: movingObjs moves 2 units back along z and the
    /// clouds move half a unit. BgMove lerps toward these targets using the jump's progress value.
    /// </summary>
    private Vector3 cloudsMoving = new Vector3(0f, 0f, -0.5f);
    /// <summary>
    /// Jump shape used by CharacterJump: jumpUpPosition is the peak height, and the jump lasts 1 /
    /// jumpSpeed seconds, which is about 0.333 s with the value 3.
    /// </summary>
    private float jumpUpPosition = 1f;
    private float jumpSpeed = 3f;

    /// <summary>
    /// The mixer must expose the parameters "BgmVol" and "FXVol"; ToggleMusic and ToggleSound set
    /// them.
    /// </summary>
    [SerializeField]
    private UnityEngine.Audio.AudioMixer masterMixer;



    //Btn Color
    public stepClr btnClr = stepClr.none;

    //InterstitialAdsCount
    private string interstitialCount = "00";
    /// <summary>
    /// Two-digit count of counted plays at which InGameEnd shows an interstitial and resets the
    /// count to "00".
    /// </summary>
    [SerializeField]
    private string interstitilaViewCount = "05";

    //AdsGold.
    [SerializeField]
    private string adsGoldInterval = "10";

    //Present.
    [SerializeField]
    private string presentGoldInterval = "30";

    /// <summary>
    /// Gold amounts and intervals are kept as strings because GoldUpdate and ShowGameEndWin parse
    /// them with int.Parse; the intervals are in minutes. PresentGold is paid by AddPresentGold.
    /// </summary>
    public string adsGold = "20";
    public string PresentGold = "5";

    //Steps
    [SerializeField]
    private int showMixColorStartPoint = 100;
    /// <summary>
    /// Step numbers, compared against stepCount in StationSteps: from showMixColorStartPoint steps
    /// get is3Type, and from hideNextStepCount the ring material turns black instead of white.
    /// </summary>
    [SerializeField]
    private int hideNextStepCount = 200;

    //Text.
    [SerializeField]
    private UnityEngine.UI.Text txt;

    //BG Sound
    [SerializeField]
    private GameObject BGM;




    //LeaderBoard
    [SerializeField]
    private string[] achievements;
    /// <summary>
    /// Parallel to achievements, holding numeric score thresholds. ScoreAchieve stops at the first
    /// threshold that is not reached, so the thresholds must be in ascending order.
    /// </summary>
    [SerializeField]
    private string[] achieveScore;

    #endregion


    #region Home

    [SerializeField]
    private GameObject logo;

    //HomeWindow
    public GameObject homeBtnsWin;
    /// <summary>
    /// Windows that are switched on and off with SetActive; PlayGameI, GoToHomeI and Awake each set
    /// all of them to a known state.
    /// </summary>
    public GameObject CharPurchaseWin;
    public GameObject goldPurchaseWin;

    //Scene Transition WhitePanel.
    public GameObject whitePanel;
    /// <summary>
    /// Transition panels, driven by ShowWhitePanel through the Animator bools "ScnChange" and
    /// "IsDefault".
    /// </summary>
    public GameObject whitePanel2;

    //InGameEnd
    public GameObject gameEndBtnsWin;
    /// <summary>
    /// End-screen variants; ShowGameEndWin activates exactly one of them (plain, ad gold, or
    /// present gold).
    /// </summary>
    public GameObject gameEndType01;
    public GameObject gameEndType02;
    public GameObject gameEndType03;

    //InGamePause
    public GameObject pausePanel;

    //BESTSCORE
    public GameObject bestScoreWin;

    //ContinueWin
    public GameObject continueWin;


    //Previous Win For CharPch Win 
    private GameObject previousWin;
    /// <summary>
    /// Window and EscapeControl locate saved by ShowGoldPurchaseWinI, so that HideGoldPurchaseWinI
    /// can return to wherever the gold shop was opened from.
    /// </summary>
    private GameObject goldPreWin;
    private Locate goldPreLocate;

    /// <summary>
    /// In-run HUD. Its Animator "isAnim" and its child "Pause" are toggled between the run and the
    /// end screen.
    /// </summary>
    [SerializeField]
    private GameObject playWin;


    //Score
    [SerializeField]
    private GameObject Score;




    //Character.
    [SerializeField]
    private GameObject[] controller;

    //HOME CHAR
    [SerializeField]
    private GameObject HomeBaseCharShow;

    //GoldUI
    [SerializeField]
    private UnityEngine.UI.Text[] goldUI;

    //Char
    public Transform[] character;


    //Real Step Item
    public GameObject stepGreyItem;
    /// <summary>
    /// Prefabs cloned into the pools at Awake. Pooled objects are moved between the *Pool and play*
    /// parents instead of being destroyed, and StationSteps always takes child 0 of a pool.
    /// </summary>
    public GameObject step;
    public GameObject gold;
    public Transform stepGreyItemsPool;
    public Transform stepsPool;
    public Transform goldsPool;


    /// <summary>
    /// Parents for the pooled objects that are in the current run. DefaultPostionView and GoToHomeI
    /// empty them back into the pools.
    /// </summary>
    public Transform playstepGreyItems;
    public Transform playSteps;
    public Transform playGolds;

    /// <summary>
    /// charPos keeps a fixed child at index 0; index 1 is the spawned character, which SetChar,
    /// PlayerDeath and GoToHomeI address by that index.
    /// </summary>
    public Transform charPos;
    public Transform movingObjs;
    public Transform BG;
    /// <summary>
    /// True while a run accepts input. The falling death clears it, and GoToHomeI clears it too.
    /// </summary>
    private bool isInGame;
    [SerializeField]
    private Texture2D[] bgTex;
    /// <summary>
    /// Number of jumps in the current run. StationSteps uses it to offset new steps by 2 units per
    /// jump, and CharJumpAnim treats 0 as the first jump.
    /// </summary>
    private int jumpCountI;

    [SerializeField]
    private Transform clouds;
    /// <summary>
    /// Start and end positions of the current jump's scroll, captured by BgAndStepsMoving and
    /// lerped by BgMove.
    /// </summary>
    private Vector3 cloudsPos;
    private Vector3 cloudsPosNext;

    private Vector3 movingObjsPos;
    private Vector3 movingObjsPosNext;
    /// <summary>
    /// True from BgAndStepsMoving until JumpEnd. BgMove uses it to choose between scrolling the
    /// world and moving the character itself.
    /// </summary>
    private bool isMoving;
    private float movingLerpVal;

    //Lerp
    private float chPosY;
    /// <summary>
    /// Character z during the first jump: chPosZori is the start position and chPosZ is lerped 2
    /// units ahead of it.
    /// </summary>
    private float chPosZ;
    private float chPosZori;


    /// <summary>
    /// Count of steps placed in this run. A continue keeps it, so colorChageSpeed, items and the
    /// step-number thresholds carry on from where the run stopped.
    /// </summary>
    private int stepCount;
    [SerializeField]
    private UnityEngine.UI.Text scoreTxt;
    [SerializeField]
    private Transform inGameGold;

    /// <summary>
    /// stepList holds the steps ahead, and stepList[0] is the next landing. disapearList holds
    /// steps behind the character; its front entry is the one timed to vanish.
    /// </summary>
    public System.Collections.Generic.List<Transform> stepList;
    public System.Collections.Generic.List<Transform> disapearList;

    /// <summary>
    /// Death flags: isDeath stops input, isFallingDeath starts the drop in Update, and
    /// isFallingDeathStart makes the drop finish only once.
    /// </summary>
    private bool isDeath;
    private bool isFallingDeath;
    private bool isFallingDeathStart;
    [SerializeField]
    private ParticleSystem destParticle;

    //UI
    [SerializeField]
    private UnityEngine.UI.Text bestScoreTxt;

    //InAppAds
    [SerializeField]
    private UsingUnityAdsScript unityAds;
    [SerializeField]
    private GoogleMobileAdsDemoScript googleAdmob;
    [SerializeField]
    private GameObject adsGoldIcon;
    [SerializeField]
    private GameObject addedGoldText;
    [SerializeField]
    private GameObject presentGoldIcon;
    [SerializeField]
    private GameObject presentGoldText;

    /// <summary>
    /// Last present-gold and ad-gold times. Only the present time is saved (as "startTime"); the
    /// ad-gold time restarts at every Awake.
    /// </summary>
    private System.DateTime setPresentTime;
    private System.DateTime setAdsGoldTime;

    //NOADS
    [System.NonSerialized]
    public bool isAskNoAds;
    /// <summary>
    /// Two no-ads buttons, hidden by Awake when the saved purchase matches the key.
    /// </summary>
    public GameObject[] noAdsIcon;



    //Button Bug
    [System.NonSerialized]
    public bool isClickAddGoldBtns;

    [SerializeField]
    private AudioSource jumpFx;
    [SerializeField]
    private AudioSource goldFx;
    [SerializeField]
    private AudioSource bigFx;
    [SerializeField]
    private AudioSource smallFx;
    [SerializeField]
    private AudioSource btnSndFx;

    [SerializeField]
    private Transform camPos;
    [SerializeField]
    private UnityEngine.UI.Slider feverSlider;
    /// <summary>
    /// Fever gauge, from 0 to 1. It fills a little after each press, decays while idle, starts
    /// fever at 1 and drains during fever.
    /// </summary>
    private float feverGage;
    private bool isFeverGageAdd;
    private bool isFever;

    /// <summary>
    /// [1] is the normal camera position and [0] is the position at a full gauge; Update lerps
    /// between them.
    /// </summary>
    [SerializeField]
    private Vector3[] camPosVector;
    /// <summary>
    /// Frames counted at a 60 fps scale while one press's gauge increase runs; the increase stops
    /// after 20 frames, about 0.333 s.
    /// </summary>
    private float feverGageAddCnt;
    private bool isCharToSmall;
    private float camLerpVal;

    //ChTab
    [SerializeField]
    private Transform chPurchaseTab;

    /// <summary>
    /// Consecutive correct landings in the current fever. It sets the fever score per jump and goes
    /// back to 0 on a miss.
    /// </summary>
    private int feverCount;


    //Tutorial
    public TutTextScale redTextScale;
    public TutTextScale blueTextScale;

    /// <summary>
    /// Color the tutorial expects in stages 6 to 8, set by ClickHelper or Update: 0 goes with the
    /// red hint and 1 with the blue hint. ClickTutConBtn compares it with the int value of the
    /// pressed stepClr.
    /// </summary>
    private int color678;

    //Cam Blur EffectS
    public UnityStandardAssets.ImageEffects.Blur camBlur;

    //Escape Script
    public EscapeControl eCon;


    /// <summary>
    /// Toggles the pause. It is ignored while continueWin is shown. A timeScale of 0 makes
    /// Time.deltaTime zero, which freezes the jump and gauge math in Update, and it also holds
    /// every WaitForSeconds coroutine until the game resumes.
    /// </summary>
    public void Pause()
    {
        if (continueWin.activeSelf.Equals(true))
            return;

        if (isPause.Equals(false))
        {
            isPause = true;
            Time.timeScale = 0f;
            pausePanel.SetActive(true);
            eCon.nowLocate = Locate.pause;
        }
        else
        {
            isPause = false;
            Time.timeScale = 1f;
            pausePanel.SetActive(false);
            eCon.nowLocate = Locate.inGame;
        }

        //블러
        camBlur.enabled = isPause;

    }

    public void DestroyGoogleAdmob()
    {
        googleAdmob.BannerViewDestoy();
    }

    /// <summary>
    /// Only the exact string "NoAds" sets isAskNoAds; any other product string clears it.
    /// </summary>
    public void AskPurchase(string s)
    {
        Debug.Log("노애드?");
        if (s.Equals("NoAds"))
        {
            isAskNoAds = true;
        }
        else
        {
            isAskNoAds = false;
        }
    }

    /// <summary>
    /// Flips the active state of the given object, so two calls bring it back to where it started.
    /// </summary>
    public void SpriteChange(GameObject obj)
    {
        obj.SetActive(!obj.activeSelf);
    }

    //Tut
    [SerializeField]
    private float feverTime;
    /// <summary>
    /// feverVal is set in Awake to 1 / feverTime, so a fever drains the full gauge in feverTime
    /// seconds. isAlreadyContinue allows one continue per run.
    /// </summary>
    private float feverVal;
    private bool isAlreadyContinue;

    private bool isPause;


    //Tut On OFF
    public UnityEngine.UI.Text tutModeOnOffText;
    /// <summary>
    /// Flips the saved tutorial flag. The label describes tutorial mode, so it reads "ON" when
    /// isTutComplete becomes false. The flag is stored as bool.ToString text ("True"/"False") and
    /// is read back with bool.Parse in PlayGame.
    /// </summary>
    public void TutOnOff()
    {
        if (isTutComplete.Equals(true))
        {
            tutModeOnOffText.text = "ON";
            tutModeOnOffText.color = new Color(255f / 255f, 62f / 255f, 43f / 255f, 255f / 255f);
            EncryptSystem.EncryptC.SetString("isTutComplete", false.ToString(), EncryptSystem.EncryptC.SecKey());
            isTutComplete = false;
        }
        else
        {
            tutModeOnOffText.text = "OFF";
            tutModeOnOffText.color = new Color(51f / 255f, 225f / 255f, 251f / 255f, 255f / 255f);
            EncryptSystem.EncryptC.SetString("isTutComplete", true.ToString(), EncryptSystem.EncryptC.SecKey());
            isTutComplete = true;
        }
    }

    /// <summary>
    /// Shows the label for the current isTutComplete without changing it. ToggleInfo calls it so
    /// the info panel opens showing the right state.
    /// </summary>
    private void TutOnOffConst()
    {
        if (isTutComplete.Equals(false))
        {
            tutModeOnOffText.text = "ON";
            tutModeOnOffText.color = new Color(255f / 255f, 62f / 255f, 43f / 255f, 255f / 255f);
        }
        else
        {
            tutModeOnOffText.text = "OFF";
            tutModeOnOffText.color = new Color(51f / 255f, 225f / 255f, 251f / 255f, 255f / 255f);
        }
    }


    /// <summary>
    /// Opens or closes the info panel according to its Animator bool "show". It turns the camera
    /// blur on or off with the panel and sets the escape locate to info or home.
    /// </summary>
    public void ToggleInfo(GameObject obj)
    {

        TutOnOffConst();

        if (obj.GetComponent<Animator>().GetBool("show").Equals(false))
        {
            obj.GetComponent<Animator>().SetBool("show", true);
            obj.GetComponent<Animator>().SetBool("isDefault", false);
            camBlur.enabled = true;
            eCon.nowLocate = Locate.info;
        }
        else
        {
            obj.GetComponent<Animator>().SetBool("show", false);
            obj.GetComponent<Animator>().SetBool("isDefault", false);
            camBlur.enabled = false;
            eCon.nowLocate = Locate.home;
        }

    }

    //Setting
    private bool isToggleMusic;
    private bool isToggleSound;

    /// <summary>
    /// The first call mutes, since isToggleMusic starts false. -80 dB is the lowest level of a
    /// Unity mixer, and 0 dB is restored on the next call.
    /// </summary>
    public void ToggleMusic()
    {
        if (isToggleMusic.Equals(false))
        {
            masterMixer.SetFloat("BgmVol", -80f);
        }
        else
        {
            masterMixer.SetFloat("BgmVol", 0f);
        }

        isToggleMusic = !isToggleMusic;
    }

    public void ToggleSound()
    {
        if (isToggleSound.Equals(false))
        {
            masterMixer.SetFloat("FXVol", -80f);
        }
        else
        {
            masterMixer.SetFloat("FXVol", 0f);
        }

        isToggleSound = !isToggleSound;
    }

    public void BtnSound()
    {
        btnSndFx.Play();
    }



    /// <summary>
    /// Starts a panel's scene-change animation. The 0.5 s waits in the window coroutines line up
    /// with panels started this way.
    /// </summary>
    public void ShowWhitePanel(GameObject wPanel)
    {
        wPanel.GetComponent<Animator>().SetBool("ScnChange", true);
        wPanel.GetComponent<Animator>().SetBool("IsDefault", false);
    }


    /// <summary>
    /// Opens the character shop from pWin. The coroutine records pWin at once and swaps the windows
    /// after 0.5 s.
    /// </summary>
    public void ShowCharPurchaseWin(GameObject pWin)
    {
        StartCoroutine(ShowCharPurchaseWinI(pWin));
    }

    /// <summary>
    /// Home also hides the home character, and the end screen also hides playWin.
    /// HideCharPurchaseWinI undoes these two cases only.
    /// </summary>
    private IEnumerator ShowCharPurchaseWinI(GameObject pWin)
    {
        previousWin = pWin;

        yield return new WaitForSeconds(0.5f);
        //Window 숨기기
        pWin.SetActive(false);
        if (pWin == homeBtnsWin)
        {
            HomeBaseCharShow.SetActive(false);
        }

        if (pWin == gameEndBtnsWin)
        {
            playWin.SetActive(false);
        }
        //PurchaseWin 표시
        CharPurchaseWin.SetActive(true);


        eCon.nowLocate = Locate.charPurchase;
    }

    public void HideCharPurchaseWin()
    {
        StartCoroutine(HideCharPurchaseWinI());
    }

    /// <summary>
    /// Restores previousWin after 0.5 s. Home and the end screen also get back their locate and the
    /// extra object hidden on opening. Both recheck which purchase icons should animate, because
    /// gold may have changed in the shop.
    /// </summary>
    private IEnumerator HideCharPurchaseWinI()
    {
        yield return new WaitForSeconds(0.5f);
        CharPurchaseWin.SetActive(false);
        //Window 팝업
        previousWin.SetActive(true);

        if (previousWin == homeBtnsWin)
        {
            eCon.nowLocate = Locate.home;

            HomeBaseCharShow.SetActive(true);
            LowPriceCharacterSearch();
        }

        if (previousWin == gameEndBtnsWin)
        {
            eCon.nowLocate = Locate.inGameEnd;

            playWin.SetActive(true);

            playWin.GetComponent<Animator>().SetBool("isAnim", false);
            // The end screen is shown with the HUD's pause button hidden, as ShowGameEndWin leaves
            // it.
            playWin.transform.FindChild("Pause").gameObject.SetActive(false);
            LowPriceCharacterSearch();
        }

    }

    public void ShowGoldPurchaseWin(GameObject pWin)
    {
        StartCoroutine(ShowGoldPurchaseWinI(pWin));
    }

    /// <summary>
    /// Saves pWin and the current locate before switching, so HideGoldPurchaseWinI can return to
    /// the window it came from.
    /// </summary>
    private IEnumerator ShowGoldPurchaseWinI(GameObject pWin)
    {
        goldPreWin = pWin;

        yield return new WaitForSeconds(0.5f);

        //Window 팝업
        goldPreLocate = eCon.nowLocate;
        eCon.nowLocate = Locate.goldPurchase;
        pWin.SetActive(false);
        goldPurchaseWin.SetActive(true);
    }

    public void HideGoldPurchaseWin()
    {
        StartCoroutine(HideGoldPurchaseWinI());
    }

    private IEnumerator HideGoldPurchaseWinI()
    {
        yield return new WaitForSeconds(0.5f);
        //Window 팝업
        eCon.nowLocate = goldPreLocate;
        goldPreWin.SetActive(true);
        goldPurchaseWin.SetActive(false);
    }


    /// <summary>
    /// Reads the saved gold, adds addGold and saves the sum. Both values must parse as ints, or
    /// int.Parse throws. Example: saved "15" and addGold "5" save "20". The default "0" only
    /// refreshes every gold label.
    /// </summary>
    public void GoldUpdate(string addGold = "0")
    {

        string goldVal = EncryptSystem.EncryptC.GetString("Gold", EncryptSystem.EncryptC.SecKey());

        goldVal = (int.Parse(goldVal) + int.Parse(addGold)).ToString();
        EncryptSystem.EncryptC.SetString("Gold", goldVal, EncryptSystem.EncryptC.SecKey());

        for (int i = 0; i < goldUI.Length; i++)
        {
            goldUI[i].text = "<color=#FFCC00FF>G</color> " + goldVal;
        }
    }

    /// <summary>
    /// Only updates the display (hides the icon, shows the amount, plays the gold animation); this
    /// method does not change the saved gold.
    /// </summary>
    public void AdsGoldShow(string aGold)
    {
        adsGoldIcon.SetActive(false);
        addedGoldText.SetActive(true);
        addedGoldText.GetComponent<UnityEngine.UI.Text>().text = "Gold" + "\n" + aGold;
        inGameGold.GetComponent<Animator>().SetBool("isAnim", true);
    }

    /// <summary>
    /// isClickAddGoldBtns lets the present be paid once per run; DefaultPostionView clears it when
    /// a run starts.
    /// </summary>
    public void AddPresentGold()
    {
        if (isClickAddGoldBtns.Equals(false))
        {
            isClickAddGoldBtns = true;
            GoldUpdate(PresentGold);
            presentGoldIcon.SetActive(false);
            presentGoldText.SetActive(true);

            presentGoldText.GetComponent<UnityEngine.UI.Text>().text = "Gold" + "\n" + PresentGold;
            inGameGold.GetComponent<Animator>().SetBool("isAnim", true);
        }
    }

    /// <summary>
    /// Creates the tutorial-gold key as "False" if it is missing, loads the tutorial flag (creating
    /// it as "False" on first play), counts this play toward an interstitial, and then starts the
    /// run after a delay.
    /// </summary>
    public void PlayGame(bool isContinue = false)
    {
        if (EncryptSystem.EncryptC.HasKey("isTutGold").Equals(false))
        {
            EncryptSystem.EncryptC.SetString("isTutGold", false.ToString(), EncryptSystem.EncryptC.SecKey());
        }

        //튜토리얼 플레이 가능하도록
        if (EncryptSystem.EncryptC.HasKey("isTutComplete"))
        {

            isTutComplete = bool.Parse(EncryptSystem.EncryptC.GetString("isTutComplete", EncryptSystem.EncryptC.SecKey()));

        }
        else
        {
            EncryptSystem.EncryptC.SetString("isTutComplete", false.ToString(), EncryptSystem.EncryptC.SecKey());
            isTutComplete = false;
        }

        //InterstitialVideo
        if (EncryptSystem.EncryptC.HasKey("noAds"))
        {
            // A purchase counts only if the saved "noAds" text equals the "noAdsKey" text
            // generated in Awake; in that case the play is not counted.
            if (EncryptSystem.EncryptC.GetString("noAds", EncryptSystem.EncryptC.SecKey()).Equals(EncryptSystem.EncryptC.GetString("noAdsKey", EncryptSystem.EncryptC.SecKey())))
            {
            }
            else
            {
                // Formats with "00", so for example "04" becomes "05", which matches the two-digit
                // interstitilaViewCount.
                interstitialCount = (int.Parse(interstitialCount) + 1).ToString("00");
            }
        }
        else
        {
            interstitialCount = (int.Parse(interstitialCount) + 1).ToString("00");
        }

        StartCoroutine(PlayGameI(isContinue));
    }

    /// <summary>
    /// After 0.5 s it hides the home windows and builds the run. DefaultPostionView must run before
    /// StationSteps, because it returns the pooled steps and resets stepCount and jumpCountI, which
    /// StationSteps then uses.
    /// </summary>
    private IEnumerator PlayGameI(bool isContinue = false)
    {
        yield return new WaitForSeconds(0.5f);
        eCon.nowLocate = Locate.inGame;
        logo.SetActive(false);
        homeBtnsWin.SetActive(false);
        CharPurchaseWin.SetActive(false);
        goldPurchaseWin.SetActive(false);
        HomeBaseCharShow.SetActive(false);

        DefaultPostionView(isContinue);
        StationSteps(10);
        SetChar(isContinue);


        if (isTutComplete.Equals(false))
        {

            redTextScale.enabled = true;
        }

    }

    /// <summary>
    /// Fills a pool with count inactive-by-default clones named with a five-digit index, for
    /// example "Step00007". The gold and grey-item versions below work the same way.
    /// </summary>
    public void InstanceStep(int count)
    {
        GameObject newStep;
        for (int i = 0; i < count; i++)
        {
            newStep = Instantiate(step);
            newStep.name = "Step" + i.ToString("00000");
            newStep.transform.parent = stepsPool;
        }
    }

    public void InstanceGold(int count)
    {
        GameObject newG;
        for (int i = 0; i < count; i++)
        {
            newG = Instantiate(gold);
            newG.name = "Gold" + i.ToString("00000");
            newG.transform.parent = goldsPool;
        }
    }

    public void InstanceStepGreyItem(int count)
    {
        GameObject newGS;
        for (int i = 0; i < count; i++)
        {
            newGS = Instantiate(stepGreyItem);
            newGS.name = "sGrey" + i.ToString("00000");
            newGS.transform.parent = stepGreyItemsPool;
        }
    }

    /// <summary>
    /// Resets all per-run state. Clouds are visible only once the tutorial is done. The background
    /// is picked with Random.Range(0, 7), which gives an int from 0 to 6, so bgTex needs at least 7
    /// textures. A continue keeps the score and stepCount and starts in fever with a full gauge.
    /// </summary>
    private void DefaultPostionView(bool isContinue = false)
    {

        if (isTutComplete.Equals(true))
        {
            CloudMat.color = new Color(1, 1, 1, 160f / 255f);
        }
        else
        {
            CloudMat.color = new Color(1, 1, 1, 0f);
        }

        //Blur
        camBlur.enabled = false;

        //BG Change
        BG.GetComponent<Renderer>().material.mainTexture = bgTex[Random.Range(0, 7)];

        //게임 인터페이스 정상 Display
        playWin.SetActive(true);

        //Controller Display
        controller[0].GetComponent<UnityEngine.UI.Image>().color = Color.white;
        controller[1].GetComponent<UnityEngine.UI.Image>().color = Color.white;

        //도달 거리 초기화
        movingObjs.localPosition = Vector3.zero;
        // The character starts 4 units back along z and movingObjs starts at the origin.
        // StationSteps places steps relative to these positions.
        charPos.localPosition = new Vector3(0f, 0f, -4f);

        isInGame = true;

        //Score
        if (isContinue.Equals(false))
        {
            scoreCount = "0";
            scoreTxt.text = "0";
            stepCount = 0;
        }
        // jumpCountI restarts at 0 even on a continue, so the new layout starts again at z = -6
        // and the first jump again moves the character itself.
        jumpCountI = 0;

        isDeath = false;
        isFallingDeath = false;
        isFallingDeathStart = false;
        isParticleDeath = false;


        isMoving = false;
        gameEndBtnsWin.SetActive(false);
        gameEndType01.SetActive(false);
        gameEndType02.SetActive(false);
        gameEndType03.SetActive(false);
        pausePanel.SetActive(false);
        bestScoreWin.SetActive(false);

        // Clears the jump progress so that Update does not see a finished jump (movingLerpValJ >=
        // 1) left over from the last run.
        movingLerpValJ = 0f;
        movingObjsPosNext = Vector3.zero;

        playWin.GetComponent<Animator>().SetBool("isAnim", false);
        playWin.transform.FindChild("Pause").gameObject.SetActive(true);


        // Each pass moves child 0, because reparenting shifts the remaining children down. The
        // count is read once beforehand, since childCount shrinks while the loop runs.
        if (playSteps.childCount > 0)
        {
            int c = playSteps.childCount;
            Debug.Log("playSteps.childCount ::: " + playSteps.childCount);
            for (int i = 0; i < c; i++)
            {
                Debug.Log(playSteps.GetChild(0).name);
                playSteps.GetChild(0).parent = stepsPool;
            }
        }

        if (playGolds.childCount > 0)
        {
            int c = playGolds.childCount;
            Debug.Log("playGolds.childCount ::: " + playGolds.childCount);
            for (int i = 0; i < c; i++)
            {
                Debug.Log(playGolds.GetChild(0).name);
                playGolds.GetChild(0).parent = goldsPool;
            }
        }

        if (playstepGreyItems.childCount > 0)
        {
            int c = playstepGreyItems.childCount;
            Debug.Log("playGreys.childCount ::: " + playstepGreyItems.childCount);
            for (int i = 0; i < c; i++)
            {
                Debug.Log(playstepGreyItems.GetChild(0).name);
                playstepGreyItems.GetChild(0).parent = stepGreyItemsPool;
            }
        }

        // Lists are cleared after their steps are back in the pool, so no run keeps references to
        // pooled steps.
        stepList.Clear();
        disapearList.Clear();




        isClickAddGoldBtns = false;

        if (isContinue.Equals(false))
        {
            isFever = false;
            feverGage = 0f;
        }
        else
        {
            isFever = true;
            feverGage = 1f;
        }

        feverSlider.value = feverGage;
        isFeverGageAdd = false;
        camPos.localPosition = camPosVector[1];
        feverGageAddCnt = 0f;
        isCharToSmall = false;


        // Restarts the tutorial sequence at stage 0. The sequence only runs while isTutComplete is
        // false.
        tutClickCnt = 0;
        isClickedRed = false;
        isClickedBlue = false;
        isTutJump = false;
    }

    /// <summary>
    /// Moves count steps from the pool into play. For 10 steps z runs -6, -4 and so on up to 12;
    /// the first two go to disapearList as already-passed steps, and the other eight go to stepList
    /// with their color change started. Each step's ring speed, item, mix type and ring color
    /// depend on its stepCount.
    /// </summary>
    private void StationSteps(int count)
    {
        Transform step = null;

        int z = -6;
        int y = 0;

        //Tuto Fix Val
        if (count.Equals(1))
        {
            // With count 1 the single new step goes in after the last one. CharJumpAnim calls this
            // before jumpCountI is incremented, so on jumpCountI = 1 the step lands at z = 12 + 2
            // = 14. The row of z values continues while movingObjs scrolls by -2 per jump.
            z = 12;
        }


        for (int i = 0; i < count; i++)
        {
            step = stepsPool.GetChild(0);
            StepScript sScript = step.GetComponent<StepScript>();


            // stepCount is incremented before its checks, so the first step of a fresh run is
            // number 1.
            stepCount++;
            //튜토리얼 적용되게.
            if (isTutComplete.Equals(false) && stepCount.Equals(1))
            {
                sScript.isTutComplete = false;
            }
            else
            {
                sScript.isTutComplete = true;
            }

            step.parent = playSteps;
            // val is reused below as the position of an item on this step.
            Vector3 val = new Vector3(0f, y, z + jumpCountI * 2);
            step.localPosition = val;
            z += 2;

            // Only the initial 10-step layout takes this path. Its first two steps are set up by
            // isSpringFalse and queued to vanish instead of being landed on.
            if (count > 4 && i < 2)
            {
                if (i < 2)
                {
                    sScript.isSpringFalse();
                    disapearList.Add(step);
                }

            }
            else
            {
                sScript.ColorChageStart();

                // In the tutorial, steps 3 to 8 stop cycling and get fixed colors with index
                // stepCount - 3, from 0 to 5.
                if (isTutComplete.Equals(false) && stepCount > 2 && stepCount < 9)
                {

                    sScript.isColorChange = false;
                    sScript.TutStepColorFix(stepCount - 3);
                }

                stepList.Add(step);
            }

            sScript.isHasGold = false;
            sScript.isStepGreyItem = false;
            sScript.itemT = null;

            //Speed Test Fix Value
            float speedFix = 0.1f + 0.01f * stepCount;
            // The ring speed grows by 0.01 per step from 0.1 and stops at 1.2 from step 110
            // onward. Example: step 50 gives 0.1 + 0.5 = 0.6.
            if (speedFix > 1.2f)
                speedFix = 1.2f;

            sScript.colorChageSpeed = speedFix;

            Transform item = null;

            // Items appear only after the tutorial and from step 6 onward. ranVal is an int from 0
            // to 9999: 9901 to 9999 (99 values) gives a grey item, 9501 to 9900 (400 values) gives
            // gold, and anything else gives no item.
            if (isTutComplete.Equals(true) && stepCount > 5)
            {
                int ranVal = UnityEngine.Random.Range(0, 10000);
                if (ranVal > 9500)
                {
                    if (ranVal > 9900)
                    {
                        item = stepGreyItemsPool.GetChild(0);
                        item.parent = playstepGreyItems;
                        item.localPosition = val;
                        sScript.isStepGreyItem = true;
                        sScript.itemT = item;


                    }
                    else
                    {
                        item = goldsPool.GetChild(0);
                        item.parent = playGolds;
                        item.localPosition = val;
                        sScript.isHasGold = true;
                        sScript.itemT = item;
                    }
                }
            }

            // From showMixColorStartPoint onward, steps are flagged is3Type.
            if (stepCount > showMixColorStartPoint)
            {
                sScript.is3Type = true;
            }


            // Before hideNextStepCount the ring is white, and from that step number onward it is
            // black. Both the main color and _SpecColor are set.
            if (stepCount < hideNextStepCount)
            {

                sScript.ringMat.color = Color.white;
                sScript.ringMat.SetColor("_SpecColor", Color.white);
            }
            else
            {
                sScript.ringMat.color = Color.black;
                sScript.ringMat.SetColor("_SpecColor", Color.black);
            }
        }
    }
    /// <summary>
    /// Replaces the character at charPos index 1 with the prefab whose index is saved under
    /// "SelChar", which must be a valid index into character. The death particle takes the
    /// character's keyColor.
    /// </summary>
    private void SetChar(bool isContinue = false)
    {
        if (charPos.childCount > 1)
        {
            Destroy(charPos.GetChild(1).gameObject);
        }

        //Set Char
        int num = int.Parse(EncryptSystem.EncryptC.GetString("SelChar", EncryptSystem.EncryptC.SecKey()));
        GameObject newChar = Instantiate(character[num]).gameObject;
        newChar.transform.parent = charPos;
        newChar.transform.localPosition = Vector3.zero;
        charPos.GetComponent<CharPosScript>().UserStart();
        // destParticle is the burst played by PlayerDeath, so it matches the current character.
        destParticle.GetComponent<Renderer>().material.color = newChar.GetComponent<CharSetScript>().keyColor;

        if (isContinue.Equals(true))
        {
            StartCoroutine(ChBigSize());
        }
    }

    /// <summary>
    /// Waits one frame after SetChar before playing the grow sound and switching CharPosScript to
    /// its fever state.
    /// </summary>
    private IEnumerator ChBigSize()
    {
        yield return null;
        bigFx.Play();
        charPos.GetComponent<CharPosScript>().IsFeverV();
    }

    //Tuto
    private IEnumerator TutBtnScaleRed()
    {
        // Disabling both scalers for one frame before enabling the wanted ones restarts their
        // effect even when a scaler was already on. The blue and mix versions below follow the
        // same pattern.
        redTextScale.enabled = false;
        blueTextScale.enabled = false;
        yield return null;
        redTextScale.enabled = true;
        blueTextScale.enabled = false;
    }

    private IEnumerator TutBtnScaleBlue()
    {
        redTextScale.enabled = false;
        blueTextScale.enabled = false;
        yield return null;
        redTextScale.enabled = false;
        blueTextScale.enabled = true;
    }

    private IEnumerator TutBtnScaleMix()
    {
        redTextScale.enabled = false;
        blueTextScale.enabled = false;
        yield return null;
        redTextScale.enabled = true;
        blueTextScale.enabled = true;
    }

    /// <summary>
    /// Drives the scripted tutorial through tutClickCnt: stages 0 and 3 accept red, 1 and 4 accept
    /// blue, 2 and 5 accept red and blue pressed together, and 6 to 8 accept the color in color678.
    /// A correct press starts a jump and moves to the next stage, and wrong presses are ignored.
    /// Update ends the tutorial when the count reaches 9.
    /// </summary>
    private void ClickTutConBtn(stepClr cBtnClr)
    {
        Debug.Log("ClickTutConBtn :: " + tutClickCnt);

        switch (tutClickCnt)
        {
            case 0:
            case 3:
                {
                    // A press of the color already held is ignored. A new press is accepted only
                    // when btnClr is none, meaning the previous jump has landed.
                    if (btnClr.Equals(cBtnClr))
                        break;
                    if (cBtnClr.Equals(stepClr.red) && btnClr.Equals(stepClr.none))
                    {
                        controller[0].GetComponent<Animator>().SetBool("isAnim", true);

                        CharJumpAnim();
                        btnClr = cBtnClr;
                        isTutJump = true;
                        tutClickCnt++;
                        StartCoroutine(TutBtnScaleBlue());
                    }
                }
                break;
            case 1:
            case 4:
                {
                    if (btnClr.Equals(cBtnClr))
                        break;
                    if (cBtnClr.Equals(stepClr.blue) && btnClr.Equals(stepClr.none))
                    {
                        controller[1].GetComponent<Animator>().SetBool("isAnim", true);

                        CharJumpAnim();
                        btnClr = cBtnClr;
                        isTutJump = true;
                        tutClickCnt++;
                        StartCoroutine(TutBtnScaleMix());
                    }
                }
                break;
            case 2:
            case 5:
                {
                    // Stages 2 and 5 need both colors within the 0.1 s window of
                    // MultiClickTimeLimit. The first press only sets its isClicked flag, and the
                    // second press of the other color sets btnClr to that color and turns cBtnClr
                    // into mix.
                    if (btnClr.Equals(stepClr.mix))
                        break;
                    switch (cBtnClr)
                    {
                        case stepClr.red:
                            {
                                if (isClickedBlue.Equals(true))
                                {
                                    btnClr = cBtnClr;
                                    cBtnClr = stepClr.mix;
                                    isClickedRed = false;
                                    isClickedBlue = false;
                                }
                                else if (btnClr.Equals(stepClr.none))
                                {
                                    isClickedRed = true;
                                    StartCoroutine(MultiClickTimeLimit());
                                }
                            }
                            break;
                        case stepClr.blue:
                            {
                                if (isClickedRed.Equals(true))
                                {
                                    btnClr = cBtnClr;
                                    cBtnClr = stepClr.mix;
                                    isClickedRed = false;
                                    isClickedBlue = false;
                                }
                                else if (btnClr.Equals(stepClr.none))
                                {
                                    isClickedBlue = true;
                                    StartCoroutine(MultiClickTimeLimit());
                                }
                            }
                            break;
                    }
                    if (cBtnClr.Equals(stepClr.mix))
                    {
                        Debug.Log("믹스버튼");
                        CharJumpAnim();
                        controller[0].GetComponent<Animator>().SetBool("isAnim", true);
                        controller[1].GetComponent<Animator>().SetBool("isAnim", true);
                        isTutJump = true;

                        // After stage 2 the hint goes back to red for stage 3. After stage 5,
                        // ClickHelper sets the first color-following hint for stage 6.
                        if(tutClickCnt.Equals(2))
                        {
                            StartCoroutine(TutBtnScaleRed());
                        }
                        else
                        {
                            ClickHelper();
                        }
                        tutClickCnt++;
                    }
                }
                break;
            // The press must match color678. ClickHelper runs after every press here, so the hint
            // is recomputed from the new stepList[1].
            case 6:
            case 7:
            case 8:
                {
                    if (btnClr.Equals(cBtnClr))
                        break;

                    Debug.Log("(int)cBtnClr :: " + (int)cBtnClr);

                    if (((int)cBtnClr).Equals(color678))
                    {
                        controller[0].GetComponent<Animator>().SetBool("isAnim", true);

                        CharJumpAnim();
                        btnClr = cBtnClr;
                        isTutJump = true;
                        tutClickCnt++;
                        redTextScale.enabled = false;
                        blueTextScale.enabled = true;
                    }

                    ClickHelper();
                }
                break;


        }
    }


    /// <summary>
    /// Sets the tutorial hint from stepList[1], the step after the next landing. remainChangeTime
    /// is (1 - ringScaleVal) / colorChageSpeed; above one third it hints the step's current sClr,
    /// and otherwise it hints ringTexNum. Example: ringScaleVal 0.8 and speed 0.3 give 0.667, so
    /// the current color is hinted.
    /// </summary>
    private void ClickHelper()
    {
        Debug.Log("stepList[1] name :: " + stepList[1]);

        tutSScript = stepList[1].GetComponent<StepScript>();
        sClrL0 = tutSScript.sClr;
        remainChangeTime = (1f - tutSScript.ringScaleVal) / tutSScript.colorChageSpeed;


        if (remainChangeTime > 1f / 3f)
        {
            if (sClrL0.Equals(stepClr.red))
            {
                color678 = 0;
                StartCoroutine(TutBtnScaleRed());

            }
            else
            {
                color678 = 1;
                StartCoroutine(TutBtnScaleBlue());
            }

        }
        else
        {
            //리얼타임으로.
            switch (tutSScript.ringTexNum)
            {
                case 0:
                    color678 = 0;
                    StartCoroutine(TutBtnScaleRed());
                    break;
                case 1:
                    color678 = 1;
                    StartCoroutine(TutBtnScaleBlue());
                    break;
            }
        }
    }


    /// <summary>
    /// Closes the two-button window 0.1 s after the first press. A second press of the other color
    /// after that no longer counts as mix.
    /// </summary>
    private IEnumerator MultiClickTimeLimit()
    {
        yield return new WaitForSeconds(0.1f);

        isClickedRed = false;
        isClickedBlue = false;

    }

    /// <summary>
    /// Tutorial state: the stage counter, the flags for the two-button window, the step watched for
    /// hints, and its color and remaining change time.
    /// </summary>
    private int tutClickCnt;
    bool isClickedRed;
    bool isClickedBlue;
    private bool isTutJump;
    private StepScript tutSScript;
    private stepClr sClrL0;
    private float remainChangeTime;

    /// <summary>
    /// Red button. While the tutorial is active, every press goes to ClickTutConBtn. Otherwise it
    /// is ignored outside a run or after death. A press with btnClr at none starts a jump, and a
    /// blue press within 0.1 s afterwards upgrades it to mix.
    /// </summary>
    public void ClickLeftCon(Animator btnAnim)
    {

        Debug.Log("Click Red Controller");
        if (isInGame.Equals(true) && isTutComplete.Equals(false))
        {
            ClickTutConBtn(stepClr.red);
            return;
        }

        if (isInGame.Equals(false) || isDeath.Equals(true))
            return;

        // Only the first press of a jump starts CharJumpAnim and the fever gauge increase. Later
        // presses can only change btnClr before landing.
        if (btnClr.Equals(stepClr.none))
        {
            isClickedRed = true;
            StartCoroutine(MultiClickTimeLimit());

            btnClr = stepClr.red;
            btnAnim.SetBool("isAnim", true);

            CharJumpAnim();

            //Fever
            isFeverGageAdd = true;
        }
        else if (btnClr.Equals(stepClr.red))
        {
            btnClr = stepClr.red;
        }
        else
        {
            // Becomes mix only if blue was pressed within the last 0.1 s and blue is the current
            // jump color. For example, blue and then red 50 ms later gives mix, which CalScore
            // rewards with one extra point.
            if (isClickedBlue.Equals(true) && btnClr.Equals(stepClr.blue))
            {
                Debug.Log("Red Mix");
                btnClr = stepClr.mix;
            }
        }
    }

    /// <summary>
    /// Mirror of ClickLeftCon for blue, with the roles of isClickedRed and isClickedBlue swapped.
    /// </summary>
    public void ClickRightCon(Animator btnAnim)
    {
        Debug.Log("Click Blue Controller");
        if (isInGame.Equals(true) && isTutComplete.Equals(false))
        {
            ClickTutConBtn(stepClr.blue);
            return;
        }
        if (isInGame.Equals(false) || isDeath.Equals(true))
            return;

        if (btnClr.Equals(stepClr.none))
        {
            isClickedBlue = true;
            StartCoroutine(MultiClickTimeLimit());

            btnClr = stepClr.blue;
            btnAnim.SetBool("isAnim", true);

            CharJumpAnim();


            //Fever
            isFeverGageAdd = true;
        }
        else if (btnClr.Equals(stepClr.blue))
        {
            btnClr = stepClr.blue;

        }
        else
        {
            if (isClickedRed.Equals(true) && btnClr.Equals(stepClr.red))
            {
                Debug.Log("Blue Mix");

                btnClr = stepClr.mix;
            }
        }

    }

    private float disapearSpeed;

    /// <summary>
    /// Plays the jump sound. From the second jump on, it scrolls the world and adds one step at the
    /// far end. On the first jump the world stays still, so BgMove moves the character instead, and
    /// the first passed step starts its vanish timer.
    /// </summary>
    private void CharJumpAnim()
    {
        jumpFx.Play();

        if (jumpCountI != 0)
        {
            BgAndStepsMoving();
            StationSteps(1);
        }
        else
        {
            //스프링 이펙트 애니메이션 나오게
            chPosZori = charPos.position.z;

            // jumpCountI is 0 in this branch, so the value is 0.8.
            disapearSpeed = 0.8f + jumpCountI * 0.01f;
            if (disapearSpeed > 3f)
                disapearSpeed = 3f;

            disapearList[0].GetComponent<StepScript>().TimeSpendToDeath(disapearSpeed);
        }

        // Incremented last, so StationSteps(1) above still sees the count from before this jump.
        jumpCountI++;
    }

    /// <summary>
    /// Advances the vanishing row: the front entry is dropped and the next one is set to vanish.
    /// With more than 4 entries left it vanishes at once, and otherwise it is timed at 0.8 +
    /// jumpCountI × 0.0001 (100 jumps give 0.81). When one entry or none is left, the character
    /// falls, unless a particle death already happened.
    /// </summary>
    public void StepDisapear()
    {
        if (disapearList.Count > 1)
        {
            disapearList.RemoveAt(0);

            if (disapearList.Count > 4)
            {
                disapearList[0].GetComponent<StepScript>().NoTimeSpendToDeath();
            }
            else
            {
                disapearList[0].GetComponent<StepScript>().TimeSpendToDeath(0.8f + jumpCountI * 0.0001f);
            }
        }
        else if (isParticleDeath.Equals(false))
        {
            // isDeath blocks input at once; Update starts the drop 0.1 s later, when
            // PlayerFallingDeath sets isFallingDeath.
            isDeath = true;
            Debug.Log("Death!");
            StartCoroutine(PlayerFallingDeath());
        }
    }

    /// <summary>
    /// Wrong-color death: it hides the character at index 1, plays the burst, and after 1 s offers
    /// a continue. isParticleDeath keeps StepDisapear from adding a falling death on top.
    /// </summary>
    public void PlayerDeath()
    {
        isParticleDeath = true;
        charPos.GetChild(1).gameObject.SetActive(false);
        destParticle.Play();
        StartCoroutine(particleDeath());
    }

    /// <summary>
    /// The first death in a run shows continueWin. After a continue has been used, the flag is
    /// cleared and the run ends directly.
    /// </summary>
    private IEnumerator particleDeath()
    {
        yield return new WaitForSeconds(1f);

        if (isAlreadyContinue.Equals(false))
        {
            continueWin.SetActive(true);
        }
        else
        {
            isAlreadyContinue = false;
            camBlur.enabled = true;
            InGameEnd();
        }
    }



    private IEnumerator PlayerFallingDeath()
    {
        yield return new WaitForSeconds(0.1f);
        isFallingDeath = true;
    }


    /// <summary>
    /// Captures the start and target positions for this jump's scroll. BgMove lerps between them,
    /// and JumpEnd snaps movingObjs to the target.
    /// </summary>
    void BgAndStepsMoving()
    {
        movingObjsPos = movingObjs.localPosition;
        movingObjsPosNext = movingObjsPos + intervalMoving;

        cloudsPos = clouds.position;
        cloudsPosNext = cloudsPos + cloudsMoving;

        isMoving = true;
    }
    #region Continue

    bool isParticleDeath;
    /// <summary>
    /// Uses up the run's single continue. stepCount drops by 10 because StationSteps(10) adds 10
    /// back; for example, 57 becomes 47 and then 57 again, so the step numbering goes on.
    /// </summary>
    public void GameContinue()
    {
        isAlreadyContinue = true;
        stepCount -= 10;
        PlayGame(true);
    }
    #endregion
    /// <summary>
    /// Shows an interstitial when enough plays have been counted, reports the score to Play Games,
    /// then compares it with the saved best. A new or first record opens the best-score window with
    /// the posting icon blinking, and otherwise the end-screen buttons appear.
    /// </summary>
    public void InGameEnd()
    {
        redTextScale.enabled = false;
        blueTextScale.enabled = false;


        // interstitialCount counts games as a two-digit string; a continue counts again, so the
        // count can pass interstitilaViewCount and is compared as a number.
        if (int.Parse(interstitialCount) >= int.Parse(interstitilaViewCount))
        {
            interstitialCount = "00";
            googleAdmob.CallInter();
        }

        ReportScore(scoreCount);

        //BestScore
        //Best Score Show

        string val = string.Empty;
        // Scores are compared as ints. Example: a best of "42" and a score of "57" save "57" and
        // open the record window.
        if (EncryptSystem.EncryptC.HasKey("bestScore"))
        {
            val = EncryptSystem.EncryptC.GetString("bestScore", EncryptSystem.EncryptC.SecKey());
            if (int.Parse(val) < int.Parse(scoreCount))
            {
                val = scoreCount;
                EncryptSystem.EncryptC.SetString("bestScore", val, EncryptSystem.EncryptC.SecKey());
                bestScoreTxt.text = "BESTSCORE: " + val;
                isBtnTwinkle = true;

                eCon.nowLocate = Locate.inGameEndBestScore;
                bestScoreWin.SetActive(true);
                StartCoroutine(BtnTwinkle(postingIcon));
            }
            else
            {
                bestScoreTxt.text = "BESTSCORE: " + val;
                isBtnTwinkle = false;
                eCon.nowLocate = Locate.inGameEnd;
                ShowGameEndWin();
            }

        }
        else
        {
            // With no saved best, any score, including 0, becomes the record.
            val = scoreCount;
            EncryptSystem.EncryptC.SetString("bestScore", val, EncryptSystem.EncryptC.SecKey());
            bestScoreTxt.text = "BESTSCORE: " + val;
            isBtnTwinkle = true;
            eCon.nowLocate = Locate.inGameEndBestScore;
            bestScoreWin.SetActive(true);
            StartCoroutine(BtnTwinkle(postingIcon));
        }
    }

    /// <summary>
    /// Picks one end-screen variant. Present gold wins once presentGoldInterval minutes have passed
    /// since setPresentTime, and ad gold once adsGoldInterval minutes have passed since
    /// setAdsGoldTime; otherwise the plain variant is shown. On a first launch, Awake leaves
    /// setPresentTime at its default, so the first check passes.
    /// </summary>
    private void ShowGameEndWin()
    {
        Debug.Log("Game End ");
        //Check GameEndType

        gameEndBtnsWin.SetActive(true);
        LowPriceCharacterSearch();
        int val = 0;

        if (System.DateTime.Now >= setPresentTime.AddMinutes(int.Parse(presentGoldInterval)))
        {
            setPresentTime = System.DateTime.Now;
            // The present time is saved as DateTime.ToString text, which Awake reads back with
            // Convert.ToDateTime; both use the current culture.
            EncryptSystem.EncryptC.SetString("startTime", setPresentTime.ToString(), EncryptSystem.EncryptC.SecKey());
            val = 2;
        }
        else if (System.DateTime.Now >= setAdsGoldTime.AddMinutes(int.Parse(adsGoldInterval)))
        {
            // The ad-gold time lives only in memory, so it restarts whenever the app starts.
            setAdsGoldTime = System.DateTime.Now;
            val = 1;
        }


        switch (val)
        {
            case 0:
                gameEndType01.SetActive(true);
                break;
            case 1:
                gameEndType02.SetActive(true);

                adsGoldIcon.SetActive(true);
                addedGoldText.SetActive(false);
                break;
            case 2:
                gameEndType03.SetActive(true);
                presentGoldIcon.SetActive(true);
                presentGoldText.SetActive(false);
                break;

        }

        gameEndBtnsWin.GetComponent<Animator>().SetBool("isAnim", true);
        playWin.GetComponent<Animator>().SetBool("isAnim", true);
    }

    /// <summary>
    /// Closes the record window and shows the same end buttons that a non-record run gets.
    /// </summary>
    public void HideBestScoreWin()
    {
        eCon.nowLocate = Locate.inGameEnd;
        bestScoreWin.SetActive(false);
        ShowGameEndWin();
    }


    private bool isBtnTwinkle;
    [SerializeField]
    private UnityEngine.UI.Image postingIcon;
    /// <summary>
    /// Blinks the icon between cyan and white every 0.5 s. isBtnTwinkle is checked once per 1 s
    /// cycle, so the blinking stops within a second after it is cleared.
    /// </summary>
    private IEnumerator BtnTwinkle(UnityEngine.UI.Image icon)
    {
        Color colorBlue = new Color(0, 1, 1, 1);

        while (isBtnTwinkle.Equals(true))
        {
            yield return new WaitForSeconds(0.5f);
            icon.color = colorBlue;

            yield return new WaitForSeconds(0.5f);
            icon.color = Color.white;
        }
    }

    public void OpenFB()
    {
        Application.OpenURL("http://www.facebook.com/dralavelgames");
    }

    public void OpenGooglePlayPage()
    {
        Application.OpenURL("market://details?id=com.dralavelgames.stepmonster");
    }

    /// <summary>
    /// Clears the pause and the continue, because Home can be reached from the pause panel with
    /// timeScale at 0; the coroutine's 0.5 s wait would not finish otherwise.
    /// </summary>
    public void GoToHome()
    {
        isAlreadyContinue = false;
        isPause = false;
        Time.timeScale = 1f;
        eCon.nowLocate = Locate.home;
        StartCoroutine(GoToHomeI());
    }

    /// <summary>
    /// Removes the character, restores the home windows, returns every pooled step, gold and grey
    /// item, and clears both lists. This is the same cleanup as in DefaultPostionView, so the next
    /// PlayGame starts from full pools.
    /// </summary>
    private IEnumerator GoToHomeI()
    {
        redTextScale.enabled = false;
        blueTextScale.enabled = false;

        yield return new WaitForSeconds(0.5f);
        camBlur.enabled = false;

        if (charPos.childCount > 1)
        {
            Destroy(charPos.GetChild(1).gameObject);
        }

        logo.SetActive(true);
        homeBtnsWin.SetActive(true);
        HomeBaseCharShow.SetActive(true);

        CharPurchaseWin.SetActive(false);
        goldPurchaseWin.SetActive(false);
        gameEndBtnsWin.SetActive(false);
        playWin.GetComponent<Animator>().SetBool("isAnim", false);
        playWin.transform.FindChild("Pause").gameObject.SetActive(true);
        playWin.SetActive(false);



        pausePanel.SetActive(false);

        bestScoreWin.SetActive(false);

        if (playSteps.childCount > 0)
        {
            int c = playSteps.childCount;
            Debug.Log("playSteps.childCount ::: " + playSteps.childCount);
            for (int i = 0; i < c; i++)
            {
                Debug.Log(playSteps.GetChild(0).name);
                playSteps.GetChild(0).parent = stepsPool;
            }
        }

        if (playGolds.childCount > 0)
        {
            int c = playGolds.childCount;
            Debug.Log("playGolds.childCount ::: " + playGolds.childCount);
            for (int i = 0; i < c; i++)
            {
                Debug.Log(playGolds.GetChild(0).name);
                playGolds.GetChild(0).parent = goldsPool;
            }
        }

        if (playstepGreyItems.childCount > 0)
        {
            int c = playstepGreyItems.childCount;
            Debug.Log("playGreys.childCount ::: " + playstepGreyItems.childCount);
            for (int i = 0; i < c; i++)
            {
                Debug.Log(playstepGreyItems.GetChild(0).name);
                playstepGreyItems.GetChild(0).parent = stepGreyItemsPool;
            }
        }

        stepList.Clear();
        disapearList.Clear();

        isInGame = false;

        isDeath = false;
        isFallingDeath = false;

        LowPriceCharacterSearch();

        camPos.localPosition = camPosVector[1];
    }

    public Animator[] charPurchaseIconAnim;

    /// <summary>
    /// Animates both purchase icons when the saved gold covers the cheapest character that is still
    /// unbought. Example: unbought prices of 300 and 150 with 200 gold turn the icons on. Every tab
    /// must carry CharTabScript with a numeric price.
    /// </summary>
    public void LowPriceCharacterSearch()
    {
        Debug.Log("블링블링 여부 확인");
        //CHECK ALL CHARACTER.
        int count = chPurchaseTab.childCount;

        // Start value for the minimum search. If no character is unbought it stays at 100000000,
        // which keeps the icons off unless the gold reaches that amount.
        int lowestPrice = 100000000;

        for (int i = 0; i < count; i++)
        {
            CharTabScript cT = chPurchaseTab.GetChild(i).GetComponent<CharTabScript>();
            if (cT.chState.Equals(ChState.noPurchase))
            {
                if (int.Parse(cT.price) < lowestPrice)
                {
                    lowestPrice = int.Parse(cT.price);
                }
            }
        }

        int curVal = int.Parse(EncryptSystem.EncryptC.GetString("Gold", EncryptSystem.EncryptC.SecKey()));

        if (curVal >= lowestPrice)
        {
            charPurchaseIconAnim[0].enabled = true;
            charPurchaseIconAnim[1].enabled = true;
        }
        else
        {
            charPurchaseIconAnim[0].enabled = false;
            charPurchaseIconAnim[1].enabled = false;
        }


    }

    /// <summary>
    /// Advances the jump clock by Time.deltaTime. movingLerpValJ is the jump progress, going from 0
    /// at the start to 1 at landing over 1 / jumpSpeed seconds.
    /// </summary>
    private void CharacterJump()
    {
        movingLerpVal += Time.deltaTime;
        movingLerpValJ = movingLerpVal * jumpSpeed;

        // A parabola through 0 at t = 0, the peak jumpUpPosition at t = 0.5 and 0 at t = 1. With
        // the value 1, t = 0.25 gives -1 × 0.25 + 1 = 0.75.
        chPosY = -jumpUpPosition * (2f * movingLerpValJ - 1) * (2f * movingLerpValJ - 1) + jumpUpPosition;
    }

    /// <summary>
    /// From the second jump on it scrolls movingObjs and the clouds while the character stays in
    /// place. On the first jump it moves the character 2 units forward instead. Vector3.Lerp clamps
    /// the progress at 1.
    /// </summary>
    private void BgMove()
    {
        if (isMoving.Equals(true))
        {
            movingObjs.localPosition = Vector3.Lerp(movingObjsPos, movingObjsPosNext, movingLerpValJ);
            clouds.position = Vector3.Lerp(cloudsPos, cloudsPosNext, movingLerpValJ);
        }
        else
        {
            chPosZ = Mathf.Lerp(chPosZori, chPosZori + 2f, movingLerpValJ);
        }
    }

    /// <summary>
    /// Snaps the character and the world to the end positions, releases both buttons, resets the
    /// jump clock, starts the spring animation on stepList[0] and stops its color change. It
    /// returns that step's color for the landing check. Update removes the step from stepList
    /// afterwards.
    /// </summary>
    private stepClr JumpEnd()
    {
        charPos.localPosition = new Vector3(0f, 0f, chPosZori + 2f);
        movingObjs.localPosition = movingObjsPosNext;
        movingLerpVal = 0f;
        isMoving = false;

        controller[0].GetComponent<Animator>().SetBool("isAnim", false);
        controller[1].GetComponent<Animator>().SetBool("isAnim", false);

        stScript = stepList[0].transform.GetComponent<StepScript>();
        stepList[0].transform.GetComponent<Animator>().SetBool("isSpring", true);
        stScript.stepTop.localScale = Vector3.one;
        stepList[0].transform.GetComponent<Animator>().Play("StepSpringAnim");
        stScript.IsColorChangeFalse();
        return stScript.sClr;
    }

    /// <summary>
    /// Outside fever a jump scores 1, or 2 for mix. In fever, the n-th consecutive correct landing
    /// scores n, plus 1 for mix; for example, the third scores 3, or 4 with mix. A fever miss
    /// scores 0 and resets the streak.
    /// </summary>
    private void CalScore(bool isCorrect = true)
    {
        if (isFever.Equals(false))
        {
            addScore = 1;
            if (btnClr.Equals(stepClr.mix))
            {
                addScore += 1;
            }
        }
        else
        {
            if (isCorrect.Equals(true))
            {
                feverCount++;

                addScore = feverCount;

                if (btnClr.Equals(stepClr.mix))
                {
                    addScore += 1;
                }
            }
            else
            {
                feverCount = 0;
                addScore = 0;
            }
        }


        scoreCount = (int.Parse(scoreCount) + addScore).ToString();
        scoreTxt.text = scoreCount;

        scoreTxt.GetComponent<Animator>().SetBool("isAnim", true);
    }



    /// <summary>
    /// Keeps Update from scheduling more than one real-time hint during a single color change; the
    /// flag is cleared after cTime seconds.
    /// </summary>
    private IEnumerator WillColorChange(float cTime)
    {

        yield return new WaitForSeconds(cTime);
        isWillColorChange = false;
    }

    private bool isWillColorChange;




    //Tut
    private bool isTutComplete;
    private StepScript stScript;
    private float movingLerpValJ;
    int addScore;


    [SerializeField]
    private GameObject happyJumping;
    /// <summary>
    /// Ends the tutorial: it saves the flag, pays 20 gold once, fades in the clouds and shows the
    /// happy-jump object for 2.5 s. Only after that is the front vanishing step switched out of
    /// tutorial mode, and the tutorial achievement is reported.
    /// </summary>
    private IEnumerator TutEnd()
    {
        Debug.Log("happy Jumping!");
        yield return null;
        redTextScale.enabled = false;
        blueTextScale.enabled = false;


        happyJumping.SetActive(true);
        tutModeOnOffText.text = "OFF";
        tutModeOnOffText.color = new Color(51f / 255f, 225f / 255f, 251f / 255f, 255f / 255f);
        EncryptSystem.EncryptC.SetString("isTutComplete", true.ToString(), EncryptSystem.EncryptC.SecKey());


        isTutComplete = true;

        // The 20-gold tutorial reward is given once: isTutGold is saved as true when it is paid.
        if (bool.Parse(EncryptSystem.EncryptC.GetString("isTutGold", EncryptSystem.EncryptC.SecKey())).Equals(false))
        {
            EncryptSystem.EncryptC.SetString("isTutGold", true.ToString(), EncryptSystem.EncryptC.SecKey());
            GoldUpdate("20");
            goldFx.Play();
            inGameGold.GetComponent<Animator>().SetBool("isAnim", true);
        }

        yield return new WaitForSeconds(0.4f);

        StartCoroutine(ShowCloud());
        happyJumping.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        happyJumping.SetActive(false);

        // The front vanishing step is the step placed first in the tutorial layout or one that
        // replaced it, so this lets the vanishing row run as in a normal game.
        disapearList[0].GetComponent<StepScript>().isTutComplete = true;

        TutAchieve();
    }

    /// <summary>
    /// Raises the cloud alpha from 0 to 160/255 over about one second, driven by Time.deltaTime.
    /// </summary>
    private IEnumerator ShowCloud()
    {
        float val = 0f;
        Color c0 = new Color(1, 1, 1, 0);
        Color c1 = new Color(1, 1, 1, 160f / 255f);
        while (val <= 1f)
        {
            CloudMat.color = Color.Lerp(c0, c1, val);

            val += Time.deltaTime;

            yield return null;
        }
    }

    public Material CloudMat;
    /// <summary>
    /// During a run it ends the tutorial at stage 9, keeps the stage 6 to 8 hint in step with the
    /// ring, runs the jump and its landing, and updates the fever gauge and camera. After a falling
    /// death it drops the character until it is below y = -15, then offers a continue or ends the
    /// run.
    /// </summary>
    void Update()
    {
        //Score

        if (isInGame.Equals(true) && isDeath.Equals(false) && isFallingDeath.Equals(false))
        {
            // Moving to 10 right away makes TutEnd start only once.
            if (tutClickCnt.Equals(9))
            {
                StartCoroutine(TutEnd());
                tutClickCnt = 10;
            }

            //trand Short
            if (tutClickCnt > 5 && tutClickCnt < 9)
            {
                // Stages 6 to 8 only: when the watched step has less than one third left before
                // its color change, the hint switches to the upcoming ringTexNum, once per change.
                remainChangeTime = (1f - tutSScript.ringScaleVal) / tutSScript.colorChageSpeed;

                if (remainChangeTime < 1f / 3f && isWillColorChange.Equals(false))
                {
                    isWillColorChange = true;
                    StartCoroutine(WillColorChange(remainChangeTime));
                    //리얼타임으로.
                    switch (tutSScript.ringTexNum)
                    {
                        case 0:
                            color678 = 0;
                            StartCoroutine(TutBtnScaleRed());
                            break;
                        case 1:
                            color678 = 1;
                            StartCoroutine(TutBtnScaleBlue());
                            break;
                    }


                }
            }


            // A press set btnClr, so a jump is in progress; it is animated every frame until the
            // progress reaches 1.
            if (btnClr != stepClr.none)
            {
                // In the tutorial every landing counts as correct, and the return skips the fever
                // update, so the gauge never fills during the tutorial.
                if (isTutComplete.Equals(false))
                {

                    CharacterJump();
                    BgMove();

                    charPos.localPosition = new Vector3(0f, chPosY, chPosZ);

                    if (movingLerpValJ >= 1f)
                    {
                        JumpEnd();
                        btnClr = stepClr.none;

                        CalScore();

                        // The landed step moves from the front of stepList to the back of
                        // disapearList, which keeps the two lists in order.
                        disapearList.Add(stepList[0]);
                        stepList.RemoveAt(0);
                    }

                    return;
                }
                else
                {
                    CharacterJump();
                    BgMove();

                    charPos.localPosition = new Vector3(0f, chPosY, chPosZ);

                    if (movingLerpValJ >= 1f)
                    {
                        stepClr sClr = JumpEnd();

                        // Landing on a different color kills the character unless the step is
                        // grey. During fever a miss only resets the streak, and any item on the
                        // step is still collected.
                        if (btnClr != sClr && sClr != stepClr.grey)
                        {
                            if (isFever.Equals(false))
                            {
                                isDeath = true;
                                Debug.Log("Game End");
                                PlayerDeath();
                            }
                            else
                            {
                                //피버 계속
                                CalScore(false);
                                ProccessAfterJump();
                            }
                        }
                        else
                        {
                            CalScore();
                            ProccessAfterJump();
                        }

                        btnClr = stepClr.none;

                        disapearList.Add(stepList[0]);
                        stepList.RemoveAt(0);



                    }
                }
            }

            if (isFever.Equals(false))
            {
                //Fever




                if (isFeverGageAdd.Equals(true))
                {
                    // Each press adds about 0.1 × 0.333 ≈ 0.033 to the gauge over 20 frames at a
                    // 60 fps scale. The slider dips during this time and then jumps to the new
                    // gauge value.
                    if (feverGageAddCnt <= 20f)
                    {
                        feverGage += Time.deltaTime * 0.1f;
                        feverGageAddCnt += Time.deltaTime / 0.016667f;
                        feverSlider.value -= Time.deltaTime * 0.04f;
                    }
                    else
                    {
                        feverSlider.value = feverGage;
                        feverGageAddCnt = 0;
                        isFeverGageAdd = false;
                    }
                }
                else
                {
                    // With no increase running, the gauge decays by 0.04 per second and stops at
                    // 0.
                    if (feverGage > 0f)
                    {
                        feverGage -= Time.deltaTime * 0.04f;

                    }
                    else
                    {
                        feverGage = 0f;
                    }

                    feverSlider.value = feverGage;
                }

                // The camera moves from the normal position toward camPosVector[0] as the gauge
                // fills.
                camPos.localPosition = Vector3.Lerp(camPosVector[1], camPosVector[0], feverGage);

                // Entering fever caps the gauge at 1, resets the streak and switches CharPosScript
                // to its fever state.
                if (feverGage >= 1f)
                {
                    Debug.Log("Fever! Fever!Fever!");
                    bigFx.Play();


                    //Fever Start.
                    isFever = true;
                    feverCount = 0;

                    feverGage = 1f;
                    charPos.GetComponent<CharPosScript>().IsFeverV();

                    camLerpVal = 0f;
                }

            }
            else
            {
                // During fever the gauge drains at feverVal per second. If feverTime were 10, the
                // fever would last 10 s, and the character would shrink at 0.05, half a second
                // before the end.
                feverGage -= Time.deltaTime * feverVal;
                feverSlider.value = feverGage;

                // The camera returns to normal over one second; camLerpVal keeps growing, but
                // Vector3.Lerp clamps it at 1.
                camPos.localPosition = Vector3.Lerp(camPosVector[0], camPosVector[1], camLerpVal);
                camLerpVal += Time.deltaTime;

                if (feverGage <= 0.05f && isCharToSmall.Equals(false))
                {
                    smallFx.Play();
                    isCharToSmall = true;
                    charPos.GetComponent<CharPosScript>().IsFeverV();
                }

                if (feverGage <= 0f)
                {
                    isFever = false;
                    isCharToSmall = false;
                    feverGage = 0f;
                }
            }
        }
        else
        {
            // The drop runs only for a falling death and only until isFallingDeathStart is set. It
            // clears isInGame so presses are ignored while the character falls.
            if (isParticleDeath.Equals(false) && isFallingDeath.Equals(true) && isFallingDeathStart.Equals(false))
            {
                isInGame = false;
                charPos.position += new Vector3(0f, -15f * Time.deltaTime, 0f);


                if (charPos.position.y < -15f)
                {
                    isFallingDeathStart = true;
                    if (isAlreadyContinue.Equals(false))
                    {
                        continueWin.SetActive(true);
                    }
                    else
                    {
                        isAlreadyContinue = false;
                        camBlur.enabled = true;
                        InGameEnd();
                    }
                }
            }
        }
    }

    //트리거 발동 시 해주는 역할.
    private void ProccessAfterJump()
    {
        // Collects the item on the landed step stScript: gold goes back to its pool and adds 1, or
        // 2 in fever. A grey item goes back to its pool and turns some of the following steps
        // grey.
        if (stScript.isHasGold.Equals(true))
        {
            stScript.itemT.parent = goldsPool;
            stScript.itemT = null;

            if (isFever.Equals(false))
            {
                GoldUpdate("1");
            }
            else
            {
                GoldUpdate("2");
            }

            goldFx.Play();
            inGameGold.GetComponent<Animator>().SetBool("isAnim", true);

        }
        else if (stScript.isStepGreyItem.Equals(true))
        {
            Debug.Log("회색계단");
            stScript.itemT.parent = stepGreyItemsPool;
            stScript.itemT = null;

            // Random.Range with ints excludes the upper bound, so outside fever the count is 5 or
            // 6, and in fever it is always 7.
            if (isFever.Equals(false))
            {
                StartCoroutine(ChangeColorToGrey(5, 7, stepList));
            }
            else
            {
                StartCoroutine(ChangeColorToGrey(7, 8, stepList));
            }
        }
    }

    /// <summary>
    /// Copies the first ranVAl entries of sList, because stepList changes during the 0.2 s waits.
    /// Entry 0 is the step just landed on (removed only after this call), so it is skipped, and
    /// entries 1 onward turn grey one by one. For a count of 6 that is five steps.
    /// </summary>
    private IEnumerator ChangeColorToGrey(int a, int b, System.Collections.Generic.List<Transform> sList)
    {
        System.Collections.Generic.List<Transform> cList = new System.Collections.Generic.List<Transform>();

        // sList must hold at least ranVAl steps; a fresh layout keeps about eight ahead.
        int ranVAl = Random.Range(a, b);


        for (int i = 0; i < ranVAl; i++)
        {
            cList.Add(sList[i]);
            Debug.Log("피버 계단 컬러 애님 상태 변경1 :: " + cList[i].name);
        }

        for (int i = 1; i < ranVAl; i++)
        {
            Debug.Log("피버 계단 컬러 애님 상태 변경2 :: " + cList[i].name);
            cList[i].GetComponent<StepScript>().stepObj.GetComponent<Renderer>().material.mainTexture = cList[i].transform.GetComponent<StepScript>().tex[3];
            cList[i].GetComponent<StepScript>().GreyStep();
            cList[i].GetComponent<Animator>().SetBool("isTopScale", false);
            yield return new WaitForSeconds(0.2f);
        }
    }




    /// <summary>
    /// Activating the Play Games platform makes it Social.Active, which the Social calls below rely
    /// on. LoginGPGS must run after this.
    /// </summary>
    private void InitializeGPGS()
    {
        bLogin = false;
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Starts sign-in only when the player is not yet authenticated; the result arrives in
    /// LoginCallBackGPGS.
    /// </summary>
    private void LoginGPGS()
    {
        if (Social.localUser.authenticated == false)
            Social.localUser.Authenticate(LoginCallBackGPGS);
    }

    private bool bLogin
    {
        get;
        set;
    }

    /// <summary>
    /// Records the sign-in result and shows it on the debug text if there is one. The background
    /// music object is turned on after either result.
    /// </summary>
    void LoginCallBackGPGS(bool result)
    {        
        bLogin = result;
        if (bLogin == true)
        {
            if (txt != null)
                txt.text = "Login Success!!";


        }
        else
        {
            if (txt != null)
                txt.text = "Login Fail!!";
        }    
        BGM.SetActive(true);

     }
    /// <summary>
    /// Signs out through the Play Games platform only when the player is authenticated.
    /// </summary>
    void LogoutGPGS(bool test = false)
    {
        if (Social.localUser.authenticated == true)
        {
            (Social.Active as GooglePlayGames.PlayGamesPlatform).SignOut();
            bLogin = false;
        }
    }
    /// <summary>
    /// Returns null when the player is not authenticated. GetNameGPGS below works the same way.
    /// </summary>
    Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated == true)
        {
            return Social.localUser.image;
        }
        return null;
    }
    string GetNameGPGS()
    {
        if (Social.localUser.authenticated == true)
        {
            return Social.localUser.userName;
        }
        return null;
    }
    /// <summary>
    /// Casts Social.Active to the Play Games platform to open one leaderboard's UI.
    /// </summary>
    public void GetLeaderBoard()
    {
        (Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI(leaderBoardStr);
    }

    /// <summary>
    /// Reports the score to a leaderboard and then checks score achievements in the callback,
    /// whether the report succeeded or not. The score string must parse as an int.
    /// </summary>
    public void ReportScore(string score)
    {
        Social.ReportScore(int.Parse(score), "LEADERBOARD_ID_PLACEHOLDER",
        (bool success) =>
        {
            if (txt != null)
                txt.text = success ? "handle success" : "handle failure";

            //ScoreAchive
            ScoreAchieve(score);
        });
    }


    /// <summary>
    /// Unlocks every achievement whose threshold the score reaches, stopping at the first one that
    /// is not reached. Example: thresholds 10, 50 and 100 with a score of 60 unlock the first two.
    /// </summary>
    public void ScoreAchieve(string score)
    {
        int count = achievements.Length;
        for (int i = 0; i < count; i++)
        {
            if (int.Parse(score) >= int.Parse(achieveScore[i]))
            {
                // Each callback keeps its own index; the loop's i has moved on when it runs.
                int achieved = i;
                Social.ReportProgress(achievements[i], 100.0f,
                (bool _success) =>
                {
                    if (_success == true)
                    {
                        if (txt != null)
                            txt.text = "Achieve Open Success :: " + achieved;
                    }
                    else
                    {
                        if (txt != null)
                            txt.text = "Achieve Open Fail :: " + achieved;
                    }
                });
            }
            else
            {
                break;
            }
        }
    }


    /// <summary>
    /// Unlocks the tutorial achievement with full progress and shows the result on the debug text.
    /// </summary>
    public void TutAchieve()
    {
        Social.ReportProgress("TUTORIAL_ACHIEVEMENT_ID_PLACEHOLDER", 100.0f,
     (bool _success) =>
     {
         if (_success == true)
         {
             if (txt != null)
             {
                 txt.text = "Achieve Open Success :: Tutorial";
             }
         }
         else
         {
             if (txt != null)
                 txt.text = "Achieve Open Fail :: Tutorial";
         }
     });
    }


    public void GetAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ShareScreenshotV()
    {
        StartCoroutine(ShareScreenshotI());
    }
    /// <summary>
    /// Saves a PNG of the screen under persistentDataPath, named by date and time, then on a device
    /// opens the Android share sheet for it as a file Uri with share text and subject.
    /// </summary>
    public System.Collections.IEnumerator ShareScreenshotI()
    {
        // ReadPixels needs the frame to be fully rendered, which is why the coroutine first waits
        // for the end of the frame.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        Debug.Log("Destination ::" + destination);

        System.IO.File.WriteAllBytes(destination, dataToSave);

        // The Android intent calls run only outside the editor; in the editor the file is just
        // saved.
        if (!Application.isEditor)
        {
            //Init Share To Mobile
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Steps");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "https://play.google.com/store/apps/details?id=com.dralavelgames.stepmonster");
            intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

            //Show It
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("startActivity", intentObject);

        }
    }
    /// <summary>
    /// Computes the fever drain rate, creates the no-ads key on first launch, starts ads where
    /// allowed, sets the start-up windows, loads or creates the present time and the gold entry,
    /// signs in to Play Games and fills the pools. feverTime must not be zero.
    /// </summary>
    private void Awake()
    {
        feverVal = 1f / feverTime;

        if (EncryptSystem.EncryptC.HasKey("noAdsKey").Equals(false))
        {
            byte[] ranBytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(ranBytes);
            }
            // Four random bytes become a uint, which is scaled to [0, 1] and then mapped to the
            // range -1,000,000 to 1,000,000. Its text is the value a saved "noAds" entry must
            // equal.
            float ran = (System.BitConverter.ToUInt32(ranBytes, 0) / (float)uint.MaxValue) * 2000000f - 1000000f;
            EncryptSystem.EncryptC.SetString("noAdsKey", ran.ToString(), EncryptSystem.EncryptC.SecKey());
            googleAdmob.UserStart();
        }
        else if (EncryptSystem.EncryptC.HasKey("noAds"))
        {
            // Ads start on a first launch or when no "noAds" entry exists. When the entry exists,
            // this branch only hides the no-ads buttons if it matches the key.
            if (EncryptSystem.EncryptC.GetString("noAds", EncryptSystem.EncryptC.SecKey()).Equals(EncryptSystem.EncryptC.GetString("noAdsKey", EncryptSystem.EncryptC.SecKey())))
            {
                noAdsIcon[0].SetActive(false);
                noAdsIcon[1].SetActive(false);
            }
        }
        else
        {
            googleAdmob.UserStart();
        }

        logo.SetActive(true);
        homeBtnsWin.SetActive(true);
        HomeBaseCharShow.SetActive(true);
        // The shop is activated at zero scale so its objects get activated once without being
        // seen. Start turns it off again and restores its scale.
        CharPurchaseWin.SetActive(true);
        CharPurchaseWin.transform.localScale = Vector3.zero;
        goldPurchaseWin.SetActive(false);
        gameEndBtnsWin.SetActive(false);
        playWin.SetActive(false);
        bestScoreWin.SetActive(false);
        continueWin.SetActive(false);

        // On a first launch the current time is saved but setPresentTime keeps its default value,
        // so the first end screen offers the present.
        if (EncryptSystem.EncryptC.HasKey("startTime").Equals(false))
        {
            string val = System.DateTime.Now.ToString();
            EncryptSystem.EncryptC.SetString("startTime", val, EncryptSystem.EncryptC.SecKey());
        }
        else
        {
            setPresentTime = System.Convert.ToDateTime(EncryptSystem.EncryptC.GetString("startTime", EncryptSystem.EncryptC.SecKey()));
        }

        // The ad-gold time starts at launch, so the first ad-gold offer comes adsGoldInterval
        // minutes later.
        setAdsGoldTime = System.DateTime.Now;

        //Key값 체크 없으면 0으로 설정
        string sKey = "Gold";
        if (EncryptSystem.EncryptC.HasKey(sKey).Equals(false))
        {
            EncryptSystem.EncryptC.SetString(sKey, "0", EncryptSystem.EncryptC.SecKey());
        }

        GoldUpdate("0");

        InitializeGPGS();
        LoginGPGS();






        // Pool sizes limit a run: 100 steps, 20 golds and 20 grey items, and StationSteps takes
        // child 0 from each pool.
        InstanceStep(100);
        InstanceGold(20);
        InstanceStepGreyItem(20);
        destParticle.Stop();

    }

    /// <summary>
    /// Start runs as a coroutine. It hides the shop after Awake's activation, then waits 0.1 s
    /// before checking the purchase icons.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        CharPurchaseWin.SetActive(false);
        CharPurchaseWin.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.1f);
        LowPriceCharacterSearch();
    }

    #endregion

}
