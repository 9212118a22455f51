/*
 * Chooses, at init, between a scripted counterpart type and built-in start logic, and holds the
 * player's account state. For DataModel, init passes to HandleStart. HandleStart looks up a type
 * named after the runtime class plus "_L" in LSHelp.env. If that type is found it is instantiated;
 * if not, origin_Start runs. In UserModel, steel, H, water and crystal are stored with a timestamp
 * when set and grow by an hourly rise rate when read. Prestige and land copy incoming values into
 * fixed objects, rebuild a display string and dispatch a global event. decree_limit regains points
 * over time whenever it is read.
 */
using UnityEngine;

public class DataModel
{
	public CLRSharp.CLRSharp_Instance lsInstance;

	public DataModel()
	{
	}

	public virtual void init(params object[] param)
	{
		HandleStart(param);
	}

	protected virtual void HandleStart(params object[] parma)
	{
		// The lookup uses the runtime type's full name, so a subclass named ShopModel looks for
		// "ShopModel_L", not "DataModel_L".
		var wantType = LSHelp.env.GetType(this.GetType().FullName + "_L");
		if (wantType != null)
		{
			// The init parameters are not passed to the scripted path; LS_Start calls the
			// load-completed hook with an empty parameter list.
			LS_Start(wantType);
		}
		else
		{
			origin_Start(parma);
		}
	}

	protected virtual void LS_Start(CLRSharp.ICLRType wantType)
	{
		// lsInstance is only assigned on this path and stays null when origin_Start ran instead.
		lsInstance = LSHelp.Instantiate(wantType);
		LSHelp.CallOnLoadCompleted(wantType, lsInstance, CLRSharp.MethodParamList.constEmpty());
	}

	/// <summary>
	/// The default does nothing; subclasses without a scripted type put their start logic in an
	/// override.
	/// </summary>
	public virtual void origin_Start(params object[] param)
	{

	}
}

public class UserModel
{
	public long userId { get; set; }

	public string userName { get; set; }

	public Message.VLimit mPrestige = new Message.VLimit();
	private Message.VLimit _prestige;
	/// <summary>
	/// Readers always get the same mPrestige object; the setter copies fields into it instead of
	/// replacing it, so a held reference sees later updates.
	/// </summary>
	public Message.VLimit prestige
	{
		get { return mPrestige; }
		set
		{
			_prestige = value;
			mPrestige.value = _prestige.value;
			mPrestige.limit = _prestige.limit;
			// For value 30 and limit 100 this gives "30", then Const.backslash, then "100"; the
			// event fires only after the fields and string are updated.
			prestigeStr = _prestige.value.ToString() + Const.backslash + _prestige.limit.ToString();
			GlobalED.dispatchEvent(EventId.OnPrestigeChange);
		}
	}

	public string prestigeStr = string.Empty;

	private int coin;

	public int token { get; set; }

	public int warehouse { get; set; }

	private Message.VLimit _decree_limit;

	public Message.VLimit decree_limit
	{
		get
		{
			// 如果已达到上限，直接返回
			if (_decree_limit.limit <= _decree_limit.value)
			{
				return _decree_limit;
			}

			// 时间计算应得点数
			var used = (int)ToolsEx.getUsedTime(decreeRecoveTime);
			if (used > 0)
			{
				// Worked case: unitTime 300 and used 950 give add 3, so value rises by 3, capped
				// at limit.
				var unitTime = BeanFactory.getAnythingBean(21).value;
				var add = used / unitTime;
				_decree_limit.value = (_decree_limit.value + add) <= _decree_limit.limit ? (_decree_limit.value + add) : _decree_limit.limit;
				// The clock moves forward only by whole points, here 3*300*1000, not to the
				// current time, so partial progress toward the next point is not thrown away.
				decreeRecoveTime += add * unitTime * 1000;
			}
			return _decree_limit;
		}
		set
		{
			_decree_limit = value;
		}
	}

	public int skillExp;

	// 部落相关数据
	public Message.MyUnion myUnion { get; set; }

	public Message.OccupyUnion occupyUnion;

