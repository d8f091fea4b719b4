/*
 * Fades a message panel in and out through a TweenAlpha on the same object, which Awake adds if
 * missing and sets to play once over half a second.
 */
using UnityEngine;

/// <summary>
/// 斷線時用的MessageBox。
/// </summary>
public class iG_ConfirmFailure : MonoBehaviour {
    static iG_ConfirmFailure m_Instance = null;

    UIPanel m_panel = null;
    TweenAlpha m_twAlpha = null;

    const float DEF_FADE_TIME = 0.5f;

    //取得Instance
    public static iG_ConfirmFailure Instance {
        get {
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;
        m_panel = gameObject.GetComponent<UIPanel>();
        m_twAlpha = gameObject.GetComponent<TweenAlpha>();
        if (m_twAlpha == null) {
            m_twAlpha = gameObject.AddComponent<TweenAlpha>();
        }
        // The tween stays off until fadeIn or fadeOut enables it.
        m_twAlpha.enabled = false;
        m_twAlpha.duration = DEF_FADE_TIME;
        m_twAlpha.from = 0f;
        m_twAlpha.to = 1f;
        m_twAlpha.style = UITweener.Style.Once;
        m_twAlpha.eventReceiver = gameObject;
    }

    void Start() {
        enabled = false;
    }

    public void fadeIn() {
        // Starting from the panel's current alpha lets a fade that is reversed midway continue
        // from where it is instead of jumping.
        m_twAlpha.from = m_panel.alpha;
        m_twAlpha.ResetToBeginning();
        m_twAlpha.to = 1f;
        m_twAlpha.enabled = true;
    }

    public void fadeOut() {
        m_twAlpha.from = m_panel.alpha;
        m_twAlpha.ResetToBeginning();
        m_twAlpha.to = 0f;
        m_twAlpha.enabled = true;
    }
}
