/*
 * Holds the main-game and free-game reel data lists for serialization. The constructor starts both
 * lists empty, and GetObjectData registers them, main first, then free.
 */
using System;
using System.Collections.Generic;
using Gt2.Serialization;

public class iG17_ReelInfo : Serializable
{
    public List<iG17_ReelData> m_vecMainGameReel;       //保存轉軸Data
	public List<iG17_ReelData> m_vecFreeGameReel;       //保存FreeGame轉軸Data


    public iG17_ReelInfo()
    {
        m_vecMainGameReel = new List<iG17_ReelData>();
		m_vecFreeGameReel = new List<iG17_ReelData>();
    }
    public void GetObjectData(SerializationInfo info)
    {
		info.AddValue(() => m_vecMainGameReel);
		info.AddValue(() => m_vecFreeGameReel);
    }
}