    private int _forces;
	public int forces
    {
        get
        {
            return _forces;
        }
        set
        {
            _forces = value;
            // Every assignment also reports the new value to DataMgr, even when it is unchanged.
            SingletonEx<DataMgr>.Singleton.updateSDKPrestigeAchieve(value);
        }
    }

	public int blue;

	public int buyResNum;

	/// <summary>
	/// 迁城的冷却结束时间
	/// </summary>
	public long QianchengCdTime = 0;

	public string personalDes;

	public string sessionToken;

	/// <summary>
	/// 赎城的截止时间
	/// </summary>
	public long redeemDeadline = 0;
	public long newbieBuffDeadline = 0;

	public long decreeRecoveTime = 0;

	/// <summary>
	/// 今日还可购买的审阅次数
	/// </summary>
	public int buyDecreeRemainCount;

	public int oldMaxForces;

	private int _steel;
	public int steel
	{
		get
		{
			// A zero timestamp means the setter has never run, so the stored amount is returned
			// without growth.
			if (_lastSteelTime == 0)
			{
				return _steel;
			}
			else
			{
				return latestResourceNum(steelRise, _steel, _lastSteelTime);
			}
		}
		set
		{
			_steel = value;
			// Resetting the timestamp makes growth start again from the newly assigned amount.
			_lastSteelTime = TimeUtils.currentSeconds(false);
		}
	}

	public int steelRise { get; set; }

	private int _lastSteelTime { get; set; }

	private int _H;
	public int H
	{
		get
		{
			// Same timestamp-and-rise pattern as steel, using HRise.
			if (_lastHTime == 0)
			{
				return _H;
			}
			else
			{
				return latestResourceNum(HRise, _H, _lastHTime);
			}
		}
		set
		{
			_H = value;
			_lastHTime = TimeUtils.currentSeconds(false);
		}
	}

	public int HRise { get; set; }

	private int _lastHTime { get; set; }

	private int _water;
	public int water
	{
		get
		{
			// Same pattern as steel, using waterRise.
			if (_lastWaterTime == 0)
			{
				return _water;
			}
			else
			{
				return latestResourceNum(waterRise, _water, _lastWaterTime);
			}
		}
		set
		{
			_water = value;
			_lastWaterTime = TimeUtils.currentSeconds(false);
		}
	}

	public int waterRise { get; set; }

	private int _lastWaterTime { get; set; }

	private int _crystal;
	public int crystal
	{
		get
		{
			// Same pattern as steel, using crystalRise.
			if (_lastCrystalTime == 0)
			{
				return _crystal;
			}
			else
			{
				return latestResourceNum(crystalRise, _crystal, _lastCrystalTime);
			}
		}
		set
		{
			_crystal = value;
			_lastCrystalTime = TimeUtils.currentSeconds(false);
		}
	}
	public int crystalRise { get; set; }

	private int _lastCrystalTime { get; set; }

	private int _lastprestigeTime { get; set; }

	private Message.VLimit _land;
	public Message.VLimit mLand = new Message.VLimit();
	public Message.VLimit land
    {
		get
        {
			return mLand;
        }
		set
        {
            // Works like prestige: the fields go into the fixed mLand object, then landStr is
            // rebuilt and OnPlayerLandChange fires.
            _land = value;
            mLand.value = _land.value;
            mLand.limit = _land.limit;
            landStr = mLand.value.ToString() + Const.backslash + mLand.limit.ToString();
            GlobalED.dispatchEvent(EventId.OnPlayerLandChange);
        }
    }
	public string landStr = string.Empty;
    private int _lastLandTime { get; set; }

	public int Coin
	{
		get { return coin; }
		set
		{
			// A negative value is logged and dropped, so coin keeps its previous value.
			if (value >= 0)
			{
				coin = value;
			}
			else
			{
				Debug.LogError("金币不能为负数");
			}
		}
	}

	public EnumUnionWarStatus unionWarStatus;

	public Message.DeclareWar decalreWar;

	private int latestResourceNum(int rise, int lastNum, int lastTime)
	{
		int passed = TimeUtils.currentSeconds(false) - lastTime;
		// rise is per hour. For rise 1200 over 90 seconds, 1200*90/3600 = 30 is added. Multiplying
		// before dividing keeps small intervals from truncating to zero.
		int add = rise * passed / 3600;
		return lastNum + add;
	}
}
