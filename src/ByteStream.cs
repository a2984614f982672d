using System.IO;

/// <summary>
/// The socket's send and receive buffer: a MemoryStream with big-endian ints, as HttpRequest's
/// headers are. Append adds at the end and leaves the read position where it is.
/// </summary>
public class ByteStream : MemoryStream
{
    /// <summary>
    /// Bytes left to read from the current position.
    /// </summary>
    public long Avilable
    {
        get { return Length - Position; }
    }

    public void WritInt(int value)
    {
        WriteByte((byte)(value >> 24));
        WriteByte((byte)(value >> 16));
        WriteByte((byte)(value >> 8));
        WriteByte((byte)value);
    }

    public int ReadInt()
    {
        var bytes = ReadBytes(4);
        return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
    }

    public byte[] ReadBytes(int count)
    {
        var bytes = new byte[count];
        System.Array.Copy(GetBuffer(), Position, bytes, 0, count);
        Position += count;
        return bytes;
    }

    public void Append(byte[] bytes, int offset, int count)
    {
        var position = Position;
        Seek(0, SeekOrigin.End);
        Write(bytes, offset, count);
        Position = position;
    }

    public void SeekToBegin()
    {
        Position = 0;
    }

    public void SeekOffest(long offset)
    {
        Seek(offset, SeekOrigin.Current);
    }

    /// <summary>
    /// Keeps only the unread bytes, moved to the start, so a packet split across reads waits whole.
    /// </summary>
    public void ConvertToAvilable()
    {
        var rest = ReadBytes((int)Avilable);
        Clear();
        Write(rest, 0, rest.Length);
        Position = 0;
    }

    public void Clear()
    {
        SetLength(0);
        Position = 0;
    }
}
