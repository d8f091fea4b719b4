using UnityEngine;

/// <summary>The handler on a fish object (OK2_GameData.m_arrFishHnd); none of its members is called.</summary>
public class OK2_fishHnd : MonoBehaviour
{
}
