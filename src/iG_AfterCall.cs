/*
 * Runs callbacks after a delay from one shared behaviour. call stores each callback and its
 * argument at the same index in two parallel lists and starts a coroutine. When the wait ends, the
 * coroutine finds the entry by its argument, invokes it and removes both items. clear runs every
 * pending callback at once, stops the coroutines and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class iG_AfterCall : MonoBehaviour {
    static iG_AfterCall m_Instance = null;

    private List<cbFunc> m_vecCallback = null;
    private List<object> m_vecArgs = null;
    IEnumerator m_delay = null;

    //<以下為本類別定義與處理>
    public delegate void cbFunc(object data);
    /// <summary>
    /// Lazily finds an existing instance or creates a GameObject with one; AddComponent runs Awake
    /// at once, so the lists are ready when it returns.
    /// </summary>
    public static iG_AfterCall Instance {
        get {
            if (m_Instance == null) {
                m_Instance = FindObjectOfType<iG_AfterCall>();
                //如果還是沒有則直接create出來重新註冊
                if (m_Instance != null) {
                    return m_Instance;
                }
                GameObject obj = new GameObject("__After Call__");
                m_Instance = obj.AddComponent<iG_AfterCall>();
            }
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;
        m_vecCallback = new List<cbFunc>();
        m_vecArgs = new List<object>();
    }

    /// <summary>
    /// Disabling the behaviour does not stop its coroutines, so delayed calls still fire.
    /// </summary>
    void Start() {
        enabled = false;
    }

    public void clear() {
        if (m_vecCallback.Count > 0) {
            //走訪
            for (int i = 0, cnt = m_vecCallback.Count; i < cnt; ++i) {
                //若不是null
                if (m_vecCallback[i] != null) {
                    m_vecCallback[i]((object)m_vecCallback[i] == m_vecArgs[i] ? null : m_vecArgs[i]);

                    //清除掉
                    m_vecCallback.RemoveAt(i);
                    m_vecArgs.RemoveAt(i);
                    // Stepping both i and cnt back keeps the next entry, now shifted into this
                    // slot, from being skipped.
                    --i; --cnt;
                }
            }
        }

        //關掉所有的coroutine
        StopAllCoroutines();
        //已註冊則都一併砍掉
        Destroy(gameObject);
    }

    public IEnumerator call(float waitTime, cbFunc callback, object data = null) {
        m_vecCallback.Add(callback);
        // With no data, the callback itself is stored as the argument so the entry has a key to
        // look up; it is turned back into null when invoked.
        if (data == null)
            data = callback;
        m_vecArgs.Add(data);
        m_delay = _afterCall(waitTime, data);
        StartCoroutine(m_delay);

        return m_delay;
    }

    IEnumerator _afterCall(float waitTime, object data) {
        yield return new WaitForSeconds(waitTime);
        if (m_vecArgs.Contains(data)) {
            //取得要刪掉的index
            int index = m_vecArgs.IndexOf(data);
            //當物件相同時，一併刪除，且不回傳
            if ((object)m_vecCallback[index] == data)
                data = null;

            //經過waitTime後再呼叫
            m_vecCallback[index](data);
            //清掉
            m_vecCallback.RemoveAt(index);
            m_vecArgs.RemoveAt(index);
        }
    }
}
