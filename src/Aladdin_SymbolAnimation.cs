using UnityEngine;

/// <summary>Part of the Aladdin game; only its place in Aladdin_GlobalResource is used here.</summary>
public class Aladdin_SymbolAnimation : MonoBehaviour
{
}
