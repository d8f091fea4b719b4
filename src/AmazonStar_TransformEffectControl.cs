/*
 * Runs a transition to the bonus or free game as a chain of coroutines, so ShowEffect must be
 * started with StartCoroutine. It shows the group and waits 1.5 s, then enables the mask collider
 * and shows only the parts for the chosen target. StartTransform then slides the upper and lower
 * parts in and sends the scatter wheels out with a sound. After 2 s it slides the parts back out,
 * calls transformEndCB, and hides everything.
 */
using UnityEngine;
using System.Collections;

public class AmazonStar_TransformEffectControl : MonoBehaviour
{
    public GameObject m_Group;
    public AmazonStar_GameManager m_GameManager;
    public AmazonStar_GlobalResource m_GlobalResource;
    public TweenPosition m_tpUpPart;
    public TweenPosition m_tpDownPart;
    public GameObject m_BounsUpPart;
    public GameObject m_BounsDownPart;
    public GameObject m_FreeUpPart;
    public GameObject m_FreeDownPart;
    public float delayTimeForIn;
    public BoxCollider2D m_colliderOfMask;
    /// <summary>
    /// Chooses which pair of parts ShowEffect activates.
    /// </summary>
    public enum TransformTo
    {
        TRANSFORM_TO_BOUNS = 0,
        TRANSFORM_TO_FREE_GAME = 1,
    }
    public delegate void te_CallBack();
    /// <summary>
    /// Called once the parts have slid back out, before the collider is disabled and the group
    /// hidden.
    /// </summary>
    public te_CallBack transformEndCB;
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    
    public IEnumerator ShowEffect(TransformTo transformTo)
    {
        m_Group.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        m_colliderOfMask.enabled = true;
        switch (transformTo)
        {
        case TransformTo.TRANSFORM_TO_FREE_GAME:
            m_FreeUpPart.SetActive(true);
            m_FreeDownPart.SetActive(true);
            m_BounsUpPart.SetActive(false);
            m_BounsDownPart.SetActive(false);
            break;
        case TransformTo.TRANSFORM_TO_BOUNS:
            m_FreeUpPart.SetActive(false);
            m_FreeDownPart.SetActive(false);
            m_BounsUpPart.SetActive(true);
            m_BounsDownPart.SetActive(true);
            break;
        }
        StartCoroutine(StartTransform());
    }

    IEnumerator StartTransform()
    {
        // The parts wait delayTimeForIn before sliding in.
        yield return new WaitForSeconds(delayTimeForIn);
        // Slide in: the upper part moves from y 300 to -26.6 and the lower from -300 to 15; the
        // slide-out later swaps each pair.
        m_tpUpPart.from = new Vector2(0f,300f);
        m_tpUpPart.to = new Vector2(0f,-26.6f);
        m_tpDownPart.from = new Vector2(0f,-300f);
        m_tpDownPart.to = new Vector2(0f,15f);

        m_tpUpPart.ResetToBeginning();
        m_tpDownPart.ResetToBeginning();
        m_tpUpPart.enabled = true;
        m_tpDownPart.enabled = true;

        // Waits one duration of the upper tween before the next step.
        yield return new WaitForSeconds(m_tpUpPart.duration);

        // The wheels are sent out while the parts cover the screen.
        StartCoroutine(m_GameManager.scatterWheelsControl.ScatterWheelsOutASAP(.5f));
        m_GlobalResource.SoundManager.Play(m_GlobalResource.SoundManager._scatterIntoFreeOrBouns, false, -1f);

        yield return new WaitForSeconds(2f);
        m_tpUpPart.to = new Vector2(0f,300f);
        m_tpUpPart.from = new Vector2(0f,-26.6f);
        m_tpDownPart.to = new Vector2(0f,-300f);
        m_tpDownPart.from = new Vector2(0f,15f);
        
        m_tpUpPart.ResetToBeginning();
        m_tpDownPart.ResetToBeginning();
        m_tpUpPart.enabled = true;
        m_tpDownPart.enabled = true;
        
        yield return new WaitForSeconds(m_tpUpPart.duration);
        if (transformEndCB != null)
        {
            transformEndCB.Invoke();
        }
        // The mask collider is enabled only for the transition and disabled here.
        m_colliderOfMask.enabled = false;
        m_Group.SetActive(false);
    }

    void OnDestroy()
    { 
        m_Group = null;
        m_GameManager = null;
        m_GlobalResource = null;
        m_tpUpPart = null;
        m_tpDownPart = null;
        m_BounsUpPart = null;
        m_BounsDownPart = null;
        m_FreeUpPart = null;
        m_FreeDownPart = null;
        transformEndCB = null;
        m_colliderOfMask = null;
    }
}
