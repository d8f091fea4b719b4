/*
 * Publishes the most recently awakened instance through a static handle so other code can play the
 * cloud's "In" animation or restart "Out"; destroy clears the handle only if it still points here.
 */
using UnityEngine;
public class FunkyMonkey_CloudInOut : MonoBehaviour {
    private static FunkyMonkey_CloudInOut m_Instance;
    public Animation m_aniCloud;
    public AnimationClip m_anicCloud_In;
    public AnimationClip m_anicCloud_Out;

    public static FunkyMonkey_CloudInOut Instance {
        get {
            return m_Instance;
        }
    }

    void Awake () {
        m_Instance = this;
    }

    void Start () {
        this.enabled = false;
    }
        
    void Update () {	
    }

    public void CloudIn () {
        m_aniCloud.Play ("In");
    }

    public void CloudOut () {
        // Rewinding first makes "Out" start from its beginning even when it is already playing.
        m_aniCloud.Rewind ("Out");
        m_aniCloud.Play ("Out");
    }

    void OnDestroy () {
        m_aniCloud = null;
        m_anicCloud_In = null;
        m_anicCloud_Out = null;
        if (m_Instance == this) {
            m_Instance = null;
        }
    }
}
