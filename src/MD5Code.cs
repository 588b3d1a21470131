/*
 * Encodes a string into a shifted 6-bit text form and decodes it back. Encode turns the
 * Encoding.Default bytes into one value per 6 bits, packs any leftover 2 or 4 bits into a final
 * value, then adds 0x3c to each. Decode subtracts 0x3c, regroups each 4 values into 3 bytes, and
 * rebuilds the tail from the result length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

public class MD5Code
{
    public static string Encode(string source)
    {
        byte[] soruceBytes = System.Text.Encoding.Default.GetBytes(source);
        byte[] resultBytes;
        if (soruceBytes.Length % 3 == 0)
        {
            // Four values per three bytes plus one for a partial group: 3 bytes give 4, 4 bytes
            // give 6, 5 bytes give 7.
            resultBytes = new byte[soruceBytes.Length * 4 / 3]; 
        }
        else
        {
            resultBytes = new byte[soruceBytes.Length * 4 / 3 + 1];
        }
        byte[] valueBytes = new byte[1];
        BitArray oldBits = new BitArray(soruceBytes);
        BitArray valueBits = new BitArray(6);
        // BitArray puts each byte's lowest bit first, so this flips the bits within each byte to
        // read the stream most significant bit first.
        BitArray reverOldBits = new BitArray(oldBits.Length);
        for (int i = 0, j = oldBits.Length / 8; i < j; i++)
        {
            for (int m = 7; m >= 0; m--)
            {
                reverOldBits[i * 8 + m] = oldBits[i * 8 + 7 - m];
            }
        }
        // Only whole 6-bit windows are read here: 4 bytes (32 bits) give 5 values, leaving 2 bits
        // for the tail step below.
        for (int i = 0, j = oldBits.Length / 6; i < j; i++)
        {
            for (int m = 0; m < 6; m++)
            {
                valueBits[5 - m] = reverOldBits[i * 6 + m]; //valueBits 代表的是一个 6 bit 的byte // 逆序 这是一个循环
            }
            valueBits.CopyTo(valueBytes, 0);
            resultBytes[i] = valueBytes[0]; 
        }
        if (soruceBytes.Length % 3 == 1)
        {
            // The leftover low 2 bits move to bits 5 and 4; the byte cast drops the high bits,
            // e.g. 0x03 becomes 0xC0 then 0x30.
            resultBytes[resultBytes.Length - 1] = (byte)((byte)(soruceBytes[soruceBytes.Length - 1] << 6) >> 2);
        }
        else if (soruceBytes.Length % 3 == 2)
        {
            resultBytes[resultBytes.Length - 1] = (byte)((byte)(soruceBytes[soruceBytes.Length - 1] << 4) >> 2);
        }
        for (int i = 0; i < resultBytes.Length; i++)
        {
            // Maps each 0 to 63 value into 60 to 123 before the bytes are turned back into text.
            resultBytes[i] = (byte)(resultBytes[i] + 0x3c);
        }
        return System.Text.Encoding.Default.GetString(resultBytes);
    }

    public static string Decode(string source)
    {
        byte[] soruceBytes = System.Text.Encoding.Default.GetBytes(source);
        // Three bytes per four values, rounded down: 4 values give 3, 6 give 4, 7 give 5.
        byte[] resultBytes = new byte[soruceBytes.Length * 3 / 4];
        for (int i = 0; i < soruceBytes.Length; i++)
        {
            soruceBytes[i] = (byte)(soruceBytes[i] - 0x3c);
        }
        for (int i = 0, j = soruceBytes.Length / 4; i < j; i++)	// 四个byte合成3个byte
        {
            resultBytes[i * 3] = (byte)((byte)(soruceBytes[i * 4] << 2) + (byte)(soruceBytes[i * 4 + 1] >> 4));
            resultBytes[i * 3 + 1] = (byte)((byte)(soruceBytes[i * 4 + 1] << 4) + (byte)(soruceBytes[i * 4 + 2] >> 2));
            resultBytes[i * 3 + 2] = (byte)((byte)(soruceBytes[i * 4 + 2] << 6) + (byte)(soruceBytes[i * 4 + 3]));
        }
        if (resultBytes.Length % 3 == 2) // 说明加密前是原文是 3N - 1 个byte 
        {
            resultBytes[resultBytes.Length - 2] = (byte)((byte)(soruceBytes[soruceBytes.Length - 3] << 2) + (byte)(soruceBytes[soruceBytes.Length - 2] >> 4));
            resultBytes[resultBytes.Length - 1] = (byte)((byte)(soruceBytes[soruceBytes.Length - 2] << 4) + (byte)(soruceBytes[soruceBytes.Length - 1] >> 2));
        }
        else if (resultBytes.Length % 3 == 1) // 说明加密前是原文是 3N - 2 个byte
        {
            resultBytes[resultBytes.Length - 1] = (byte)((byte)(soruceBytes[soruceBytes.Length - 2] << 2) + (byte)(soruceBytes[soruceBytes.Length - 1] >> 4));
        }
        return System.Text.Encoding.Default.GetString(resultBytes);

    }
}
