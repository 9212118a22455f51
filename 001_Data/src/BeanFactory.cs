/*
 * Static lookups over game configuration tables held by GameDataManager.Instance: most getters
 * read one container's key map with TryGetValue, others scan its list for a field value, and each
 * returns the matching bean or null, usually logging a miss. Localized text goes through
 * getLanguageContent, which uses reflection to find the t_languageBean property named after
 * Main.Singleton.CurLanguage, caches it in fi and reads each row through it. Ids with no row in
 * the language table fall back to a small built-in dictionary. The containers must be loaded
 * before any lookup runs, since every table read goes straight to GameDataManager.Instance. The
 * list filters treat -1 as "any value".
 */
using Data.Beans;
using Data.Containers;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

	
/// <summary>
/// Every member is static, so the only state shared between calls is the two cached fields
/// tempLanguage and fi.
/// </summary>
public class BeanFactory
{

    /// <summary>
    /// Built-in fallback texts keyed by language id, created on the first call to getTemplanguaDic
    /// and reused afterwards; getLanguageContent reads them only for ids that have no row in the
    /// language table.
    /// </summary>
    public static Dictionary<int, string> tempLanguage;
    /// <summary>
    /// Cached reflection handle for the t_languageBean property that holds the current language's
    /// text; null until getPropertyInfo finds a property whose name matches.
    /// </summary>
    public static PropertyInfo fi;
    // 获取临时的语言包
    public static Dictionary<int, string> getTemplanguaDic ()
    {
       
        // The dictionary is filled once; later calls return the same instance, so a caller that
        // edits the returned dictionary changes it for every later caller.
        if (tempLanguage == null) {
            tempLanguage = new Dictionary<int, string> ();
            tempLanguage [30035] = "跳过动画";
            tempLanguage [30036] = "";
            tempLanguage[30037] = "未知";
            tempLanguage[30038] = "未知";
            tempLanguage[30039] = "未知";
            tempLanguage[30052] = "备用";
            tempLanguage[30053] = "备用";
            tempLanguage[30054] = "备用";
            tempLanguage[30055] = "备用";
            tempLanguage[30056] = "备用";
            tempLanguage[30057] = "备用";
            tempLanguage[30058] = "备用";
            tempLanguage[30059] = "备用";
            tempLanguage[30200] = "重播";
            tempLanguage[30201] = "退出";

        }
        return tempLanguage;
    }


    public static System.Reflection.PropertyInfo getPropertyInfo()
    {
       
        // Reflection runs only while fi is null; after the first match every call returns the
        // cached property, so the language column stays fixed by the first successful lookup even
        // if CurLanguage changes later.
        if (fi == null)
        {
            t_languageBean languageBean = null;
            // The row with key 9 serves only as an instance to read the property list from; if
            // that row is absent, fi stays null, getLanguageContent uses the chinese field, and
            // the search is tried again on the next call.
            GameDataManager.Instance.t_languageContainer.getMap().TryGetValue(9, out languageBean);
            if (languageBean != null)
            {
                string strlang = Main.Singleton.CurLanguage;
                //此方法十分耗时耗内存
                PropertyInfo[] propertyinfo = languageBean.GetType().GetProperties();
                foreach (PropertyInfo propertyInfo in propertyinfo)
                {
                  
                    // The match is an exact, case-sensitive comparison, so CurLanguage must equal
                    // a property name of t_languageBean; with no match fi stays null and
                    // getLanguageContent uses the chinese field instead.
                    if (propertyInfo.Name == strlang)
                    {
                        fi = propertyInfo;
                        // Logs the chosen language through the error channel, once, on the call
                        // that first fills fi.
                        Debug.LogError("玩家设置的语言是" + strlang);
                        break;
                    }
                }
            }

           
        }
        return fi;
    }

