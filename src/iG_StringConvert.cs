using System;

/// <summary>
/// 字串轉換
/// </summary>
public static class IG_StringConvert {
    /// <summary>
    /// 取出byte陣列
    /// </summary>
    /// <param name="str"> 需轉換字串</param>
    /// <returns>byte陣列</returns>
    public static byte[] GetBytes(string str) {
        //為了要解決中文問題造成發送排序id時中文寬度不為4bytes，需先轉為byte陣列。
        byte[] btLocationNameBuffer = new byte[str.Length * 2];
        // Copies the raw UTF-16 code units, two bytes per char, so every char is exactly two bytes
        // whatever the script.
        Buffer.BlockCopy(str.ToCharArray(), 0, btLocationNameBuffer, 0, btLocationNameBuffer.Length);
        return btLocationNameBuffer;
    }

    /// <summary>
    /// 將byte陣列轉為字串
    /// </summary>
    /// <param name="bytes">byte陣列</param>
    /// <returns>轉換字串</returns>
    public static string GetString(byte[] bytes) {
        // Odd byte counts drop the last byte from the char count, but BlockCopy still copies all
        // bytes and then throws.
        char[] chars = new char[bytes.Length / 2];
        Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
        return new string(chars);
    }
}
