/*
 * Holds the join view's state: cached union list, opening tab index, tip-panel flag.
 */
using Message;
using System.Collections.Generic;
using UnityEngine;

public class JoinUnionModel
{
    //联盟列表数据
    public List<UnionItemInfo> unionList;
    //应该打开默认选择的toggle,对应(创建联盟tog，加入联盟tog，个人邀请联盟tog)
    public int curToIdx;
    //是否打开显示提示面板
    public bool isShowTip;
}
