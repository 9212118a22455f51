/*
 * Controller behind the star selection screen. It sends ReqSelectStar and ReqCreatePlayer, turns
 * the ResCreatePlayer result into a player info request or a notice, and answers the view's
 * questions about star availability from CommonCtr's Model.stars. setDefaultStar picks a starting
 * recommendation: first it matches the local IPv4 address against the IP ranges of t_selectPlanet
 * rows, then it falls back to the star with the most free birth slots. It hands that star to the
 * view through onRecommendStarClicked. Calls into the view are dropped while view or its
 * RootObject is null.
 */
using Data;
using Data.Beans;
using Data.Containers;
using Message;
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
public class PlaceSelectCtr : Controller<PlaceSelectCtr>
{
    /**星球浮标是不是可以使用*/
    public enum StarStatuEnum
    {
        //空闲状态
        idea = 0,
        //忙碌
        busy = 1,
        //不可用
        noUseAble = 2
    }

    public ModulePlaceSelect view;
    //重写父方法
    public override void initService()
    {
        base.initService();
        // Removing before adding lets initService run again with a single resCreatePlayer handler,
        // given that removal drops the earlier registration.
        this.removeMsgReceiver<ResCreatePlayer>(resCreatePlayer);
        this.addMsgReceiver<ResCreatePlayer>(resCreatePlayer);
    }

    public void reqSelectStar()
    {
        ReqSelectStar msgVo = new ReqSelectStar();
        this.sendMessage<ReqSelectStar>(msgVo);
    }


    public void reqCreatePlayer(int starId,string userName,int recommendStarId)
    {
        ReqCreatePlayer msgVo = new ReqCreatePlayer();
        msgVo.userName = userName;
        msgVo.starId= starId;
        msgVo.recommendedStarId = recommendStarId;
        this.sendMessage<ReqCreatePlayer>(msgVo);
    }

