/*
 * Tracks battle events on the big map by coordinate key and shows one battle model per coordinate.
 * addMarchBattle files each c_MarchWar under its coordKey, starts a showTime-second timer that
 * removes it again, and spawns the model if the tile is visible. removeMarchBattle stops that
 * timer, drops the war and destroys the model once no wars remain at that key. items and models
 * use the same coordKey space. reset takes every war through removeMarchBattle before clearing
 * items.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class MarchBattleMgr : SingletonTemplate<MarchBattleMgr>
{

    // 地图事件
    public Dictionary<int, List<c_MarchWar>> items;
    /// <summary>
    /// At most one model per coordKey, shared by all wars at that coordinate.
    /// </summary>
    public Dictionary<int, GameObject> models;
    /// <summary>
    /// Seconds a battle stays listed before its timer removes it.
    /// </summary>
    public int showTime=14;
    /// <summary>
    /// Resource name used both to instantiate the model and as its recorded resource name.
    /// </summary>
    public string modelName = "ziyuanzhandou1";
    public MarchBattleMgr()
    {
        items = new Dictionary<int, List<c_MarchWar>>();
        models = new Dictionary<int, GameObject>();
    }

    public void addMarchBattle(c_MarchWar marchWar)
    {
        int coordKey = marchWar.coordKey;
        // Creates the list for a coordinate the first time a war lands there.
        if (!items.ContainsKey(coordKey))
        {
            items[coordKey] = new List<c_MarchWar>();
        }
        List<c_MarchWar> items_ = items[coordKey];
        // A war already in the list is logged and ignored: no second timer and no second show.
        if (items_.Contains(marchWar))
        {
            Debug.LogError("不能添加相同的大地图战斗事件:" + marchWar.id);
        }
        else
        {
            // The handle is stored on the war so that an earlier removal can stop the timer before
            // it fires.
            long TimerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(showTime, () => {
                removeMarchBattle(marchWar);
            });
            marchWar.timer = TimerId;
            showBattleAnimation(marchWar);
            items_.Add(marchWar);
        }
    }

    public void update(Message.NotifyWarInMap warNotif)
    {

    }

    public void removeMarchBattle(c_MarchWar marchWar)
    {
        int coordKey = marchWar.coordKey;
        if (items.ContainsKey(coordKey))
        {
            List<c_MarchWar> items_ = items[coordKey];
            if (items_.Contains(marchWar))
            {
                SingletonBase<TimeInfoMgr>.Singleton.StopTimer(marchWar.timer);
                items_.Remove(marchWar);
                // Hiding runs after the war is removed, so the empty-list check sees the list
                // without it.
                hideBattleAnimation(marchWar);
                
            }
            else
            {
                Debug.LogError("找不到大地图事件："+ marchWar.coordKey+ "id:"+ marchWar.timer);
            }
        }
        else
        {
            Debug.LogError("找不到大地图事件：" + marchWar.coordKey);
        }
    }

    public bool isShowMarchBattle(int starId,int x,int y,long evtId)
    {
        bool isShow = false;
        // Builds the same coordinate key used by items and models from star id and x, y.
        int key = SingletonEx<DataMgr>.Singleton.coordToKey(starId, x, y);
        // Checks models, so only coordinates with a spawned model can return true. It then returns
        // true if any war there has evtId as attacker or defender.
        if(models.ContainsKey(key))
        {
            List<c_MarchWar> wars = items[key];
            for (int i = 0; i < wars.Count; i++)
            {
                if(wars[i].warSD.atkEId==evtId || wars[i].warSD.dfdEId== evtId)
                {
                    isShow = true;
                    break;
                }
            }
        }
        return isShow;
    }
    public void showBattleAnimation(c_MarchWar marchWar)
    {
        MapTile tile = RegionMapManager.Singleton.getTileByCoord(marchWar.coord);

        // On a tile that is not visible, no model is made, but the war is still tracked and will
        // time out.
        if (tile != null && tile.isVisible())
        {
            int coordKey = marchWar.coordKey;
            // A later war at the same key reuses the existing model and plays no sound.
            if (!models.ContainsKey(coordKey))
            {
                GameObject go = null;
                if (go == null)
                {
                    go = Res.Singleton.InstantiateModel(modelName);
                }
                if (go != null)
                {
                    SingletonEx<RegionMapviewCtr>.Singleton.addTo3DLayer(go, EnumMap3DLayer.ground);
                    go.SetActive(true);
                    // Placed at the war's x, y on the ground plane, raised to height 0.2.
                    go.transform.position = new Vector3(marchWar.warSD.x, 0.2f, marchWar.warSD.y);
                    go.setLayer("UI3D");
                    go.setResName(modelName);
                    models[coordKey] = go;

					AudioAssetManager.Singleton.PlaySoundById(9, AudioAssetManager.SingleUIMusicEnumType.fight);
				}
            }
        }
    }

    public void hideBattleAnimation(c_MarchWar marchWar)
    {
        int coordKey = marchWar.coordKey;
        if (items.ContainsKey(coordKey))
        {
            // Destroys the model only when the last war at this coordinate is gone.
            if(items[coordKey].Count <= 0)
            {
                if (models.ContainsKey(coordKey))
                {
                    GameObject go = models[coordKey];
                    models.Remove(coordKey);
                    GameObject.DestroyImmediate(go);
                }
            }
        }
    }

    public void reset()
    {
        // Iterating the keys works because removeMarchBattle changes only the lists, never the
        // dictionary. Each call removes items_[0], so the while loop ends.
        foreach (var coordKey in items.Keys)
        {
            List<c_MarchWar> items_ = items[coordKey];
            while (items_.Count > 0)
            {
                removeMarchBattle(items_[0]);
            }
        }
        // Models are cleared only through hideBattleAnimation during the loop above; the key lists
        // are dropped here.
        items.Clear();
    }
}
