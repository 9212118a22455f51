/*
 * Manages the soldiers of one battle. It builds one team per hero battle position from the battle
 * controller's war heroes, spawns each team's soldiers, and indexes them by unit id, by camp and
 * by team. Init must run before initBattleData, and teams must exist before roles are created,
 * because addPlayer looks each soldier's team up by position. Each UpdateEx ticks every registered
 * unit, rebuilds a coarse grid of occupied cells for bullet hits and position checks, recomputes
 * each live unit's nearest opposing unit, and moves the hero head icons to their team centres.
 * Removal and teardown take units back out of the teams and lookup maps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleRoleSys : RoleSys
{
    public BattleRoleSys()
    {

    }

    private int mRollID;//士兵单位编号
    /// <summary>
    /// Nothing in this class adds to these two lists; here they are only read, removed from by
    /// DestoryUnit and cleared by DeleteAllUnit.
    /// </summary>
    public List<UnitPlayer> mEnemyList;
    public List<UnitPlayer> mAlliedList;
    public List<UnitPlayer> pvpEnemyList
    {
        get
        {
            return this.mEnemyList;
        }
    }
    public List<UnitPlayer> AlliedList
    {
        get
        {
            return this.mAlliedList;
        }
    }
    /// <summary>
    /// Teams keyed by battle position (heroSD.pos); addPlayer, RemovePlayer and every
    /// GetUnits-style query look teams up here.
    /// </summary>
    public Map<int, UnitTeam> allPlayerDic;
    /// <summary>
    /// Per battle position text lists, filled lazily by addDynamicText.
    /// </summary>
    public Dictionary<int, List<string>> dynamicStrings;
    public void Init(GameObject _root)
    {
        Initialization(_root, UIMgr.Current);
        // Resetting the counter makes the next unit id created by CreateRole equal 1. The actors
        // map and the area grid are field-initialised and are not recreated here.
        this.mRollID = 0;

        this.mAlliedList = new List<UnitPlayer>();
        this.mEnemyList = new List<UnitPlayer>();
        mReadyDeleteList = new List<Unit>();
        allPlayerDic = new Map<int, UnitTeam>();
        selfActors = new Map<long, Unit>();
        enemyActors = new Map<long, Unit>();
        liveEnemy = new List<Unit>();
        liveSelf = new List<Unit>();
        dynamicStrings = new Dictionary<int, List<string>>();

    }
    public void initBattleData()
    {
        // Order matters: CreateAllTeamRoles can only attach soldiers to teams that
        // CreateBattleTeams has already put into allPlayerDic, and CreateHeroHead iterates those
        // same teams.
        InitNavMeshPos();

        CreateBattleTeams();
        CreateAllTeamRoles();

        CreateHeroHead();
    }
    /// <summary>
    /// Receives units taken out of the enemy or allied list by DestoryUnit.
    /// </summary>
    private List<Unit> mReadyDeleteList;
    public Vector3 groudPos;
    public Vector3 flyPos;

    /// <summary>
    /// Caches, for each area mask, the navmesh point nearest the world origin within 50 units, so
    /// that GetNavMeshPos can return it without sampling again.
    /// </summary>
    public void InitNavMeshPos()
    {
        NavMeshHit hit;
        NavMesh.SamplePosition(Vector3.zero, out hit, 50, (int)NavAreaMaskEnum.Ground);
        groudPos = hit.position;
        NavMesh.SamplePosition(Vector3.zero, out hit, 50, (int)NavAreaMaskEnum.Fly);
        flyPos = hit.position;
    }

    public Vector3 GetNavMeshPos(int soldierType)
    {
        // Only fly soldiers get the fly position; every other value, including ones outside the
        // enum, falls back to the ground position.
        switch ((SoldierType)soldierType)
        {
            case SoldierType.fly:
                return flyPos;
            case SoldierType.Count:
            case SoldierType.Unknow:
            case SoldierType.close:
            case SoldierType.remote:
            default:
                return groudPos;
        }
    }

    public Vector3 GetNavMeshPos(NavAreaMaskEnum areaMask)
    {
        // Unlike the soldier-type overload, any mask other than Fly or Ground yields Vector3.zero
        // rather than the ground point.
        switch (areaMask)
        {
            case NavAreaMaskEnum.Fly:
                return flyPos;
            case NavAreaMaskEnum.Ground:
                return groudPos;
            default:
                return Vector3.zero;
        }
    }

    public void CreateBattleTeams()
    {
        //创建训练完成的战队：有几个英雄，就有几个队伍
        foreach (var hero in SingletonEx<BattleCtr>.Singleton.Model.mWarHeros.Container.Values)
        {
            // If two heroes share a position, the first one enumerated creates the team and the
            // later ones are ignored.
            if (!this.allPlayerDic.ContainsKey(hero.heroSD.pos))
            {
                var team = new UnitTeam();
                team.init(hero);
                this.allPlayerDic.add(hero.heroSD.pos, team);
            }
        }
    }

    public void CreateAllTeamRoles()
    {
        foreach (var team in allPlayerDic.Container.Values)
        {
            CreateRoleWithTeam(team);
        }
    }

    public void CreateHeroHead()
    {
        if (SingletonEx<BattleCtr>.Singleton.view != null && SingletonEx<BattleCtr>.Singleton.view.RootObject != null)
        {
            foreach (var team in allPlayerDic.Container.Values)
            {
                SingletonEx<BattleCtr>.Singleton.view.CreateHeroHeadIcon(team);
            }

        }
    }

    public void CreateRoleWithTeam(UnitTeam team)
    {
        // Soldiers get idInTeam values 0 to modelCount-1; a count of 0 creates none.
        int count = team.limitInfo.modelCount;
        for (int i = 0; i < count; i++)
        {
            CreateRole(team.hero, i);
        }
    }

    public UnitPlayer CreateRole(c_warHero hero, int idInTeam, PlayerComeOutCallBack callback = null)
    {
        // Pre-increment, so after Init ids run 1, 2, 3 and so on; the id is also this soldier's
        // key in actors.
        int rollID = ++mRollID;
        // When the id is already registered, the existing player is reset and handed to the
        // callback. It is not re-added to a team or to the camp maps.
        if (this.actors.ContainsKey(rollID))
        {
            UnitPlayer player = this.actors.get(rollID) as UnitPlayer;
            player.ResetData();
            if (callback != null)
            {
                callback(player);
            }
            return player;
        }
        else
        {
            RolePosData rolePos = new RolePosData();
            rolePos.init(hero);
            UnitPlayer role = createRole(rolePos, rollID, idInTeam, callback);
            return role;
        }
    }

    public UnitPlayer createRole(RolePosData rolePos, int unitId, int idInTeam, PlayerComeOutCallBack callback = null)
    {
        // batpos is read here only for the editor object name at the end.
        var pos = rolePos.batpos;

        UnitPlayer role = new UnitPlayer();
        // Staggers start times by id, e.g. id 3 with a fixed step of 0.02 s gives a delay of 0.06
        // s.
        role.delayTime = unitId * Time.fixedDeltaTime;
        role.init(rolePos, unitId);
        // 挂接 Avatar 到角色控制器下
        role.Root.transform.parent = this.mRoleRoot.transform;
        role.Root.transform.tag = LogicColliderTagName;
        role.idInTeam = idInTeam;
        // Subscribes this system to the unit's dead and injure events; UnloadUnit is the matching
        // unsubscribe.
        this.AssemblyUnit(role);

        role.SetSuperArmor(BuffSuperArmorEnum.PVP);

        // The callback runs before the unit is put into actors or its team, so a lookup by id from
        // inside it will not yet find this unit.
        if (callback != null)
        {
            callback(role);
        }
        this.actors.add(unitId, role);//unitId就是这个士兵唯一的标识
        // Camps other than mine and enemy, such as None or all, are stored only in actors and
        // never appear in the camp maps or live lists.
        if (CampEnum.mine == role.camp)
        {
            this.selfActors.add(unitId, role);
            this.liveSelf.Add(role);
        }
        if (CampEnum.enemy == role.camp)
        {
            this.enemyActors.add(unitId, role);
            this.liveEnemy.Add(role);
        }

        this.addPlayer(role);

        // Editor-only readable names, e.g. an own-side soldier at position 3 with id 7 becomes
        // "my3soldier_7".
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            string m = role.camp == CampEnum.mine ? "my" : "_enemy_";
            role.Root.name = m + pos.ToString() + "soldier_" + unitId;
        }
        return role;
    }

    public void addPlayer(UnitPlayer player)
    {
        // Looks up the team by the soldier's battle position; if CreateBattleTeams made no team
        // there, the soldier stays outside every team and an error is logged.
        UnitTeam team = this.allPlayerDic.get(player.rolePos.batpos);
        if (team != null)
        {
            team.addPlayer(player);
        }
        else
        {
            Debug.LogError("没有创建该士兵的阵列组：" + player.rolePos.batpos);
        }
    }

    private List<Unit> liveEnemy;
    private List<Unit> liveSelf;

    private Map<long, Unit> enemyActors;
    private Map<long, Unit> selfActors;
    public void RemovePlayer(int id)
    {
        // Unknown ids resolve to null and return straight away.
        UnitPlayer player = this.actors.get(id) as UnitPlayer;

        if (player == null)
        { return; }

        UnitTeam team = player == null ? null : this.allPlayerDic.get(player.rolePos.batpos);
        if (team != null)
        {
            // The team, actors and the camp map and list are all cleared together; mEnemyList and
            // mAlliedList are not touched here.
            team.removePlayer(player);

            this.actors.remove(id);
            switch (player.camp)
            {
                case CampEnum.None: break;
                case CampEnum.mine:
                    if (this.selfActors.ContainsKey(id)) this.selfActors.remove(id);
                    if (liveSelf.Contains(player)) liveSelf.Remove(player);
                    break;
                case CampEnum.enemy:
                    if (this.enemyActors.ContainsKey(id)) this.enemyActors.remove(id);
                    if (liveEnemy.Contains(player)) liveEnemy.Remove(player);
                    break;
                case CampEnum.all: break;
                default: break;
            }
        }
        else
        {
            // With no team for the position, nothing is removed and the unit stays in actors and
            // in its camp collections.
            Debug.LogError("没有创建该士兵的阵列组：" + player.rolePos.batpos);
        }
    }

    public void ChangeActorToDead(int batPos, int deadCount)
    {
        // Lowest-HP soldiers die first. E.g. deadCount 5 for a team of 3 clamps to 3, which are
        // scheduled at 0 s, 0.2 s and 0.4 s; a negative count clamps to 0.
        List<UnitPlayer> units = SortUnitBlood(batPos);
        int count = Mathf.Clamp(deadCount, 0, units.Count);

        for (int i = 0; i < count; i++)
        {
            var player = units[i];

            // Each callback captures its own player from the loop body. It unregisters the player
            // before switching its state machine to dead, so the dying unit has already left the
            // lookups.
            SingletonEx<BattleCtr>.Singleton.delayCall(i * 0.2f, () =>
            {
                RemovePlayer(player.id);
                player.machine.ChangeStateToDead();
            });
        }
    }

    public List<UnitPlayer> SortUnitBlood(int batPos)
    {
        // GetUnits returns a new list, so sorting by current HP does not reorder the team's own
        // players list.
        List<UnitPlayer> units = GetUnits(batPos);
        units.Sort((x, y) =>
        {
            return x.info.d_curHP.CompareTo(y.info.d_curHP);
        });

        return units;
    }

    public int SortUnitBlood(UnitPlayer obj1, UnitPlayer obj2)
    {
        int rs = 0;
        if (obj1.info.d_curHP <= 0)
        {

        }

        return rs;
    }

    public UnitPlayer getRandomUnitPlayer(int chooserBatPos, int batPos, int unableUnitId = -1)
    {
        // The seed depends only on the battle step and the two positions, so the same chooser and
        // target position in the same step use the same seed.
        int seed = SingletonEx<BattleCtr>.Singleton.Model.stepIndex + batPos + chooserBatPos;
        List<UnitPlayer> units = null;
        if (this.allPlayerDic.ContainsKey(batPos))
        {
            units = this.allPlayerDic.get(batPos).players;
        }
        UnitPlayer player = null;
        if (null != units && units.Count > 0)
        {
            // Excluding one unit id builds a filtered copy. If that id was the only soldier, the
            // result is null.
            if (unableUnitId > -1)
            {
                List<UnitPlayer> list = new List<UnitPlayer>();
                foreach (UnitPlayer unit in units)
                {
                    if (unableUnitId != unit.id)
                    {
                        list.Add(unit);
                    }
                }
                if (list.Count > 0)
                {
                    player = list[ToolsEx.GetSameRandom(0, list.Count, seed)];
                }
            }
            else
            {
                // Without an exclusion, the random index is resolved through getUnitPlayer, which
                // checks it against the player count.
                player = getUnitPlayer(batPos, ToolsEx.GetSameRandom(0, units.Count, seed));
            }
        }
        return player;
    }

    public UnitPlayer getUnitPlayer(int batPos, int soldierIndex)
    {
        // Returns null when the position has no team or the index is not below the player count.
        UnitTeam team = this.allPlayerDic.get(batPos);
        List<UnitPlayer> units = null == team ? null : team.players;
        UnitPlayer player = null;
        if (null != units && soldierIndex < units.Count)
        {
            player = units[soldierIndex];
        }
        return player;
    }

    // Update
    public override void Update()
    {
        // The base update runs first, then this system's own tick.
        base.Update();
        this.UpdateEx();
    }

    public void GetEnemyList(UnitRole _role, List<UnitRole> _list)
    {
        // The output list is cleared first and reused. Enemy-camp roles receive the allied list,
        // and every other camp receives the enemy list, dead units included.
        _list.Clear();
        if (_role.camp == CampEnum.enemy)
        {
            for (int i = 0; i < this.mAlliedList.Count; i++)
            {
                _list.Add(this.mAlliedList[i]);
            }
        }
        else
        {
            for (int i = 0; i < this.mEnemyList.Count; i++)
            {
                _list.Add(this.mEnemyList[i]);
            }
        }
    }

    public List<UnitRole> GetOpposedListLive(UnitRole _role)
    {
        // Same camp mapping as GetEnemyList, but a fresh list is returned and dead units are left
        // out.
        List<UnitRole> _list = new List<UnitRole>();
        if (_role.camp == CampEnum.enemy)
        {
            for (int i = 0; i < this.mAlliedList.Count; i++)
            {
                if (!this.mAlliedList[i].isDead)
                {
                    _list.Add(this.mAlliedList[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < this.mEnemyList.Count; i++)
            {
                if (!this.mEnemyList[i].isDead)
                {
                    _list.Add(this.mEnemyList[i]);
                }
            }
        }
        return _list;
    }

    private void DeleteAllUnit()
    {
        // The two role lists are destroyed and cleared first, then the teams are dropped, then
        // every registered actor is destroyed and the map is emptied.
        for (int i = 0; i < this.mAlliedList.Count; i++)
        {
            mAlliedList[i].Destory();
        }
        this.mAlliedList.Clear();
        for (int i = 0; i < this.mEnemyList.Count; i++)
        {
            this.mEnemyList[i].Destory();
        }
        this.mEnemyList.Clear();

        allPlayerDic.clear();

        foreach (KeyValuePair<long, Unit> keyvalue in actors)
        {
            Unit _unit = keyvalue.Value;
            if (_unit != null)
            {
                _unit.Destory();
            }
        }
        this.actors.clear();
    }

    private void UnitDead(Unit _unit)
    {
        this.DestoryUnit(_unit);
    }

    private void DestoryUnit(Unit _unit)
    {
        // Only the first entry with a matching id in each list is moved to mReadyDeleteList.
        for (int i = 0; i < mEnemyList.Count; i++)
        {
            if (mEnemyList[i].id == _unit.id)
            {
                mReadyDeleteList.Add(_unit);
                mEnemyList.RemoveAt(i);
                break;
            }
        }
        for (int i = 0; i < mAlliedList.Count; i++)
        {
            if (mAlliedList[i].id == _unit.id)
            {
                mReadyDeleteList.Add(_unit);
                mAlliedList.RemoveAt(i);
                break;
            }
        }
    }

    private void AssemblyUnit(Unit _unit)
    {
        _unit.addListener(WarEvtId.Unit_State_Dead, this.UnitDeadEvent);
        _unit.addListener(WarEvtId.Unit_State_Injure, this.UnitInjureEvent);
    }

    private void UnloadUnit(Unit _unit)
    {
        _unit.removeListener(WarEvtId.Unit_State_Dead, this.UnitDeadEvent);
        _unit.removeListener(WarEvtId.Unit_State_Injure, this.UnitInjureEvent);
    }

    private void UnitDeadEvent(object _parameter)
    {

    }

    private void UnitInjureEvent(object _parameter)
    {

    }

    public void DestoryEx()
    {
        // The base teardown runs before the units are destroyed, the same order as Destory below.
        base.Destory();
        this.DeleteAllUnit();
    }

    // Destory
    public override void Destory()
    {
        base.Destory();
        this.DeleteAllUnit();
    }

    // SetPause
    public void SetPause(bool isPause)
    {
        // Pauses or resumes only the units in the allied and enemy lists, not everything in
        // actors.
        for (int i = 0; i < mAlliedList.Count; i++)
        {
            mAlliedList[i].SetPause(isPause);
        }
        for (int i = 0; i < this.mEnemyList.Count; i++)
        {
            this.mEnemyList[i].SetPause(isPause);
        }
    }

    // 随机获取一个角色
    public UnitPlayer GetRandomUnit()
    {
        // The seed is fixed at 1. A result of 0 from the 0..2 range picks the enemy list and
        // anything else picks the allied list; an empty list leaves the result null.
        UnitPlayer role = null;
        int _camp = ToolsEx.GetSameRandom(0, 2, 1);
        if (_camp == 0)
        {
            int _index = ToolsEx.GetSameRandom(0, this.mEnemyList.Count, 1);
            if (this.mEnemyList.Count > 0) role = this.mEnemyList[_index];
        }
        else
        {
            int _index = ToolsEx.GetSameRandom(0, this.mAlliedList.Count, 1);
            if (this.mAlliedList.Count > 0) role = this.mAlliedList[_index];
        }
        return role;
    }
    public UnitPlayer getRandomUnit(CampEnum camp)
    {
        UnitPlayer role = null;
        // Any camp other than enemy, including mine, None and all, draws from the allied list.
        if (camp == CampEnum.enemy)
        {
            int _index = ToolsEx.GetSameRandom(0, this.mEnemyList.Count, 1);
            if (this.mEnemyList.Count > 0) role = this.mEnemyList[_index];
        }
        else
        {
            int _index = ToolsEx.GetSameRandom(0, this.mAlliedList.Count, 1);
            if (this.mAlliedList.Count > 0) role = this.mAlliedList[_index];
        }
        return role;
    }

    public void addDynamicText(int batPos, string txt)
    {
        // Null or empty text is ignored; each position's list is created on its first text.
        if (!txt.isNullOrEmpty())
        {
            if (!dynamicStrings.ContainsKey(batPos)) dynamicStrings[batPos] = new List<string>();
            dynamicStrings[batPos].Add(txt);
        }
    }

    public void showDynamicText(int batPos, string txt)
    {

    }
    public void handleRoleAction()
    {
    }


    #region MainPlayer
    //主角
    private Unit mainPlayer;
    public void SetPlayer(Unit actor)
    {
        mainPlayer = actor;
    }

    public Unit GetPlayer()
    {
        return mainPlayer;
    }
    #endregion

    public Unit GetActor(int id)
    {
        Unit a = this.actors.get(id);
        return a;
    }

    private Map<long, Unit> actors = new Map<long, Unit>();
    class NearActorInfo
    {
        public float dis;
        public Unit actor;
    }
    public Unit FindOneNearEnemy(Unit me, float dis)
    {
        // Picks one live opposing unit using the caller's id as the seed; null when no opposing
        // unit is alive.
        List<Unit> list = this.FindEnemies(me);
        if (list.Count > 0)
        {
            int index = ToolsEx.GetSameRandomeInBattle(0, list.Count - 1, me.id);
            return list[index];
        }
        return null;
    }
    /// <summary>
    /// 获得自己一定范围内的敌人
    /// </summary>
    /// <param name="self"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public List<Unit> FindEnemyInRange(Unit self, float distance)
    {
        // Units not on the mine side search selfActors and mine-side units search enemyActors. The
        // distance is the full 3D distance, and a unit exactly at the given distance is excluded.
        List<Unit> rs = new List<Unit>();
        foreach (KeyValuePair<long, Unit> keyvalue in (self.camp != CampEnum.mine ? this.selfActors : this.enemyActors))
        {
            Unit actor = keyvalue.Value;
            if (actor != null && !actor.isDead && Vector3.Distance(actor.RootTS.position, self.RootTS.position) < distance)
            {
                rs.Add(actor);
            }
        }
        return rs;
    }

    /// <summary>
    /// 获得敌方的所有存活士兵
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    public List<Unit> FindEnemies(Unit self)
    {
        // Returns the internal live list itself, not a copy, so any change a caller makes to it
        // changes this system's live set.
        List<Unit> list = self.camp != CampEnum.mine ? liveSelf : liveEnemy;

        return list;
    }

    public Unit BulletTriggerTest(BulletBase bullet)
    {
        // Answers from the grid built during the last UpdateEx, so units moved since then are
        // checked at their earlier cells.
        return this.areaInfos.BulletTriggerTest(bullet);
    }

    public bool HasActorAtPos(Vector3 pos) {
        return this.areaInfos.HasActorAtPos(pos);
    }

    /// <summary>
    /// 区域检测类
    /// </summary>
    class ActorAreaInfos
    {
        private int colCount;

        /// <summary>
        /// Grid cells are one world unit wide. An index is ceil(coordinate) + 5000, valid from 0 to
        /// 9999, which covers x and z greater than -5001 and up to 4999.
        /// </summary>
        private int offset = -5000;

        public ActorAreaInfos() {
            // 10000 columns per row, so a cell's id is z index times 10000 plus x index.
            colCount = -offset * 2;
        }
        /// <summary>
        /// 所有角色需要占用的网格区域信息
        /// </summary>
        private Dictionary<int, AreaInfo> infos = new Dictionary<int, AreaInfo>();
        /// <summary>
        /// The whole grid is rebuilt from scratch on each call; only living, non-null units are
        /// placed.
        /// </summary>
        public void Update(Map<long, Unit> actors)
        {
            //初始化格子信息
            foreach (var item in infos)
            {
                item.Value.units.Clear();
            }
            infos.Clear();

            foreach (KeyValuePair<long, Unit> keyvalue in actors)
            {
                Unit unit = keyvalue.Value;

                if (unit != null && !unit.isDead)
                {
                    var root = unit.RootTS;
                    //士兵占用的格子
                    int zIndex = Mathf.CeilToInt(root.position.z) - offset;
                    int xIndex = Mathf.CeilToInt(root.position.x) - offset;
                    // A unit covers a square of (2 * BodyRadius + 1) cells per side around its own
                    // cell; BodyRadius 1 gives 9 cells. Cells off the grid are skipped.
                    for (int z = zIndex - unit.BodyRadius; z <= zIndex + unit.BodyRadius; z++)
                    {
                        for (int x = xIndex - unit.BodyRadius; x <= xIndex + unit.BodyRadius; x++)
                        {
                            
                            if (z < 0 || x < 0 || z >= 10000 || x >= 10000)
                            {
                                continue;
                            }
                            int id = z * colCount + x;
                            AreaInfo cellinfo = null;
                            if (!infos.TryGetValue(id, out cellinfo))
                            {
                                cellinfo = new AreaInfo() { id = id };
                                infos[id] = cellinfo;
                            }

                            cellinfo.units.Add(unit);
                        }
                    }
                }
            }
        }

        public Unit BulletTriggerTest(BulletBase bullet)
        {
            // Only the single cell under the bullet is checked.
            var root = bullet.showObj.transform;
            int zIndex = Mathf.CeilToInt(root.position.z) - offset;
            int xIndex = Mathf.CeilToInt(root.position.x) - offset;
            if (zIndex < 0 || xIndex < 0 || zIndex >= 10000 || xIndex >= 10000)
            {
                return null;
            }
            var id = zIndex * colCount + xIndex;
            AreaInfo cellinfo = null;

            if (infos.TryGetValue(id, out cellinfo))
            {
                for (int i = 0; i < cellinfo.units.Count; i++)
                {

                    // Units on the shooter's own camp are never hit.
                    if (bullet.ShootActor.camp == cellinfo.units[i].camp)
                    {
                        continue;
                    }
                    var distance = (cellinfo.units[i].RootTS.position - root.position);
                    // The hit test ignores height and compares squared x/z distance. E.g.
                    // BodyRadius 1 gives a hit radius of 1.5, so a bullet 1.2 units away hits; the
                    // first match in the cell's insertion order is returned.
                    float hitRadius = cellinfo.units[i].BodyRadius + 0.5f;
                    if (distance.x * distance.x + distance.z * distance.z < hitRadius * hitRadius)
                        return cellinfo.units[i];
                }
            }

            return null;
        }

        /// <summary>
        /// True when the cell containing pos was covered by any living unit's footprint at the last
        /// grid rebuild; positions off the grid report false.
        /// </summary>
        public bool HasActorAtPos(Vector3 pos) {
            int zIndex = Mathf.CeilToInt(pos.z) - offset;
            int xIndex = Mathf.CeilToInt(pos.x) - offset;
            if (zIndex < 0 || xIndex < 0 || zIndex >= 10000 || xIndex >= 10000)
            {
                return false;
            }
            var id = zIndex * colCount + xIndex;
            AreaInfo cellinfo = null;
            if (infos.TryGetValue(id, out cellinfo) && cellinfo.units.Count > 0) {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A grid cell's id and the units whose footprints covered it at the last rebuild.
    /// </summary>
    class AreaInfo
    {
        public int id;
        public List<Unit> units = new List<Unit>();
    }

    /// <summary>
    /// Nearest living opposing unit and its distance, keyed by unit id and rebuilt by
    /// UpdateActorDisInfos.
    /// </summary>
    Dictionary<long, NearActorInfo> actorDisInfos = new Dictionary<long, NearActorInfo>();
    public void UpdateActorDisInfos()
    {
        // Visits each unordered pair of actors once and updates both sides of the pair, so the
        // cost grows with the square of the actor count.
        actorDisInfos.Clear();
        var e = actors.Container.GetEnumerator();
        int count1 = 0;
        int count2 = 0;
        while (e.MoveNext())
        {
            count1++;
            var item = e.Current;

            Unit me = item.Value;
            if (me != null && !me.isDead)
            {
                count2 = 0;
                var e2 = this.actors.Container.GetEnumerator();
                NearActorInfo info = null;
                if (!actorDisInfos.TryGetValue(me.id, out info))
                {
                    info = new NearActorInfo();
                    // 10,000,000 acts as "no opponent yet"; an entry may already exist from an
                    // earlier pair where this unit was the target.
                    info.dis = 10000000;
                    info.actor = null;
                    actorDisInfos[me.id] = info;
                }
                while (e2.MoveNext())
                {
                    count2++;
                    // count1 is the outer unit's position in the enumeration and count2 the inner
                    // one's. Only actors enumerated after the outer unit are paired, since earlier
                    // pairs were already handled from the other side.
                    if (count2 <= count1)
                        continue;
                    // 找到跟自己最近的敌人
                    Unit target = e2.Current.Value;
                    if (target.isDead || target.camp == me.camp)
                    {
                        continue;
                    }

                    float dis = (me.RootTS.position - target.RootTS.position).magnitude;
                    // With equal distances the later-enumerated opponent replaces the earlier one.
                    if (dis <= info.dis)
                    {
                        info.dis = dis;
                        info.actor = target;
                    }

                    //敌人的距离赋值

                    NearActorInfo info2 = null;
                    // The target's entry is created here if needed, so when the target becomes the
                    // outer unit later it keeps the distance found now.
                    if (!actorDisInfos.TryGetValue(target.id, out info2))
                    {
                        info2 = new NearActorInfo();
                        info2.dis = 10000000;
                        actorDisInfos[target.id] = info2;
                    }

                    if (dis <= info2.dis)
                    {
                        info2.dis = dis;
                        info2.actor = me;
                    }
                }
            }
        }
    }
    

    private ActorAreaInfos areaInfos = new ActorAreaInfos();

    // Update
    public void UpdateEx()
    {
        // Order matters: units move in OnUpdate first, the grid and nearest-opponent data are then
        // rebuilt from the new positions, and head icons follow last.
        var e = actors.Container.GetEnumerator();
        while (e.MoveNext())
        {
            var item = e.Current;

            Unit unit = item.Value;
            if (unit != null)
            {
                unit.OnUpdate();
            }
        }
        this.areaInfos.Update(this.actors);
        UpdateActorDisInfos();
        this.updateTeamCenter();
    }

    public void updateTeamCenter()
    {
        foreach (var batpos in allPlayerDic.Container.Keys)
        {
            var team = GetTeam(batpos);
            // Dead teams are skipped.
            if (!team.isDead)
            {
                var center = GetUnitsCenter(batpos);
                // A zero centre, which GetUnitsCenter returns when no soldier is alive and active,
                // does not move the icon; a team centred exactly on the origin is skipped as well.
                if (SingletonEx<BattleCtr>.Singleton.isLoadView() && !center.Equals(Vector3.zero))
                    SingletonEx<BattleCtr>.Singleton.view.UpdateHeroHeadPosition(batpos, center);
            }
        }
    }

    public void SyncActorTransform(int id, Vector3 pos, float dirY)
    {
        Unit actor = GetActor(id);
        if (actor!= null)
        {
           
        }
    }

    public List<int> GetCurBatPosList(CampEnum camp)
    {
        // Returns the hero positions of the camp's teams in ascending batPos order, as sorted by
        // GetCampTeams.
        List<UnitTeam> teams = GetCampTeams(camp);
        List<int> rst = new List<int>();
        foreach (UnitTeam team in teams)
        {
            rst.Add(team.hero.heroSD.pos);
        }
        return rst;
    }

    public UnitTeam GetRandomTeam(CampEnum camp, int seed = 0)
    {
        List<UnitTeam> teams = GetCampTeams(camp);
        // Index drawn from 0 to teams.Count using the given seed.
        int index = ToolsEx.GetSameRandomeInBattle(0, teams.Count, seed);
        return teams[index];
    }

    public List<UnitTeam> GetCampTeams(CampEnum camp, bool isShouldLive = false)
    {
        List<UnitTeam> list = new List<UnitTeam>();
        foreach (UnitTeam team in allPlayerDic.Container.Values)
        {
            // With isShouldLive set, dead teams are left out before the camp filter runs.
            if (isShouldLive && team.isDead)
            {
                continue;
            }
            // CampEnum.all matches every team.
            if (camp == CampEnum.all || camp == team.camp)
            {
                list.Add(team);
            }
        }
        list.Sort((obj1, obj2) =>
        {
            // Ascending batPos through subtraction.
            return obj1.batPos - obj2.batPos;
        });
        return list;
    }
    public UnitTeam GetTeam(int batPos)
    {
        var team = allPlayerDic.get(batPos);
        return team;
    }
    public List<UnitPlayer> GetUnits(params int[] batPos)
    {
        List<UnitPlayer> list = new List<UnitPlayer>();
        // With no positions given, the result is an empty list; positions without a team are
        // skipped. A new list is always returned.
        if (batPos.Length > 0)
        {
            foreach (int pos in batPos)
            {
                var team = this.allPlayerDic.get(pos);
                if (team != null)
                {
                    if (team.players.Count > 0)
                        list.AddRange(team.players);
                }
            }
        }
        return list;
    }
    public Vector3 GetUnitsCenter(params int[] batPos)
    {
        // Convenience overload: gathers the soldiers of the given positions and averages their
        // positions.
        return GetUnitsCenter(GetUnits(batPos));
    }
    //测试代码
    int testI = 0;
    public Vector3 GetUnitsCenter(List<UnitPlayer> units)
    {
        // Averages only soldiers that are alive and whose root object is active. E.g. (0,0,0) and
        // (4,0,2) give (2,0,1); with none counted the result stays Vector3.zero.
        Vector3 rst = Vector3.zero;
        int count = 0;
        //测试代码
        int testBatPos = 0;
        foreach (UnitPlayer role in units)
        {
            if (!role.isDead && role.Root.activeSelf)
            {
                count++;
                rst += role.RootTS.position;
                //测试
                if (testI < 3 && role.batpos == 2)
                {
                    testBatPos = 2;
                }
            }
        }
        if (count > 0)
        {
            rst = rst / count;
        }
        //测试代码：
        if (testI < 3 && testBatPos == 2)
        {
            testI++;
        }
        return rst;
    }

    /// <summary>
    /// 开启所有行为树
    /// </summary>
    public void StartBehavior()
    {
        HandleBehavior(true);
    }

    public void DisableBehavior()
    {
        HandleBehavior(false);
    }

    void HandleBehavior(bool isStart)
    {
        // Starts or stops the behaviour of every living soldier in every team; dead soldiers are
        // skipped either way.
        foreach (UnitTeam team in allPlayerDic.Container.Values)
        {
            foreach (UnitPlayer role in team.players)
            {
                if (role.isDead)
                {
                    continue;
                }
                if (isStart)
                {
                    role.StartBehavior();
                }
                else
                {
                    if (!role.isDead)
                        role.DisableBehavior();
                }
            }
        }
    }
}
