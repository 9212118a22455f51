/*
 * Relays server traffic and refresh requests to the personal info view that assigns itself to the
 * public view field on load. Every forwarding method does nothing while no view is assigned. Rank
 * is a round trip: reqPersonalRank sends the request, and the handler registered in initService
 * passes the returned rank to the view.
 */
using Message;
using UnityEngine;

public class PersonalInfoCtr : Controller<PersonalInfoCtr>
{
	public PersonalInfoView view;
	
	public override void initService()
	{
		this.addMsgReceiver<ResPersonalRank>(rsPersonalRank);
	}

	public void refreshTerritory()
	{
		if (view != null) {
			view.refreshLingdiPanel ();
		}
	}

	#region 改变个性宣言
	public void onModifySuc()
	{
		if (view != null) {
			view.onModifySuc ();
		}
	}
	#endregion

	#region 收税加成

	public void refreshResPanel(ResResourceBonus res)
	{
		if (view != null) {
			view.displayResPanel (res);
		}
	}

	#endregion

	#region 个人排名
	public void reqPersonalRank()
	{
		ReqPersonalRank reqPersonalRank = new ReqPersonalRank ();
		sendMessage (reqPersonalRank);
	}

	/// <summary>
	/// The rank is dropped unless the view and its root object still exist, so a response that
	/// arrives after the screen is gone changes nothing.
	/// </summary>
	public void rsPersonalRank(RMessage msg)
	{
		ResPersonalRank resPersonalRank = msg.deserialize<ResPersonalRank> ();
		if (view != null && view.RootObject != null) {
			view.updateRank (resPersonalRank.rank);
		}
	}
	#endregion

	public void closeView()
	{
		// Pops the view through UIMgr only while it is loaded.
		if (view != null && view.RootObject != null) {
			SingletonTemplate<UIMgr>.Singleton.PopView<PersonalInfoView>(false, null);
		}
	}
}
