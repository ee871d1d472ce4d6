/*
 * Moves the chosen character along the lobby street while a direction button is held, kept on x
 * between -16 and 23. Reaching the left limit loads the game scene at build index 2, and SelectBtn
 * shows the name tag of a nearby selectable building.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
     
public class LobbyManagerScript : MonoBehaviour {

    [SerializeField]
    private Transform[] playersAll;
    [SerializeField]
    private Transform[] buindingSelectabe;
    private int bsLength;

    [SerializeField]
    private Transform player;
    private GameObject playerP;

    private PlayerState playerstate;

    private Vector3 rotL = new Vector3(0, 90, 0);
    private Vector3 rotR = new Vector3(0, -90, 0);

    [SerializeField]
    private float pMoveSpeed = 3;

    private bool isBtnL;
    private bool isBtnR;

    [SerializeField] private BuildingNameTagScript bNtagScript;

    /// <summary>
    /// Called with true on press and false on release; any release returns the player to idle.
    /// </summary>
    public void LeftBtn(bool onOff = false)
    {
        if (onOff.Equals(true))
        {
            playerstate = PlayerState.left;
        }
        else
        {
            playerstate = PlayerState.idle;
        }
    }

    public void RightBtn(bool onOff = false)
    {
        if (onOff.Equals(true))
        {
            playerstate = PlayerState.right;
        }
        else
        {
            playerstate = PlayerState.idle;
        }
    }

    /// <summary>
    /// Checks buildings in array order, so when several are within 3 units only the first gets its
    /// tag.
    /// </summary>
    public void SelectBtn()
    {
        float dis = 0;
        for (int i = 0; i < bsLength; i++)
        {
            dis = Vector3.Distance(player.position, buindingSelectabe[i].position);
            if (dis < 3)
            {
                bNtagScript.TagStateChage(BuildingTagState.show, buindingSelectabe[i].GetComponent<BuindingType>().bType, buindingSelectabe[i].GetComponent<BuindingType>().bName, buindingSelectabe[i].position, buindingSelectabe[i].GetComponent<BuindingType>().isSHowGuide);
				break;
            }
        }
    }

    void Awake()
	{
        bsLength = buindingSelectabe.Length;
        
        QualitySettings.shadowDistance = 40;

        // 현재 캐릭터 생성 
        playerP = Instantiate(playersAll[DataStorageScript.playerSelNum]).gameObject;


        // The character picked by DataStorageScript.playerSelNum becomes a child of player at its
        // origin, turned 180 degrees.
        playerP.transform.parent = player;
        playerP.transform.localPosition = new Vector3(0, 0, 0);
        playerP.transform.eulerAngles = new Vector3(0, 180, 0);

    }

    void Update()
    {
        switch (playerstate)
        {

            case PlayerState.idle:
                break;

            case PlayerState.left:
                player.eulerAngles = rotL;
                // Walking left past x -16 leaves for the game scene; on the right the player just
                // stops at 23.
                if (player.localPosition.x > -16)
                {
                    player.Translate(Vector3.forward * pMoveSpeed * -Time.deltaTime);
                }
                else
                {
                    ToInGame();
                }
                break;

            case PlayerState.right:
                player.eulerAngles = rotR;
                if (player.localPosition.x < 23)
                {
                    player.Translate(Vector3.forward * pMoveSpeed * -Time.deltaTime);
                }
                break;

        }

	}

    void ToInGame()
    {
        Application.LoadLevel(2);
    }

}
