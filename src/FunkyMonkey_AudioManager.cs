using System.Collections.Generic;
using UnityEngine;

/// <summary>The bet board's sound channel.</summary>
public enum AUDIOLOCALSOURCE
{
	BETPANEL = 1,
}

/// <summary>The bet board's sounds in FunkyMonkey_AudioManager.m_vecSound_Bet.</summary>
public enum ENSOUND_BET
{
	WAITALARM,
	WAITTIMEOUT,
}

/// <summary>
/// The table's sounds: the reel's and the Monkey King's (m_vecSound_Climb, 13 shoot, 14 wreck, 20
/// roll, 21 roll stop, 22 move to the corner) and the bet board's (m_vecSound_Bet).
/// </summary>
public class FunkyMonkey_AudioManager : MonoBehaviour
{
	private static FunkyMonkey_AudioManager m_Instance;
	public static FunkyMonkey_AudioManager Instance {
		get { return m_Instance; }
	}

	public List<AudioClip> m_vecSound_Climb;
	public List<AudioClip> m_vecSound_Bet;
	public float m_fLocalVolume = 0.5f;

	void Awake()
	{
		m_Instance = this;
	}

	/// <summary>
	/// Plays a clip on one of the table's channels (the reel's 0, the board's AUDIOLOCALSOURCE, the
	/// Monkey King's 3 and 4) at the local volume moved by fVolume, through the platform's sound.
	/// </summary>
	public void playSoundLocal( int iSource, AudioClip clip, float fVolume )
	{
		igamingslib.SoundManager.Instance().PlaySound( clip, Mathf.Clamp01( m_fLocalVolume + fVolume ) );
	}
}
