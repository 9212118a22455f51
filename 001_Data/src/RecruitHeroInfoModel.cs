/*
 * Recruit state: auto option off, autoLev 1 and an empty RecruitInfo map keyed by long.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

public class RecruitHeroInfoModel
{
	public bool isAutoFJ;

	public int autoLev;

	public Dictionary<long, RecruitInfo> infoDic;

	public RecruitHeroInfoModel()
	{
		isAutoFJ = false;
		autoLev = 1;
		infoDic = new Dictionary<long, RecruitInfo>();
	}
}
