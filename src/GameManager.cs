/*
 * Runs an endless step game: a row of pooled cubes slides one step toward the character per press,
 * and each landing checks the pressed colour against the cube landed on. Red and green come from
 * RedBtn and GreenBtn or the Z and X keys, and both within a short window make Mix. Update
 * animates the jump, then returns the passed cube and its fish to their pool parents, scores the
 * step and refunds countdown time. A wrong colour or an empty countdown ends the round. After a
 * fall, a coroutine shows the start window, and StartBtnDown resets everything for a new round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour 
{

    /// <summary>
    /// Target size of the cube pool; Start creates only the shortfall beyond the children already
    /// under stepCubeIPT.
    /// </summary>
    [SerializeField]
    private int stepCubeIPCount = 10;
    [SerializeField]
    private int obstFishIPCount = 10;
    [SerializeField]
    private int goldFishIPCount = 10;

    [SerializeField]
    private GameObject startWindow;


    [SerializeField]
    private Transform cam;

    [SerializeField]
    private Transform character;

    /// <summary>
    /// Found by name in UserStart; its first child carries the Animator and the model offset.
    /// </summary>
    private Transform characterCenter;

    private Animator characterAnimator;

    public ParticleSystem characterParticle;

    //캔디 발판들 
    [SerializeField]
    private Transform stepCubeS;
    /// <summary>
    /// Peak height of the character's arc during a jump.
    /// </summary>
    public float jumpUpPosition = 2;
    /// <summary>
    /// jumpLerpVal grows by deltaTime times this, so at 4 a jump lasts a quarter of a second.
    /// </summary>
    public float jumpSpeed = 4f;

    //캔디 발판들 저장용 
    public List<Transform> cubes = new List<Transform>();

    //***캔디 이동할 다음 위치 
    private Vector3 steppingStonesNextPosition;
    //캔디 현재 위치 
    private Vector3 stepCubesStartPos;

    /// <summary>
    /// Pool parent for inactive cubes: cubes are taken from child 0 and reparented back here after
    /// being passed.
    /// </summary>
    [SerializeField]
    private Transform stepCubeIPT;
    [SerializeField]
    private Transform obstFishIPT;
    [SerializeField]
    private Transform goldFishIPT;
    [SerializeField]
    private GameObject stepCube;

    /// <summary>
    /// True from AddStepCube until the landing branch in Update finishes the jump.
    /// </summary>
    private bool isJump;
    private float spendTime;
    private float jumpLerpVal;

    /// <summary>
    /// Keeps the inspector value of gameEndTimeMax from Awake so UserStart can undo the difficulty
    /// drift of a previous round.
    /// </summary>
    private float gameEndTime;

    /// <summary>
    /// Countdown length in seconds; Update lowers it toward gameEndTimeMin once more than 20 cubes
    /// have been placed.
    /// </summary>
    public float gameEndTimeMax = 7.0f;
    public float gameEndTimeMin = 4f;
    public float gameEndTimeDecrease = 0.05f;

    /// <summary>
    /// Keeps the starting jumpAddedTimeMax for UserStart, like gameEndTime.
    /// </summary>
    private float jumpaddedTime;
    /// <summary>
    /// Seconds taken off the elapsed countdown at each landing; lowered toward the minimum after 50
    /// cubes.
    /// </summary>
    public float jumpAddedTimeMax = 1.2f;
    public float jumpAddedTimeMin = 0.8f;
    public float jumpAddTimeDecrease = 0.01f;

    /// <summary>
    /// Elapsed countdown seconds; reaching gameEndTimeMax ends the round.
    /// </summary>
    private float timeToEnd;
    public Transform EndTimeSlider;
    /// <summary>
    /// SetStepBox lays these out at local z 0, 4, 8 and so on, so the default 6 end at z 20.
    /// </summary>
    public int stepCubeFirstCount = 6;

    private bool gameEnd;
    private bool isStart;
    private bool isGameEndAni;
    private int stepCubeCount;

    // 임시 저장용
    private Transform GT;

    /// <summary>
    /// Set by the first press of a step; while set, no further press can start another jump until
    /// the landing clears it.
    /// </summary>
    public bool anyBtnDown;
    /// <summary>
    /// Set by any red press, even one that did not start the jump, so the mix window can turn the
    /// choice into Mix.
    /// </summary>
    private bool redBtnDown;
    private bool greenBtnDown;

    private BColor selectedColor;

    /// <summary>
    /// Seconds spent in the mix window after a jump starts; while it is at most btnTimerMax (0.1
    /// s), a press of the other colour upgrades the choice to Mix.
    /// </summary>
    private float btnTimer;
    public float btnTimerMax = 0.1f;

    public AudioClip jumpSound;
    public AudioClip screamSound;
    public AudioClip bgm;
    public Text score;
    private int scoreCount;

    /// <summary>
    /// Where a background block is moved back to after passing z -30.
    /// </summary>
    [SerializeField]
    private Vector3 bgDefalutPos = new Vector3(0, 0, 35);
    [SerializeField]
    private Vector3 bgMoveSpeed = new Vector3(0, 0, -1);

    [SerializeField]
    private Transform bghouses01;
    [SerializeField]
    private Transform bghouses02;

    [SerializeField]
    private GameObject obstFish;
    [SerializeField]
    private GameObject goldFish;

    /// <summary>
    /// Saves the starting countdown values before any round and hides the start window, which the
    /// first round skips.
    /// </summary>
    void Awake()
	{
		QualitySettings.shadowDistance = 40;
		startWindow.SetActive (false);
        gameEndTime = gameEndTimeMax;
        jumpaddedTime = jumpAddedTimeMax;
    }

	// Use this for initialization
	private void Start () 
	{

        // For example 10 wanted with 4 already pooled creates 6; a negative result creates none.
        int instCount = stepCubeIPCount - stepCubeIPT.childCount;

        InstancePool(stepCube, stepCubeIPT, instCount);
        InstancePool(obstFish, obstFishIPT, obstFishIPCount);
        InstancePool(goldFish, goldFishIPT, goldFishIPCount);

		// The first round starts at once, without showing the start window.
		StartBtnDown ();

    }

    public void StartBtnDown()
	{
        UserStart ();
        // A restart from the start window runs the same reset as the first round and closes the
        // open popup.
        GetComponent<PopupController> ().CloseWindowAny ();
    }


	private void UserStart()
	{
        Debug.Log("UserStart 들어옴");
        // Copies the values saved in Awake back, so each round starts at the original difficulty.
        gameEndTimeMax = gameEndTime;
        jumpAddedTimeMax = jumpaddedTime;
        scoreCount = 0;
        score.text = scoreCount.ToString("D4");

        isStart = true;

        // Clears every input and end flag so Update starts from an idle, running state.
        gameEnd = isJump = anyBtnDown = redBtnDown = greenBtnDown = isGameEndAni = false;
        jumpLerpVal = 0;
        spendTime = 0;
        timeToEnd = 0;

        cubes.Clear();
		Debug.Log("여기서 게임엔드를 폴스");
        // The slider stays full until the first landing starts the countdown.
        EndTimeSlider.GetComponent<Slider> ().value = 1;

		// Uses the first child whose name contains "CharacterCenter"; its first child is moved and
		// animated.
		for (var i = 0; i < character.childCount; i++) 
		{
			if (character.GetChild (i).name.Contains("CharacterCenter"))
			{
                character.position = Vector3.zero;

                characterCenter = character.GetChild (i);

                Debug.Log ("자리잡기" + characterCenter.GetChild (0).name + " ::: " + characterCenter.GetChild (0).position );
				// Places the model at the negative of the centre's world height.
				characterCenter.GetChild (0).position = new Vector3 (0, characterCenter.position.y * -1, 0);
                Debug.Log ("자리잡기" + characterCenter.GetChild (0).name + " ::: " + characterCenter.GetChild (0).position );

                characterAnimator = character.GetChild (i).GetChild (0).GetComponent<Animator> ();

				characterAnimator.SetFloat ("Idle", 1f);
				characterAnimator.SetFloat ("Jump", 0f);
				characterAnimator.SetFloat ("Stand", 0f);
				characterAnimator.SetFloat ("Falling", 0f);
				characterAnimator.SetFloat ("JumpDrop", 0f);

				characterAnimator.Play (0);
				
				break;
			}

		}

		// The row is moved back to the origin before the cubes from the last round are returned.
		stepCubeS.position = Vector3.zero;

        // The count is read once because each pass reparents child 0 out of stepCubeS, which
        // brings the next child to index 0.
        int stepLength = stepCubeS.childCount;

        for (int i = 0; i < stepLength; i++)
        {
            // A cube carrying a fish first sends the fish back to the pool matching its flag.
            if (stepCubeS.GetChild(0).GetComponent<CubeController>().isObstFish.Equals(true))
            {
                stepCubeS.GetChild(0).GetComponent<CubeController>().fish.gameObject.SetActive(false);
                stepCubeS.GetChild(0).GetComponent<CubeController>().fish.parent = obstFishIPT;
                i++;
            } else if (stepCubeS.GetChild(0).GetComponent<CubeController>().isGoldFish.Equals(true))
            {
                stepCubeS.GetChild(0).GetComponent<CubeController>().fish.gameObject.SetActive(false);
                stepCubeS.GetChild(0).GetComponent<CubeController>().fish.parent = goldFishIPT;
                i++;
            }
            stepCubeS.GetChild(0).gameObject.SetActive(false);
            stepCubeS.GetChild(0).parent = stepCubeIPT;
        }
        SetStepBox();

		characterParticle.Stop ();
		characterParticle.Clear ();

    }

    /// <summary>
    /// 캔디 인스턴스화 해두기
    /// </summary>

    void InstancePool(GameObject inst, Transform parentT, int count)
    {
        // Creates count inactive clones of inst under parentT; a zero or negative count creates
        // none.
        GameObject Go;
        for (int i = 0; i < count; i++)
        {
            Go = Instantiate(inst);
            Go.transform.parent = parentT;
            Go.SetActive(false);
        }
    }

    /// <summary>
    /// 게임시작 후 처음 생성 되는 스텝큐브
    /// </summary>
    void SetStepBox()
	{
		Debug.Log ("SetStepBox");
		stepCubeCount = 0;
		while (stepCubeCount < stepCubeFirstCount)
		{
			// Each pass takes the first pooled cube, so the pool must hold at least
			// stepCubeFirstCount cubes.
			GT = stepCubeIPT.GetChild (0);
			GT.parent = stepCubeS;
			GT.name = "StepCube" + stepCubeCount.ToString ("D4");
            Debug.Log(GT.name);
			GT.GetComponent<CubeController> ().boxNumber = stepCubeCount;
			// A reused cube may still carry the fish flags of its last round; the first cubes have no fish.
			GT.GetComponent<CubeController> ().isObstFish = GT.GetComponent<CubeController> ().isGoldFish = false;
			GT.gameObject.SetActive (true);

			// Cubes sit 4 units apart, matching the -4 the row moves per jump.
			GT.localPosition = new Vector3 (0, 0, (4 * stepCubeCount));

			cubes.Add (GT);

			stepCubeCount++;
		}
	}

	/// <summary>
	/// 스텝큐브 재활용 하기
	/// </summary>

	void AddStepCube()
	{
		// 다음 밟을 캔디 설정
        CubeController cC = stepCubeIPT.GetChild(0).GetComponent<CubeController>();

        // The new cube goes 4 * stepCubeCount along the row; after the 6 initial cubes the first
        // added one sits at z 24, keeping the row length fixed as the passed cube is returned on
        // landing.
        GT = stepCubeIPT.GetChild(0);
        GT.parent = stepCubeS;
        GT.name = "StepCube" + stepCubeCount.ToString("D4");
        Debug.Log(GT.name);
        GT.localPosition = new Vector3(0, 0, (4 * stepCubeCount));
        cC.boxNumber = stepCubeCount;
        GT.gameObject.SetActive(true);

        // cubes keeps the active row in order, with cubes[0] the cube under the character.
        cubes.Add (GT);
        //선택적 설정 

        isJump = true;

        // 캔디 이동 변수 
        steppingStonesNextPosition = stepCubeS.localPosition + new Vector3(0, 0, -4);

        // 캐릭터 파티클 
        characterParticle.Play();

        // 캐릭터 애니메이션 
        characterAnimator.SetFloat("Idle", 0.5f);
		characterAnimator.SetFloat("Jump", 1f);
		characterAnimator.SetFloat("Stand", 0f);
		characterAnimator.SetFloat("Falling", 0f);
		characterAnimator.SetFloat("JumpDrop", 0f);

        // 물고기 구현 구간 
        int fishRandom = Random.Range(0, 1000);

        // Random.Range with ints excludes 1000, so 0 to 49 gives a gold fish (5%), 50 to 99 an
        // obstacle fish (5%), and the other 90% no fish.
        if(fishRandom < 100)
        {
            Transform fishIPT = null;
            string tags = string.Empty;
            if(fishRandom < 50)
            {
                cC.isGoldFish = true;
                cC.isObstFish = false;
                fishIPT = goldFishIPT;
                tags = "GoldFish";
            } else
            {
                cC.isObstFish = true;
                cC.isGoldFish = false;
                fishIPT = obstFishIPT;
                tags = "ObstFish";
            }
            // GT now refers to the fish, taken from its pool, stored on the cube and placed at the
            // cube's spot in the row; the flags set above tell the landing code which pool gets it
            // back.
            GT = GT.GetComponent<CubeController>().fish = fishIPT.GetChild(0);
            GT.parent = stepCubeS;
            GT.name = tags + stepCubeCount.ToString("D4");
            GT.localPosition = new Vector3(0, 0, (4 * stepCubeCount));
            GT.gameObject.SetActive(true);
        } else
        {
            // Clears flags the reused cube may carry from its last trip through the row.
            cC.isGoldFish = false;
            cC.isObstFish = false;
        }

        // 풀에서 꺼낸 캔디 갯수 설정 
        stepCubeCount++;
	}




	/// <summary>
	/// Does nothing before a round starts. The first press of a step starts the jump as red; a
	/// press while a jump is pending, or after the round ended, only marks red so the mix window
	/// can use it.
	/// </summary>
	public void RedBtn()
	{
        if(isStart.Equals(false))
        {
            return;
        }

		if(gameEnd.Equals(false) && anyBtnDown.Equals(false))
		{

			// The jump interpolates from this position to the target AddStepCube sets, so it must
			// be taken before AddStepCube runs.
			stepCubesStartPos = stepCubeS.localPosition;

			// 점프 사운드 재생 
			GetComponent<AudioSource>().PlayOneShot(jumpSound);

            anyBtnDown = true;
            redBtnDown = true;

            selectedColor = BColor.Red;

			AddStepCube();

            // Green held from an earlier press that did not start a jump turns this press into
            // Mix.
            if (greenBtnDown.Equals(true))
            {
                Debug.Log("동시눌림");
                selectedColor = BColor.Mix;
            }
        }
        else
        {
            redBtnDown = true;
        }

    }

    /// <summary>
    /// Mirror of RedBtn with the colours swapped.
    /// </summary>
    public void GreenBtn()
    {

        if (isStart.Equals(false))
        {
            return;
        }

        if (gameEnd.Equals(false) && anyBtnDown.Equals(false))
        {

            stepCubesStartPos = stepCubeS.localPosition;

            // 점프 사운드 재생 
            GetComponent<AudioSource>().PlayOneShot(jumpSound);

            anyBtnDown = true;
            greenBtnDown = true;

            selectedColor = BColor.Green;

            AddStepCube();

            if (redBtnDown.Equals(true))
            {
                Debug.Log("동시눌림");
                selectedColor = BColor.Mix;
            }
        }
        else
        {
            greenBtnDown = true;
        }
    }

	/// <summary>
	/// Loads the scene at build index 1.
	/// </summary>
	public void ToTown()
	{
		Application.LoadLevel (1);
	}

	/// <summary>
	/// Zeroes all five animator blend values.
	/// </summary>
	private void CharacterAnimStop ()
	{
		characterAnimator.SetFloat ("Idle", 0f);
		characterAnimator.SetFloat ("Jump", 0f);
		characterAnimator.SetFloat ("Stand", 0f);
		characterAnimator.SetFloat ("Falling", 0f);
		characterAnimator.SetFloat ("JumpDrop", 0f);
	}
		

    /// <summary>
    /// Each frame runs in order: difficulty, start check, end handling, countdown, input, then the
    /// jump and landing.
    /// </summary>
    private void Update ()
    {

        // 20개 넘어갈때 난이도 조절하기.

        if (stepCubeCount > 20)
        {
            if (gameEndTimeMax > gameEndTimeMin)
            {
                // At 0.05 per second the default countdown falls from 7 to 4 s in 60 s of play.
                gameEndTimeMax -= Time.deltaTime * gameEndTimeDecrease;
            } else
            {
                gameEndTimeMax = gameEndTimeMin;
            }

            if (stepCubeCount > 50)
            {
                if (jumpAddedTimeMax > jumpAddedTimeMin)
                {
                    // At 0.01 per second the refund falls from 1.2 to 0.8 s in 40 s.
                    jumpAddedTimeMax -= Time.deltaTime * jumpAddTimeDecrease;
                }
                else
                {
                    jumpAddedTimeMax = jumpAddedTimeMin;
                }
            }
        }

        // The difficulty steps above run even while no round is running.
        if(isStart.Equals(false))
        {
            return;
        }

        if(gameEnd.Equals(true))
        {
            // isGameEndAni makes the scream, fall animation and coroutine run once per fall.
            if (isGameEndAni.Equals(false))
            {
                isGameEndAni = true;

                Debug.Log ("으앙 듀금!");

                GetComponent<AudioSource>().PlayOneShot(screamSound);

                characterAnimator.SetFloat("Idle", 0f);
                characterAnimator.SetFloat("Jump", 0f);
                characterAnimator.SetFloat("Stand", 0f);
                characterAnimator.SetFloat("Falling", 1f);
                characterAnimator.SetFloat("JumpDrop", 1f);

                characterAnimator.Play(0);

                StartCoroutine(ShowStartWindow());
            }

            return;
        }
        

        // The countdown starts only after the first landing has scored.
        if (scoreCount >0)
        {
            timeToEnd += Time.deltaTime;
            
            if (timeToEnd < gameEndTimeMax)
            {
                // For example 3.5 s into a 7 s countdown gives 0.5.
                EndTimeSlider.GetComponent<Slider> ().value = 1.0f - timeToEnd / gameEndTimeMax;
            }
            else
            {
                gameEnd = true;
                Debug.Log("여기서 게임엔드를 트루");
            }
        }

        Time.timeScale = 1;


        //////////////////////// 키보드 입력 처리///////////////////////////////////////
        if (anyBtnDown.Equals(false))
        {
            // Z is red and X is green; both pressed in the same frame give Mix.
            if(Input.GetKeyDown(KeyCode.Z))
            {
				stepCubesStartPos = stepCubeS.localPosition;

				// 점프 사운드 재생 
				GetComponent<AudioSource>().PlayOneShot(jumpSound);

                anyBtnDown = true;

                selectedColor = BColor.Red;

                AddStepCube();

                if (Input.GetKeyDown(KeyCode.X))
                {
                    Debug.Log("동시눌림");
                    selectedColor = BColor.Mix;
                }
            } else if(Input.GetKeyDown(KeyCode.X))
            {
				stepCubesStartPos = stepCubeS.localPosition;

				// 점프 사운드 재생 
				GetComponent<AudioSource>().PlayOneShot(jumpSound);

				anyBtnDown = true;

                selectedColor = BColor.Green;

                AddStepCube();

                if (Input.GetKeyDown(KeyCode.Z))
                {
                    Debug.Log("동시눌림");
                    selectedColor = BColor.Mix;
                }
            }
        }
        else if(btnTimer <= btnTimerMax)
        {
            // Counting stops once the window passes btnTimerMax; the landing resets it.
            btnTimer += Time.deltaTime;

            // Only a single colour can be upgraded; Mix stays as it is.
            switch (selectedColor)
            {
                case BColor.Red:
                    if (Input.GetKeyDown(KeyCode.X) || greenBtnDown.Equals(true))
                    {
                        selectedColor = BColor.Mix;
                    }
                    break;
                case BColor.Green:
                    if (Input.GetKeyDown(KeyCode.Z) || redBtnDown.Equals(true))
                    {
                        selectedColor = BColor.Mix;
                    }
                    break;
            }

        }

		///////////////////////// 캔디 점프 구현///////////////////////////////////////
		if (isJump.Equals (true)) 
		{

			if (jumpLerpVal <= 1) 
			{
					
				// A parabola in elapsed time: zero at the start, peak jumpUpPosition at 1/(2 *
				// jumpSpeed) = 0.125 s and zero again at 0.25 s, when jumpLerpVal reaches 1 for
				// the default speed of 4.
				float y = - jumpUpPosition * ((spendTime * jumpSpeed * 2) - 1) * ((spendTime * jumpSpeed * 2) - 1) + jumpUpPosition;

				stepCubeS.localPosition = Vector3.Lerp (stepCubesStartPos, steppingStonesNextPosition, jumpLerpVal);

                // The background moves only while a jump is in progress, 1 unit per second along
                // -z by default.
                bghouses01.position += bgMoveSpeed * Time.deltaTime;
                bghouses02.position += bgMoveSpeed * Time.deltaTime;

                // A block passing z -30 is moved back to bgDefalutPos, z 35 by default.
                if (bghouses01.position.z < -30)
                {
                    Debug.Log("배경이동1");
                    bghouses01.position = bgDefalutPos;
                }
                if (bghouses02.position.z < -30)
                {
                    Debug.Log("배경이동2");
                    bghouses02.position = bgDefalutPos;
                }

                character.localPosition = new Vector3 (0, y, 0);

				jumpLerpVal += Time.deltaTime * jumpSpeed;
				spendTime += Time.deltaTime;

			} else
			{
                // 발판 간격 이동 
				stepCubeS.localPosition = steppingStonesNextPosition;

                // 물고기 처리
                
                CubeController cubeChk = cubes[0].GetComponent<CubeController>();
                // cubes[0] is still the cube being left; its fish returns to the pool matching its
                // flag.
                if (cubeChk.isObstFish.Equals(true))
                {
                    cubeChk.fish.parent = obstFishIPT;
                    cubeChk.fish.gameObject.SetActive(false);
                }
                if (cubeChk.isGoldFish.Equals(true))
                {
                    cubeChk.fish.parent = goldFishIPT;
                    cubeChk.fish.gameObject.SetActive(false);
                }

                // 밟은 발판 비활성화 
                cubes [0].parent = stepCubeIPT;
				// The cube being left goes back to the pool, and after RemoveAt the cube just
				// landed on is cubes[0].
				cubes [0].gameObject.SetActive (false);
				cubes.RemoveAt (0);
                


                // 밟은 발판 칼라 체크 
                BColor bColor = cubes[0].GetComponent<CubeController>().boxColor;
                // A wrong colour ends the round; a right one leaves a round the timer ended in this frame ended.
                if (bColor.Equals(selectedColor).Equals(false))
                {
                    gameEnd = true;
                }


                // 캐릭터 애니메이션 초기화.
                characterAnimator.SetFloat("Idle", 1f);
				characterAnimator.SetFloat("Jump", 0f);
				characterAnimator.SetFloat("Stand", 0f);
				characterAnimator.SetFloat("Falling", 0f);
				characterAnimator.SetFloat("JumpDrop", 0f);



                // 다음 사용을 위해 재설정.
                anyBtnDown = redBtnDown = greenBtnDown = false;

                // Resetting the timer reopens the mix window for the next press.
                btnTimer = 0;

                // Refund: with 5 s elapsed and 1.2 s added, the countdown drops to 3.8 s elapsed;
                // it never goes below zero.
                timeToEnd -= jumpAddedTimeMax;
                if (timeToEnd < 0)
                {
                    timeToEnd = 0;
                }

                // 캔디 점프하기 위한 변수 초기화/
                jumpLerpVal = 0;
				spendTime = 0;

				// 캐릭터 원위치.
				character.localPosition = Vector3.zero;
				// 캐릭터 파티클 
				characterParticle.Stop();
				// Clearing isJump, with anyBtnDown cleared above, lets the next press start a new
				// jump.
				isJump = false;

                // One point per landing.
                scoreCount++;
                score.text = scoreCount.ToString("D4");
            }
        }
    }

    /// <summary>
    /// After 1.5 s it clears isStart, which stops Update and the buttons, and hands startWindow to
    /// PopupController.AddPopWin with order 0.
    /// </summary>
    IEnumerator ShowStartWindow()
    {
        yield return new WaitForSeconds(1.5f);
        isStart = false;
        GetComponent<PopupController>().AddPopWin(startWindow, 0, null, false, null);
    }
    

}
