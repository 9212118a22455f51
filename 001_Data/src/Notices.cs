/*
 * Holds the notice list read from JSON. Both load overloads deserialize a NoticesListJsonData with
 * JsonUtility and take its Notice list. Any exception is logged and a fresh empty Notices is
 * returned instead, so each call returns an object. The byte overload first turns the bytes into
 * text with ToolsExEVDATO.wwwBytesToString.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Notices
{
    public List<NoticeJsonData> Notice;

    public Notices()
    {
        Notice = new List<NoticeJsonData>();
    }

    public static Notices load(byte[] p)
    {
        try
        {
            Notices ret = new Notices();
            string json = ToolsExEVDATO.wwwBytesToString(p);
            NoticesListJsonData localInfo = JsonUtility.FromJson<NoticesListJsonData>(json);
            ret.Notice = localInfo.Notice;
            return ret;
        }
        catch (System.Exception err)
        {
            Logger.err(err.ToString());
            return new Notices();
        }
    }
    public static Notices load(string Json)
    {
        try
        {
            Notices ret = new Notices();
            // A null or empty string skips parsing and yields the empty list from the constructor.
            if (!string.IsNullOrEmpty(Json))
            {
                NoticesListJsonData localInfo = JsonUtility.FromJson<NoticesListJsonData>(Json);
                ret.Notice = localInfo.Notice;
            }
            return ret;
        }
        catch (System.Exception err)
        {
            Logger.err(err.ToString());
            return new Notices();
        }
    }
}
