using UnityEngine;

public delegate void SpinBtnClickedCB(int totalBet);
public delegate void StartBtnClickedCB();
public delegate void TakeBtnClickedCB();
public delegate void ChangeAutoSpinStateCB(bool bInAutoSpin);
public delegate void PositiveBtnClickedCB();
public delegate void NegativeBtnClickedCB();

/// <summary>
/// The slot bar: the line bet stepped through the bet levels with + and -, the total bet (line bet
/// times m_iLineCount) handed to the spin callback, auto spin, the win money, and the Start and Take
/// buttons of a free game. SetMoney decides whether the next spin is affordable; a spin the balance
/// cannot pay is refused, and one the game refuses (it tells the player why) leaves the bar ready
/// for the next. In auto spin the bar spins again by itself once the game sets the spin
/// state back to State_SpinFinish.
/// </summary>
public class IG_SlotBar : MonoBehaviour
{
    public enum SpinState { State_SpinFinish, State_Spinning }

    public int m_iLineCount = 9;
    public float m_fAutoSpinDelay = 0.5f;
    public UIButton m_btnSpin, m_btnAutoSpin, m_btnAutoStop, m_btnPositive, m_btnNegative, m_btnStart, m_btnTake;
    public UILabel m_lbBet, m_lbTotalBet;
    public IG_NumberAnimation m_winMoney;

    int[] m_iBetLevel = new int[] { 1 };
    int m_iBetIndex = 0;
    int m_iLineBet = 1;
    int m_iMoney = 0;
    bool m_bAutoSpin = false;
    bool m_bSpinDisabled = false;
    bool m_bCannotAfford = false;
    float m_fAutoSpinAt = -1f;
    SpinState m_eSpinState = SpinState.State_SpinFinish;

    SpinBtnClickedCB m_cbSpin;
    ChangeAutoSpinStateCB m_cbAutoSpin;
    PositiveBtnClickedCB m_cbPositive;
    NegativeBtnClickedCB m_cbNegative;
    StartBtnClickedCB m_cbStart;
    TakeBtnClickedCB m_cbTake;

    public int TotalBet { get { return m_iLineBet * m_iLineCount; } }

    void Awake() {
        m_btnSpin.onClick.Add(new EventDelegate(onSpinClick));
        m_btnAutoSpin.onClick.Add(new EventDelegate(onAutoSpinClick));
        m_btnAutoStop.onClick.Add(new EventDelegate(onAutoSpinClick));
        m_btnPositive.onClick.Add(new EventDelegate(onPositiveClick));
        m_btnNegative.onClick.Add(new EventDelegate(onNegativeClick));
        m_btnStart.onClick.Add(new EventDelegate(() => { if (m_cbStart != null) m_cbStart(); }));
        m_btnTake.onClick.Add(new EventDelegate(() => { if (m_cbTake != null) m_cbTake(); }));
        m_btnAutoStop.gameObject.SetActive(false);
        ShowBet();
    }

    public void SetSpinBtnClickedCB(SpinBtnClickedCB cb) { m_cbSpin = cb; }
    public void SetChangeAutoSpinStateCB(ChangeAutoSpinStateCB cb) { m_cbAutoSpin = cb; }
    public void SetPositiveBtnClickedCB(PositiveBtnClickedCB cb) { m_cbPositive = cb; }
    public void SetNegativeBtnClickedCB(NegativeBtnClickedCB cb) { m_cbNegative = cb; }
    public void SetStartBtnClickedCB(StartBtnClickedCB cb) { m_cbStart = cb; }
    public void SetTakeBtnClickedCB(TakeBtnClickedCB cb) { m_cbTake = cb; }

    public void SetBetLevel(int[] levels) {
        m_iBetLevel = levels;
        m_iBetIndex = Mathf.Clamp(m_iBetIndex, 0, levels.Length - 1);
        m_iLineBet = levels[m_iBetIndex];
        ShowBet();
    }

    /// <summary>Sets the line bet as given, on the bet level of that value if there is one.</summary>
    public void SetBetForce(int lineBet) {
        m_iLineBet = lineBet;
        int index = System.Array.IndexOf(m_iBetLevel, lineBet);
        if (index >= 0)
            m_iBetIndex = index;
        ShowBet();
    }

