/*
 * Reads big-endian integers and UTF-8 strings with a two-byte length prefix from a stream, for the
 * bean LoadData methods.
 */
using System.IO;
using System.Text;

/// <summary>
/// 按大端序读取配置表二进制数据（与 Java 的 DataOutputStream 写出的格式一致）
/// </summary>
public class DataInputStream
{
    private Stream stream;

    public DataInputStream(Stream stream)
    {
        this.stream = stream;
    }

    /// <summary>
    /// 剩余可读字节数
    /// </summary>
    public long Available()
    {
        return stream.Length - stream.Position;
    }

    private byte[] ReadBytes(int count)
    {
        byte[] buf = new byte[count];
        int offset = 0;
        while (offset < count)
        {
            // Read may return fewer bytes than requested, so the loop keeps going. A return of 0
            // means the data ended early.
            int n = stream.Read(buf, offset, count - offset);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            offset += n;
        }
        return buf;
    }

    public int ReadInt()
    {
        byte[] b = ReadBytes(4);
        // Bytes 00 00 01 2C give 300. A first byte of 0x80 or higher gives a negative int.
        return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
    }

    /// <summary>
    /// 两字节长度 + UTF-8 字节
    /// </summary>
    public string ReadUTF()
    {
        byte[] b = ReadBytes(2);
        // A prefix of 00 05 reads the next five bytes as text, which caps each string at 65535
        // bytes.
        int len = (b[0] << 8) | b[1];
        return Encoding.UTF8.GetString(ReadBytes(len));
    }

    public void Close()
    {
        stream.Close();
    }
}
