/*
 * Drives the bonus game across its stage controls, tracking a current and a next state from the
 * level the server reports. LoadBounsLevel sets both states and starts a stage. OnSymbolClick
 * sends a pick and locks buttons until After_Recv_SunTempleSettle allows another.
 * After_Recv_SunTemple reads the server's result, lets the right stage show it and then moves the
 * current state. Levels above 2 use the control at index 2 in LoadBounsLevel and PlayBGM, and the
 * last control in After_Recv_SunTemple.
 */
using UnityEngine;

public class AmazonStar_BounsManager : MonoBehaviour 
{
    public bool isLocal;
    public AmazonStar_GameManager m_GameManager;
    public GameObject[] m_gameObjectLevel;
    public AmazonStar_Bouns_GameControlTemplate[] m_bounsLvControl;
    public GameObject m_gObjLabelOfThisWin;
    public enum BounesGameState
    {
        BOUNES_GAME_STATE_LEVEL_1,
        BOUNES_GAME_STATE_LEVEL_2,
        BOUNES_GAME_STATE_LEVEL_3,
        BOUNES_GAME_STATE_4,
        BOUNES_GAME_STATE_5,
        BOUNES_GAME_STATE_NONE
    }
    /// <summary>
    /// The lock, unlock and result calls use the state's enum position as the index into
    /// m_bounsLvControl.
    /// </summary>
    private BounesGameState bounesGameStateNow = BounesGameState.BOUNES_GAME_STATE_NONE;
    public BounesGameState m_bounesGameStateNow { get { return this.bounesGameStateNow; } }
    private BounesGameState bounesGameStateNext = BounesGameState.BOUNES_GAME_STATE_NONE;
    /// <summary>
    /// True when no pick is waiting for the server's settle reply; OnSymbolClick clears it and
    /// After_Recv_SunTempleSettle sets it back.
    /// </summary>
    public bool isSelectSettle = true;
    public delegate void boGameCB();
    public boGameCB boGame_Lv1_LoadDoneCB;
    public boGameCB boGame_Lv2_LoadDoneCB;
    public boGameCB boGame_Lv3_LoadDoneCB;
    public boGameCB boGame_LoadIn_CB;

	void Start () 
    {
		
	}
	
	void Update () 
    {
	
	}

    public void LoadBounsLevel(int level, bool needWaitTransform)
    {
        SetBounesGameStateIntFormat(level, true);
        SetBounesGameStateIntFormat(level, false);
        // Levels 3 and 4 still begin the control at index 2, while the states keep the true level.
        if (level > 2)
        {
            level = 2;
        }
        m_bounsLvControl[level].LevelBegin(needWaitTransform);
        if (boGame_LoadIn_CB != null)
        {
            boGame_LoadIn_CB();
        }
    }

    public void OnSymbolClick(int level, int ID)
    {
        int resultOfThis = m_bounsLvControl[level].m_listOfResultNow[ID];
        // A pick is sent only for an entry of 31 while no earlier pick is pending; otherwise the
        // click only logs.
        if (resultOfThis == 31 && isSelectSettle)
        {
            AmazonStar_Join_Send.Instance.Send_SunTempleSelect(ID);
            m_bounsLvControl[level].LockAllBtn();
            isSelectSettle = false;
        }
        else if (!isSelectSettle)
        {
            Debug.Log(" Not Settle!!!");
        }
        else
        {
            Debug.Log("Already Open!!!");
        }
    }

    public void LockCurrentStageButton()
    {
        m_bounsLvControl[((int)bounesGameStateNow)].LockAllBtn();
    }

    public void UnlockCurrentStageButton()
    {
        m_bounsLvControl[((int)bounesGameStateNow)].UnLockAllBtn();
    }

