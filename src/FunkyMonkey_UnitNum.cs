/// <summary>
/// The codes the BTP reel takes.
/// </summary>
public class FunkyMonkey_UnitNum
{
	/// <summary>
	/// The round's bank/tie/player result as the server sends it (15 bank, 16 tie, 17 player, as
	/// the history reads it), under the names of the reel's cases: each case ends its 11 swaps on
	/// the face of that result, lights its panel and plays its win sound.
	/// </summary>
	public class U7_Baccarat
	{
		public const int _Tie = 15;
		public const int xianjia = 16;
		public const int zhuangJia = 17;
	}

	/// <summary>The reel's sound channel.</summary>
	public class U7_EffectType
	{
		public const int General = 0;
	}

	/// <summary>The reel's sounds in FunkyMonkey_AudioManager.m_vecSound_Climb.</summary>
	public enum U7_SoundType_Climb
	{
		History_Chg,
		History_Stop_Win,
		Zhuang_Win,
		Xian_Win,
		Tie_Win,
	}
}
