/*
 * Toggles the pay-line objects by index; clear deactivates only lines active in the hierarchy.
 */
using UnityEngine;

public class Alice_LineShow : MonoBehaviour
{
    public GameObject[] Line = null;
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ShowLine(int index,bool bShow = true)
    {
        // A null entry is skipped.
        if (Line[index] != null)
            Line[index].SetActive(bShow);
    }

    public void clear()
    {
        for (int i = 0, max = Line.Length; i < max; ++i)
        {
            if (Line[i].activeInHierarchy)
            {
                Line[i].SetActive(false);
            }
        }
    }
}
