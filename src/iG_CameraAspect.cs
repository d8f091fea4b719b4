/*
 * Forces the camera to at least a configured width-to-height ratio, defaulting to 960 by 640 (1.5)
 * when either value is zero, and records whether it changed the aspect.
 */
using UnityEngine;

/// <summary>
/// 若設置寬度小於當前camera aspect，
/// 則自動做調整為寬視野。
/// </summary>
public class iG_CameraAspect : MonoBehaviour {
    static iG_CameraAspect m_Instance;

    public float m_fW = 0;
    public float m_fH = 0;

    [HideInInspector]
    public bool m_bChgAspect = false;

    float m_fRate = 1f;

    public static iG_CameraAspect Instance {
        get {
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;

        if (m_fW == 0) {
            m_fW = 960;
        }
        if (m_fH == 0) {
            m_fH = 640;
        }

        m_fRate = m_fW / m_fH;

        // A 4:3 screen, about 1.33, is narrower than 1.5, so its aspect becomes 1.5 and the flag
        // is set.
        if (camera.aspect < m_fRate) {
            //改變相機焦歛比
            camera.aspect = m_fRate;
            m_bChgAspect = true;
        } else {
            m_bChgAspect = false;
        }
    }

}
