/*
 * Shakes a transform by moving its local position around a saved rest point each frame while the
 * behaviour is enabled, and shrinks the amplitude by a factor every frame. doShake sets up a run
 * and enables Update. _doEnd disables it, restores the rest position and returns to the
 * behaviour's own transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class iG_ShakeEffect : MonoBehaviour {
    static iG_ShakeEffect m_Instance;

    Transform m_tf = null;
    Vector3 m_v3Pos = Vector3.zero;
    Vector3 m_v3 = Vector3.zero;
    float m_fOffset = 0;
    int m_iTimes = 0;
    int m_iDoTimes = 0;
    float m_fDecrease = 0f;

    List<float> m_vecOffset;

    //取得Instance
    public static iG_ShakeEffect Instance {
        get {
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;
        m_tf = transform;
        m_v3Pos = m_tf.localPosition;
        m_v3 = Vector3.zero;
        m_fOffset = 0f;

        m_vecOffset = new List<float>() { 0f, 0f };
    }

    void Start() {
        enabled = false;
    }

    void Update() {
        // Frames alternate between x and y and flip sign every two frames: frame 0 sets x to
        // -offset, 1 sets y to -offset, 2 sets x to +offset, 3 sets y to +offset, then the cycle
        // repeats.
        m_vecOffset[m_iDoTimes % 2] = m_iDoTimes++ % 4 < 2 ? -m_fOffset : m_fOffset;
        m_v3.x = m_v3Pos.x + m_vecOffset[0];
        m_v3.y = m_v3Pos.y + m_vecOffset[1];

        m_tf.localPosition = m_v3;

        //x*=0.9x => x*(1-10%) => x - x*10%
        m_fOffset*=m_fDecrease;

        //若次數小於等於0
        if (m_iTimes <= 0) {
            //若offset小於0.1f
            if (m_fOffset <= 0.1) {
                // With no count, the default offset 2 and decrease 0.9 fall to 0.1 or below after
                // 29 frames.
                _doEnd();
            }
        } else {
            //若到次數
            if (m_iDoTimes > (m_iTimes << 2) + 1) {
                // With a count, each time is one four-frame cycle: times 3 ends once the frame
                // counter passes 13.
                _doEnd();
            }
        }
    }

    /// <summary>
    /// 做shake效果
    /// </summary>
    /// <param name="times">次數</param>
    /// <param name="offset">震動距離</param>
    /// <param name="bReturn">若正在做震動，則回傳且忽略此次命令(true)，不然會強制殺掉接受新命令(false)</param>
    /// <param name="shakeTf">要震動的transform</param>
    public void doShake(int times = -1, int offset = 2, bool bReturn = false, Transform shakeTf = null , float decrease = 0.9f) {
        //若正在進行中則直接return
        if (enabled) {//若是已經在做Shake就先停一下
            // Without bReturn, the running shake is ended first, so its transform is back at rest
            // before the new one starts.
            if (bReturn)
                return;
            else
                _doEnd();
        }

        if (shakeTf != null) {
            m_tf = shakeTf;
            m_v3Pos = m_tf.localPosition;
        }

        m_fDecrease = decrease;
        m_iDoTimes = 0;

        m_fOffset = offset;
        m_iTimes = times;

        m_vecOffset[0] = 0f;
        m_vecOffset[1] = 0f;
        enabled = true;
    }

    void _doEnd() {
        enabled = false;
        //還原Transform資訊
        m_tf.localPosition = m_v3Pos;

        //當是震動特其他transform時，回復成預設的transform
        if (m_tf != transform) {
            m_tf = transform;
            m_v3Pos = m_tf.localPosition;
        }
    }
}
