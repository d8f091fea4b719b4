/*
 * Keeps a fixed pool of 40 history rows under a scroll view, created inactive in Start with
 * indices 0–39. GenerateHistory restores that order and fills rows from parallel fish and shark
 * lists. UpdateNewHistoryInfo later rotates the rows rather than recreating them: after a delay,
 * each row's index moves up by one and the row at the last index is refilled with the new result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shark_HistoryCtrl : MonoBehaviour {
	
	public UIScrollView		HsScrollView;
	public Transform		HsItemListParent;
	public GameObject		HsItemPrefab;
	
	private List<Shark_HistoryItem>		HsItemList;
	
	void Start () {
		HsItemList = new List<Shark_HistoryItem>();
		
		for (int i = 0; i < 40; i++) {
			GameObject hsObj = Instantiate(HsItemPrefab) as GameObject;
			hsObj.transform.parent = HsItemListParent;
			hsObj.transform.localPosition = Vector3.zero;
			hsObj.transform.localScale = Vector3.one;
			hsObj.GetComponent<Shark_HistoryItem>().SetIndex(i);
			HsItemList.Add(hsObj.GetComponent<Shark_HistoryItem>());
			hsObj.SetActive(false);
		}
	}
	
	void Update () {
	
	}
	
	void OnDestroy() {
		HsItemList.Clear();
		HsItemList = null;
	}
	
	public void GenerateHistory(List<int> HsFish, List<int> HsShark) {
		// Mismatched lists are only logged, and the rows are left unchanged.
		if (HsFish.Count != HsShark.Count) {
			Debug.Log("History Shark And Fish Count Doesn't Match!");
			return;
		}
		
		// Slots start again from the pool's order, whatever earlier rounds moved.
		for (int i = 0; i < HsItemList.Count; i++) {
			HsItemList[i].SetIndex(i);
		}
		// The lists may hold at most as many entries as the pool, 40.
		for (int i = 0; i < HsFish.Count; i++) {
			HsItemList[i].SetInfo((uint)HsFish[i], (uint)HsShark[i], true);
		}
	}
	
	public void UpdateNewHistoryInfo(uint newFish, uint newShark, float delay = 0.5f) {
		StartCoroutine(ieUpdateNewHistoryInfo(newFish, newShark, delay));
	}
	
	public void SetHistoryActive(bool isActive) {
		HsScrollView.gameObject.SetActive(isActive);
	}

	private IEnumerator ieUpdateNewHistoryInfo(uint newFish, uint newShark, float delay) {
		yield return new WaitForSeconds(delay);
		HsScrollView.ResetPosition();
		for (int i = 0; i < HsItemList.Count; i++) {
			// With 40 rows, indices 0–38 move to 1–39, and the row that held index 39 is refilled
			// through ResetInfoToNewOne.
			if (HsItemList[i].Index < HsItemList.Count - 1) {
				HsItemList[i].AddIndex();
			}
			else {
				HsItemList[i].ResetInfoToNewOne(newFish, newShark);
			}
		}
	}
}
