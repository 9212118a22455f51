/*
 * Reads and writes JSON file lists in the Config directory under the application path, using
 * Json.NET. A FileListConfig holds a version range, a description and two arrays of FileEntry
 * records, each with a name, md5 and size. addFile loads the list, or starts an empty one if the
 * file is absent, drops entries with the same filename, appends the new entry and rewrites the
 * whole file. Four static wrappers each fix one file name. The local list is written whole, while
 * the three download lists grow one entry at a time through addFile.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// 文件列表中的一个文件
/// </summary>
public class FileEntry
{
    public string filename;
    public string md5;
    public int size;
}

/// <summary>
/// 资源文件列表 (FileList.json): 版本区间, 说明和文件
/// </summary>
public class FileListConfig
{
    public string fromVersion;
    public string toVersion;
    public string versionDes;
    public FileEntry[] files;
    public FileEntry[] cfg;

    public static FileListConfig load(string json)
    {
        // Empty or null text returns null rather than an empty list, so callers must check for
        // null.
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        return JsonConvert.DeserializeObject<FileListConfig>(json);
    }

    /// <summary>
    /// 读取包外 Config 目录下的文件列表, 没有时为 null
    /// </summary>
    public static FileListConfig readFile(string name)
    {
        // name is appended directly to mConfigPath, with no separator added.
        string path = GameConfig.getAppliactionPath + "/" + GameConfig.mConfigPath + name;
        return File.Exists(path) ? load(File.ReadAllText(path)) : null;
    }

    public static void writeFile(string name, FileListConfig config)
    {
        string path = GameConfig.getAppliactionPath + "/" + GameConfig.mConfigPath + name;
        // Overwrites the file with the serialized object. File.WriteAllText throws if the
        // directory does not exist.
        File.WriteAllText(path, JsonConvert.SerializeObject(config));
    }

    /// <summary>
    /// 把一个下载完成的文件记入列表 (同名的替换)
    /// </summary>
    public static void addFile(string name, FileEntry entry)
    {
        FileListConfig config = readFile(name) ?? new FileListConfig();
        // If the list has no files, an empty array is used as the starting point. The cfg array
        // and the version fields are kept as read.
        List<FileEntry> list = new List<FileEntry>(config.files ?? new FileEntry[0]);
        // For example, files a and b plus an incoming a with a new md5 end up as b, a: the
        // replaced entry moves to the end.
        list.RemoveAll(f => f.filename == entry.filename);
        list.Add(entry);
        config.files = list.ToArray();
        writeFile(name, config);
    }
}

/// <summary>
/// 上次完成的资源更新所用的文件列表
/// </summary>
public static class FileListConfigLocal
{
    const string FileName = "FileListLocal.json";

    public static FileListConfig Read()
    {
        return FileListConfig.readFile(FileName);
    }

    public static void Write(FileListConfig config)
    {
        FileListConfig.writeFile(FileName, config);
    }
}

/// <summary>
/// 已下载的资源文件
/// </summary>
public static class FileListConfigDownLocal
{
    const string FileName = "FileListDownLocal.json";

    public static FileListConfig Read()
    {
        return FileListConfig.readFile(FileName);
    }

    public static void Write(FileEntry entry)
    {
        FileListConfig.addFile(FileName, entry);
    }
}

/// <summary>
/// 已下载的分包资源文件
/// </summary>
public static class SubPackageFileListConfigDownLocal
{
    const string FileName = "SubPackageFileListDownLocal.json";

    public static FileListConfig Read()
    {
        return FileListConfig.readFile(FileName);
    }

    public static void Write(FileEntry entry)
    {
        FileListConfig.addFile(FileName, entry);
    }
}

/// <summary>
/// 已下载的地图资源文件
/// </summary>
public static class MapResFileListConfigDownLocal
{
    const string FileName = "MapResFileListDownLocal.json";

    public static FileListConfig Read()
    {
        return FileListConfig.readFile(FileName);
    }

    public static void Write(FileEntry entry)
    {
        FileListConfig.addFile(FileName, entry);
    }
}
