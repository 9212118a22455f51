/*
 * Holds the map-tag visibility setting. Two categories, keyed by smallbuildTagKey and
 * bigbuildTagKey, each list element types. _CurBuildTag is a string persisted under
 * CurBuildTagSet, and a category is hidden when its key is present in that string. isShowBuidTag
 * answers for a single element type, while setBuildTag edits the string and refreshes the region
 * map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data.Beans;
using Data.Containers;

public class SettingModel
{
    public const string smallbuildTagKey = "smallBuildTag#";
    public const string bigbuildTagKey = "bigBuildTag#";

    private List<int> smallBuildTagList;
    private List<int> BigBuildTagList;

    public Dictionary<string, List<int>> chooseTagDic;

    private string _CurBuildTag;

    public SettingModel()
    {

        smallBuildTagList = new List<int>()
        {
            150000,
            160000
        };

        BigBuildTagList = new List<int>()
        {
            170003,
            170004,
            170005,
            170006,
            170007,
            170008,
            170009,
            170010,
            180005,
            180006,
            180007,
            180008,
            180009,
            180010
        };

        _CurBuildTag = string.Empty;

        chooseTagDic = new Dictionary<string, List<int>>();
        chooseTagDic.Add(smallbuildTagKey, smallBuildTagList);
        chooseTagDic.Add(bigbuildTagKey, BigBuildTagList);

        _CurBuildTag = LocalPlayerPrefs.GetString("CurBuildTagSet",string.Empty);
        if (string.IsNullOrEmpty(_CurBuildTag))
        {
            // With nothing stored, the default string contains smallbuildTagKey, so small-category
            // tags start hidden. For example, isShowBuidTag(150000) is false and
            // isShowBuidTag(170003) is true.
            _CurBuildTag = "type:" + smallbuildTagKey;
            LocalPlayerPrefs.SetString("CurBuildTagSet", _CurBuildTag);
        }   
    }

    public bool IsHasTagType(string keyStr)
    {
        // A plain substring test on the stored string.
        if (!string.IsNullOrEmpty(_CurBuildTag) && _CurBuildTag.Contains(keyStr))
        {
            return true;
        }

        return false;
    }

    public void setBuildTag(string keyStr, bool isOn)
    {
        // Replace strips every copy of the key, and the key is re-added only when isOn is false,
        // so it appears at most once. For example, setBuildTag(smallbuildTagKey, true) turns
        // "type:smallBuildTag#" into "type:".
        _CurBuildTag = _CurBuildTag.Replace(keyStr, string.Empty);
        if (isOn == false)
        {
            _CurBuildTag += keyStr;
        }

        LocalPlayerPrefs.SetString("CurBuildTagSet", _CurBuildTag);

        RegionMapManager.Singleton.showInfoTagWithSetting();
    }

    public bool isShowBuidTag(int elementType)
    {
        List<int> tempList = new List<int>();

        if (IsHasTagType(SettingModel.smallbuildTagKey) && chooseTagDic.TryGetValue(SettingModel.smallbuildTagKey, out tempList)
            && tempList.Contains(elementType))
        {
            return false;
        }

        if (IsHasTagType(SettingModel.bigbuildTagKey) && chooseTagDic.TryGetValue(SettingModel.bigbuildTagKey, out tempList)
            && tempList.Contains(elementType))
        {
            return false;
        }

        return true;
    }
}
