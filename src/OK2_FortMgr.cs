using UnityEngine;

/// <summary>The room's forts; myFort is the player's own.</summary>
public class OK2_FortMgr : MonoBehaviour
{
    public OK2_FortCtrl myFort;
}
