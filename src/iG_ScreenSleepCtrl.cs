/*
 * Keeps the screen awake on demand and, when released, restores the system sleep setting after 120
 * seconds of real time through a coroutine. The static flag makes a repeated push or pop do
 * nothing until the other one is called, and a push cancels a pending restore.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 螢幕睡眠控制
/// </summary>
public class iG_ScreenSleepCtrl : MonoBehaviour {
    const int DEF_SLEEP_TIME = 120;//螢幕不會黑低120秒

    //ref: http://stackoverflow.com/questions/12191069/unity-3d-screen-sleep-settings
    static iG_ScreenSleepCtrl m_Instance = null;
    static bool m_bNeverSleep = false;

    //取得Instance
    public static iG_ScreenSleepCtrl Instance {
        get {
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;
        m_bNeverSleep = false;
    }

    void Start() {
        enabled = false;
    }

    /// <summary>
    /// 避免系統鎖螢幕
    /// </summary>
    public void PushScreenLockPrevent() {
        if (!m_bNeverSleep) {
            //若一開始要螢幕保持在亮的話，先把將系統睡眠定時器取消
            StopCoroutine("RevertToSystemSetting");
            m_bNeverSleep = true;
            Screen.sleepTimeout = SleepTimeout.NeverSleep; 
            DebugConsole.Log("set Never Sleep OK!");
        }
    }

    /// <summary>
    /// 恢復為系統設定
    /// </summary>
    public void PopScreenLockPrevent() {
        if (m_bNeverSleep) {
            //恢復為系統設定，用來取消PushScreenLockPrevent()的命令
            m_bNeverSleep = false;
            StartCoroutine("RevertToSystemSetting");
            DebugConsole.Log("set to System Setting!");
        }
    }

    /// <summary>
    /// 延遲恢復為系統設定
    /// </summary>
    public IEnumerator RevertToSystemSetting() {
        //計算要恢復的時間
        float waitUntil = Time.realtimeSinceStartup + DEF_SLEEP_TIME;

        //等待直到時間過後
        while (Time.realtimeSinceStartup < waitUntil) {
            yield return null;
        }

        //設定為系統原本照樣設定
        Screen.sleepTimeout = SleepTimeout.SystemSetting; 
        DebugConsole.Log("-------------- set to System Setting OK! -----------------");
    }

}