    /// <summary>
    /// Resolves text for id in three tiers: the table row read through the reflected language
    /// property, that row's chinese field when no property was found, then the built-in
    /// tempLanguage; if all fail it logs and returns string.Empty, never null.
    /// </summary>
    public static string getLanguageContent (int id)
    {
        t_languageBean lanBean = null;
        GameDataManager.Instance.t_languageContainer.getMap().TryGetValue(id, out lanBean);
		if (lanBean != null) {

			// Called for every lookup, but the reflection scan runs only until fi is set; later
			// calls return the cached property.
			System.Reflection.PropertyInfo pinfo = getPropertyInfo();
			string strtemp = string.Empty;
			if (pinfo != null) {

				// GetValue with a null index argument reads a plain, non-indexed property, and
				// ToString turns the value into the returned text.
				strtemp = pinfo.GetValue (lanBean, null).ToString ();
			}
            else
            {
                strtemp = lanBean.chinese;
            }
            // Turns the two-character sequence backslash plus n stored in table text into a real
            // line break, so a cell holding A\nB comes back as A and B on separate lines; built-in
            // fallback texts are returned without this step.
            return strtemp.Replace("\\n", "\n");
		}
            
        
        // Reached only when the language table has no row for id; a row that exists always returns
        // above, even if its text is empty.
        if (getTemplanguaDic().ContainsKey (id)) {
            return getTemplanguaDic () [id];
        }
        // Neither the table nor the built-in dictionary has id, so the caller receives an empty
        // string and the miss is logged.
        Logger.err ("找不到语言包数据: [" + id + "]");
        return string.Empty;

    }


    //是否显示万分比占用百分比
    public static bool getIsPowerPercent (int id)
    {
        return true;
    }
	//获取熔炼出晶石数 
	public static int getRonglianJingshi(int itemId){
		int value =0;

		return value;
	}

    /// <summary>
    /// Acts as an on/off flag: true only when a row exists and its t_switch is nonzero; a missing
    /// row counts as off and is not logged.
    /// </summary>
    public static bool getSwitch(int id)
    {
        t_server_functionBean bean = null;
        GameDataManager.Instance.t_server_functionContainer.getMap().TryGetValue(id, out bean);
        return bean != null && bean.t_switch != 0;
    }

    public static List<t_sign_inBean> getSignInBeanByMonth(int id)
    {
        List<t_sign_inBean> list = new List<t_sign_inBean>();
        // Turns id into the first key of a 31-key range: id 5 gives keys 501 through 531. Missing
        // keys are skipped without logging, so the list may hold fewer than 31 beans and stays in
        // ascending key order.
        id = id * 100 + 1;
        for (int i = id; i < id + 31; i++)
        {
            t_sign_inBean bean = null;
            GameDataManager.Instance.t_sign_inContainer.getMap().TryGetValue(i, out bean);
            if (bean != null)
            {
                list.Add(bean);
            }
        }
        return list;
    }

