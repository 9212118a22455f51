/*
 * Unpacks a zip archive held in memory into a list of name and byte pairs. ReadAllABFile reads
 * entries in archive order, skips directory entries, and keeps only the file name part of each
 * entry path.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 解开下载的资源压缩包, 得到其中每个文件
/// </summary>
public class ABFileComboTool
{
    byte[] content;

    public ABFileComboTool(byte[] content)
    {
        this.content = content;
    }

    public List<TempABFile> ReadAllABFile()
    {
        List<TempABFile> list = new List<TempABFile>();
        try
        {
            using (ZipInputStream zip = new ZipInputStream(new MemoryStream(content)))
            {
                ZipEntry entry;
                while ((entry = zip.GetNextEntry()) != null)
                {
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    MemoryStream ms = new MemoryStream();
                    zip.CopyTo(ms);
                    TempABFile file = new TempABFile();
                    // Folder parts of the path are dropped, so files with the same name in
                    // different folders end up with equal names in the list.
                    file.name = Path.GetFileName(entry.Name);
                    file.data = ms.ToArray();
                    list.Add(file);
                }
            }
        }
        catch (System.Exception e)
        {
            Logger.err("resource package broken: " + e.Message);
            // Any read error empties the list, so callers get either every file or none.
            list.Clear();
        }
        return list;
    }
}
