/// <summary>CRC-32 (the zip and PNG one) of the downloaded files.</summary>
public static class Crc32
{
    public static uint CountCrc(byte[] bytes) {
        return System.IO.Hashing.Crc32.HashToUInt32(bytes);
    }
}
