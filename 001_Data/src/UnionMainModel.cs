/*
 * Holds the union main screen's loaded union detail and log list; updataUnionLev changes level and
 * exp only when a detail exists.
 */
using System.Collections.Generic;
using Message;

public class UnionMainModel
{
    public UnionDetailInfo unionDetailInfo;
    public List<UnionLog> logList;

    public UnionMainModel() { }

    public void updataUnionLev(int lev, int exp)
    {
        if (unionDetailInfo != null)
        {
            unionDetailInfo.level = lev;
            unionDetailInfo.exp = exp;
        }
    }   

}
