/*
 * Shows the balance and passes Home and Info clicks to callbacks the owner sets. m_iMoney holds
 * the last target balance, not the figure on screen, and the Add methods build on it; an add
 * during a roll therefore moves the target, not the shown number.
 */
using UnityEngine;

public delegate void HomeBtnClickedCB();
public delegate void InfoBtnClickedCB();

/// <summary>
/// The top bar: the balance (Money, set at once or rolling) and the Home and Info buttons.
/// </summary>
public class IG_TopBar : MonoBehaviour
{
    public UIButton m_btnHome;
    public UIButton m_btnInfo;
    public IG_NumberAnimation m_money;

    HomeBtnClickedCB m_cbHome;
    InfoBtnClickedCB m_cbInfo;
    int m_iMoney;

    void Awake() {
        // Handlers are registered once in Awake, so both buttons must be assigned before the
        // object wakes.
        m_btnHome.onClick.Add(new EventDelegate(onHomeClick));
        m_btnInfo.onClick.Add(new EventDelegate(onInfoClick));
    }

    public void SetHomeBtnClickedCB(HomeBtnClickedCB cb) { m_cbHome = cb; }
    public void SetInfoBtnClickedCB(InfoBtnClickedCB cb) { m_cbInfo = cb; }
    public void SetFinishRollingCB(FinishRollingCB cb) { m_money.SetFinishRollingCB(cb); }
    public void SetMoneyRollingTime(double seconds) { m_money.SetRollingTime(seconds); }

    public void SetAllBtnsDisable(bool disable) {
        m_btnHome.isEnabled = !disable;
        m_btnInfo.isEnabled = !disable;
    }
    public void SetHomeBtnDisable(bool disable) { m_btnHome.isEnabled = !disable; }

    public void SetMoneyNow(int money) {
        m_iMoney = money;
        m_money.SetTargetNumberNow(money);
    }
    public void SetMoney(int money) {
        m_iMoney = money;
        m_money.SetTargetNumber(money);
    }
    /// <summary>
    /// For example, after SetMoney(100), AddMoneyNow(50) jumps to 150 whatever the rolling label
    /// shows at that moment.
    /// </summary>
    public void AddMoneyNow(int add) { SetMoneyNow(m_iMoney + add); }
    public void AddMoney(int add) { SetMoney(m_iMoney + add); }

    void onHomeClick() {
        // A click with no callback set does nothing.
        if (m_cbHome != null)
            m_cbHome();
    }
    void onInfoClick() {
        if (m_cbInfo != null)
            m_cbInfo();
    }
}
