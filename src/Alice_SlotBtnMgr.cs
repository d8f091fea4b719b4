using UnityEngine;

/// <summary>
/// Skins and enables the slot bar's spin button for the game's state: spin (pressable), disabled,
/// stop (pressable while the reels stop: a quick stop), or the fever's (spin and bet locked; the
/// fever rounds start from the watch). The bet buttons work only in the spin state. In auto spin the
/// button stays pressable, since the bar presses it itself.
/// </summary>
public class Alice_SlotBtnMgr : MonoBehaviour
{
	public const int SLOT_BTN_SPIN_CANSTOP = 0;
	public const int SLOT_BTN_SPIN_NOHOVER_DIS = 1;
	public const int SLOT_BTN_SPIN_NOSTOP_DIS = 2;
	public const int SLOT_BTN_FEVER = 10000;

	static Alice_SlotBtnMgr m_Instance = null;
	public static Alice_SlotBtnMgr Instance
	{
		get { return m_Instance; }
	}

	public IG_SlotBar m_SlotBar;
	public UISprite m_SprSpin;		// the spin button's skin

	void Awake()
	{
		m_Instance = this;
	}

	public void setSlotBtnStu(int state, bool bAuto)
	{
		bool bPressable = bAuto || state == SLOT_BTN_SPIN_CANSTOP || state == SLOT_BTN_SPIN_NOSTOP_DIS;
		m_SlotBar.SetSpinBtnDisable(!bPressable);
		m_SlotBar.SetPositiveNegativeBtnsDisable(bAuto || state != SLOT_BTN_SPIN_CANSTOP);
		switch (state)
		{
			case SLOT_BTN_SPIN_CANSTOP:		m_SprSpin.spriteName = "SpinBtn_Normal";	break;
			case SLOT_BTN_SPIN_NOSTOP_DIS:	m_SprSpin.spriteName = "StopBtn_Normal";	break;
			case SLOT_BTN_FEVER:			m_SprSpin.spriteName = "SpinBtn_Fever";		break;
			default:						m_SprSpin.spriteName = "SpinBtn_Disable";	break;
		}
	}
}
