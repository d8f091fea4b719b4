using UnityEngine;

public class Aladdin_InfoBtm : MonoBehaviour {
    public GameObject m_Info;

    void Awake()
    {
        // This replaces any click handler already set on this object rather than adding to it.
        UIEventListener.Get(this.gameObject).onClick = PicClick;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void PicClick(GameObject button)
    {
        // This fails if the resource instance or its SoundMgr is unset when the button is clicked.
        Aladdin_GlobalResource.Instance.SoundMgr.Play(Aladdin_GlobalResource.Instance.SoundMgr.VOICE_CLICK_INFO, false);
        m_Info.SetActive(false);
    }
}
