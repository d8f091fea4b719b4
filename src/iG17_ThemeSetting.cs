/*
 * Holds the serialized theme settings: bet limits, gate counts, the line-bet list and PJP levels.
 * GetObjectData registers the fields in declaration order, and toString builds multi-line debug
 * text.
 */
using System;
using System.Collections.Generic;
using Gt2.Serialization;

public class iG17_ThemeSetting : Serializable
{
    public int m_iRatio;                        //賠率
	public int m_iMaxBet;                       //最大下注
	public int m_iMinLineBet;                   //最小下注
	public int m_iMaxLineBet;                   //最大下注
	public int m_iMaxGate;                      //最大閘門數量
	public int m_iMinGate;                      //最小閘門數量
	public int m_iDoubleMaxBet;                 //前往Double最大投注值
	/// <summary>
	/// The field initializers start both lists empty, since the constructor sets nothing.
	/// </summary>
	public List<short> m_vecLineBetRange = new List<short>();       //線注列表
	public List<S4R_PJPLevel> m_pjpLevel = new List<S4R_PJPLevel>();      //PJP累積值、中獎層級、FallBack

    public iG17_ThemeSetting()
    {
        
    }
    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue(() => m_iRatio);
        info.AddValue(() => m_iMaxBet);
        info.AddValue(() => m_iMinLineBet);
        info.AddValue(() => m_iMaxLineBet);
        info.AddValue(() => m_iMaxGate);
        info.AddValue(() => m_iMinGate);
        info.AddValue(() => m_iDoubleMaxBet);
        info.AddValue(() => m_vecLineBetRange);
        info.AddValue(() => m_pjpLevel);
    }

    /// <summary>
    /// Each line-bet value is followed by ", ", including the last one. m_pjpLevel is not included
    /// in the text.
    /// </summary>
    public string toString()
	{
		string str = string.Empty;
		for(int i=0; i<m_vecLineBetRange.Count; ++i)
			str += m_vecLineBetRange[i] + ", ";
		return string.Format("" +
			"\n===== ThemeSetting =====" + 
			"\nm_iRatio = " + m_iRatio + 
			"\nm_iMaxBet = " + m_iMaxBet + 
			"\nm_iMinLineBet = " + m_iMinLineBet + 
			"\nm_iMaxLineBet = " + m_iMaxLineBet + 
			"\nm_iMaxGate = " + m_iMaxGate + 
			"\nm_iMinGate = " + m_iMinGate + 
			"\nm_iDoubleMaxBet = " + m_iDoubleMaxBet +  
			"\nm_vecLineBetRange = " + str  
		);
	}
}
