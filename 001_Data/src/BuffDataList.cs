/*
 * Keeps a static table of buff configuration rows, filled once by the static constructor on first
 * use of BuffDataList, and finds a row by id with a linear scan from the start of the list.
 */
using System.Collections.Generic;

public class BuffDataList

{
    static BuffDataList()
    {
        bufflist = new List<BuffData>
		{
			new BuffData{ id=500001,actionLevel=0,showLevel=10,buffName="弱化",showPosType=1,isBuff=0,canDisperse=0,skillID=0,effectID =0,res_icon=string.Empty},
		};

    }
    public static List<BuffData> bufflist;
    /// <summary>
    /// 通过ID取数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static BuffData GetBuffDataByID(int id)
    {
        for (int i = 0; i < bufflist.Count; i++)
        {
            // The first match wins, so a duplicated id hides any later rows with the same id.
            if (id == bufflist[i].id)
            {
                return bufflist[i];
            }
        }
        // An unknown id logs an error and yields null, so callers need a null check.
        UnityEngine.Debug.LogError("Can not find BrushPointData by ID:" + id);
        return null;
    }
}

public class BuffData
{
    public int id;
    public int actionLevel;
    public int showLevel;
    public int showPosType;
    public string buffName;
    public int isBuff;
    public int canDisperse;
    public int skillID;
    public int effectID;
    public string res_icon;
}
