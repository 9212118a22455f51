/// <summary>
/// 事件的model
/// </summary>
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// Groups the client's event lookups; the constructor creates all five dictionaries empty, so
/// callers can add entries without null checks.
/// </summary>
public class EventModel
{
	public Dictionary<string, MarchEvtModel> marchEventDic { get; set; }

	public Dictionary<long, MapBuildEvent> mapBuildEventDic { get; set; }

	public Dictionary<long, CityBuildEvent> cityBuildEventDic { get; set; }

	public Dictionary<long, DraftEvent> draftEventDic { get; set; }

    public Dictionary<int, SoldierEvent> SoldierEventDic { get; set; }

	public EventModel()
	{
		marchEventDic = new Dictionary<string, MarchEvtModel>();
		mapBuildEventDic = new Dictionary<long, MapBuildEvent>();
		cityBuildEventDic = new Dictionary<long, CityBuildEvent>();
		draftEventDic = new Dictionary<long, DraftEvent>();
		SoldierEventDic = new Dictionary<int, SoldierEvent>();
	}
}

/// <summary>
/// 行军事件MODEL
/// </summary>
public class MarchEvtModel
{
	/// <summary>
	/// Stays own until update runs setEvtBelong.
	/// </summary>
	private EnumEvtBelong belong = EnumEvtBelong.own;

	//是否为屯田、圈地、清剿 并且是主事件
	public bool isShouldCreateAttachEvt;
	public bool isDurabilityEvent;
	public bool isHaveCountDown;
	public bool isMainEvt;
	/// <summary>
	/// The map point the event is shown at. The init methods set it, and for main events
	/// setIsDurabilityEvent recomputes it.
	/// </summary>
	public Vector2 handleCoord;

	public EnumEvtBelong Belong
	{
		get { return belong; }
		set { belong = value; }
	}

	public MarchEvtModel()
	{

	}

	public MarchEvent evtSD;

	public string evtStatusTxt
	{
		get
		{
			// Returns an empty string until update has supplied evtSD.
			return evtSD == null ? string.Empty : getEventStatusStr(evtSD.type);
		}
	}

	public void initAttachEvt(MarchEvent marchEvt, Vector2 handleCoord)
	{
		this.handleCoord = handleCoord;
		// isMainEvt must be false before update, so the given coordinate is not overwritten and no
		// attached events are requested.
		isMainEvt = false;
		update(marchEvt);

	}

	public void initMainEvt(MarchEvent marchEvt)
	{
		// For a main event, update recomputes handleCoord, so this end point is only kept for
		// durable event types.
		handleCoord = marchEvt.endPoint.pointToVec2();
		isMainEvt = true;
		update(marchEvt);
	}
	
	public void update(MarchEvent marchEvt)
    {
		// evtSD must be stored first, because setIsDurabilityEvent reads it when recomputing
		// handleCoord.
		evtSD = marchEvt;
		setEvtBelong(evtSD.userId, evtSD.unionId);
		setIsDurabilityEvent(evtSD);

		MarchEvtType evtType = marchEvt.type;
		// Only a main event of type quarter, tuntian or sweeping asks for attached events.
		isShouldCreateAttachEvt = (evtType == MarchEvtType.evtQuartere ||
							evtType == MarchEvtType.evtTunTian ||
							evtType == MarchEvtType.evtSweeping) && isMainEvt;
	}

	private void setIsDurabilityEvent(MarchEvent marchEvt)
	{
		if (marchEvt.type == MarchEvtType.evtFightDraw ||
			marchEvt.type == MarchEvtType.evtQuartere ||
			marchEvt.type == MarchEvtType.evtTunTian ||
			marchEvt.type == MarchEvtType.evtTraining ||
			marchEvt.type == MarchEvtType.evtDispatch)
		{
			isDurabilityEvent = true;
		}
		else
		{
			isDurabilityEvent = false;
		}

		// For a main tuntian event this is true. Quarter and dispatch are durable but still get no
		// countdown.
		isHaveCountDown = isDurabilityEvent && marchEvt.type != MarchEvtType.evtQuartere && marchEvt.type != MarchEvtType.evtDispatch && isMainEvt;

		if (isMainEvt)
		{
			// Non-durable events are placed at their start point; durable ones at their end point.
			handleCoord = !isDurabilityEvent ? evtSD.startPoint.pointToVec2() : evtSD.endPoint.pointToVec2();
		}

	}

	private void setEvtBelong(long evtUserId, long unionId)
	{
		// The checks run in order: own user first, then no union means other, then the player's
		// own union. When unionId is non-zero, user.myUnion must be set.
		if (SingletonEx<DataMgr>.Singleton.user.userId == evtUserId)
		{
			Belong = EnumEvtBelong.own;
		}
		else if (unionId == 0)
		{
			Belong = EnumEvtBelong.other;
		}
		else if (unionId == SingletonEx<DataMgr>.Singleton.user.myUnion.unionId)
		{
			Belong = EnumEvtBelong.union;
		}
		else
		{
			UnionRelationType rt = SingletonEx<DataMgr>.Singleton.getUnionRelation(unionId);
			// Peace, good and bad all map to other; any other relation value leaves Belong as it
			// was before.
			switch (rt)
			{
				case UnionRelationType.peace:
					Belong = EnumEvtBelong.other;
					break;
				case UnionRelationType.good:
					Belong = EnumEvtBelong.other;
					break;
				case UnionRelationType.bad:
					Belong = EnumEvtBelong.other;
					break;
			}
		}
	}

	private string getEventStatusStr(MarchEvtType type)
	{
		string str = string.Empty;

		switch (type)
		{
			case MarchEvtType.evtGoOut:
				str = BeanFactory.getLanguageContent(10004);
				break;
			case MarchEvtType.evtGoBack:
				str = BeanFactory.getLanguageContent(30047);
				break;
			// The over state has no text; types not listed fall back to language id 30001.
			case MarchEvtType.eveOver:
				str = string.Empty;
				break;
			case MarchEvtType.evtFightDraw:
				str = BeanFactory.getLanguageContent(20241);
				break;
			case MarchEvtType.evtTunTian:
				str = BeanFactory.getLanguageContent(30049);
				break;
			case MarchEvtType.evtTraining:
				str = BeanFactory.getLanguageContent(30050);
				break;
			case MarchEvtType.evtSweeping:
				str = BeanFactory.getLanguageContent(20242);
				break;
			case MarchEvtType.evtQuartere:
				str = BeanFactory.getLanguageContent(30046);
				break;
			case MarchEvtType.evtDispatch:
				str = BeanFactory.getLanguageContent(30048);
				break;
			case MarchEvtType.evtDiscovery:
				str = BeanFactory.getLanguageContent(20243);
				break;
			default:
				str = BeanFactory.getLanguageContent(30001);
				break;
		}

		return str;

	}
}