    private void resCreatePlayer(RMessage msg)
    {
        ResCreatePlayer vo = msg.deserialize<ResCreatePlayer>();
        // 0 is the only result that goes on to reqPlayerInfo. Codes 4, 12 and 13 show the same
        // texts as the view's empty-name, unusable and busy notices, and any code not listed is
        // only logged.
        if (vo.res == 0)
        {
            SingletonEx<LoginMainCtr>.Singleton.reqPlayerInfo();
        }
        else if (vo.res == 4)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20270), 2);
        }
        else if (vo.res == 5)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(30133), 2);
        }
        else if (vo.res == 6)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(30132), 2);
        }
        else if (vo.res == 7)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20281), 2);
        }
        else if (vo.res == 12)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20276), 2);
        }
        else if (vo.res == 13)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20280), 2);
        }
        else
        {
            Debug.LogError("登陆异常resCreatePlayer");
        }
    }

    public string GetRandomUserName()
    {
        // A name stored earlier under "key1" is returned as is, so it is generated once and then
        // reused.
        if (LocalPlayerPrefs.HasKey("key1"))
        {
            return LocalPlayerPrefs.GetString("key1", "has_data");
        }
        // The suffix is the current millisecond count mod 100000, from 0 to 99999; a count ending
        // in 1234567 gives 34567.
        string randomName = BeanFactory.getLanguageContent(20265) + (TimeUtils.currentMilliseconds(false) % 100000);
        LocalPlayerPrefs.SetString("key1", randomName);

        return randomName;
    }

    /**随机名字 */
    public string onChangeName()
    {
        return SingletonTemplate<RandName>.Singleton.getRandomName();
    }

    /**获得星球信息根据ID */
    public StarInfo getStarInfoById(int id)
    {
        // Linear search in which the first star with the id wins; returns null when no star
        // matches or the list is null.
        StarInfo starInfo = null;
        if (SingletonEx<CommonCtr>.Singleton.Model.stars != null)
        {
            foreach(var a in SingletonEx<CommonCtr>.Singleton.Model.stars)
            {
                if(a.starId == id)
                {
                    starInfo = a;
                    break;
                }
            }
        }

        return starInfo;
    }

    /**设置推荐的星球 */
    public void onRecommendStarClicked(StarInfo info, t_selectPlanetBean selectPlanetBean)
    {
        if (view != null && view.RootObject != null)
        {
            view.onRecommendStarClicked(info, selectPlanetBean);
        }
    }

    /**玩家选择星球成功 */
    public void onstarClicked(StarInfo info)
    {
        if (view != null && view.RootObject != null)
        {
            view.onStarclicked(info);
        }
    }

    /**获得星球浮标的状态 */
    public StarStatuEnum getStarStatus(StarInfo info)
    {
        // Checks run in order: no star or a limit of 0 or less means unusable, status 0 means
        // busy, free slots mean idle, and a full star means busy. With status 1 and limit 100, a
        // value of 40 gives idle and a value of 100 gives busy.
        if (info == null)
        {
            return StarStatuEnum.noUseAble;
        }

        if (info.bronPointInfo.limit <= 0)
        {
            return StarStatuEnum.noUseAble;
        }
        if (info.status == 0)
        {
            return StarStatuEnum.busy;
        }
        if (info.bronPointInfo.limit > info.bronPointInfo.value)
        {
            return StarStatuEnum.idea;
        }

        return StarStatuEnum.busy;

    }

    /***设置默认星球 */
    public void setDefaultStar()
    {
        StarInfo tempInfo = null;
        // With no IPv4 address, the range matching is skipped and only the fallback below runs.
        string ipStr = GetIP();
        if (ipStr.isNullOrEmpty() || ipStr.Equals(string.Empty))
        {
             
        }
        else
        {
            // Each row with both range ends set is tested inclusively against the local address,
            // and the first row whose range holds it and that yields a usable star wins.
            var ipLong = getIp2long(ipStr);

            var starList = GameDataManager.Instance.t_selectPlanetContainer.getList();
            for (int i = 0; i < starList.Count; i++)
            {
                var planet = starList[i];
                //检测 planet 的ip段是否配置
                if (planet.frontIP.isNullOrEmpty() || planet.AfterIP.isNullOrEmpty())
                {
                    continue;
                }

                //判断 IP 是否在规定的范围内
                if (getIp2long(planet.frontIP) <= ipLong && ipLong <= getIp2long(planet.AfterIP))
                {
                    // starId lists candidate star ids joined by '+', so '3+7' tries star 3 and
                    // then star 7. A star is taken only if it has free slots and status 1.
                    var bronStarIds = planet.starId.split('+');
                    foreach (var starID in bronStarIds)
                    {
                        bool isTemp = false;
                        foreach (var obj  in SingletonEx<CommonCtr>.Singleton.Model.stars)
                        {                           
                            if (obj.starId == Convert.ToInt32(starID))
                            {     
                                var tmepSize = obj.bronPointInfo.limit - obj.bronPointInfo.value;
                                if (tmepSize > 0 && obj.status == 1)
                                {
                                    tempInfo = obj;
                                    isTemp = true;
                                    break;
                                }
                            }
                        }
                        if (isTemp)
                        {
                            break;
                        }
                    }
                  

                    if (tempInfo != null)
                    {
                        if ((tempInfo.bronPointInfo.limit - tempInfo.bronPointInfo.value) > 0 && tempInfo.status == 1)
                        {           
                            onRecommendStarClicked(tempInfo, planet);
                            return;
                        }
                    }
                    continue;
                }
                else
                {
                    continue;
                }
            }           
        }
       

        //遍历所有，挑选一个剩余出生名额最多的
        if (SingletonEx<CommonCtr>.Singleton.Model.stars != null)
        {
            // Stars with status 0 are skipped, and on a tie the earlier star is kept. For example,
            // remaining slots of 20 and 35 pick the second star.
            foreach (var a in SingletonEx<CommonCtr>.Singleton.Model.stars)
            {
                if (a.status == 0)
                {
                    continue;
                }

                if (tempInfo == null)
                {
                    tempInfo = a;
                }
                else
                {
                   int tempValue =tempInfo.bronPointInfo.limit - tempInfo.bronPointInfo.value;
                   int starValue = a.bronPointInfo.limit - a.bronPointInfo.value;
                    if (tempValue < starValue)
                    {
                        tempInfo = a;
                    }
                }
            }
        }
        if (tempInfo != null)
        {
            // The pick is recommended only if it still has free slots and status 1; otherwise the
            // view's recommendation and selection are cleared.
            if ((tempInfo.bronPointInfo.limit - tempInfo.bronPointInfo.value) > 0 && tempInfo.status == 1)
            {
                onRecommendStarClicked(tempInfo, null);
            }
            else
            {
                onRecommendStarClicked(null, null);
            }

        }
        else
        {
            onRecommendStarClicked(null, null);
        }
    }

    /// <summary>
    /// 根据当前的计算机名,可解析出对应的本机IP
    /// </summary>
    /// <returns></returns>
    private string GetIP()
    {

        // Returns the first IPv4 address that DNS lists for this host name, or an empty string
        // when there is none. This is an address of the local machine, not one seen from outside.
        IPAddress[] localIPs;
        //获取当前机器的主机名
        string hostName = Dns.GetHostName();
        //通过DNS获得与主机相关的信息
        IPHostEntry ipHostInfo = Dns.GetHostEntry(hostName);
        //获取当前机器上的所有IP地址
        localIPs = ipHostInfo.AddressList;
        //多网卡的情况下，只是返回IPv4地址
        for (int i = 0; i < localIPs.Length; i++)
        {
            //IPv6直接跳过     
            if (localIPs[i].AddressFamily == AddressFamily.InterNetwork)
            {
                return localIPs[i].ToString();
            }
        }
        return string.Empty;
    }

    /**将ip转成对应的long数值 */
    public static long getIp2long(string ip)
    {
        ip = ip.Trim(); //去除可能存在的多余的空格
        string[] sIp = ip.Split('.');
        long num = 0;
        for (int i = 0; i < 4; ++i)
        {
            num = num << 8 | long.Parse(sIp[i]);
        }
        return num;
    }
}
