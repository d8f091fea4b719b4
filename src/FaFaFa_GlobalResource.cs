/*
 * Holds the scene-wide references that the game controllers reach through the static Instance,
 * such as the sound manager they read in Start. Awake stores the most recently awakened object, so
 * Instance is null until one has run; Start of objects in the loaded scene runs after all their
 * Awakes. OnDestroy drops the component references but leaves the instance field set.
 */
using UnityEngine;

public class FaFaFa_GlobalResource : MonoBehaviour {

  // ====================================================================================
  // Static params.
  static private FaFaFa_GlobalResource m_Instance;

  // The game status the server names next (FaFaFa_Protocol.GAME_STU_*).
  public enum CallbackStatus {
    MAIN_GAME = FaFaFa_Protocol.GAME_STU_MAINGAME,
    FREE_GAME = FaFaFa_Protocol.GAME_STU_FREEGAME,
  }

  // ====================================================================================
  // Public params.
  public FaFaFa_BtnController BtnCtrl;
  public FaFaFa_GameReelController ReelCtrl;
  public FaFaFa_GameLineController LineCtrl;
  public FaFaFa_GameWinController WinCtrl;
  public FaFaFa_SoundMgr SndMgr;
  public GameObject GameInfoObj;

  // ====================================================================================
  // Getter
  static public FaFaFa_GlobalResource Instance {
    get { return m_Instance; }
  }

  // ====================================================================================
  void Awake() {
    m_Instance = this;
  }

  // Use this for initialization
  void Start() {
  }

  void OnDestroy() {
    BtnCtrl = null;
    ReelCtrl = null;
    LineCtrl = null;
    WinCtrl = null;
    SndMgr = null;
  }
}
