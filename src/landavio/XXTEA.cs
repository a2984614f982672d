/*
 * XXTEA cipher over byte arrays, exposed to Lua. Encrypt packs the data into little-endian 32-bit
 * words, appends the original byte length as an extra word, enciphers them with the UTF-8 key
 * padded with zeros to four words, and returns every word as bytes. Decrypt reverses these steps
 * and uses the trailing length word to drop the padding. Only the key's first 16 bytes take part,
 * since the key index stays between 0 and 3.
 */
using System;
using System.Text;
using UnityEngine;
using XLua;
namespace landavio
{
	[LuaCallCSharp(XLua.GenFlag.No)]
	public static class XXTEA
	{
		public static byte[] Encrypt(byte[] bytData, string key)
		{
			var bytKey = System.Text.Encoding.UTF8.GetBytes(key);
			return ToByteArray(Encrypt(ToUInt32Array(bytData, true), ToUInt32Array(bytKey, false)), false);
		}
		
		public static byte[] Decrypt(byte[] bytData, string key)
		{
			var bytKey = Encoding.UTF8.GetBytes(key);
			return ToByteArray(Decrypt(ToUInt32Array(bytData, false), ToUInt32Array(bytKey, false)), true);
		}
		
		// 加密算法
		static uint[] Encrypt(uint[] v, uint[] k)
		{
			int n = v.Length - 1;
			// Fewer than two words are returned unchanged. Empty input becomes a single length
			// word, while 1 to 4 bytes plus the length word already make two words.
			if (n < 1)
			{
				return v;
			}
			if (k.Length < 4)
			{
				var key = new uint[4];
				k.CopyTo(key, 0);
				k = key;
			}
			uint z = v[n];
			uint y = v[0];
			uint delta = 0x9E3779B9;
			
			uint sum = 0;
			uint e;
			
			int p;
			// Rounds = 6 + 52 / word count: 2 words give 6 + 26 = 32 rounds, and 14 words give 6 +
			// 3 = 9.
			int q = 6 + 52 / (n + 1);
			while (q-- > 0)
			{
				sum += delta;
				e = (sum >> 2) & 3;
				
				for (p = 0; p < n; p++)
				{
					y = v[p + 1];
					z = v[p] += (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^e] ^ z);
				}
				
				y = v[0];
				z = v[n] += (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
			}
			return v;
		}
		
		// 解密算法
		static uint[] Decrypt(uint[] v, uint[] k)
		{
			int n = v.Length - 1;
			if (n < 1)
			{
				return v;
			}
			if (k.Length < 4)
			{
				var key = new uint[4];
				k.CopyTo(key, 0);
				k = key;
			}
			uint z = v[n];
			uint y = v[0];
			uint delta = 0x9E3779B9;
			
			uint e,sum;
			int p;
			int q = 6 + 52 / (n + 1);
			
			// The product wraps modulo 2^32 and equals the final encryption sum, so counting down
			// by delta reaches 0 after the same number of rounds.
			sum = (uint)(q * delta);
			while (sum != 0)
			{
				e = (sum >> 2) & 3;
				
				for (p = n; p > 0; p--)
				{
					z = v[p - 1];
					y = v[p] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
					
				}
				
				z = v[n];
				y = v[0] -= (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
				
				sum -= delta;
			}
			return v;
		}
        // 转换类方法，转换字符串和字节数组
		static uint[] ToUInt32Array(byte[] Data, bool IncludeLength)
		{
			// Rounds the byte count up to whole words (5 bytes give 2 words), plus one word for
			// the length when requested. Byte i lands in word i/4 at bit 8*(i%4).
			int n = ((Data.Length & 3) == 0) ? (Data.Length >> 2) : ((Data.Length >> 2) + 1);
			uint[] result;
			
			if (IncludeLength)
			{
				result = new uint[n + 1];
				result[n] = (uint)Data.Length;
			}
			else
			{
				result = new uint[n];
			}
			n = Data.Length;
			for (int i = 0; i < n; ++i)
			{
				result[i >> 2] |= (uint)Data[i] << ((i & 3) << 3);
			}
			return result;
		}
        
		static byte[] ToByteArray(uint[] Data, bool IncludeLength)
		{
			int n;
			if (IncludeLength)
			{
				// The last word holds the original byte count, so the result leaves out both the
				// padding and the length word.
				n = (int)Data[Data.Length - 1];
			}
			else
			{
				n = Data.Length << 2;
			}
			var result = new byte[n];
			for (int i = 0; i < n; ++i)
			{
				result[i] = (byte)(Data[i >> 2] >> ((i & 3) << 3));
			}
			return result;
		}
	}
}
