using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The theme's line-bet choices and money gates, as received from the server.
/// </summary>
public class iG20_ThemeSetting : Serializable
{
	public List<ushort> BetLevel = new List<ushort>();	//線注列表
	public int MinGate;									//最小閘門: less money may not spin
	public int MaxGate;									//最大閘門: this much money or more may not spin (0: no limit)

	public void GetObjectData(SerializationInfo info)
	{
		info.AddValue(() => BetLevel);
		info.AddValue(() => MinGate);
		info.AddValue(() => MaxGate);
	}
}
