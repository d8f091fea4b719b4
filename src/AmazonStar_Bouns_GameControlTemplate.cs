using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the three bonus stages. m_listOfResultNow holds one result per symbol of the stage
/// (31 unopened); m_listOfResultNext is the server's list of the last pick, taken over when the
/// stage shows it. A stage's sounds play only once the manager allows them (CanPlaySound).
/// </summary>
public abstract class AmazonStar_Bouns_GameControlTemplate : MonoBehaviour
{
    public AmazonStar_BounsManager m_bounsManager;
    [System.NonSerialized]
    public List<int> m_listOfResultNow;
    [System.NonSerialized]
    public List<int> m_listOfResultNext;
    public bool isCanPlaySound = false;
    //這次選的符號
    protected int mIndexOfSelect = 0;

    public abstract void LevelBegin(bool needWaitTransform);
    public abstract void LockAllBtn();
    public abstract void UnLockAllBtn();
    public abstract void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect);
    public abstract void PlayBGM();

    public virtual void OnSymbolClick(int ID)
    {
        mIndexOfSelect = ID;
    }

    public virtual void GoNextStage()
    {
    }

    public virtual void EndStage()
    {
    }

    /// <summary>
    /// The stage is silent again until the next bonus allows its sounds.
    /// </summary>
    public virtual void ResetStage()
    {
        isCanPlaySound = false;
    }

    public void PlaySound(AudioClip sound)
    {
        if (isCanPlaySound)
        {
            m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound, false, -1f);
        }
    }
}
