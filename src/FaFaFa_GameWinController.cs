/*
 * Presents win announcements: a banner chosen by win ratio, a counting win number, and the
 * all-same-symbol sequence with word sprites, camera shake and repeating music. ShowYouWin and
 * ShowAllSameWin set the number's rolling time; PlayWinNumRoll then starts the count from zero
 * after a delay, so the time should be set first. The all-same sequence loops forever, and like
 * the number roll it is ended only by CloseYouWin, which stops every coroutine and hides all win
 * objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FaFaFa_GameWinController : MonoBehaviour {

  // ====================================================================================
  // Public param.
  public GameObject WinSmallObj;
  public GameObject WinMiddleObj;
  public GameObject WinBigObj;
  public GameObject WinDarkMask;
  public UIFont WinFontSmall;
  public UIFont WinFontMiddle;
  public UIFont WinFontBig;
  public IG_NumberAnimation WinNumber;
  public iG_UISpriteAnimation[] WinParticleEffect;

  public List<GameObject> AllSameWinObj;
  public iG_UISpriteAnimation AllSameWinEffect;

  public TweenPosition CameraShake;
  
  // CallBack function.
  public delegate void cbFunc();
  public cbFunc cbYouWinShow;

  /// <summary>
  /// Handed to WinNumber each time a roll starts, to be called when the count finishes.
  /// </summary>
  public FinishRollingCB cbWinNumberRollingOK;

  // Private param
  FaFaFa_SoundMgr mSndMgr;

  // ====================================================================================
  void Awake() {
  }

  // Use this for initialization
  void Start() {
    mSndMgr = FaFaFa_GlobalResource.Instance.SndMgr;
  }

  // ====================================================================================
  public void ShowYouWin(float winRatio) {
    WinDarkMask.SetActive(true);

    // Ratios below 15 are small, 15 up to but not including 30 are middle, and 30 and above are
    // big. For example, a ratio of 20 shows the middle banner with a 2.0 s roll. Particles play
    // only for middle and big wins.
    if (winRatio >= 15f ) { // Middle or Big
      for (int i = 0; i < WinParticleEffect.Length; ++i) {
        WinParticleEffect[i].gameObject.SetActive(true);
        WinParticleEffect[i].enabled = true;
        WinParticleEffect[i].ResetToBeginning();
        WinParticleEffect[i].Play(false);
      }

      if (winRatio >= 30f ) { // Big
        WinBigObj.SetActive(true);
        WinBigObj.GetComponent<TweenScale>().enabled = true;
        WinBigObj.GetComponent<TweenScale>().ResetToBeginning();
        WinBigObj.GetComponent<TweenScale>().PlayForward();
        WinBigObj.GetComponent<TweenAlpha>().enabled = true;
        WinBigObj.GetComponent<TweenAlpha>().ResetToBeginning();
        WinBigObj.GetComponent<TweenAlpha>().PlayForward();

        WinNumber.SetRollingTime(2.5);

        // For sound!!!
        mSndMgr.PlaySE(mSndMgr.Win_Big, 0.63f);
        // The second big-win sound starts 1 s after the first.
        mSndMgr.PlaySEAfterDelay(mSndMgr.Win_BigForKami, 1f, 0.63f);
      } else { // Middle
        WinMiddleObj.SetActive(true);
        WinMiddleObj.GetComponent<TweenScale>().enabled = true;
        WinMiddleObj.GetComponent<TweenScale>().ResetToBeginning();
        WinMiddleObj.GetComponent<TweenScale>().PlayForward();
        WinMiddleObj.GetComponent<TweenAlpha>().enabled = true;
        WinMiddleObj.GetComponent<TweenAlpha>().ResetToBeginning();
        WinMiddleObj.GetComponent<TweenAlpha>().PlayForward();

        WinNumber.SetRollingTime(2.0);

        // For sound!!!
        mSndMgr.PlaySE(mSndMgr.Win_Big, 0.63f);
      }
      
    } else { // Small
      WinSmallObj.SetActive(true);
      WinSmallObj.GetComponent<TweenPosition>().enabled = true;
      WinSmallObj.GetComponent<TweenPosition>().ResetToBeginning();
      WinSmallObj.GetComponent<TweenPosition>().PlayForward();

      WinNumber.SetRollingTime(1.5);

      // For sound!!!
      mSndMgr.PlaySE(mSndMgr.Win_Small, 0.63f);
    }

    // Called with no null check once the banner has started, so cbYouWinShow must be assigned.
    cbYouWinShow();
  }

  public void ShowAllSameWin(byte allSameSymbolID) {
    WinDarkMask.SetActive(true);
    WinNumber.SetRollingTime(2.5);
    StartCoroutine(iePlayAllSameWin(allSameSymbolID));
  }

  /// <summary>
  /// The default ratio of 100 selects the big font.
  /// </summary>
  public void PlayWinNumRoll(int winNum, float ratio = 100, float delay = 0.5f) {
    StartCoroutine(iePlayWinNumRoll(winNum, ratio, delay));
  }

  public void CloseYouWin() {
    StopAllCoroutines();
    CameraShake.enabled = false;
    // Stopping the shake mid-tween can leave the camera offset, so its position is reset to zero.
    CameraShake.gameObject.transform.localPosition = Vector3.zero;
    WinDarkMask.SetActive(false);
    WinSmallObj.SetActive(false);
    WinMiddleObj.SetActive(false);
    WinBigObj.SetActive(false);
    WinNumber.gameObject.SetActive(false);
    AllSameWinEffect.gameObject.SetActive(false);

    for (int i = 0; i < WinParticleEffect.Length; ++i) {
      WinParticleEffect[i].gameObject.SetActive(false);
    }

    for (int i = 0; i < AllSameWinObj.Count; ++i) {
      AllSameWinObj[i].SetActive(false);
    }
  }

  // ====================================================================================
  private IEnumerator iePlayWinNumRoll(int winNum, float ratio, float delay) {
    yield return new WaitForSeconds(delay);

    WinNumber.gameObject.SetActive(true);

    // Uses the same thresholds as ShowYouWin, so the font matches the banner when both get the
    // same ratio.
    if (ratio < 15f) {
      WinNumber.GetComponent<UILabel>().bitmapFont = WinFontSmall;
    } else if (ratio < 30f) {
      WinNumber.GetComponent<UILabel>().bitmapFont = WinFontMiddle;
    } else {
      WinNumber.GetComponent<UILabel>().bitmapFont = WinFontBig;
    }
    WinNumber.GetComponent<UILabel>().fontSize = WinNumber.GetComponent<UILabel>().defaultFontSize;

    // Jumping to 0 before setting the target makes the number count up from zero on every roll.
    WinNumber.SetTargetNumberNow(0);
    WinNumber.SetTargetNumber(winNum);
    WinNumber.SetFinishRollingCB(cbWinNumberRollingOK);
  }

  private IEnumerator iePlayAllSameWin(byte allSameSymbolID) {
    for (int i = 0; i < AllSameWinObj.Count; ++i) {
      AllSameWinObj[i].SetActive(true);
      // Word sprites start invisible with their tweens off, so nothing shows before its turn in
      // the loop below.
      AllSameWinObj[i].GetComponent<UISprite>().alpha = 0;
      AllSameWinObj[i].GetComponent<TweenTransform>().enabled = false;
      AllSameWinObj[i].GetComponent<TweenAlpha>().enabled = false;
    }

    setAllSameObjectByID(allSameSymbolID);

    AllSameWinEffect.gameObject.SetActive(true);
    AllSameWinEffect.enabled = true;
    AllSameWinEffect.ResetToBeginning();
    AllSameWinEffect.Play(true);

    // For sound!!!
    mSndMgr.PlaySE(mSndMgr.Win_AllSameBG, 0.63f);
    // Win_AllSameEach is indexed by symbol ID, so it needs an entry for every ID that can be
    // passed in.
    mSndMgr.PlaySEAfterDelay(mSndMgr.Win_AllSameEach[allSameSymbolID], 2f, 0.63f);

    // Each word object takes about 1 s: it tweens in, then 0.1 s later a 0.4 s shake, then after
    // 0.45 s a second shake with the word sound, then 0.45 s more before the camera is reset. With
    // four objects the words finish after about 4 s.
    for (int i = 0; i < AllSameWinObj.Count; ++i) {
      AllSameWinObj[i].GetComponent<TweenTransform>().enabled = true;
      AllSameWinObj[i].GetComponent<TweenTransform>().ResetToBeginning();
      AllSameWinObj[i].GetComponent<TweenTransform>().PlayForward();
      AllSameWinObj[i].GetComponent<TweenAlpha>().enabled = true;
      AllSameWinObj[i].GetComponent<TweenAlpha>().ResetToBeginning();
      AllSameWinObj[i].GetComponent<TweenAlpha>().PlayForward();

      yield return new WaitForSeconds(0.1f);

      CameraShake.enabled = true;
      CameraShake.ResetToBeginning();
      CameraShake.duration = 0.4f;
      CameraShake.PlayForward();
      yield return new WaitForSeconds(0.45f);

      CameraShake.enabled = true;
      CameraShake.ResetToBeginning();
      CameraShake.duration = 0.4f;
      CameraShake.PlayForward();

      // For sound!!!
      mSndMgr.PlaySE(mSndMgr.Win_AllSameWord, 0.63f);

      yield return new WaitForSeconds(0.45f);
      CameraShake.enabled = false;
      CameraShake.gameObject.transform.localPosition = Vector3.zero;
    }
    
    // After 3.85 s the background sound restarts, then repeats every 7.85 s until CloseYouWin
    // stops this coroutine.
    yield return new WaitForSeconds(3.85f);

    // For sound!!!
    mSndMgr.PlaySE(mSndMgr.Win_AllSameBG, 0.63f);
    while (true) {
      yield return new WaitForSeconds(7.85f);
      // For sound!!!
      mSndMgr.PlaySE(mSndMgr.Win_AllSameBG, 0.63f);
    }
  }
  
  /// <summary>
  /// Builds the upper and lower word sprite names from the symbol ID. An ID without a case, such as
  /// 10, leaves both as the bare prefix, and GodFu and Girl share the same upper word. At least
  /// four AllSameWinObj entries are required.
  /// </summary>
  private void setAllSameObjectByID(byte allSameSymbolID) {
    string upperSprName = "AllSameWord_";
    string lowerSprName = "AllSameWord_";

    switch (allSameSymbolID) {
      case 0: // FaGold
        upperSprName = upperSprName + "Jin";
        lowerSprName = lowerSprName + "Fa";
        break;
      case 1: // FaSilver
        upperSprName = upperSprName + "Yin";
        lowerSprName = lowerSprName + "Fa";
        break;
      case 3: // GodFu
        upperSprName = upperSprName + "Fu";
        lowerSprName = lowerSprName + "Kami";
        break;
      case 2: // GodTsai
        upperSprName = upperSprName + "Tsai";
        lowerSprName = lowerSprName + "Kami";
        break;
      case 4: // Boy
        upperSprName = upperSprName + "Shi";
        lowerSprName = lowerSprName + "Wa";
        break;
      case 5: // Girl
        upperSprName = upperSprName + "Fu";
        lowerSprName = lowerSprName + "Wa";
        break;
      case 6: // Drum
        upperSprName = upperSprName + "Da";
        lowerSprName = lowerSprName + "Gu";
        break;
      case 7: // Jade
        upperSprName = upperSprName + "Yu";
        lowerSprName = lowerSprName + "Pei";
        break;
      case 8: // Cracker
        upperSprName = upperSprName + "Ben";
        lowerSprName = lowerSprName + "Pow";
        break;
      case 9: // Coin
        upperSprName = upperSprName + "Ton";
        lowerSprName = lowerSprName + "Gold";
        break;
      default:
        break;
    }

    AllSameWinObj[0].GetComponent<UISprite>().spriteName = upperSprName;
    AllSameWinObj[1].GetComponent<UISprite>().spriteName = lowerSprName;
    AllSameWinObj[2].GetComponent<UISprite>().spriteName = "AllSameWord_Base1";
    AllSameWinObj[3].GetComponent<UISprite>().spriteName = "AllSameWord_Base2";
  }
}
