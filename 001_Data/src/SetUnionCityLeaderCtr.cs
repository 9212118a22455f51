/*
 * Fetches the territory list for a target member, stores it with that member's id and pushes
 * SetUnionCityLeaderView when the response arrives. The view and its cells read list, userId and
 * view from this singleton, and reqAppointCityLeader sends the chosen tile.
 */
using Message;
using System.Collections.Generic;
using UnityEngine.Events;

public class SetUnionCityLeaderCtr : Controller<SetUnionCityLeaderCtr>
{
	public SetUnionCityLeaderView view;

	public List<TerritoryInfo> list;

	public long userId;

	public override void initService()
	{
		base.initService();
		addMsgReceiver<ResTerritoryWithTKYS>(resTerritoryWithTKYS);
	}

	public void openSetLeaderView(long userId)
	{
		// Stored before the request so the response, the view and the cells all use this id.
		this.userId = userId;
		sendMessage(new ReqTerritoryWithTKYS());
	}

	public void resTerritoryWithTKYS(RMessage msg)
	{
		ResTerritoryWithTKYS resTerritoryWithTKYS = msg.deserialize<ResTerritoryWithTKYS>();
		list = resTerritoryWithTKYS.territoryList;
		SingletonTemplate<UIMgr>.Singleton.PushView<SetUnionCityLeaderView>(true, LoadingType.invalid, null, true);
	}

	public void oneItemClick(TerritoryInfo info)
	{
		if (view != null && view.RootObject != null)
		{
			view.oneItemSelceted(info);
		}
	}

	public void reqAppointCityLeader(int tileId)
	{
		// Nothing is sent unless both ids are positive; userId is still 0 if openSetLeaderView
		// never ran.
		if (userId > 0 && tileId > 0)
		{
			ReqAppointCityLeader reqAppointCityLeader = new ReqAppointCityLeader();
			reqAppointCityLeader.userId = userId;
			reqAppointCityLeader.tileId = tileId;
			sendMessage(reqAppointCityLeader);
		}
	}
}
