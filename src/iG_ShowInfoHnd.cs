/*
 * Shows a paged info panel. show opens the container on the first page, and the previous and next
 * handlers step through pages with wrap-around. The return handler hides the container and resets
 * to the first page.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 顯示資訊控制
/// </summary>
public class iG_ShowInfoHnd : MonoBehaviour {
    public GameObject m_goInfo = null;
    public List<GameObject> m_vecGoPage = null;

    int m_iTotalPage = 0;
    int m_iNowPage = 0;

    void Awake() {
        if (m_goInfo == null) {
            Debug.LogError("請先將包含整個info顯示的GameObject拉進來!");
        }
        if (m_vecGoPage.Count == 0) {
            Debug.LogError("請先將切換顯示info頁面的GameObject拉進來!");
        }

        // The page count is read once here, so pages added to the list later are not shown.
        m_iTotalPage = m_vecGoPage.Count;
        m_iNowPage = 0;
    }

    void Start() {
        enabled = false;
    }

    /// <summary>
    /// 一開始會從第1頁開始顯示
    /// </summary>
    public void show() {
        showPage(0);
    }

    public void clear() {
        m_iNowPage = 0;
        if (m_goInfo != null) {
            m_goInfo.SetActive(false);
        }
    }

    //控制要顯示的page
    void showPage(int page) {
        //顯示這一頁，清除其他頁，第0 = 第1頁
        m_iNowPage = page;//現在的頁數
        // Every page except the chosen one is deactivated, so only the chosen page stays active.
        for (int i = 0; i < m_iTotalPage; ++i) {
            GameObject goPage = m_vecGoPage[i];

            if (i == page)
                goPage.SetActive(true);
            else
                goPage.SetActive(false);
        }

        //當整個沒有顯示時，則顯示
        if (!m_goInfo.activeInHierarchy)
            m_goInfo.SetActive(true);
    }

    //使page作改變
    void changePage(int offset) {
        // Wraps at both ends: with 3 pages, previous from page 0 gives -1 and goes to 2, and next
        // from page 2 gives 3 and goes to 0.
        int newPage = m_iNowPage + offset;
        if (newPage < 0) {//當小於0時，跳去最後1頁
            newPage = m_iTotalPage - 1;
        }
        if (newPage >= m_iTotalPage) {//當大於>=最後1頁則跳回第1頁
            newPage = 0;
        }

        showPage(newPage);
    }

    #region BtnClick

    /// <summary>
    /// 回傳按鈕按下時
    /// </summary>
    public void onReturnClick() {
        clear();
    }

    /// <summary>
    /// 上一頁按鈕按下時
    /// </summary>
    public void onPrePage() {
        changePage(-1);
    }

    /// <summary>
    /// 下一頁按鈕按下時
    /// </summary>
    public void onNextPage() {
        changePage(1);
    }

    #endregion

}