    public static t_sign_inBean getSignInBean(int id)
    {
        t_sign_inBean bean = null;
        // On a miss TryGetValue leaves bean null; the miss is logged and null is returned, so
        // callers must check the result. Most single-key getters below follow this same pattern.
        GameDataManager.Instance.t_sign_inContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到签到配置: [" + id + "]");
        }
        return bean;
    }

    public static t_buildingBean getBuildingInfoBean(int id)
    {
        t_buildingBean bean = null;
        GameDataManager.Instance.t_buildingContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到建筑配置: [" + id + "]");
        }
        return bean;
    }

    public static t_buildBean getBuildBean(int id)
    {
        t_buildBean bean = null;
        GameDataManager.Instance.t_buildContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到建造配置: [" + id + "]");
        }
        return bean;
    }

    public static t_newbie_dataBean getNewbieDataBean(int id)
    {
        t_newbie_dataBean bean = null;
        // Shares its log text with getNewbieBean, but reads the t_newbie_data container rather
        // than t_newbie.
        GameDataManager.Instance.t_newbie_dataContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到新手引导数据: [" + id + "]");
        }
        return bean;
    }

    public static t_newbieBean getNewbieBean(int id)
    {
        t_newbieBean bean = null;
        GameDataManager.Instance.t_newbieContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到新手引导数据: [" + id + "]");
        }
        return bean;
    }

    public static t_newbie_stepBean getNewbieStepBean(int id)
    {
        t_newbie_stepBean bean = null;
        GameDataManager.Instance.t_newbie_stepContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到新手引导步骤数据: [" + id + "]");
        }
        return bean;
    }


    public static t_biaoqingBean getBiaoqingBean(string utf16code)
    {
        t_biaoqingBean bean = null;
        
        // Linear scan of the whole list: the first row whose code equals the argument wins, and a
        // miss returns null without logging, so the cost grows with the size of the table.
        List<t_biaoqingBean> list = GameDataManager.Instance.t_biaoqingContainer.getList();
        foreach (t_biaoqingBean t in list)
        {
            if (t.code.Equals(utf16code))
            {
                bean = t;
                break;
            }
        }
        
        return bean;
    }


    public static t_taskBean getTaskBean(int id)
    {
        t_taskBean bean = null;
        GameDataManager.Instance.t_taskContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到任务配置: [" + id + "]");
        }
        return bean;
    }

    public static t_propBean getPropBean(int id)
    {
        t_propBean bean = null;
        GameDataManager.Instance.t_propContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到道具配置: [" + id + "]");
        }
        return bean;
    }

    public static t_back_musicBean getBackMusicBean(int id)
    {
        t_back_musicBean bean = null;
        GameDataManager.Instance.t_back_musicContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到背景音乐配置: [" + id + "]");
        }
        return bean;
    }

    public static t_ui_musicBean getUIMusicBean(int id)
    {
        t_ui_musicBean bean = null;
        GameDataManager.Instance.t_ui_musicContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            // Unlike the getters above it, this one logs a miss through Debug.LogError rather than
            // Logger.err.
            Debug.LogError("找不到UI音效配置: [" + id + "]");
        }
        return bean;
    }

    public static t_notifyBean getNotifyBean(int id)
    {
        t_notifyBean bean = null;
        GameDataManager.Instance.t_notifyContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Logger.err("找不到推送表配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据地块ID，取出地块名表的一个土地名称
    /// </summary>
    public static t_landNameBean getLandNameBeanByTileId(int tileId)
    {
        t_landNameBean resultBean = null;
        List<t_landNameBean> list = GameDataManager.Instance.t_landNameContainer.getList();
        // Matches tileId against each row's value field, not against the map key, and stops at the
        // first match; with no match it returns null without logging.
        for (int i = 0; i < list.Count; i++)
        {
            if (tileId == list[i].value)
            {
                resultBean = list[i];
                break;
            }
        }
        return resultBean;
    }

    /// <summary>
    /// 根据ID，取出NPC城地块表的配置表
    /// </summary>
    public static t_npcCityInfoBean getNPCCityInfoBeanById(int id)
    {
        t_npcCityInfoBean bean = null;
        GameDataManager.Instance.t_npcCityInfoContainer.getMap().TryGetValue(id, out bean);
        // Ids of zero or below count as "none" and return null without logging; many of the
        // getters below use the same id > 0 guard.
        if (bean == null && id > 0)
        {
            Logger.err("找不到NPC 城表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据地块的坐标，加星球判断 取出NPC城地块表的配置表
    /// </summary>
    public static t_npcCityInfoBean getNPCCityInfoByCoord(Vector2 coord, int starId = -1)
    {
        t_npcCityInfoBean npcCityInfoBean = null;

        List<t_npcCityInfoBean> list = GameDataManager.Instance.t_npcCityInfoContainer.getList();
        foreach (t_npcCityInfoBean infoBean in list)
        {
            // Both sides are compared as ints, so fractional coordinates are truncated toward
            // zero: (12.7, -3.2) is compared as (12, -3).
            if ((int)coord.x == infoBean.coordX && (int)coord.y == infoBean.coordY)
            {
                // The default starId of -1 turns off the star filter, and the first row at the
                // coordinates is returned.
                if (starId != -1)
                {
                    // With a star filter, a row at the coordinates matches only if one of the
                    // entries from its comma-separated starId column converts to the requested
                    // starId.
                    string[] strs = infoBean.starId.split(',');
                    foreach (string str in strs)
                    {
                        if (Convert.ToInt32(str) == starId)
                        {
                            npcCityInfoBean = infoBean;
                            break;
                        }
                    }
                }
                else
                {
                    npcCityInfoBean = infoBean;
                    break;
                }
            }
        }
        return npcCityInfoBean;
    }

    /// <summary>
    /// 根据土地名的ID，取出对应土地的配置
    /// </summary>
    public static t_landNameBean getLandNameBeanById(int id)
    {
        t_landNameBean bean = null;
        GameDataManager.Instance.t_landNameContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Logger.err("找不到土地名称表: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据产量ID，取出对应的产量配置表
    /// </summary>
    public static t_outputBean getOutputBeanById(int id)
    {
        t_outputBean bean = null;
        GameDataManager.Instance.t_outputContainer.getMap().TryGetValue(id, out bean);
        // Unlike its neighbours, this getter logs nothing, so a missing id gives null with no
        // trace in the log.
        return bean;
    }
    /// <summary>
    /// 根据资源图标的ID，取出对应的资源图标配置
    /// </summary>
    public static t_iconListBean getIconNameBeanById(int id)
    {
        t_iconListBean bean = null;
        GameDataManager.Instance.t_iconListContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Logger.err("找不到资源地产量配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据士兵类型，读取对应的视觉图
    /// </summary>
    /// <returns>The icon name dictionary of soldier type.</returns>
    /// <param name="soldierType">Soldier type.</param>
    public static t_iconListBean getIconNameBeanOfSoldierType(int soldierType)
    {
        List<t_iconListBean> lstBean = GameDataManager.Instance.t_iconListContainer.getList();

        for (int i = 0; i < lstBean.Count; i++)
        {
            // A row matches only when typeId equals soldierType and its type string is exactly
            // "t_skillResearch"; the first such row in list order is returned.
            if (lstBean[i].typeId == soldierType && lstBean[i].type == "t_skillResearch")
            {
                return lstBean[i];
            }
        }

        // Returned when no row matches, without logging.
        return null;
    }
    /// <summary>
    ///根据 CityMenuManager 地块类型ID，取得所需的地块触发菜单 图片配置
    /// </summary>
    public static t_buttonBean getTileMenuButtonListByElementType(int id)
    {
        t_buttonBean bean = null;
        // Keyed lookup: a miss with an id above zero is logged, and zero or negative ids return
        // null quietly.
        GameDataManager.Instance.t_buttonContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Logger.err("找不到土地操作按钮配置表: [" + id + "]");
        }
        return bean;
    }
    ///<summary>
    ///通过地块菜单按钮的按键，取得 菜单按钮的 资源图片名称
    ///</summary>
    public static t_battleButtonBean getTileMenuButton(int id) //返回 按键 对应的菜单按钮图片
    {
        t_battleButtonBean bean = null;
        // Same guarded lookup as the button table above, but read from the t_battleButton
        // container.
        GameDataManager.Instance.t_battleButtonContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Logger.err("找不到地图块按钮图片配置: [" + id + "]");
        }

        return bean;
    }
    /// <summary>
    /// 根据土地类型，返回其中1支守军配置ID
    /// </summary>
    public static t_guardTroopBean getGuardTroopBean(int id)
    {
        t_guardTroopBean bean = null;
        GameDataManager.Instance.t_guardTroopContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            // The guard and lookup match the getters above, but the miss goes to Debug.LogError.
            Debug.LogError("找不到土地守军阵容配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据土地类型，返回此类型的守军配置集合
    /// </summary>
    public static t_guardBean getGuardBean(int id)
    {
        t_guardBean bean = null;
        GameDataManager.Instance.t_guardContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到土地守军及耐久配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据土地类型，返回此类型的守军配置集合
    /// </summary>
    public static List<t_guardBean> getGuardBeanListByOccupyType(int type)
    {
        // The returned list is never null: when no row has the given occupyType it is empty, and
        // that case is logged.
        List<t_guardBean> guardBeanList = new List<t_guardBean>();

        List<t_guardBean> list = GameDataManager.Instance.t_guardContainer.getList();
        foreach (t_guardBean t in list)
        {
            if (t.occupyType == type)
            {
                guardBeanList.Add(t);
            }
        }
        if (guardBeanList.Count == 0)
        {
            Debug.LogError("找不到土地守军及耐久配置表配置,占领类型为: [" + type + "]");
        }
        return guardBeanList;
    }
    /// <summary>
    /// 根据建筑ID，取出对应的类型图片配置
    /// </summary>
    public static t_icon_buildingBean getIconBuildingBean(int id)
    {
        t_icon_buildingBean bean = null;
        GameDataManager.Instance.t_icon_buildingContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到建筑类型图片配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 改动获取英雄，测试用，暂时修改形参格式
    /// </summary>
    public static t_herolistBean GetTestHeroBean(int id)
    {
        int _nKey;
        t_herolistBean _herolistBean = null;
        // The id argument here is a position in the map's key sequence, not a key: the keys are
        // copied into an array and the key found at index id is used to index the map.
        Dictionary<int, t_herolistBean> _herolistCountainer = GameDataManager.Instance.t_herolistContainer.getMap();
        int[] _aKeys = new int[_herolistCountainer.Keys.Count];
        _herolistCountainer.Keys.CopyTo(_aKeys, 0);

        // A position outside 0 to Count-1 throws IndexOutOfRangeException instead of returning
        // null, and there is no miss logging.
        _nKey = _aKeys[id];
        return _herolistCountainer[_nKey];
    }
    /// <summary>
    /// 根据英雄ID,取出对应的人物卡牌配置
    /// </summary>
    public static t_herolistBean getHerolistBean(int id)
    {
        t_herolistBean bean = null;
        GameDataManager.Instance.t_herolistContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到英雄类型配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据士兵ID,取出对应的士兵卡牌配置
    /// </summary>
    public static t_soldierBean getSoldierBean(int id)
    {
        t_soldierBean bean = null;
        GameDataManager.Instance.t_soldierContainer.getMap().TryGetValue(id, out bean);
        // A miss is logged only when id is above zero and its last two digits are 10 or less:
        // 40105 gives remainder 5 and is logged, while 40111 gives 11 and returns null silently.
        if (bean == null && id > 0 && id % 100 <= 10)
        {
            Debug.LogError("找不到士兵配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据(兵种1，2，3类魔法兵,等级1-5级)取出士兵卡牌配置(若是 兵种参数==-1,则返回配置表中所有士兵的数据)
    /// </summary>
    public static List<t_soldierBean> getSoldierBeanByType(int soldierType = -1, int grade = -1, int level = -1)
    {
        List<t_soldierBean> lstBean = new List<t_soldierBean>();

        List<t_soldierBean> list = GameDataManager.Instance.t_soldierContainer.getList();
        foreach (t_soldierBean t in list)
        {
            // Each filter passes when its argument is -1, so the defaults return every soldier row
            // in list order; for example (2, -1, 3) keeps rows with arms 2 and level 3 at any
            // grade.
            if (soldierType == -1 || t.arms == soldierType)
            {
                if (grade == -1 || t.grade == grade)
                {
                    if (level == -1 || t.level == level)
                    {
                        lstBean.Add(t);
                    }
                }
            }
        }

        return lstBean;
    }
    /// <summary>
    /// 根据士兵技能ID,取出对应的士兵科技配置
    /// </summary>
    public static t_soldier_techBean getSoldierTechBean(int id)
    {
        t_soldier_techBean bean = null;
        GameDataManager.Instance.t_soldier_techContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到士兵科技配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据士兵类型_ID(比如:40101，40102),可选参数:技能ID及技能等级，取出对应的AOE士兵科技配置
    /// </summary>
    public static List<t_soldier_techBean> getSoldierTechBeanByType(int id, int tech_id = -1, int lev = -1)
    {
        List<t_soldier_techBean> lstBean = new List<t_soldier_techBean>();

        List<t_soldier_techBean> list = GameDataManager.Instance.t_soldier_techContainer.getList();
        foreach (t_soldier_techBean t in list)
        {
            // The soldier id has no wildcard and must match exactly; only tech_id and lev accept
            // -1 for "any". An empty list is returned without logging.
            if (t.soldier == id)
            {
                if (tech_id == -1 || t.tech_id == tech_id)
                {
                    if (lev == -1 || t.level == lev)
                    {
                        lstBean.Add(t);
                    }
                }
            }
        }

        return lstBean;
    }
    /// <summary>
    /// 根据道具ID, 取得其道具表数据
    /// </summary>
    public static t_itemBean getItemBeanById(int id)
    {
        t_itemBean bean = null;
        // Zero or negative ids return null silently; any other miss goes to Debug.LogError.
        GameDataManager.Instance.t_itemContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到道具配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据杂项ID, 取得其配置数据
    /// </summary>
    public static t_anythingBean getAnythingBean(int id)
    {
        t_anythingBean bean = null;
        GameDataManager.Instance.t_anythingContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到杂项配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据主菜单C_ID, 取得其配置数据
    /// </summary>
    public static t_mainmenuBean getMainMenuBean(int id)
    {
        t_mainmenuBean bean = null;
        // Misses are logged with the same message text as getAnythingBean, although the row comes
        // from the main menu container.
        GameDataManager.Instance.t_mainmenuContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到杂项配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据编年史的ID, 取得其道具表数据
    /// </summary>
    public static t_chronicleBean getChronicleBean(int id)
    {
        t_chronicleBean bean = null;
        GameDataManager.Instance.t_chronicleContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到编年史配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据星球ID, 取得其星球表数据
    /// </summary>
    public static t_starDesBean getStarDesBean(int id)
    {
        t_starDesBean bean = null;
        GameDataManager.Instance.t_starDesContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到星球配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据星球推荐ID, 取得其星球推荐表数据
    /// </summary>
    public static t_selectPlanetBean getSelectPlanetBean(int id)
    {
        t_selectPlanetBean bean = null;
        GameDataManager.Instance.t_selectPlanetContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到星球推荐配置表配置： [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据BUFF类型ID, 取得其BUFF配置表数据
    /// </summary>
    public static t_buffBean getBuffBean(int id)
    {
        t_buffBean bean = null;
        GameDataManager.Instance.t_buffContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("找不到buff配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据技能类型ID, 取得其二级代号
    /// </summary>
    public static t_skillBean getSkillBeanByBaseId(int baseId)
    {
        // Builds the key from the base id by appending 01: base id 123 gives key 12301, and any
        // miss is logged inside getSkillBean.
        return getSkillBean(baseId * 100 + 1);
    }
    /// <summary>
    /// 根据技能类型ID, 取得其一个技能配置表数据
    /// </summary>
    public static t_skillBean getSkillBean(int id)
    {
        t_skillBean bean = null;
        GameDataManager.Instance.t_skillContainer.getMap().TryGetValue(id, out bean);
        if (bean == null && id > 0)
        {
            Debug.LogError("t_skillBean:: 找不到配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据1个技能 根Id，, 取得其对应的科技建筑中的升级配置表数据
    /// </summary>
    public static t_skillResearchBean getSkillResearchBean(int id)
    {
        t_skillResearchBean bean = null;
        GameDataManager.Instance.t_skillResearchContainer.getMap().TryGetValue(id, out bean);
        // This getter and the ones below it through getResolvingBean have no id > 0 guard, so
        // every miss is logged, including 0 and negative ids.
        if (bean == null)
        {
            Debug.LogError("t_skillResearchBean:: 找不到配置表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据演习类型ID, 取得其演习经验配置表数据
    /// </summary>
    public static t_exerciseBean getExerciseBean(int id)
    {
        t_exerciseBean bean = null;
        GameDataManager.Instance.t_exerciseContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到演习经验表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据ID,联盟表配置
    /// </summary>
    public static t_unionBean getUnionBean(int id)
    {
        t_unionBean bean = null;
        GameDataManager.Instance.t_unionContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到联盟表配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据ID,招募表配置
    /// </summary>
    public static t_recruitBean getRecruitBeanById(int id)
    {
        t_recruitBean bean = null;
        GameDataManager.Instance.t_recruitContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到招募表配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据随机事件ID,随机事件表配置
    /// </summary>
    public static t_random_eventBean getRandomEvtById(int id)
    {
        t_random_eventBean bean = null;
        GameDataManager.Instance.t_random_eventContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到随机事件配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 根据星际商队ID,随机事件表配置
    /// </summary>
    public static t_Interstellar_caravanBean getInterstellarCaravanById(int id)
    {
        t_Interstellar_caravanBean bean = null;
        GameDataManager.Instance.t_Interstellar_caravanContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不星级商队事件配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据Name ,获得对象池名称
    /// </summary>
    public static t_battle_effectBean getEffectBean(string eftName)
    {
        t_battle_effectBean bean = null;
        List<t_battle_effectBean> list = GameDataManager.Instance.t_battle_effectContainer.getList();
        foreach (t_battle_effectBean t in list)
        {
            // A lookup by name scans the list and returns the first row whose name is equal; a
            // miss returns null without logging.
            if (t.name.Equals(eftName))
            {
                bean = t;
                break;
            }
        }
        return bean;
    }
    /// <summary>
    /// 根据ID,id（id不从0开始,如果出现负数和0，则是没有这个特效）
    /// </summary>
    public static t_battle_effectBean getEffectBean(int id)
    {
        t_battle_effectBean bean = null;
        GameDataManager.Instance.t_battle_effectContainer.getMap().TryGetValue(id, out bean);
        // Only -1 suppresses the log, so 0 and other negative ids that find no row are still
        // reported.
        if (bean == null && id != -1)
        {
            Debug.LogError(" 找不到战斗特效配置: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 找到战场的技能效果配置,根据 id获得  各种信息，也包括了 EffectId
    /// </summary>
    public static t_skillEffectBean getSkillEffectBeanById(int id)
    {
        t_skillEffectBean bean = null;
        GameDataManager.Instance.t_skillEffectContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到技能效果配置t_Id: [" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 找到战场的技能效果配置,根据 id获得  各种信息，也包括了 EffectId
    /// </summary>
    public static t_skillEffectBean getSkillEffectBeanByEftId(int eftId)
    {
        t_skillEffectBean bean = null;
        List<t_skillEffectBean> list = GameDataManager.Instance.t_skillEffectContainer.getList();
        for (int i = 0; i < list.Count; i++)
        {
            // Searches by each row's baseEffect field rather than the map key; the first row in
            // list order wins.
            if (list[i].baseEffect == eftId)
            {
                bean = list[i];
                break;
            }
        }

        // A missing row is logged for every eftId except 8, which returns null quietly.
        if (bean == null && eftId != 8)
        {
            Debug.LogError(" 找不到技能效果配置effectId: [" + eftId + "]");
        }
        return bean;
    }
    /// <summary>
    /// 排名类活动的奖励配置表.   根据  活动名次id,获得相应的奖励配置
    /// </summary>
    public static t_event_rank_rewardBean getEventRankRewardBean(int id)
    {
        t_event_rank_rewardBean bean = null;
        GameDataManager.Instance.t_event_rank_rewardContainer.getMap().TryGetValue(id, out bean);
        // The getters from here to the end have no guard, so any id without a row, zero and
        // negatives included, is logged.
        if (bean == null)
        {
            Debug.LogError(" 找不到排名类活动奖励配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 签到. 根据id, 获得对应的奖励配置
    /// </summary>
    public static t_sign_rewardBean getSignRewardBean(int id)
    {
        t_sign_rewardBean bean = null;
        GameDataManager.Instance.t_sign_rewardContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到签到奖励配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 活动奖励配置表应该有四条
    /// </summary>
    public static t_RewardBean getRewardBean(int id)
    {
        t_RewardBean bean = null;
        GameDataManager.Instance.t_RewardContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到活动奖励配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 活动列表. 根据id, 获得对应的奖励配置
    /// </summary>
    public static t_activityBean getActivityBean(int id)
    {
        t_activityBean bean = null;
        GameDataManager.Instance.t_activityContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到活动列表配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据职位类型获取某个职位的权限
    /// </summary>
    public static t_union_rightBean getUnionRightBean(int id)
    {
        t_union_rightBean bean = null;
        GameDataManager.Instance.t_union_rightContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到联盟权限配置: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 根据阵型,获得某个阵型配置
    /// </summary>
    public static t_formationBean getFormationBean(int id)
    {
        t_formationBean bean = null;
        GameDataManager.Instance.t_formationContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            // Logged on every miss, like its neighbours, though the message holds only the table
            // label and the id.
            Debug.LogError(" 士兵阵型配置表: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 返回某个支付的配置数据
    /// </summary>
    public static t_payBean getPayBean(int id)
    {
        t_payBean bean = null;
        GameDataManager.Instance.t_payContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到支付配置表: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 返回某个礼品包价格的配置数据
    /// </summary>
    public static t_package_priceBean getPackagePriceBean(int id)
    {
        t_package_priceBean bean = null;
        GameDataManager.Instance.t_package_priceContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError(" 找不到礼包价格配置表: [" + id + "]");
        }
        return bean;
    }

    /// <summary>
    /// 获得产品类型，对应的Face_Book 网页地址
    /// </summary>
    public static t_facebook_urlBean getFacebookUrlBean(int id)
    {
        t_facebook_urlBean bean = null;
        // The lookup is keyed by the given id; a miss is logged and null returned, with nothing
        // fetched from the network.
        GameDataManager.Instance.t_facebook_urlContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError("找不到Facebook充值商品配置表：[" + id + "]");
        }
        return bean;
    }
    /// <summary>
    /// 获得分辨率ID，对应的分辨率分配，来进行视口空间的相关操作
    /// </summary>
    public static t_resolving_powerBean getResolvingBean(int id)
    {
        t_resolving_powerBean bean = null;
        // Same keyed lookup as the getters above: a miss is logged on every call and callers get
        // null.
        GameDataManager.Instance.t_resolving_powerContainer.getMap().TryGetValue(id, out bean);
        if (bean == null)
        {
            Debug.LogError("找不到分辨率配置表：[" + id + "]");
        }
        return bean;
    }

}
