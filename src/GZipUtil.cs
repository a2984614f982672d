/*
 * Compresses UTF-8 text into a SharpZipLib deflate stream and inflates such bytes back.
 * Decompression returns raw bytes, so callers decode the text themselves.
 */
using UnityEngine;

using System.IO;
using System.Text;

using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class GZipUtil
{

    /// <summary>
    /// 压缩字符串
    /// </summary>
    public static byte[] CompressString(string rawData)
    {

        MemoryStream ms = new MemoryStream();
        DeflaterOutputStream zipStream = new DeflaterOutputStream(ms);

        byte[] bts = System.Text.Encoding.UTF8.GetBytes(rawData);
        zipStream.Write(bts, 0, bts.Length);
        zipStream.Finish();
        zipStream.Close();
        // ToArray still works after Close, because a closed memory stream keeps its contents
        // readable.
        byte[] zipData = ms.ToArray();
        return zipData;
    }

    /// <summary>
    /// 解压字符串
    /// </summary>
    public static byte[] DecompressString(byte[] data)
    {

        MemoryStream ms = new MemoryStream(data);
        InflaterInputStream zipStream = new InflaterInputStream(ms);
        MemoryStream outBuffer = new MemoryStream();
        int size1 = (int)ms.Length;
        // Reads in chunks as large as the compressed input until Read returns 0, appending each
        // chunk to the output.
        byte[] block = new byte[size1];
        while (true)
        {
            int bytesRead = zipStream.Read(block, 0, block.Length);
            if (bytesRead <= 0)
                break;
            else
                outBuffer.Write(block, 0, bytesRead);
        }

        zipStream.Close();
        return outBuffer.ToArray();
    }

}
