/*
 * Static helpers and extension methods shared by UI and map code. Time helpers format second
 * counts through hms and measure remaining or elapsed time against the server-corrected clock in
 * TimeUtils. Text helpers build Unity rich-text color tags and replace language ids in server
 * strings with BeanFactory text. Grid helpers treat cells as integer coordinates and build square
 * rings by Chebyshev distance, tree helpers search Transforms depth-first, and DOTween helpers
 * animate panels. Player-data and union checks read the current user from DataMgr on every call,
 * and strFilte masks nothing until loadSensitive has filled the word list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Data.Beans;
using Data.Containers;
using DG.Tweening;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// 通用工具：时间格式、坐标、查找节点与组件、界面动效、玩家数据的常用判断
/// </summary>
public static class ToolsEx
{
    /// <summary>
    /// Each member maps to one permission column in hasUnionRight, and setJob is granted by any of
    /// the three appoint columns.
    /// </summary>
    public enum UnionRightType
    {
        quitUnion,
        breakUnion,
        inviteMember,
        memberApply,
        kickMember,
        setJob,
        sendMail,
        mark,
        notice,
        contribute,
        declaredWar,
        waijiao,
    }

    /// <summary>
    /// Buttons checked by hasJobBtnRight, each against one appoint or transfer column.
    /// </summary>
    public enum EnumJobBtnType
    {
        cityLeaderBtn,
        leaderBtn,
        SecondLeaderBtn,
        officeBtn,
    }

    public enum BtnImageType
    {
        normal,
        getAward,
    }

    /// <summary>
    /// One unseeded generator shared by GetRandom, so its values differ between runs, unlike those
    /// of GetSameRandom.
    /// </summary>
    static Random mRandom = new Random();
    /// <summary>
    /// Filled by loadSensitive and read by strFilte; while it is empty, strFilte returns text
    /// unchanged.
    /// </summary>
    static List<string> mSensitiveWords = new List<string>();

    #region 时间

    /// <summary>
    /// Negative input shows as 00:00:00, and hours are not wrapped at 24: 90061 gives 25:01:01.
    /// </summary>
    static string hms(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// 秒数转为 时:分:秒
    /// </summary>
    public static string CoverttoCountdown(this int seconds)
    {
        return hms(seconds);
    }

    public static string CoverttoCountdown(this long seconds)
    {
        return hms(seconds);
    }

    /// <summary>
    /// 秒数转为 天 时:分:秒（不足一天不显示天）
    /// </summary>
    public static string CoverttoCountdownWithDay(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long days = seconds / 86400;
        // Only a full day adds the prefix. 90061 gives 1 day and a remainder of 3661, so "1d
        // 01:01:01", while 86399 stays "23:59:59".
        return days > 0 ? days + "d " + hms(seconds % 86400) : hms(seconds);
    }

    public static string ConverttoData(int seconds)
    {
        // Uses the same clock format as CoverttoCountdown, so 3661 gives 01:01:01.
        return hms(seconds);
    }

    /// <summary>
    /// 距结束时刻（毫秒）还剩的秒数
    /// </summary>
    public static long getRemainTime(this long endTime)
    {
        // Integer division truncates toward zero, so 1500 ms left gives 1 and 1500 ms past the end
        // gives -1; negative results are not clamped.
        return (endTime - TimeUtils.currentMilliseconds()) / 1000;
    }

    /// <summary>
    /// 从开始时刻（毫秒）起已过的秒数
    /// </summary>
    public static long getUsedTime(long startTime)
    {
        // A start time in the future yields a negative result.
        return (TimeUtils.currentMilliseconds() - startTime) / 1000;
    }

    /// <summary>
    /// 毫秒时间戳（字符串）转为本地时间
    /// </summary>
    public static DateTime coverttoDatetime(string milliseconds)
    {
        // Convert.ToInt64 throws on non-numeric text. The result is in the device time zone,
        // unlike TimeInfoMgr.Now, which is UTC.
        return DateTimeOffset.FromUnixTimeMilliseconds(Convert.ToInt64(milliseconds)).LocalDateTime;
    }

    public static string coverttoDatetimeStr(this string milliseconds)
    {
        return coverttoDatetime(milliseconds).ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>
    /// 活动起止时间
    /// </summary>
    public static string coverttoDatetimeZoneStr(long startTime, long endTime)
    {
        // Both ends are formatted in the device time zone with the same pattern and joined by " ~
        // ".
        return coverttoDatetime(startTime.ToString()).ToString("yyyy-MM-dd HH:mm") + " ~ " + coverttoDatetime(endTime.ToString()).ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>
    /// 邮件时间：当天只显示时分，否则显示日期
    /// </summary>
    public static string getTimeStr(long milliseconds)
    {
        DateTime time = coverttoDatetime(milliseconds.ToString());
        // Whether the time is today is judged by the device clock, not the server-corrected one.
        return time.Date == DateTime.Now.Date ? time.ToString("HH:mm") : time.ToString("yyyy-MM-dd");
    }

    #endregion

    #region 数字与文本

    /// <summary>
    /// 大数缩写：K、M
    /// </summary>
    public static string intTransformStringKTM(this long num)
    {
        // K starts only at 10000, so 9999 stays "9999", 12345 gives "12.3K" and 2500000 gives
        // "2.5M". Negative numbers follow the same thresholds by absolute value.
        if (Math.Abs(num) >= 1000000)
        {
            return (num / 1000000f).ToString("0.#") + "M";
        }
        if (Math.Abs(num) >= 10000)
        {
            return (num / 1000f).ToString("0.#") + "K";
        }
        return num.ToString();
    }

    public static string intTransformStringKTM(this int num)
    {
        return intTransformStringKTM((long)num);
    }

    /// <summary>
    /// 小数去掉末尾的 0
    /// </summary>
    public static string GetNumberString(this float value)
    {
        // Keeps at most two decimals and drops trailing zeros: 1.50 gives "1.5", 2.0 gives "2",
        // and 3.456 gives "3.46".
        return value.ToString("0.##");
    }

    /// <summary>
    /// 数值变化：增加为绿色 +n，减少为红色 -n
    /// </summary>
    public static string getFlashTextWithColor(this int value)
    {
        // Zero falls to the red branch and shows "0", and negative values keep their own minus
        // sign.
        return value > 0 ? ("+" + value).getColorTextWithColor(ColorEx.greenNormal) : value.ToString().getColorTextWithColor(ColorEx.redNormal);
    }

    public static int ToIntValue(this EventTypeEnum evt)
    {
        return (int)evt;
    }

    public static string getColorTextWithColor(this string text, Color color)
    {
        // The hex code comes from colorHex, so the alpha of color is ignored.
        return "<color=#" + colorHex(color) + ">" + text + "</color>";
    }

    static string colorHex(Color color)
    {
        // Each channel is clamped to 0..1, scaled to 255 and truncated: (1, 0.5, 0) gives 255,
        // 127, 0, that is "FF7F00".
        return string.Format("{0:X2}{1:X2}{2:X2}", (int)(Mathf.Clamp01(color.r) * 255), (int)(Mathf.Clamp01(color.g) * 255), (int)(Mathf.Clamp01(color.b) * 255));
    }

    public static string removeColorStr(string text)
    {
        // Removes only opening and closing color tags; other rich-text tags stay in the text.
        return Regex.Replace(text, "</?color[^>]*>", string.Empty);
    }

    /// <summary>
    /// 服务器发来的文本：内容为语言 id（可带 | 分隔的参数）时换成对应语言
    /// </summary>
    public static string getServerToClientStr(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        // A numeric first field is a language id and the remaining fields are its arguments, so
        // "1001|abc|5" looks up 1001 with the arguments "abc" and "5".
        string[] parts = text.Split('|');
        int languageId;
        if (!int.TryParse(parts[0], out languageId))
        {
            // Text that does not start with a number is returned as sent, separators included.
            return text;
        }
        string content = BeanFactory.getLanguageContent(languageId);
        if (parts.Length == 1)
        {
            return content;
        }
        object[] args = new object[parts.Length - 1];
        // Copies every field after the id, keeping their order.
        Array.Copy(parts, 1, args, 0, args.Length);
        return content.format(languageId, args);
    }

    /// <summary>
    /// 服务器文本数据：有语言 id 时用语言表文本并代入参数（参数类型 1 为语言 id），否则用原文
    /// </summary>
    public static string getServerToClientStr(this ServerWordData word)
    {
        if (word == null)
        {
            return string.Empty;
        }
        // A language id of zero or less means content already holds the final text.
        if (word.languageId <= 0)
        {
            return word.content;
        }
        object[] args = new object[word.parms.Count];
        for (int i = 0; i < args.Length; i++)
        {
            LanguageParmDate parm = word.parms[i];
            int id;
            // A type-1 parameter with numeric text is replaced by that language entry. Any other
            // parameter, including a type-1 one that does not parse, is passed through as text.
            args[i] = parm.type == 1 && int.TryParse(parm.parm, out id) ? BeanFactory.getLanguageContent(id) : parm.parm;
        }
        return BeanFactory.getLanguageContent(word.languageId).format(word.languageId, args);
    }

    public static int[] splitStringToIntArray(this string text, char separator)
    {
        return text.splitToIntArray(separator);
    }

    /// <summary>
    /// 读入敏感词表
    /// </summary>
    public static void loadSensitive()
    {
        // Clearing first lets a reload replace the list instead of appending duplicates.
        mSensitiveWords.Clear();
        foreach (t_sensitive_wordBean bean in GameDataManager.Instance.t_sensitive_wordContainer.getList())
        {
            // Empty names are skipped because every string contains the empty string and
            // String.Replace throws on an empty old value.
            if (!string.IsNullOrEmpty(bean.t_name))
            {
                mSensitiveWords.Add(bean.t_name);
            }
        }
    }

    /// <summary>
    /// 敏感词替换为 *
    /// </summary>
    public static string strFilte(string text)
    {
        // Words are applied in table order, and each word sees the text as left by earlier ones.
        // Matching is ordinal and case-sensitive. Every match becomes as many asterisks as it has
        // characters, so the length of the text does not change.
        foreach (string word in mSensitiveWords)
        {
            if (text.Contains(word))
            {
                text = text.Replace(word, new string('*', word.Length));
            }
        }
        return text;
    }

    public static void setTogTextColor(Text text, bool isOn)
    {
        // Selected toggles use white, and the others use the normal blue text color.
        text.color = isOn ? Color.white : ColorEx.buleTextNormal;
    }

    #endregion

    #region 随机

    public static int GetRandom(int min, int max)
    {
        // max is exclusive, so GetRandom(1, 6) returns 1 to 5.
        return mRandom.Next(min, max);
    }

    /// <summary>
    /// 同一种子得到同一结果（战斗回放两端一致）
    /// </summary>
    public static int GetSameRandom(int min, int max, int seed)
    {
        // Random.Next throws when min exceeds max, so an empty or inverted range returns min
        // instead.
        if (max <= min)
        {
            return min;
        }
        // A fresh generator per call makes the result depend only on seed, min and max. Calling
        // twice with the same arguments gives the same value, not the next value of a sequence.
        return new Random(seed).Next(min, max);
    }

    public static int GetSameRandomeInBattle(int min, int max, long seed)
    {
        // The remainder folds a long seed into int range, so int.MaxValue + 5 becomes 5; a
        // negative seed stays negative.
        return GetSameRandom(min, max, (int)(seed % int.MaxValue));
    }

    #endregion

    #region 坐标

    public static Vector2 pointToVec2(this Point point)
    {
        return new Vector2(point.x, point.y);
    }

    public static bool isEqualCoord(this Vector2 a, Vector2 b)
    {
        // Compares truncated integer parts, so (3.9, 2) equals (3.1, 2), and -0.5 and 0.5 both
        // count as 0.
        return (int)a.x == (int)b.x && (int)a.y == (int)b.y;
    }

    public static bool isEqualCoord(this Point a, Vector2 b)
    {
        // A null point never matches.
        return a != null && a.x == (int)b.x && a.y == (int)b.y;
    }

    public static bool isEqualCoord(this Vector2 a, Point b)
    {
        return isEqualCoord(b, a);
    }

    public static bool isEqualCoord(this Point a, Point b)
    {
        return a != null && b != null && a.x == b.x && a.y == b.y;
    }

    public static string coordToString(this Vector2 coord)
    {
        // Coordinates are truncated, so (12.7, 3.2) prints "(12,3)".
        return "(" + (int)coord.x + "," + (int)coord.y + ")";
    }

    public static string coordToString(this Point coord)
    {
        return "(" + coord.x + "," + coord.y + ")";
    }

    /// <summary>
    /// 输入的坐标文本 "x,y"（可带括号）转为坐标；不是坐标时为 (-1,-1)
    /// </summary>
    public static Vector2 stringToCoord(this string text)
    {
        // Takes the first two runs of digits with anything non-digit between them, so "(12, 34)"
        // and "12 34" both give (12, 34). Minus signs are ignored, so "-5,7" gives (5, 7).
        Match m = Regex.Match(text, @"(\d+)\D+(\d+)");
        if (!m.Success)
        {
            return new Vector2(-1, -1);
        }
        return new Vector2(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
    }

    /// <summary>
    /// 地块的种类：城市中心、城区、兵站、堡垒、哨所、障碍，资源地按等级
    /// </summary>
    public static mapTileType getMapTileType(this MapTileInfo info)
    {
        RegionMapManager map = RegionMapManager.Singleton;
        // The switch below handles the res, BingZhan, BaoLei, ShaoSuo and ZhangAi types, and every
        // other type falls through to the city checks.
        TileTypeEnum type = map.GetMapElementTypeById(info.elementType);
        switch (type)
        {
            case TileTypeEnum.res:
                t_landNameBean bean = BeanFactory.getLandNameBeanById(info.elementType);
                int level = bean == null ? 1 : bean.level;
                // Levels count backward from res1: level 1 gives res1, level 3 gives the member
                // two below res1, and level 10 or more gives res10. A missing land-name row counts
                // as level 1, and levels below 1 are raised to 1.
                return level >= 10 ? mapTileType.res10 : (mapTileType)((int)mapTileType.res1 + 1 - Math.Max(1, level));
            case TileTypeEnum.BingZhan:
                return mapTileType.bingzhan;
            case TileTypeEnum.BaoLei:
                return mapTileType.baolei;
            case TileTypeEnum.ShaoSuo:
                return mapTileType.shaosuo;
            case TileTypeEnum.ZhangAi:
                return mapTileType.barrier;
        }
        // Tiles in a city's surrounding area are chengqu whatever their element type.
        if (map.getCityTileType(info.elementType) == EnumCityTileType.around)
        {
            return mapTileType.chengqu;
        }
        // ZhuJiDi gives zhucheng, and every remaining type gives fencheng.
        return type == TileTypeEnum.ZhuJiDi ? mapTileType.zhucheng : mapTileType.fencheng;
    }

    public static string coordToKey(int starId, Point coord)
    {
        // Keys join the star and the cell as "starId_x_y", so star 3 at (10, 20) gives "3_10_20".
        // The Vector2 overload truncates, so both overloads give the same key for whole-number
        // coordinates.
        return starId + "_" + coord.x + "_" + coord.y;
    }

    public static string coordToKey(int starId, Vector2 coord)
    {
        return starId + "_" + (int)coord.x + "_" + (int)coord.y;
    }

    public static float getDistance(Vector2 from, Vector2 to)
    {
        // Straight-line distance, unlike the step count of getMarchDistance.
        return Vector2.Distance(from, to);
    }

    /// <summary>
    /// 城市到目标格的距离
    /// </summary>
    public static float getDistance(this CityTroopItem item, Vector2 to)
    {
        return getDistance(item.city.coord.pointToVec2(), to);
    }

    /// <summary>
    /// 行军距离：格子为菱形排布，按横纵两向的最大步数计
    /// </summary>
    public static float getMarchDistance(Vector2 from, Vector2 to)
    {
        // Chebyshev distance: from (0, 0) to (3, 5) is 5 steps.
        return Mathf.Max(Mathf.Abs(to.x - from.x), Mathf.Abs(to.y - from.y));
    }

    /// <summary>
    /// 以 center 为中心、第 ring 圈上的格子
    /// </summary>
    public static List<Vector2> getOutRing(Point center, int ring)
    {
        return getOutRing(center.pointToVec2(), ring);
    }

    public static List<Vector2> getOutRing(Vector2 center, int ring)
    {
        List<Vector2> list = new List<Vector2>();
        // Ring 0 or a negative ring gives just the center.
        if (ring <= 0)
        {
            list.Add(center);
            return list;
        }
        for (int dx = -ring; dx <= ring; dx++)
        {
            for (int dy = -ring; dy <= ring; dy++)
            {
                // Keeps only cells whose Chebyshev distance is exactly ring, which is the border
                // of a square 2·ring+1 cells wide and holds 8·ring cells. Ring 2 gives 16 cells,
                // ordered by dx and then by dy.
                if (Math.Max(Math.Abs(dx), Math.Abs(dy)) == ring)
                {
                    list.Add(new Vector2(center.x + dx, center.y + dy));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 第 1 圈到第 ring 圈上的所有格子
    /// </summary>
    public static List<Vector2> getAllOutRing(Point center, int ring)
    {
        List<Vector2> list = new List<Vector2>();
        // Starts at ring 1, so the center is left out and ring 0 or less gives an empty list. The
        // total is 4·ring·(ring+1) cells, so ring 2 gives 24.
        for (int i = 1; i <= ring; i++)
        {
            list.AddRange(getOutRing(center, i));
        }
        return list;
    }

    /// <summary>
    /// 以当前地图中心为准、屏幕范围内格子的 key
    /// </summary>
    public static List<int> getPosKeyList()
    {
        List<int> list = new List<int>();
        Vector2 center = RegionMapManager.Singleton.RecordCenterCoord;
        // The star id is taken once, from the center, and used for every cell.
        int starId = RegionMapManager.Singleton.getStarIdByCoord(center);
        // Rings 0 to 5 cover an 11 × 11 square: 1 + 8 + 16 + 24 + 32 + 40 = 121 keys.
        for (int ring = 0; ring <= 5; ring++)
        {
            foreach (Vector2 pos in getOutRing(center, ring))
            {
                list.Add(SingletonEx<DataMgr>.Singleton.coordToKey(starId, (int)pos.x, (int)pos.y));
            }
        }
        return list;
    }

    /// <summary>
    /// from 到 to 的逆时针角度，0~360
    /// </summary>
    public static float angle_360(Vector2 from, Vector2 to)
    {
        // Atan2 of the cross and dot products gives the signed angle in -180..180, and negative
        // angles are shifted up: from (1, 0) to (0, -1) is -90, returned as 270.
        double angle = Math.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * 180.0 / Math.PI;
        return (float)(angle < 0 ? angle + 360.0 : angle);
    }

    /// <summary>
    /// 让 trans 在平面上朝向目标点
    /// </summary>
    public static Quaternion SetForwardtoTarget(Transform trans, Vector3 target)
    {
        Vector3 dir = target - trans.position;
        // Only x and y of the direction count, giving a rotation about z measured from the +x
        // axis, and a target at the same position gives 0. The rotation is returned, not applied
        // to trans.
        float angle = angle_360(new Vector2(1, 0), new Vector2(dir.x, dir.y));
        return Quaternion.Euler(0f, 0f, angle);
    }

    public static Vector2 screenSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// 小地图面板与当前星系地图（格数）的横纵比例
    /// </summary>
    public static Vector2 getSmallMapScale(this Vector2 panelSize)
    {
        t_starDesBean bean = BeanFactory.getStarDesBean(RegionMapManager.Singleton.getStarIdByCoord(RegionMapManager.Singleton.RecordCenterCoord));
        // A missing star row or a non-positive map size returns (1, 1), so nothing is divided by
        // zero. Otherwise a 200 × 100 panel over a 400 × 200 map gives (0.5, 0.5).
        if (bean == null || bean.xLength <= 0 || bean.yLength <= 0)
        {
            return Vector2.one;
        }
        return new Vector2(panelSize.x / bean.xLength, panelSize.y / bean.yLength);
    }

    #endregion

    #region 节点与组件

    /// <summary>
    /// 按名字在子孙中找节点
    /// </summary>
    public static GameObject FindGameObject(this GameObject root, string name)
    {
        // findChild does not test root itself. If it finds nothing, Transform.Find is tried, which
        // also accepts a slash-separated path such as "a/b".
        Transform found = findChild(root.transform, name) ?? root.transform.Find(name);
        return found == null ? null : found.gameObject;
    }

    static Transform findChild(Transform parent, string name)
    {
        // The search is depth-first: a child's whole subtree is searched before its next sibling,
        // so the first match in that order wins, not necessarily the shallowest.
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = findChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 子孙中第一个 T；给了名字时取该名字节点上的 T
    /// </summary>
    public static T FindScriptInChild<T>(this GameObject root, string name = null) where T : Component
    {
        // Without a name, GetComponentInChildren checks root and its active descendants; with a
        // name, only the named node is checked.
        if (string.IsNullOrEmpty(name))
        {
            return root.GetComponentInChildren<T>();
        }
        GameObject go = FindGameObject(root, name);
        return go == null ? null : go.GetComponent<T>();
    }

    public static T FindScriptInChildren<T>(this GameObject root) where T : Component
    {
        return root.GetComponentInChildren<T>();
    }

    public static T FindScriptInChilds<T>(this GameObject root, string name) where T : Component
    {
        return FindScriptInChild<T>(root, name);
    }

    public static List<T> FindScriptInChilds<T>(this GameObject root) where T : Component
    {
        return FindScriptsInChild<T>(root);
    }

    /// <summary>
    /// 自身的 T，没有再找子孙
    /// </summary>
    public static T FindScriptSelf_Children<T>(this GameObject root) where T : Component
    {
        T comp = root.GetComponent<T>();
        return comp != null ? comp : root.GetComponentInChildren<T>();
    }

    public static List<T> FindScriptsInChild<T>(this GameObject root) where T : Component
    {
        // Passing true includes inactive objects, unlike the single-result lookups.
        return new List<T>(root.GetComponentsInChildren<T>(true));
    }

    /// <summary>
    /// 特效下所有粒子中最长的播放时间
    /// </summary>
    public static float ParticleSystemLength(this Transform root)
    {
        float length = 0f;
        foreach (ParticleSystem ps in root.GetComponentsInChildren<ParticleSystem>(true))
        {
            // Takes duration plus start delay for each system and keeps the longest, inactive
            // systems included; a tree without particle systems gives 0.
            length = Mathf.Max(length, ps.duration + ps.startDelay);
        }
        return length;
    }

    public static void AutoSetUIProperty<T>(T target, GameObject root)
    {
        UIView.BindFields(target, root);
    }

    #endregion

    #region 界面

    /// <summary>
    /// 从小放大弹出
    /// </summary>
    public static void showViewWithAni(this GameObject go, UnityAction onComplete = null)
    {
        go.SetActive(true);
        // The object is activated before the tween, then grows from 0.8 to full scale over 0.2 s;
        // a null callback is tolerated.
        go.transform.localScale = Vector3.one * 0.8f;
        go.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// 缩小后隐藏
    /// </summary>
    public static void hideViewWithAni(this GameObject go, UnityAction onComplete = null)
    {
        go.transform.DOScale(Vector3.one * 0.8f, 0.2f).OnComplete(() =>
        {
            go.SetActive(false);
            // Scale is reset after hiding, so the object is at full size when it is next activated
            // by other means.
            go.transform.localScale = Vector3.one;
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// 列表子项从 startIndex 起依次淡入
    /// </summary>
    public static void displayCell(int startIndex, Transform content, Transform view, float timeScale, float duration)
    {
        for (int i = startIndex; i < content.childCount; i++)
        {
            Transform cell = content.GetChild(i);
            if (!cell.gameObject.activeSelf)
            {
                continue;
            }
            // A CanvasGroup is added where missing, and alpha is set to 0 at once so each cell
            // stays hidden until its fade starts.
            CanvasGroup group = cell.gameObject.getOrAddComponent<CanvasGroup>();
            group.alpha = 0f;
            // The delay counts from startIndex including skipped inactive cells, so a hidden cell
            // leaves a gap. With timeScale 1, the cell three after startIndex starts after 0.15 s.
            group.DOFade(1f, duration * timeScale).SetDelay((i - startIndex) * 0.05f * timeScale);
        }
    }

    /// <summary>
    /// 文本做成可点的链接：下划线与文字等宽，点击回调
    /// </summary>
    public static void CreateTxtLink(Text text, Text underLine, UnityAction onClick)
    {
        // The underscore count follows the character count of the text without color tags, with at
        // least one underscore.
        underLine.text = new string('_', Mathf.Max(1, removeColorStr(text.text).Length));
        // With no callback, only the underline changes and any existing button listeners stay.
        if (onClick == null) return;
        Button btn = text.gameObject.getOrAddComponent<Button>();
        // Runtime listeners are cleared first so repeated calls do not stack callbacks.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(onClick);
    }

    /// <summary>
    /// 文本中第一个坐标 (x,y)；没有返回 null
    /// </summary>
    public static Point getPointInText(Text text, bool withStar)
    {
        // Unlike stringToCoord, this needs parentheses and a comma: "go to (12, 34)" gives x 12
        // and y 34. Color tags are stripped first so they cannot split the match.
        Match m = Regex.Match(removeColorStr(text.text), @"\((\d+)\s*,\s*(\d+)\)");
        if (!m.Success)
        {
            return null;
        }
        Point point = new Point();
        point.x = int.Parse(m.Groups[1].Value);
        point.y = int.Parse(m.Groups[2].Value);
        if (withStar)
        {
            // starId is set only when withStar is true.
            point.starId = RegionMapManager.Singleton.getStarIdByCoord(new Vector2(point.x, point.y));
        }
        return point;
    }

    /// <summary>
    /// 按两城距离显示远近：同一星系显示格数，否则显示星系名
    /// </summary>
    public static void setDesWithDistance(Image bg, Text txt, int starId, Vector2 coord, int selfStarId, Vector2 selfCoord)
    {
        if (starId == selfStarId)
        {
            // On the same star, the march distance is shown truncated to a whole number; on
            // another star, that star's name is shown, or nothing if the star row is missing. The
            // background is shown in both cases.
            txt.text = ((int)getMarchDistance(coord, selfCoord)).ToString();
        }
        else
        {
            t_starDesBean bean = BeanFactory.getStarDesBean(starId);
            txt.text = bean == null ? string.Empty : bean.name;
        }
        bg.gameObject.SetActive(true);
    }

    public static string getBtnImgName(BtnImageType type)
    {
        // getAward uses the second sprite, and any other type uses the first.
        return type == BtnImageType.getAward ? "tongyong_anniu2" : "tongyong_anniu1";
    }

    /// <summary>
    /// 战报结果图：1 胜利 2 失败 其他平局
    /// </summary>
    public static string battleReportResult(int resultType)
    {
        switch (resultType)
        {
            case 1:
                return "zhanbao_shengli";
            case 2:
                return "zhanbao_shibai";
            default:
                return "zhanbao_pingju";
        }
    }

    #endregion

    #region 玩家数据

    static UserModel user
    {
        // Read on every access, so the helpers always see the user object DataMgr currently holds.
        get { return SingletonEx<DataMgr>.Singleton.user; }
    }

    public static bool isCanUseToken(int cost)
    {
        // A balance equal to cost is enough.
        return user.token >= cost;
    }

    public static bool isCanBuyToken(int cost)
    {
        // True when the balance plus cost stays at or below the value of config entry 191.
        return user.token + cost <= BeanFactory.getAnythingBean(191).value;
    }

    /// <summary>
    /// 钻石够用返回真；不够时提示
    /// </summary>
    public static bool ShowIsCanUseToken(int cost, UnityAction onNotEnough = null)
    {
        if (isCanUseToken(cost))
        {
            return true;
        }
        // Shows a 2-second notice from the language table, then runs the optional callback; there
        // is no notice when the balance is enough.
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10229), 2f, true);
        if (onNotEnough != null)
        {
            onNotEnough();
        }
        return false;
    }

    /// <summary>
    /// 技能经验将超上限时弹确认框，确认后执行 onSure；返回是否弹了框
    /// </summary>
    public static bool ShowSkillExpOver(UnityAction onSure)
    {
        // Below the threshold, nothing is shown and onSure is not run, so on false the caller must
        // continue by itself. Otherwise onSure is handed to the dialog's setOk and true is
        // returned at once.
        if (user.skillExp < BeanFactory.getAnythingBean(192).value)
        {
            return false;
        }
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(19801063), PopupBtnType.DoubleBtn).setOk(null, onSure);
        return true;
    }

    /// <summary>
    /// 加速所需钻石：每分钟 1 颗，不足一分钟按一分钟
    /// </summary>
    public static int getUpgradeNeedMoney(this int seconds)
    {
        if (seconds <= 0)
        {
            return 0;
        }
        // Rounds up to whole minutes: 1 s and 60 s cost 1, and 61 s costs 2. Zero or negative time
        // costs nothing.
        return (seconds + 59) / 60;
    }

    public static int getUpgradeNeedMoney(this long seconds)
    {
        return getUpgradeNeedMoney((int)seconds);
    }

    public static string getResImageName(EnumResourceType type)
    {
        // The icon id is the EnumResourceType value plus 1, while the resType overload uses its
        // value directly.
        return BeanFactory.getIconNameBeanById((int)type + 1).pic;
    }

    public static string getResImageName(resType type)
    {
        return BeanFactory.getIconNameBeanById((int)type).pic;
    }

    /// <summary>
    /// Only steel, crystal, H and water are read, and any other type counts as 0.
    /// </summary>
    public static int getResNum(EnumResourceType type)
    {
        switch (type)
        {
            case EnumResourceType.steel:
                return user.steel;
            case EnumResourceType.crystal:
                return user.crystal;
            case EnumResourceType.H:
                return user.H;
            case EnumResourceType.water:
                return user.water;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 资源达到仓库上限时用红色
    /// </summary>
    public static string getResLimitColor(long value)
    {
        // Returns only the opening tag, which the caller must close with </color>. A value at or
        // above user.warehouse is red, and anything lower is white.
        return value >= user.warehouse ? "<color=#" + colorHex(ColorEx.redNormal) + ">" : "<color=white>";
    }

    public static string getMainViewResLimitColor(long value)
    {
        // Same rule as getResLimitColor, but below the limit the tag uses the normal blue text
        // color.
        return value >= user.warehouse ? "<color=#" + colorHex(ColorEx.redNormal) + ">" : "<color=#" + colorHex(ColorEx.buleTextNormal) + ">";
    }

    // the markets (building type 614) built in the player's cities
    public static int getMarketNum()
    {
        int num = 0;
        foreach (Dictionary<int, City> cities in SingletonEx<DataMgr>.Singleton.cityDic.Values)
        {
            foreach (City city in cities.Values)
            {
                foreach (Building b in city.buildingList)
                {
                    // The last two digits must be nonzero, so 61403 counts and 61400 does not.
                    // Every city in every inner map of cityDic is visited.
                    if (b.cId / 100 == 614 && b.cId % 100 > 0) num++;
                }
            }
        }
        return num;
    }

    public static int getFenchengLimit()
    {
        return BeanFactory.getAnythingBean(122).value;
    }

    public static int getYaosaiLimit()
    {
        return BeanFactory.getAnythingBean(123).value;
    }

    #endregion

    #region 联盟

    static UnionJobType myJob
    {
        get { return user.myUnion.unionJobType; }
    }

    /// <summary>
    /// 当前职位是否有该联盟权限（联盟权限表以职位 +1 为 id）
    /// </summary>
    public static bool hasUnionRight(UnionRightType type)
    {
        // Without a union, or with a non-positive union id, every right is denied; a missing
        // rights row also denies all.
        if (user.myUnion == null || user.myUnion.unionId <= 0)
        {
            return false;
        }
        t_union_rightBean bean = BeanFactory.getUnionRightBean((int)myJob + 1);
        if (bean == null)
        {
            return false;
        }
        switch (type)
        {
            // A flag grants a right only when it equals exactly 1.
            case UnionRightType.quitUnion: return bean.quit == 1;
            case UnionRightType.breakUnion: return bean.dissolve == 1;
            case UnionRightType.inviteMember: return bean.invite == 1;
            case UnionRightType.memberApply: return bean.join == 1;
            case UnionRightType.kickMember: return bean.kick == 1;
            case UnionRightType.setJob: return bean.appoint_officer == 1 || bean.appoint_deputy == 1 || bean.appoint_executive == 1;
            case UnionRightType.sendMail: return bean.mail == 1;
            case UnionRightType.mark: return bean.mark == 1;
            case UnionRightType.notice: return bean.notice == 1;
            case UnionRightType.contribute: return bean.donate == 1;
            case UnionRightType.declaredWar: return bean.declare == 1;
            case UnionRightType.waijiao: return bean.diplomacy == 1;
        }
        return false;
    }

    /// <summary>
    /// 任命按钮：盟主可任命城主、转让盟主、任命副盟主与官员；副盟主只能任命官员
    /// </summary>
    public static bool hasJobBtnRight(EnumJobBtnType type)
    {
        t_union_rightBean bean = BeanFactory.getUnionRightBean((int)myJob + 1);
        if (bean == null)
        {
            return false;
        }
        // Each button reads one column of the rights row at job value + 1, and a missing row
        // denies every button.
        switch (type)
        {
            case EnumJobBtnType.cityLeaderBtn: return bean.appoint_executive == 1;
            case EnumJobBtnType.leaderBtn: return bean.transfer == 1;
            case EnumJobBtnType.SecondLeaderBtn: return bean.appoint_deputy == 1;
            case EnumJobBtnType.officeBtn: return bean.appoint_officer == 1;
        }
        return false;
    }

    public static string getUnionJobStr(UnionJobType job)
    {
        switch (job)
        {
            case UnionJobType.leader: return BeanFactory.getLanguageContent(19809010);
            case UnionJobType.secondLeader: return BeanFactory.getLanguageContent(19809011);
            case UnionJobType.officer: return BeanFactory.getLanguageContent(19809012);
            // Any job other than the three named ones gets the shared default text.
            default: return BeanFactory.getLanguageContent(19809013);
        }
    }

    /// <summary>
    /// 联盟外交关系名
    /// </summary>
    public static string getRelationStr(UnionRelationType relation)
    {
        switch (relation)
        {
            case UnionRelationType.good: return BeanFactory.getLanguageContent(19809021);
            case UnionRelationType.bad: return BeanFactory.getLanguageContent(19809022);
            // Any relation other than good or bad uses the shared text of entry 10300.
            default: return BeanFactory.getLanguageContent(10300);
        }
    }

    #endregion

    #region 城市、英雄、士兵

    public static string getCityName(this City city)
    {
        // Falls back from the city's own name to the NPC city row at its coordinate and star, then
        // to "(x,y)".
        if (!string.IsNullOrEmpty(city.name))
        {
            return city.name;
        }
        t_npcCityInfoBean bean = BeanFactory.getNPCCityInfoByCoord(city.coord.pointToVec2(), city.starId);
        return bean != null ? bean.name : city.coord.coordToString();
    }

    /// <summary>
    /// 城中各部队的兵力合计
    /// </summary>
    public static int getCurCityBingli(CityTroopItem item)
    {
        int total = 0;
        foreach (TroopItem troop in item.troops)
        {
            total += troop.totalSoldier;
        }
        return total;
    }

    public static List<t_npcCityInfoBean> getCurStarCities(int starId)
    {
        List<t_npcCityInfoBean> list = new List<t_npcCityInfoBean>();
        foreach (t_npcCityInfoBean bean in GameDataManager.Instance.t_npcCityInfoContainer.getMap().Values)
        {
            // starId is a comma list, and only its first entry is compared as text, so "3,5"
            // matches star 3 but not 5, and "03" would not match 3.
            if (!string.IsNullOrEmpty(bean.starId) && bean.starId.split(',')[0] == starId.ToString())
            {
                list.Add(bean);
            }
        }
        return list;
    }

    public static string getStarBgAndSelect(int starId)
    {
        t_starDesBean bean = BeanFactory.getStarDesBean(starId);
        return bean == null ? string.Empty : bean.icon;
    }

    static int expPerLevel
    {
        // At least 1, so the level loops always end even when the config value is 0 or negative.
        get { return Math.Max(1, BeanFactory.getAnythingBean(124).value); }
    }

    /// <summary>
    /// 英雄等级：每级所需经验为 等级 × 基础经验
    /// </summary>
    public static int getHeroLv(int exp, int cId)
    {
        int level = 1;
        int need = expPerLevel;
        // The cost grows with each level: with base 100, level 1→2 takes 100 and 2→3 takes 200. So
        // exp 350 spends 100 and then 200 and stops at level 3 with 50 left.
        while (exp >= need)
        {
            exp -= need;
            level++;
            need = level * expPerLevel;
        }
        return level;
    }

    /// <summary>
    /// 当前等级内的经验：value 为已有，limit + 1 为本级所需
    /// </summary>
    public static VLimit getHeroExp(int exp, int cId)
    {
        int level = 1;
        int need = expPerLevel;
        while (exp >= need)
        {
            exp -= need;
            level++;
            need = level * expPerLevel;
        }
        VLimit progress = new VLimit();
        progress.value = exp;
        // Runs the same loop as getHeroLv: exp 350 with base 100 gives value 50 and limit 299.
        progress.limit = need - 1;
        return progress;
    }

    /// <summary>
    /// 等级上限随进阶次数提高
    /// </summary>
    public static int getHeroLvLimit(int advanceCount)
    {
        // A base cap plus one fixed increment per advance, both from config: with 40 and 10, two
        // advances give 60.
        return BeanFactory.getAnythingBean(125).value + advanceCount * BeanFactory.getAnythingBean(126).value;
    }

    /// <summary>
    /// 进阶次数上限：品质越高越多
    /// </summary>
    public static int getAdvanceLimit(int rank)
    {
        // The limit equals the rank itself, so rank 3 allows 3 advances.
        return rank;
    }

    public static string getHeroQualityImageName(this int rank)
    {
        return "hero_pinzhi" + rank;
    }

    public static string getHeroQualityName(int rank)
    {
        // Quality names use consecutive language ids, so rank 2 reads 19815062.
        return BeanFactory.getLanguageContent(19815060 + rank);
    }

    public static string getSkillOrHeroQualityName(this int quality)
    {
        return getHeroQualityName(quality);
    }

    /// <summary>
    /// 按品质着色的品质名
    /// </summary>
    public static string getSkillQualityColorName(this int quality)
    {
        return getSkillOrHeroQualityName(quality).getColorTextWithColor(qualityColor(quality));
    }

    /// <summary>
    /// 带兵上限：等级 × 每级带兵数，城市的部队加成另计
    /// </summary>
    public static int getSoldierLimit(int level, City city)
    {
        // With level 5, a per-level value of 200 and a city buff of 100 troops, the limit is 1100.
        // Without a city or a buff, nothing is added.
        int limit = level * BeanFactory.getAnythingBean(127).value;
        if (city != null)
        {
            CityBuff buff = SingletonEx<DataMgr>.Singleton.getCityBuff(city.uId);
            if (buff != null)
            {
                limit += buff.troopsCount;
            }
        }
        return limit;
    }

    public static string getSoldierTypeName(int arms)
    {
        return BeanFactory.getLanguageContent(19801140 + arms);
    }

    /// <summary>
    /// 英雄属性：(基础比例 + 成长 × (等级-1) + 成长 × 进阶次数 + 兵种属性) / 10000，同 TroopModel
    /// </summary>
    public static string propertyText(int level, int ratio, int grow, int soldierValue, c_HeroData hero)
    {
        int advanceValue = 0;
        if (hero.heroSD != null)
        {
            advanceValue = hero.heroSD.advancedCount * grow;
        }
        // The sum is divided as integers, so 25999 gives 2. Advances count only when heroSD is
        // present.
        int value = (ratio + grow * (level - 1) + advanceValue + soldierValue) / 10000;
        return value.ToString();
    }

    /// <summary>
    /// 空闲（不在任何部队中）的英雄返回假
    /// </summary>
    public static bool isHeroInTroop(Hero hero)
    {
        return hero.troopId > 0;
    }

    /// <summary>
    /// 各兵种是否有可升级的士兵（按兵种顺序）
    /// </summary>
    public static List<bool> judgeSoldierCanUpgrade()
    {
        List<bool> list = new List<bool>();
        foreach (int type in Const.soldieTypes)
        {
            bool can = false;
            foreach (t_soldierBean bean in BeanFactory.getSoldierBeanByType(type))
            {
                // A type counts as upgradable when any of its rows above level 1 costs no more
                // titanium than the player's steel. The list follows the order of
                // Const.soldieTypes.
                if (user.steel >= bean.titanium && bean.level > 1)
                {
                    can = true;
                    break;
                }
            }
            list.Add(can);
        }
        return list;
    }

    /// <summary>
    /// 出征兵力与守军对比的提示：兵力不足守军时给出提示语 id，否则 0
    /// </summary>
    public static int getChuzhengTipId(int soldierNum, int guardNum)
    {
        // No guards, or a force at least equal to them, gives 0.
        if (guardNum <= 0 || soldierNum >= guardNum)
        {
            return 0;
        }
        // Below half the guard gives 10402, and half or more gives 10401: with 100 guards, 40
        // soldiers give 10402, and 50 or 60 give 10401.
        return soldierNum * 2 < guardNum ? 10402 : 10401;
    }

    /// <summary>
    /// 攻打类出征需要兵力提示
    /// </summary>
    public static bool getTroopWranTip(TileMenuButtonType btnType)
    {
        // Only ZhanLing, ZhenYa and jielue need the warning.
        return btnType == TileMenuButtonType.ZhanLing || btnType == TileMenuButtonType.ZhenYa || btnType == TileMenuButtonType.jielue;
    }

    public static string getRandomEvtTopModelName(MapRandomEvent evt)
    {
        return "randomevent_" + evt.cId + "_top";
    }

    public static string getRandomEvtDownModelName(MapRandomEvent evt)
    {
        return "randomevent_" + evt.cId + "_down";
    }

    /// <summary>
    /// 可研究该技能的英雄（技能研究表的英雄限制）
    /// </summary>
    public static List<t_herolistBean> getReseachHeroBySkillBaseId(int baseId)
    {
        List<t_herolistBean> list = new List<t_herolistBean>();
        t_skillResearchBean bean = BeanFactory.getSkillResearchBean(baseId);
        if (bean == null || string.IsNullOrEmpty(bean.armsLimit))
        {
            return list;
        }
        // armsLimit holds soldier types as well as hero ids: only the ids of t_herolist rows are heroes
        foreach (int heroId in bean.armsLimit.splitToIntArray('+'))
        {
            t_herolistBean hero;
            // Ids without a hero row are skipped, and the remaining ids keep their order and any
            // duplicates.
            if (GameDataManager.Instance.t_herolistContainer.getMap().TryGetValue(heroId, out hero))
            {
                list.Add(hero);
            }
        }
        return list;
    }

    public static string getSkillCategoryImageName(int type)
    {
        return "jineng_leixing" + type;
    }

    /// <summary>
    /// 按品质着色的技能名
    /// </summary>
    public static string getSkillColorName(t_skillBean skill)
    {
        return skill.name.getColorTextWithColor(qualityColor(skill.quality));
    }

    static Color qualityColor(int quality)
    {
        Color[] colors = { Color.white, ColorEx.greenNormal, ColorEx.blueNormal, ColorEx.orangeNormal, ColorEx.redNormal };
        // Quality 1 is white, 2 green, 3 blue, 4 orange, and 5 or above red; 0 or less is clamped
        // to white.
        return colors[Mathf.Clamp(quality - 1, 0, colors.Length - 1)];
    }

    #endregion

    #region 列表

    public static void add<T>(this List<T> list, T item)
    {
        list.Add(item);
    }

    public static bool isNone<T>(this List<T> list)
    {
        // A null list counts as empty, and as an extension method this can be called on a null
        // reference.
        return list == null || list.Count == 0;
    }

    /// <summary>
    /// 最小值
    /// </summary>
    public static float compareSmall(this List<float> list)
    {
        // The list must have at least one element, because list[0] throws on an empty list.
        float min = list[0];
        foreach (float value in list)
        {
            min = Mathf.Min(min, value);
        }
        return min;
    }

    #endregion
}
