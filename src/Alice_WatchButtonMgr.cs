using System.Collections;
using UnityEngine;

/// <summary>
/// The fever's pocket watch, shown after rounds 1 to 4 (the rounds from 5 on spin by themselves). Its
/// click sends the round's odds number (x1 to x3) flying to the rabbit and starts the next fever spin
/// as the number lands.
/// </summary>
public class Alice_WatchButtonMgr : MonoBehaviour
{
	public GameObject m_Watch = null;		// the watch button, its onClick on onWatchClick
	public float m_fSpinDelay = 0.5f;		// from the click to the spin: the number's flight

	Alice_GlobalResource GlobalResource;
	int m_iRound;

	void Start()
	{
		GlobalResource = Alice_GlobalResource.Instance;
	}

	public void init()
	{
		StopAllCoroutines();
		m_Watch.SetActive(false);
	}

	public void ShowWatch(int iRound)
	{
		m_iRound = iRound;
		m_Watch.SetActive(iRound >= 1 && iRound <= 4);
	}

	/// <summary>Each round has its three numbers; the one of the rabbit's odds flies.</summary>
	public void onWatchClick()
	{
		m_Watch.SetActive(false);
		int number = GetRabbitOdds() - 1;
		GlobalResource.FeverNumberMgr.m_TwNumber[(m_iRound - 1) * 3 + number].gameObject.SetActive(true);
		GlobalResource.FeverNumberMgr.PlayNumberMove(m_iRound - 1, number);
		StartCoroutine(_StartSpin());
	}

	IEnumerator _StartSpin()
	{
		yield return new WaitForSeconds(m_fSpinDelay);
		GlobalResource.FeverGameMgr.SetSpinClick(true);
	}

	public int GetRabbitOdds()
	{
		return Alice_GameData.FeverOdds;
	}
}
