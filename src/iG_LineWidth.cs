/*
 * Exposes an Inspector-editable line width, 8 by default.
 */
using UnityEngine;

public class iG_LineWidth : MonoBehaviour {
    public int LineWidth = 8;
}
