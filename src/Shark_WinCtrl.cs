using System.Collections;
using UnityEngine;

/// <summary>
/// The result panel (the drawn fish, and the shark when there is one) and the You Win board whose
/// amount rolls up from 0.
/// </summary>
public class Shark_WinCtrl : MonoBehaviour
{
	public GameObject ResultPanel;
	public UISprite ResultFish;
	public UISprite ResultShark;
	public UISprite YouWin;
	public IG_NumberAnimation YouWinNum;

	public void ShowResult(uint shark, uint fish)
	{
		ResultPanel.SetActive(true);
		ResultFish.spriteName = "Result_Fish" + fish;
		ResultShark.spriteName = "Result_Shark" + shark;
		ResultShark.gameObject.SetActive(shark != 0);
	}

	public void ShowYouWin(int money, float delay)
	{
		StartCoroutine(ieShowYouWin(money, delay));
	}

	public void FadeOutYouWin()
	{
		TweenAlpha.Begin(YouWin.gameObject, 1f, 0f);
	}

	public void CloseResult()
	{
		ResultPanel.SetActive(false);
	}

	public void CloseYouWin()
	{
		StopAllCoroutines();
		YouWin.gameObject.SetActive(false);
	}

	private IEnumerator ieShowYouWin(int money, float delay)
	{
		yield return new WaitForSeconds(delay);
		YouWin.gameObject.SetActive(true);
		YouWin.alpha = 1f;
		YouWinNum.SetTargetNumberNow(0);
		YouWinNum.SetTargetNumber(money);
	}
}
