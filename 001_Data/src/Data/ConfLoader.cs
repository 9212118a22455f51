/*
 * Opens the password-protected zip of config tables and hands out each entry as an in-memory
 * stream. init must run before getStreamByteName. Until it does, or when the file is missing,
 * every lookup returns null.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 配置表包（abcd.bytes，带密码的 zip）读取
/// </summary>
public class ConfLoader : SingletonTemplate<ConfLoader>
{
    public static string ConfFileName = "abcd.bytes";

    private ZipFile zipFile;

    public void init(string password)
    {
        // Closing any earlier archive first lets init be called again without keeping the old
        // archive open.
        kill();
        string path = IOTools.getResPath(ConfFileName);
        if (!File.Exists(path))
        {
            Logger.err("找不到配置包：" + path);
            return;
        }
        zipFile = new ZipFile(path);
        zipFile.Password = password;
    }

    public Stream getStreamByteName(string name)
    {
        if (zipFile == null)
        {
            return null;
        }
        ZipEntry entry = zipFile.GetEntry(name);
        if (entry == null)
        {
            return null;
        }
        // Copying the whole entry gives a seekable stream with a known Length, which
        // DataInputStream.Available depends on.
        MemoryStream ms = new MemoryStream();
        using (Stream s = zipFile.GetInputStream(entry))
        {
            s.CopyTo(ms);
        }
        // CopyTo leaves Position at the end, so without this reset Available would report 0 and no
        // rows would load.
        ms.Position = 0;
        return ms;
    }

    public void kill()
    {
        if (zipFile != null)
        {
            zipFile.Close();
            zipFile = null;
        }
    }
}
