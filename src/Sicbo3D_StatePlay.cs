using UnityEngine;
using System.Collections;

/// <summary>
/// The drawing stage: the dice cup shakes until GAME_DRAWING has come and DEF_SHAKE_TIME has passed,
/// then the dice show on the top bar and are spoken.
/// </summary>
public class Sicbo3D_StatePlay : MonoBehaviour
{
    public enum State
    {
        NONE,
        WAIT_DRAW,
        SHOW_DICE,
        NEXT_STATE,
    }

    [HideInInspector]
    public State m_sStu;
    public GameObject m_goDiceCup;

    private float DEF_SHAKE_TIME = 2.0f;
    /// <summary>Long enough for the three spoken dice (the last at 2.6 s).</summary>
    private float DEF_SHOW_DICE_TIME = 3.0f;

    void OnEnable()
    {
        m_sStu = State.WAIT_DRAW;
        m_goDiceCup.SetActive(true);
        Sicbo3D_SoundMgr SndMgr = Sicbo3D_GlobalResource.Instance._sicbo3D_SoundMgr;
        SndMgr.Play(SndMgr._dicePlay_normal);
    }

    void OnDisable()
    {
        StopAllCoroutines();
        m_sStu = State.NONE;
        m_goDiceCup.SetActive(false);
    }

    void Update()
    {
        if (m_sStu == State.WAIT_DRAW && Sicbo3D_GameData.m_bRecvDrawing)
        {
            m_sStu = State.SHOW_DICE;
            StartCoroutine(_showDice());
        }
    }

    private IEnumerator _showDice()
    {
        yield return new WaitForSeconds(DEF_SHAKE_TIME);
        Sicbo3D_GlobalResource GlobalResource = Sicbo3D_GlobalResource.Instance;
        m_goDiceCup.SetActive(false);
        GlobalResource._sicbo3D_TopBarUIMgr._setDiceResult((int)Sicbo3D_GameData.m_uiDice);
        GlobalResource._sicbo3D_SoundMgr.PlayDiceShowSound();
        GlobalResource._sicbo3D_SoundMgr.PlayDiceResultSound((int)Sicbo3D_GameData.m_uiDice);
        yield return new WaitForSeconds(DEF_SHOW_DICE_TIME);
        m_sStu = State.NEXT_STATE;
    }
}
