/*
 * Holds a static table of AI configuration rows, filled once by the static constructor on first
 * use of AIDataList, and looks a row up by cid with a linear scan. A missing cid logs an error and
 * returns null, so callers must check the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AIDataList
{

    static AIDataList()
    {
        ailist = new List<AIData>
		{
			new AIData{ cid =1000 ,isMove =0 ,patrol =0 ,patrolValue =0 ,alert =0 ,alertValue =0 ,backrange =-1 ,bloodRatio =0 ,number =-1 ,targetposX =0 ,targetposY =0 ,targetposZ =0},
		};
    }
    public static List<AIData> ailist;

    public static AIData GetAIDataByID(int cid)
    {
        // The first matching row is returned, so a duplicated cid hides any later rows.
        for (int i = 0; i < ailist.Count; i++)
        {
            if (ailist[i].cid == cid)
                return ailist[i];
        }
        Debug.LogError("Can not find AIData by ID:" + cid);
        return null;
    }
}

public class AIData
{
    public int cid;
    public int isMove;
    public int patrol;
    public int patrolValue;
    public int alert;
    public int alertValue;
    public int backrange;
    public int bloodRatio;
    public int number;
    public double targetposX;
    public double targetposY;
    public double targetposZ;
}
