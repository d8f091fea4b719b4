/*
 * Holds one winning line: its index, its win value, and one byte per position, where 0 means that
 * position did not win. The constructor starts the byte list empty, and all three fields are
 * serialized in declaration order.
 */
using System;
using System.Collections.Generic;
using Gt2.Serialization;

public class iG17_WinLine : Serializable
{
    public int m_iLineIndex;            //第幾條線中獎
    public int m_iLineWinValue;         //第幾條線所獲得的分數
    public List<Byte> m_vecSymbolWin;   //哪些Symbol得獎，0 代表該位置不得獎，其他代表魚種編號


    public iG17_WinLine()
    {
        m_vecSymbolWin = new List<byte>();
    }
    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue(() => m_iLineIndex);
        info.AddValue(() => m_iLineWinValue);
        info.AddValue(() => m_vecSymbolWin);
    }
}
