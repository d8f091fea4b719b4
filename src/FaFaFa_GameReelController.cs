/*
 * Animates the grid of symbol cells: spinning them, stopping each one on a given symbol, and
 * playing the landing flash, prize loop, scatter and gold-Fa spread effects. Cells are numbered
 * column by column in groups of three (cell columnIndex*3+row), and at least 15 are expected. Each
 * cell pairs a UISprite holding its still face with an iG_UISpriteAnimation that temporarily
 * drives it. Long effects run as coroutines and report completion through flags that callers poll.
 * ReelListInit clears those flags, while StopMainSpinNow and StopAllPrizeLooping cancel every
 * coroutine on the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FaFaFa_GameReelController : MonoBehaviour {

  // ====================================================================================
  // Public param.
  public List<GameObject> ReelList;
  public List<GameObject> DarkMaskList;
  public List<GameObject> GoldFaSpreadList;
  
  // ====================================================================================
  // Private param.
  List<UISprite> RLSprite;
  List<iG_UISpriteAnimation> RLUiAni;
  /// <summary>
  /// Holds one flag per cell, set true once that cell has stopped and finished any landing effect.
  /// ReelListSpinFin is true only when the first 15 are all set.
  /// </summary>
  List<bool> isRLSpinFin;
  bool isGoldFaSpreadFin;
  bool isGoldFaBackToSCFin;
  bool isScatterPlayFin;
  /// <summary>
  /// Keeps iePlayPrizeSymbolLoop running. The loop reads it only between passes.
  /// </summary>
  bool isPrizeLooping;
  FaFaFa_SoundMgr mSndMgr;

  // ====================================================================================
  public bool GoldFaSpreadFin {
    get { return isGoldFaSpreadFin; }
  }

  public bool GoldFaBackToSCFin {
    get { return isGoldFaBackToSCFin; }
  }

  public bool ScatterPlayFin {
    get { return isScatterPlayFin; }
  }

  public bool ReelListSpinFin {
    get {
      for (int i = 14; i >= 0; --i) {
        if (!isRLSpinFin[i]) {
          return false;
        }
      }
      return true;
    }
  }

  // ====================================================================================
  void Awake() {
  }

  // Use this for initialization
  void Start() {
    // The per-cell lists are built here, so ReelListInit and every other method that indexes them
    // must run after Start.
    RLSprite = new List<UISprite>();
    RLUiAni = new List<iG_UISpriteAnimation>();
    isRLSpinFin = new List<bool>();
    mSndMgr = FaFaFa_GlobalResource.Instance.SndMgr;

    for (int i = 0; i < ReelList.Count; ++i) {
      isRLSpinFin.Add(false);
      RLSprite.Add(ReelList[i].GetComponent<UISprite>());
      RLUiAni.Add(ReelList[i].GetComponent<iG_UISpriteAnimation>());
      RLUiAni[i].enabled = false;
    }
  }

  // ====================================================================================
  public void ReelListInit() {
    SetMaskAll(false);
    isGoldFaSpreadFin = false;
    isGoldFaBackToSCFin = false;
    isPrizeLooping = false;
    isScatterPlayFin = false;
    for (int i = 0; i < ReelList.Count; ++i) {
      isRLSpinFin[i] = false;
      RLUiAni[i].m_iStartIndex = 0;
      RLUiAni[i].m_iEndIndex = 0;
      // Puts each cell back on the fake-spin frame sequence at 30 fps, disabled and ready for
      // StartMainSpin. The other effects overwrite the prefix and the rate, so this must run
      // before every spin.
      RLUiAni[i].namePrefix = "FakeSpin_";
      RLUiAni[i].framesPerSecond = 30;
      RLUiAni[i].enabled = false;
    }
  }

  public void SetReelFaceDirectly(List<byte> symbolID) {
    for (int i = 0; i < ReelList.Count; ++i) {
      RLSprite[i].spriteName = getSymbolNameByID(symbolID[i]);
    }
  }

  public void SetMaskOnIndex(int index, bool isDark) {
    DarkMaskList[index].SetActive(isDark);
  }

  public void SetMaskOnIndex(List<int> indexList, bool isDark) {
    for (int i = 0; i < indexList.Count; ++i) {
      DarkMaskList[indexList[i]].SetActive(isDark);
    }
  }

  public void SetMaskAll(bool isDark) {
    for (int i = 0; i < DarkMaskList.Count; ++i) {
      DarkMaskList[i].SetActive(isDark);
    }
  }

  // ====================================================================================
  public void StartMainSpin() {
    for (int i = 0; i < ReelList.Count; ++i) {
      RLUiAni[i].enabled = true;
      // Random.Range with ints excludes the upper bound, so each cell starts on a valid random
      // frame and the cells do not spin in step.
      RLUiAni[i].CurrentFrame = UnityEngine.Random.Range(0, RLUiAni[i].frames);
      RLUiAni[i].Play(true);
    }
  }

  public void StopMainSpinNow(List<byte> symbolID) {
    // Cancels pending delayed stops so they cannot later overwrite the faces set here.
    StopAllCoroutines();
    for (int i = 0; i < ReelList.Count; ++i) {
      RLUiAni[i].enabled = false;
      RLSprite[i].spriteName = getSymbolNameByID(symbolID[i]);
      isRLSpinFin[i] = true;
    }
  }

  public void StopMainSpinOnIndex(int index, byte symbolID, float delayTime, bool bPlayEffect = true) {
    StartCoroutine(ieDelayToStopMainSpinOnIndex(index, symbolID, delayTime, bPlayEffect));
  }
  
  // ====================================================================================
  public void StartGoldFaSpread(int columnIndex) {
    StartCoroutine(ieGoldFaChange(columnIndex));
  }

  public void StartAllPrizeLoopOnIndex(List<int> prizeIndex, float playPerSecond) {
    isPrizeLooping = true;

    // For sound!!!
    mSndMgr.PlaySE(mSndMgr.Reel_NormalPrize[FaFaFa_GameData.mPrizeSoundIndex], 0.95f);

    StartCoroutine(iePlayPrizeSymbolLoop(prizeIndex, playPerSecond));
  }

  public void StopAllPrizeLooping(List<byte> symbolID) {
    isPrizeLooping = false;
    StopAllCoroutines();
    for (int i = 0; i < RLUiAni.Count; ++i) {
      RLUiAni[i].enabled = false;
      RLSprite[i].spriteName = getSymbolNameByID(symbolID[i]);
    }
  }

  public void StartGoldFaBackToScatter(int index) {
    // Only a cell whose sprite currently shows gold Fa is turned back; otherwise GoldFaBackToSCFin
    // keeps its value.
    if(RLSprite[index].spriteName != getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)) { return ; }
    StartCoroutine(ieGoldFaBackToScatter(index));
  }

  public void StartScatterPlay(int index) {
    StartCoroutine(ieScatterPlay(index));
  }

  // ====================================================================================
  private IEnumerator ieGoldFaChange(int columnIndex) {
    yield return new WaitForSeconds(0.05f);

    GoldFaSpreadList[columnIndex].SetActive(true);
    GoldFaSpreadList[columnIndex].GetComponent<iG_UISpriteAnimation>().ResetToBeginning();
    GoldFaSpreadList[columnIndex].GetComponent<iG_UISpriteAnimation>().framesPerSecond = 10;
    GoldFaSpreadList[columnIndex].GetComponent<iG_UISpriteAnimation>().enabled = true;
    GoldFaSpreadList[columnIndex].GetComponent<iG_UISpriteAnimation>().Play(false);

    // Once the spread animation has run for 4.2 s, rows 1 and 2 of the column become gold Fa in
    // both the shared face data and the sprites; row 0 is left untouched. For column 2 that means
    // cells 7 and 8.
    yield return new WaitForSeconds(4.2f);

    // Scatters about to be covered are recorded in mGoldFaToSCIndex so StartGoldFaBackToScatter
    // can restore them later.
    if (FaFaFa_GameData.mMainReelFace[columnIndex*3+1] == FaFaFa_Protocol.GAME_SYMBOL_SCATTER) {
      FaFaFa_GameData.mGoldFaToSCIndex.Add(columnIndex*3+1);
    }
    if (FaFaFa_GameData.mMainReelFace[columnIndex*3+2] == FaFaFa_Protocol.GAME_SYMBOL_SCATTER) {
      FaFaFa_GameData.mGoldFaToSCIndex.Add(columnIndex*3+2);
    }

    FaFaFa_GameData.mMainReelFace[columnIndex*3+1] = FaFaFa_Protocol.GAME_SYMBOL_FAGOLD;
    FaFaFa_GameData.mMainReelFace[columnIndex*3+2] = FaFaFa_Protocol.GAME_SYMBOL_FAGOLD;

    RLSprite[columnIndex*3+1].spriteName = getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_FAGOLD);
    RLSprite[columnIndex*3+2].spriteName = getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_FAGOLD);

    yield return new WaitForSeconds(2.2f);

    GoldFaSpreadList[columnIndex].GetComponent<iG_UISpriteAnimation>().enabled = false;
    GoldFaSpreadList[columnIndex].SetActive(false);
    
    yield return new WaitForSeconds(0.25f);

    // Set about 6.7 s after the call (0.05 + 4.2 + 2.2 + 0.25).
    isGoldFaSpreadFin = true;
  }

  private IEnumerator ieGoldFaBackToScatter(int index) {
    // The face data changes at once, while the sprite switches to scatter only after the 1.6 s
    // animation.
    FaFaFa_GameData.mMainReelFace[index] = FaFaFa_Protocol.GAME_SYMBOL_SCATTER;

    RLUiAni[index].enabled = true;
    RLUiAni[index].m_iStartIndex = 0;
    RLUiAni[index].m_iEndIndex = 0;
    RLUiAni[index].namePrefix = getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_FAGOLD) + "_BackToSC_";
    RLUiAni[index].framesPerSecond = 11;
    RLUiAni[index].ResetToBeginning();
    RLUiAni[index].Play(false);

    yield return new WaitForSeconds(1.6f);

    RLUiAni[index].enabled = false;
    RLSprite[index].spriteName = getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_SCATTER);
    
    isGoldFaBackToSCFin = true;
  }

  private IEnumerator ieScatterPlay(int index) {
    RLUiAni[index].enabled = true;
    RLUiAni[index].m_iStartIndex = 0;
    RLUiAni[index].m_iEndIndex = 0;
    RLUiAni[index].namePrefix = getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_SCATTER) + "_Prize_";
    RLUiAni[index].framesPerSecond = 18;
    RLUiAni[index].ResetToBeginning();
    RLUiAni[index].Play(false);

    yield return new WaitForSeconds(1.7f);

    RLUiAni[index].enabled = false;
    RLSprite[index].spriteName = getSymbolNameByID(FaFaFa_Protocol.GAME_SYMBOL_SCATTER);
    
    isScatterPlayFin = true;
  }

  // ====================================================================================
  private IEnumerator ieDelayToStopMainSpinOnIndex(int index, byte symbolID, float delayTime, bool bPlayEffect) {
    yield return new WaitForSeconds(delayTime);
    RLUiAni[index].enabled = false;
    RLSprite[index].spriteName = getSymbolNameByID(symbolID);

    // Only gold Fa and scatter get the landing flash, and scatter also plays its sound. The flash
    // frames are named after the final sprite plus "_Flash_". A flashing cell reports done after
    // 1.2 s; any other cell reports done after 0.2 s.
    if (bPlayEffect) {
      if (symbolID == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD || symbolID == FaFaFa_Protocol.GAME_SYMBOL_SCATTER) {
        if (symbolID == FaFaFa_Protocol.GAME_SYMBOL_SCATTER) {
          mSndMgr.PlaySE(mSndMgr.Reel_ScatterAppear, 0.63f);
        }

        RLUiAni[index].enabled = true;
        RLUiAni[index].m_iStartIndex = 0;
        RLUiAni[index].m_iEndIndex = 0;
        RLUiAni[index].namePrefix = RLSprite[index].spriteName + "_Flash_";
        RLUiAni[index].framesPerSecond = 18;
        RLUiAni[index].ResetToBeginning();
        RLUiAni[index].Play(false);

        yield return new WaitForSeconds(1.2f);

        RLUiAni[index].enabled = false;
        RLSprite[index].spriteName = getSymbolNameByID(symbolID);
        isRLSpinFin[index] = true;

        yield break;
      }
    }

    yield return new WaitForSeconds(0.2f);
    isRLSpinFin[index] = true;
  }

  private IEnumerator iePlayPrizeSymbolLoop(List<int> prizeIndex, float playPerSecond) {
    while (isPrizeLooping) {
      for (int i = 0; i < prizeIndex.Count; ++i) {
        // Of the names getSymbolNameByID returns, only the two Fa symbols contain "Fa", so only
        // those cells animate here.
        if (RLSprite[prizeIndex[i]].spriteName.Contains("Fa")) {
          RLUiAni[prizeIndex[i]].enabled = true;
          RLUiAni[prizeIndex[i]].m_iStartIndex = 0;
          RLUiAni[prizeIndex[i]].m_iEndIndex = 0;
          if (!RLUiAni[prizeIndex[i]].namePrefix.Contains("Prize")) {
            RLUiAni[prizeIndex[i]].namePrefix = RLSprite[prizeIndex[i]].spriteName + "_Prize_";
          }
          RLUiAni[prizeIndex[i]].framesPerSecond = 15;
          RLUiAni[prizeIndex[i]].ResetToBeginning();
          RLUiAni[prizeIndex[i]].Play(false);
        }
      }

      for (int i = 0; i < prizeIndex.Count; ++i) {
        // Plays one prize sound per pass if any listed cell holds gold or silver Fa in the face
        // data; break stops after the first match.
        if (FaFaFa_GameData.mMainReelFace[prizeIndex[i]] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD || FaFaFa_GameData.mMainReelFace[prizeIndex[i]] == FaFaFa_Protocol.GAME_SYMBOL_FASILVER) {
          mSndMgr.PlaySE(mSndMgr.Reel_NormalPrize[0], 0.83f);
          break;
        }
      }

      // playPerSecond is the pause between passes in seconds, not a rate.
      yield return new WaitForSeconds(playPerSecond);
    }
  }

  // ====================================================================================
  private string getSymbolNameByID(byte ID) { 
    // The case order differs from the numeric order, but each ID from 0 to 10 has its own name.
    // Any other ID falls through to string.Empty.
    switch (ID) {
      case 0:
        return "Symbol_FaGold";
      case 1:
        return "Symbol_FaSilver";
      case 2:
        return "Symbol_GodTsai";
      case 3:
        return "Symbol_GodFu";
      case 4:
        return "Symbol_Boy";
      case 5:
        return "Symbol_Girl";
      case 6:
        return "Symbol_Drum";
      case 9:
        return "Symbol_Coin";
      case 7:
        return "Symbol_Jade";
      case 8:
        return "Symbol_Cracker";
      case 10:
        return "Symbol_Scatter";
      default:
        break;
    }
    return string.Empty;
  }
}
