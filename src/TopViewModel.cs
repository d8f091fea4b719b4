using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The platform's top layer: a modal message box. Messages wait in order of priority (then of
/// arrival); the box shows the first (MessageBox/MessageText) until its OK (MessageOK) is clicked,
/// which runs its callback and shows the next.
/// </summary>
public class TopViewModel : MonoBehaviour
{
    public enum MessageUI_Priority { Normal, Critical }
    public enum MessageUI_BtnType { OnlyConfirm }
    public delegate void TopMenuEventDelegate();

    class Message
    {
        public MessageUI_Priority priority;
        public string text;
        public TopMenuEventDelegate onConfirm;
    }

    static TopViewModel m_Instance = null;

    readonly List<Message> m_vecMessage = new List<Message>();
    GameObject m_goBox;
    UILabel m_lbText;

    public static TopViewModel Instance() {
        if (m_Instance == null) {
            GameObject root = new GameObject("TopView");
            DontDestroyOnLoad(root);
            m_Instance = root.AddComponent<TopViewModel>();
        }
        return m_Instance;
    }

    void Awake() {
        m_Instance = this;
        m_goBox = new GameObject("MessageBox");
        m_goBox.transform.parent = transform;
        m_lbText = new GameObject("MessageText").AddComponent<UILabel>();
        m_lbText.transform.parent = m_goBox.transform;
        UIButton ok = new GameObject("MessageOK").AddComponent<UIButton>();
        ok.transform.parent = m_goBox.transform;
        ok.onClick.Add(new EventDelegate(onConfirmClick));
        m_goBox.SetActive(false);
    }

    /// <summary>The messages on screen and waiting.</summary>
    public int MessageCount { get { return m_vecMessage.Count; } }

    void OnDestroy() {
        if (m_Instance == this)
            m_Instance = null;
    }

    /// <summary>btnType has one kind; onCancel, iParam and oParam are passed on by some callers (as null,
    /// 0 and null) and not used.</summary>
    public void ShowMessageUI(MessageUI_Priority priority, MessageUI_BtnType btnType, string msg,
                              TopMenuEventDelegate onConfirm = null, TopMenuEventDelegate onCancel = null,
                              int iParam = 0, object oParam = null) {
        Message m = new Message { priority = priority, text = msg, onConfirm = onConfirm };
        int at = m_vecMessage.Count;
        // Never ahead of the one on screen; ahead of every waiting message of lower priority.
        while (at > 1 && m_vecMessage[at - 1].priority < priority)
            --at;
        m_vecMessage.Insert(at, m);
        DebugConsole.Log("[Message] " + msg);
        Refresh();
    }

    void Refresh() {
        bool any = m_vecMessage.Count > 0;
        if (any)
            m_lbText.text = m_vecMessage[0].text;
        m_goBox.SetActive(any);
    }

    void onConfirmClick() {
        if (m_vecMessage.Count == 0)
            return;
        Message m = m_vecMessage[0];
        m_vecMessage.RemoveAt(0);
        Refresh();
        if (m.onConfirm != null)
            m.onConfirm();
    }
}
