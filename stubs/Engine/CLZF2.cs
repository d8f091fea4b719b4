// Small working replacement of the LZF compressor the scripts call (outside code that no registry
// serves), written from the LZF format: a control byte below 32 is a run of that many plus one
// literal bytes; above, its top three bits are a match length less two (7: add the next byte) and
// its low five bits with the following byte the distance back less one (at most 8191).
using System;
using System.IO;

public static class CLZF2
{
    const int MAX_LIT = 32;
    const int MAX_OFF = 8192;
    const int MAX_REF = 7 + 255 + 2;
    const int HASH_BITS = 14;

    public static byte[] Compress(byte[] input)
    {
        MemoryStream output = new MemoryStream();
        int[] table = new int[1 << HASH_BITS];
        int ip = 0, lit = 0;
        while (ip < input.Length)
        {
            int len = 0, off = 0;
            if (ip + 2 < input.Length)
            {
                int key = (input[ip] << 16) | (input[ip + 1] << 8) | input[ip + 2];
                int slot = (int)(((uint)key * 2654435761u) >> (32 - HASH_BITS));
                int rf = table[slot] - 1;
                table[slot] = ip + 1;
                off = ip - rf - 1;
                if (rf >= 0 && off < MAX_OFF)
                    while (len < MAX_REF && ip + len < input.Length && input[rf + len] == input[ip + len]) len++;
            }
            if (len < 3) { ip++; continue; }
            WriteLiterals(output, input, lit, ip);
            if (len - 2 < 7) output.WriteByte((byte)(((len - 2) << 5) | (off >> 8)));
            else { output.WriteByte((byte)((7 << 5) | (off >> 8))); output.WriteByte((byte)(len - 2 - 7)); }
            output.WriteByte((byte)off);
            ip += len;
            lit = ip;
        }
        WriteLiterals(output, input, lit, ip);
        return output.ToArray();
    }

    static void WriteLiterals(MemoryStream output, byte[] input, int from, int to)
    {
        for (int n; from < to; from += n)
        {
            n = Math.Min(MAX_LIT, to - from);
            output.WriteByte((byte)(n - 1));
            output.Write(input, from, n);
        }
    }

    public static byte[] Decompress(byte[] input)
    {
        byte[] output = new byte[input.Length * 2 + MAX_REF];
        int ip = 0, op = 0;
        while (ip < input.Length)
        {
            int ctrl = input[ip++];
            int len = ctrl < MAX_LIT ? ctrl + 1 : ctrl >> 5;
            if (op + MAX_REF + MAX_LIT > output.Length) Array.Resize(ref output, output.Length * 2);
            if (ctrl < MAX_LIT)
            {
                Array.Copy(input, ip, output, op, len);
                ip += len;
                op += len;
                continue;
            }
            if (len == 7) len += input[ip++];
            int rf = op - ((ctrl & 0x1f) << 8) - input[ip++] - 1;
            for (len += 2; len > 0; len--) output[op++] = output[rf++];
        }
        Array.Resize(ref output, op);
        return output;
    }
}