    public void After_Recv_SunTemple()
    {
        // Only the next state is set from the reply; the current state moves at the end, once the
        // effect has been started.
        int level = AmazonStar_GameData.m_SunTemple.m_iSunTempleLevel;
       
        SetBounesGameStateIntFormat(level, false);
        bool isGameOver = false;
        // Trace: a current LEVEL_3 with reply level 3 gives next STATE_4, with isGameOver and
        // nextStage both true, so the last control's ShowEffect runs and the current state becomes
        // STATE_4. The next reply then reaches AfterGetLevel5FromServer.
        if (level > 2)
        {
            level = 2;
            isGameOver = true;
        }
        // Above level 2 no new result list is stored.
        if(!isGameOver)
        {
            m_bounsLvControl[((int)bounesGameStateNow)].m_listOfResultNext = AmazonStar_GameData.m_SunTemple.m_vecSunTempleButton;
        }

        bool nextStage = false;
        if (bounesGameStateNow != bounesGameStateNext)
        {
            nextStage = true;
        }
        AmazonStar_Join_Send.Instance.Send_SunTempleSelect_Settle();

        bool isGameOverInStage3 = false; ;
        if (AmazonStar_GameData.m_SunTemple.m_iNextGameState == 0)
        {
            isGameOverInStage3 = true;
        }
        // In BOUNES_GAME_STATE_4 the reply goes to the reward effect. Otherwise it goes to
        // ShowEffect, or, when the state is NONE and the level is above 2, straight to the game
        // manager's end.
        if (bounesGameStateNow != BounesGameState.BOUNES_GAME_STATE_4)
        {
            if (!isGameOver)
            {
                m_bounsLvControl[((int)bounesGameStateNow)].ShowEffect(nextStage, isGameOverInStage3, AmazonStar_GameData.m_SunTemple.m_iThisWin);
            }
            else if (bounesGameStateNow != BounesGameState.BOUNES_GAME_STATE_NONE)
            {
                m_bounsLvControl[m_bounsLvControl.Length - 1].ShowEffect(nextStage, isGameOverInStage3, AmazonStar_GameData.m_SunTemple.m_iThisWin);
            }
            else
            {
                StartCoroutine(m_GameManager.DelayAndEnd(false));
            }
        }
        else
        {
            // The cast requires the last control to be the stage-3 game control.
            AmazonStar_Bouns03_GameControl temp = (AmazonStar_Bouns03_GameControl)m_bounsLvControl[m_bounsLvControl.Length - 1];
            temp.AfterGetLevel5FromServer(AmazonStar_GameData.m_SunTemple.m_iThisWin);
        }

        if (nextStage)
        {
            // Example: a current LEVEL_1 with reply level 1 sets next to LEVEL_2, ShowEffect runs
            // with nextStage true, and here the current state becomes LEVEL_2.
            SetBounesGameStateIntFormat(AmazonStar_GameData.m_SunTemple.m_iSunTempleLevel, true);
        }

        m_GameManager.SetGameState(AmazonStar_GameData.m_SunTemple.m_iNextGameState);
    }

    public void ShowTotalWin()
    {
        m_GameManager.GlobalResource.SlotBar.SetWinMoneyNow(AmazonStar_GameData.m_SunTemple.m_iTotalWin);
    }

    public void After_Recv_SunTempleSettle()
    {
        isSelectSettle = true;
    }

    public void SetBounesGameStateIntFormat(int level, bool isNowState)
    {
        BounesGameState tempState = BounesGameState.BOUNES_GAME_STATE_NONE;
        // Levels 0 to 4 map to the states in order; -1 and any other value give NONE.
        switch (level)
        {
            case -1:
                tempState = BounesGameState.BOUNES_GAME_STATE_NONE;
                break;
            case 0:
                tempState = BounesGameState.BOUNES_GAME_STATE_LEVEL_1;
                break;
            case 1:
                tempState = BounesGameState.BOUNES_GAME_STATE_LEVEL_2;
                break;
            case 2:
                tempState = BounesGameState.BOUNES_GAME_STATE_LEVEL_3;
                break;
            case 3:
                tempState = BounesGameState.BOUNES_GAME_STATE_4;
                break;
            case 4:
                tempState = BounesGameState.BOUNES_GAME_STATE_5;
                break;
            default:
                tempState = BounesGameState.BOUNES_GAME_STATE_NONE;
                break;
        }

        if(isNowState)
        {
            bounesGameStateNow = tempState;
        }
        else
        {
            bounesGameStateNext = tempState;
        }
    }

    public void EndBouns()
    {
        // Both values are cast to float, so 250 won on a 100 bet gives 2.5 rather than 2. A zero
        // bet yields infinity or NaN instead of an exception.
        float tempWinrate = (float)AmazonStar_GameData.m_SunTemple.m_iTotalWin / (float)m_GameManager.GetTotalBetThisTime;
        StartCoroutine(m_GameManager.DelayAndFadeOutToMainGame(2.0f, tempWinrate));
    }

    public void ResetBouns()
    {
        // -1 maps both states to NONE.
        SetBounesGameStateIntFormat(-1, true);
        SetBounesGameStateIntFormat(-1, false);
        for (int i = 0; i < m_bounsLvControl.Length; i++)
        {
            m_bounsLvControl[i].ResetStage();
        }
        // The shared win label is hidden for the next bonus.
        m_gObjLabelOfThisWin.GetComponent<UILabel>().alpha = 0f;
    }

    public void CanPlaySound()
    {
        for (int i = 0; i < m_bounsLvControl.Length; i++)
        {
            m_bounsLvControl[i].isCanPlaySound = true;
        }
    }

    public void PlayBGM()
    {
        int indexOfBGM = (int)bounesGameStateNow;
        // Any state past LEVEL_3, including NONE, plays the music of the control at index 2.
        if (indexOfBGM > 2)
        {
            indexOfBGM = 2;
        }
        m_bounsLvControl[indexOfBGM].PlayBGM();
    }

    public void OnDestroy()
    {
        m_GameManager = null;
        m_gameObjectLevel = null;
        m_bounsLvControl = null;
        m_gObjLabelOfThisWin = null;
        boGame_Lv1_LoadDoneCB = null;
        boGame_Lv2_LoadDoneCB = null;
        boGame_Lv3_LoadDoneCB = null;
        boGame_LoadIn_CB = null;
    }
}
