/*
 * Serializable shapes that JsonUtility fills from notice and login log JSON; field names must
 * match the keys exactly, including the capitalised Notice list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 一条游戏公告
/// </summary>
[Serializable]
public class NoticeJsonData
{
    public int index;
    public string title;
    public string content;
    public string languageStr;
}

/// <summary>
/// 公告列表文件的内容
/// </summary>
[Serializable]
public class NoticesListJsonData
{
    public List<NoticeJsonData> Notice = new List<NoticeJsonData>();
}

/// <summary>
/// 登录日志列表
/// </summary>
[Serializable]
public class LoginLogList
{
    public List<string> logs = new List<string>();
}
