/*
 * Shows paylines and their lamps. ShowWinLine presents one winning line at a time, and the two
 * Set...Active methods switch flashing lamps or looping prize borders on and off for a whole set
 * of cells. Eighteen lamps serve nine lines: lamp n and lamp n+9 both belong to line n, so every
 * line-based lookup reduces its index modulo 9. ShowWinLine starts a coroutine that calls
 * cbWinLineShowFin halfway through the duration and hides the line at the end. Turning the lamp
 * flash off stops every coroutine on this component, including that pending close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FaFaFa_GameLineController : MonoBehaviour {

  // ====================================================================================
  // Public param.
  public List<UISprite> mLightList;
  public List<GameObject> mLineList;
  public List<UILabel> mLineWinMoneyList;
  public List<GameObject> mPrizeBoarderList;
  
  // CallBack function.
  public delegate void cbFunc(int index);
  /// <summary>
  /// Invoked with the line index halfway through ShowWinLine's duration. There is no null check, so
  /// it must be assigned before ShowWinLine is called.
  /// </summary>
  public cbFunc cbWinLineShowFin;

  // ====================================================================================
  void Awake() {
  }

  // Use this for initialization
  void Start() {
  }

  // ====================================================================================
  public void ShowWinLine(int index, int winNum, int lineNum, float duration) {
    // Index 12 gives 12 % 9 = 3, so line object 3 and lamps 3 and 12 are used. The unreduced index
    // still goes to GetReelIndexByLineInfo and to the callback.
    mLineList[index % 9].SetActive(true);

    resetPrizeBoarderAll();
    setWinLightAllDark();
    setWinLightActive(index % 9, true);
    setWinLightActive(index % 9 + 9, true);

    mLineWinMoneyList[index % 9].text = (winNum).ToString();

    FaFaFa_GlobalResource.Instance.SndMgr.PlayLineEachSound(0.9f);
    
    // lineNum is how many cells of the line get a border. Each cell index comes from
    // GetReelIndexByLineInfo for position i along the line.
    for (int i = 0; i < lineNum; ++i) {
      mPrizeBoarderList[FaFaFa_GameData.GetReelIndexByLineInfo(index, i)].SetActive(true);
    }

    StartCoroutine(ieCloseWinLine(index, lineNum, duration));
  }

  public void SetAllBoarderLoopAniActive(List<int> prizeIndex, bool isActive) {
    if (isActive) {
      for (int i = 0; i < prizeIndex.Count; ++i) {
        mPrizeBoarderList[prizeIndex[i]].SetActive(true);
        mPrizeBoarderList[prizeIndex[i]].GetComponent<iG_UISpriteAnimation>().ResetToBeginning(false);
        mPrizeBoarderList[prizeIndex[i]].GetComponent<iG_UISpriteAnimation>().Play(true);
        mPrizeBoarderList[prizeIndex[i]].GetComponent<iG_UISpriteAnimation>().enabled = true;
      }
    } else {
      for (int i = 0; i < prizeIndex.Count; ++i) {
        mPrizeBoarderList[prizeIndex[i]].GetComponent<iG_UISpriteAnimation>().enabled = false;
        mPrizeBoarderList[prizeIndex[i]].SetActive(false);
      }
    }
  }

  public void SetAllWinLightFlashActive(List<int> lightIndex, bool isActive) {
    if (isActive) {
      StartCoroutine(ieAllWinLightFlash(lightIndex));
    } else {
      // Ends the flash loop, which otherwise never exits, along with any other coroutine here,
      // such as a pending ieCloseWinLine. It then restores all lamps to unlit sprites tinted
      // white.
      StopAllCoroutines();
      resetWinLightAll();
    }
  }

  private IEnumerator ieAllWinLightFlash(List<int> lightIndex) {
    setWinLightAllDark();
    while (true) {
      for (int i = 0; i < lightIndex.Count; ++i) {
        setWinLightActive(lightIndex[i], true);
      }
      yield return new WaitForSeconds(0.35f);
      for (int i = 0; i < lightIndex.Count; ++i) {
        setWinLightActive(lightIndex[i], false);
      }
      yield return new WaitForSeconds(0.35f);
    }
  }

  private IEnumerator ieCloseWinLine(int index, int lineNum, float delay) {
    yield return new WaitForSeconds(delay / 2f);
    cbWinLineShowFin(index);

    yield return new WaitForSeconds(delay / 2f);
    mLineList[index % 9].SetActive(false);
  }

  private void resetPrizeBoarderAll() {
    for (int i = 0; i < 15; ++i) {
      mPrizeBoarderList[i].SetActive(false);
    }
  }

  private void resetWinLightAll() {
    for (int i = 0; i < 18; ++i) {
      mLightList[i].spriteName = "Lamp_Normal_" + (i % 9 + 1).ToString();
      mLightList[i].color = Color.white;
    }
  }

  private void setWinLightActive(int index, bool isLight) {
    if (isLight) {
      mLightList[index].spriteName = "Lamp_Light_" + (index % 9 + 1).ToString();
      mLightList[index].color = Color.white;
    } else {
      mLightList[index].spriteName = "Lamp_Normal_" + (index % 9 + 1).ToString();
      mLightList[index].color = Color.gray;
    }
  }

  /// <summary>
  /// This is the dim state used while a line is shown: unlit sprites tinted gray, whereas
  /// resetWinLightAll leaves them white.
  /// </summary>
  private void setWinLightAllDark() {
    for (int i = 0; i < 18; ++i) {
      mLightList[i].spriteName = "Lamp_Normal_" + (i % 9 + 1).ToString();
      mLightList[i].color = Color.gray;
    }
  }
}