    /// <summary>canSpinNext tells whether the balance pays the total bet; unless ignoreCheckBtn, the
    /// spin button follows it.</summary>
    public void SetMoney(int money, out bool canSpinNext, bool ignoreCheckBtn) {
        m_iMoney = money;
        canSpinNext = money >= TotalBet;
        if (!ignoreCheckBtn) {
            m_bCannotAfford = !canSpinNext;
            RefreshSpinBtn();
        }
    }

    public void SetSpinState(SpinState state) {
        m_eSpinState = state;
        if (state == SpinState.State_SpinFinish && m_bAutoSpin)
            m_fAutoSpinAt = Time.time + m_fAutoSpinDelay;
    }

    public void SetPositiveNegativeBtnsDisable(bool disable) {
        m_btnPositive.isEnabled = !disable;
        m_btnNegative.isEnabled = !disable;
    }
    public void SetSpinBtnDisable(bool disable) {
        m_bSpinDisabled = disable;
        RefreshSpinBtn();
    }
    public void SetSpinBtnActive(bool active) { m_btnSpin.gameObject.SetActive(active); }
    public void SetStartBtnDisable(bool disable) { m_btnStart.isEnabled = !disable; }
    public void SetStartBtnActive(bool active) { m_btnStart.gameObject.SetActive(active); }
    public void SetTakeBtnDisable(bool disable) { m_btnTake.isEnabled = !disable; }
    public void SetTakeBtnActive(bool active) { m_btnTake.gameObject.SetActive(active); }
    /// <summary>Shows the auto spin as running (its stop button) or not.</summary>
    public void SetAutoSpinBtnActive(bool active) {
        m_btnAutoStop.gameObject.SetActive(active);
        m_btnAutoSpin.gameObject.SetActive(!active);
    }

    public void SetWinMoneyRollingTime(double seconds) { m_winMoney.SetRollingTime(seconds); }
    public void SetWinMoneyNow(int money) { m_winMoney.SetTargetNumberNow(money); }
    public void AddWinMoneyNow(int money) { m_winMoney.SetTargetNumberNow(m_winMoney.Number + money); }
    public void SetWinMoney(int money) { m_winMoney.SetTargetNumber(money); }

    void RefreshSpinBtn() { m_btnSpin.isEnabled = !m_bSpinDisabled && !m_bCannotAfford; }

    void ShowBet() {
        m_lbBet.text = m_iLineBet.ToString();
        m_lbTotalBet.text = TotalBet.ToString();
    }

    void onSpinClick() {
        if (!m_btnSpin.isEnabled)
            return;
        m_eSpinState = SpinState.State_Spinning;
        int messages = TopViewModel.Instance().MessageCount;
        if (m_cbSpin != null)
            m_cbSpin(TotalBet);
        if (TopViewModel.Instance().MessageCount > messages)
            m_eSpinState = SpinState.State_SpinFinish;
    }

    void onAutoSpinClick() {
        m_bAutoSpin = !m_bAutoSpin;
        if (m_cbAutoSpin != null)
            m_cbAutoSpin(m_bAutoSpin);
        if (m_bAutoSpin && m_eSpinState == SpinState.State_SpinFinish)
            m_fAutoSpinAt = Time.time;
    }

    void onPositiveClick() {
        if (StepBet(1) && m_cbPositive != null)
            m_cbPositive();
    }
    void onNegativeClick() {
        if (StepBet(-1) && m_cbNegative != null)
            m_cbNegative();
    }

    /// <summary>Moves the line bet one level; false at the end of the levels.</summary>
    bool StepBet(int step) {
        int index = m_iBetIndex + step;
        if (index < 0 || index >= m_iBetLevel.Length)
            return false;
        m_iBetIndex = index;
        m_iLineBet = m_iBetLevel[index];
        ShowBet();
        m_bCannotAfford = m_iMoney < TotalBet;
        RefreshSpinBtn();
        return true;
    }

    /// <summary>Auto spin: spins again once its delay has passed, while the balance pays for it.</summary>
    void Update() {
        if (m_fAutoSpinAt < 0 || Time.time < m_fAutoSpinAt)
            return;
        m_fAutoSpinAt = -1f;
        if (!m_bAutoSpin || m_eSpinState != SpinState.State_SpinFinish)
            return;
        if (m_iMoney < TotalBet) {
            onAutoSpinClick();
            return;
        }
        onSpinClick();
    }
}
