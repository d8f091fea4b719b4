using UnityEngine;

public class Alice_InfoBtn : MonoBehaviour
{
    public GameObject m_Info = null;

	void Awake()
    {
        // Any click on this object closes the info panel.
        UIEventListener.Get(gameObject).onClick = PicClick;
    }
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void PicClick(GameObject button)
    {
        Alice_GlobalResource.Instance.SoundMgr.Play(Alice_GlobalResource.Instance.SoundMgr.VOICE_CANCEL_INFO);
        m_Info.SetActive(false);
    }
}
