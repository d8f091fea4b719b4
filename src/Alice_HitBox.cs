/*
 * Shows and hides the hit-box animations, one per cell index, and sets each cell's dim state
 * through the wheel manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class Alice_HitBox : MonoBehaviour
{
    public iG_UISpriteAnimation[] HitBoxAnimation = null;
    Alice_GlobalResource GlobalResource = null;
    // Use this for initialization
    void Start () {
        GlobalResource = Alice_GlobalResource.Instance;
	}

    // Update is called once per frame
    void Update () {

    }
    public void clear()
    {
        for (int i= 0;i< HitBoxAnimation.Length;i++)
        {
            HitBoxAnimation[i].gameObject.SetActive(false);
            HitBoxAnimation[i].ResetToBeginning(false);
        }
    }
    public void SymbolDark(bool bFlag)
    {
        // Uses the hit-box count as the cell count on the wheel, so both must cover the same
        // cells.
        for(int i=0;i<HitBoxAnimation.Length;i++)
        {
            GlobalResource.WheelMgr.setSymbolDarkColor(i, bFlag);
        }
    }
    public void HitBoxShow(int iSymbol,bool bFlag)
    {
        HitBoxAnimation[iSymbol].ResetToBeginning(false);
        HitBoxAnimation[iSymbol].gameObject.SetActive(bFlag);
       
    }
    public void showLineGrid(int lineIndex, List<byte> vecResult, List<byte> mainFace, bool bNotClear = false)
    {
        // Passing bNotClear as true keeps boxes from earlier lines, so several lines can be shown
        // together.
        if (!bNotClear) clear();
        for (int i = 0, max = vecResult.Count; i < max; ++i)
        {
            // A value of 255 marks a position with no cell; any other value is a cell index that
            // gets its hit box lit and its symbol undimmed.
            if (vecResult[i] != 255)
            {
                HitBoxAnimation[vecResult[i]].gameObject.SetActive(true);
                GlobalResource.WheelMgr.setSymbolDarkColor(vecResult[i], false);
            }
        }
    }
    public void showFeverLineGrid(int lineIndex, List<byte> vecResult, List<byte> mainFace, bool bNotClear = false)
    {
        if (!bNotClear) clear();
        for (int i = 0, max = vecResult.Count; i < max; ++i)
        {
            if (vecResult[i] != 255)
            {
               
                // The fever version only undims the cells and lights no hit box.
                GlobalResource.WheelMgr.setSymbolDarkColor(vecResult[i], false);
            }
        }
    }
}
