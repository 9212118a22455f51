#!/usr/bin/env python3
# Writes the config tables the client reads at start and in play:
#   Android/abcd.bytes  - a zip (traditional zip password "123456") holding one
#   <bean>.bytes entry per table, each the rows one after another in the order the
#   bean's LoadData reads them: int = 4 bytes big-endian, string = 2-byte big-endian
#   length + UTF-8 bytes.
# Run it from anywhere: python3 make_tables.py
import os
import struct
import zlib

PASSWORD = b"123456"
OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "Android", "abcd.bytes")

# ---------------------------------------------------------------- columns
# (name, 'i' int / 's' string) in LoadData order
COLUMNS = {
    "t_language": "t_id:i chinese:s english:s",
    "t_anything": "t_id:i value:i text:s numberFontSize:i",
    "t_resolving_power": "t_id:i width:i height:i Adaptation_width:i Adaptation_height:i",
    "t_server_function": "t_id:i t_switch:i",
    "t_mainmenu": "t_id:i name:s",
    "t_building": "t_id:i name:s level:i levelCap:i InitialGrade:s LandGrade:s unlockCondition:s time:i "
                  "titanium:i crystal:i H2:i water:i buffMax:i maxvalue1:i maxDesc:s desc:s buff1:i value1:i "
                  "functionDesc1:s numberDesc11:s numberDesc12:s buff2:i value2:i functionDesc2:s numberDesc21:s "
                  "numberDesc22:s coordinate:s pic:s model:s scaleX_UI:s scaleY_UI:s scaleZ_UI:s offsetX_UI:s "
                  "offsetY_UI:s offsetZ_UI:s rollX_UI:i rollY_UI:i rollZ_UI:i",
    "t_prop": "t_id:i type:i icon:i name:s chinesename:s reward:i purpose:i",
    "t_iconList": "t_id:i type:s typeId:i pic:s",
    "t_herolist": "t_id:i name:s desc:s rank:i cost:i amrs:i range:i attackRatio:i attackGrow:i armorRatio:i "
                  "armorGrow:i siegeRatio:i siegeGrow:i speed:i speedGrow:i technic:i technicGrow:i skill:i "
                  "makeSkill:i tag:s tagText:s cardPic:s big_card:s avatarBattle:s",
    "t_soldier": "t_id:i arms:i name:s grade:i level:i titanium:i H2:i water:i waterCost:i cash:i time:i "
                 "upgradeCash:i upgradeBlueprint:i upgradeTime:i attack:i armor:i technic:i siege:i speed:i rate:i "
                 "hp:i range:i desc:s control:s characteristics:s model:s picture:s attack1Eft:s bulletEft:s "
                 "idleEft:s trailEft:s walkEft:s dieEft:s attackSound:s dieSound:s icon:s scaleX_UI:s scaleY_UI:s "
                 "scaleZ_UI:s offsetX_UI:s offsetY_UI:s offsetZ_UI:s rollX_UI:i rollY_UI:i rollZ_UI:i modelRate:i "
                 "attackTimes:i changeTarget:i modelRange:s moveSpeed:s modelTurn:i formation:i troopNumber:s",
    "t_skill": "t_id:i baseId:i quality:i triggerType:i soldier:s target:i quantity:i range:i chance:s delay:i "
               "ready:i effectId:s name:s desc:s variable:s level:i maxLevel:i upgrade:i triggerTypeText:s "
               "targetText:s icon:s effectLaunch:i eftId:i effectFreeze:i",
    "t_task": "t_id:i name:s category:i type:i link:i unlock:i predecessors1:i predecessors2:i target:s "
              "taskValue:s taskShowValue:s objectiveDescription:s taskDescription:s taskReward:s",
    "t_pay": "t_id:i type:i diamond:i firstgift:i nextgift:i price:s icon:s desc_fitst:s desc_next:s",
    "t_package_price": "t_id:i t_price:s",
    "t_starDes": "t_id:i PlayerCapacity:i name:s describe:i icon:s xLength:i yLength:i quantity:s coordinate:s "
                 "scale:s type:i maxCityCount:i recommendCoord:s",
    "t_selectPlanet": "t_id:i frontIP:s AfterIP:s starId:s IconId:s",
    "t_landName": "t_id:i name:s level:i value:i desc:s tip:s",
    "t_guard": "t_id:i landLv:i guardLv:i guardLvSvr:i guardAmount:i durability:i durabilityPlayer:i "
               "occupyType:i occupyIntegral:i guardLv1:i guardAmount1:i guardLv2:i guardAmount2:i time:i "
               "prestige:i collect:i reward:s siegeReward:s killReward:s commanderReward:s",
    "t_button": "t_id:i owner0:i buttonList0:s owner1:i buttonList1:s owner2:i buttonList2:s owner3:i buttonList3:s",
    "t_battleButton": "t_id:i name:s pic:s",
    "t_Reward": "t_id:i reward:s",
    "t_back_music": "t_id:i",
    "t_ui_music": "t_id:i t_music:s",
    "t_icon_building": "t_id:i iconSmall:s",
}
# tables the game loads that no start or job looks a row up in: shipped without rows
EMPTY = ["t_Interstellar_caravan", "t_account_whitelist", "t_activity", "t_battle_effect", "t_biaoqing", "t_buff",
         "t_build", "t_chronicle", "t_event_rank_reward", "t_exercise", "t_facebook_url", "t_formation",
         "t_guardTroop", "t_item", "t_newbie", "t_newbie_data", "t_newbie_step", "t_notify",
         "t_npcCityInfo", "t_output", "t_random_event", "t_recruit", "t_sensitive_word", "t_sign_in",
         "t_sign_reward", "t_skillEffect", "t_skillResearch", "t_soldier_tech", "t_union", "t_union_right"]

ROWS = {name: [] for name in COLUMNS}
LANG = {}          # id -> (chinese, english)
_next_lang = [90000001]


def L(zh, en):
    """Registers a bilingual string and returns its language id as the table cell text."""
    i = _next_lang[0]
    _next_lang[0] += 1
    LANG[i] = (zh, en)
    return str(i)


def row(table, **cells):
    ROWS[table].append(cells)


def table(name, columns):
    """Gives a table that shipped empty its columns, (name, 'i' / 's') in LoadData order."""
    COLUMNS[name] = columns
    ROWS[name] = []


# ---------------------------------------------------------------- language
LANG.update({
    9: ("简体中文", "English"),                     # names of the languages (setting screen)
    # login screen
    20285: ("版本号：{0}", "Version: {0}"),
    19801098: ("抵制不良游戏，拒绝盗版游戏", "Play healthy, play fair"),
    20309: ("当前服务器", "Current server"),
    20303: ("请输入账号", "Enter your account"),
    19801131: ("用户协议", "User Agreement"),
    19801132: ("欢迎来到星际世界。进入游戏即表示您同意本协议。", "Welcome. By entering the game you accept this agreement."),
    30011: ("确定", "OK"),
    19801128: ("同意", "Agree"),
    20052: ("取消", "Cancel"),
    20216: ("登录中...", "Signing in..."),
    10307: ("进入游戏", "Enter Game"),
    20217: ("排队中", "In queue"),
    20218: ("连接服务器中", "Connecting to server"),
    10157: ("服务器维护中，请稍后再试", "Server under maintenance, please try later"),
    20215: ("服务器连接失败", "Could not connect to the server"),
    1832: ("登录验证失败，请重新登录", "Sign-in check failed, please sign in again"),
    20244: ("请先同意用户协议", "Please accept the user agreement first"),
    19801204: ("正在加载", "Loading"),
    19801212: ("正在进入游戏", "Entering the game"),
    20286: ("输入服务器编号", "Enter server number"),
    20287: ("请输入服务器编号", "Please enter a server number"),
    20001: ("提示", "Notice"),
    20100: ("删除标记", "Delete mark"),
    5583: ("确定", "OK"),
    10151: ("配置已更新，请重新进入", "Configuration updated, please re-enter"),
    # fixed texts of the login and update flow
    4924: ("当前排队人数：{0}", "Players in queue: {0}"),
    4925: ("分钟", "min"),
    4926: ("：", ":"),
    4927: ("即将进入游戏", "Entering the game soon"),
    4961: ("排队中", "In queue"),
    10161: ("服务器已满", "Server is full"),
    19801173: ("选择服务器", "Select Server"),
    20017: ("检查更新中", "Checking for updates"),
    20018: ("更新完成", "Update finished"),
    20021: ("文件校验失败", "File check failed"),
    20024: ("获取更新列表失败", "Could not get the update list"),
    20141: ("版本", "Version"),
    20144: ("服务器未开放", "Server not open"),
    20148: ("服务器维护中", "Server under maintenance"),
    20299: ("服务器说明", "Server info"),
    20300: ("服务器列表", "Server list"),
    20301: ("推荐服务器", "Recommended servers"),
    20657: ("获得", "Gained"),
    20658: ("提示", "Notice"),
    5985: ("流畅", "Smooth"),
    # place select (new player)
    20265: ("指挥官", "Commander"),
    20270: ("名字不能为空", "Name must not be empty"),
    20271: ("下一步", "Next"),
    20272: ("请输入名字", "Enter a name"),
    20273: ("名字长度为2-12个字符", "A name has 2-12 characters"),
    20274: ("可出生", "Open"),
    20275: ("已满", "Full"),
    20276: ("请选择星球", "Choose a planet"),
    20277: ("选择名字", "Choose a name"),
    20278: ("选择星球", "Choose a planet"),
    20279: ("该星球已满", "This planet is full"),
    20280: ("名字含有非法字符", "The name has invalid characters"),
    20281: ("名字已被使用", "This name is taken"),
    30132: ("名字太短", "The name is too short"),
    30133: ("名字太长", "The name is too long"),
    19801209: ("推荐", "Recommended"),
    19801210: ("在推荐星球出生可获得奖励", "Start on the recommended planet for a reward"),
    # main interface and city
    10054: ("时间", "Time"),
    10055: ("任务", "Tasks"),
    10057: ("招募", "Recruit"),
    10239: ("城区", "City"),
    10240: ("经济", "Economy"),
    10241: ("部队", "Troops"),
    10242: ("编制", "Formation"),
    10243: ("城防", "Defense"),
    10244: ("城区耐久", "City durability"),
    10245: ("守城兵力", "Garrison"),
    10246: ("仓库容量", "Warehouse capacity"),
    10247: ("钛产量", "Titanium output"),
    10248: ("晶体产量", "Crystal output"),
    10249: ("氢气产量", "Hydrogen output"),
    10250: ("水产量", "Water output"),
    10251: ("税收城市", "Taxed cities"),
    10252: ("部队数量", "Troop count"),
    10253: ("总兵力", "Total strength"),
    10254: ("预备兵", "Reserves"),
    10255: ("编制上限", "Formation limit"),
    10025: ("预备兵", "Reserves"),
    10026: ("建筑管理", "Buildings"),
    10028: ("耐久", "Durability"),
    10029: ("兵力", "Strength"),
    10401031: ("建筑信息", "Building info"),
    10331: ("免费赎回", "Free redeem"),
    10335: ("赎回", "Redeem"),
    20314: ("定位", "Locate"),
    20315: ("总览", "Overview"),
    # tasks
    10226: ("任务目标", "Goal"),
    10227: ("任务描述", "Description"),
    10228: ("任务奖励", "Reward"),
    10237: ("领取奖励", "Claim reward"),
    10238: ("前往", "Go"),
    10309: ("暂无任务", "No tasks"),
    20233: ("建造中", "Building"),
    19000001: ("将指挥中心升到2级", "Upgrade the Command Center to level 2"),
    19000002: ("将仓库升到2级", "Upgrade the Warehouse to level 2"),
    19000003: ("将钛矿场升到2级", "Upgrade the Titanium Mine to level 2"),
})

# ---------------------------------------------------------------- anything
ANY_VALUES = {
    1: 100, 2: 100, 3: 300, 4: 300, 5: 3, 7: 1000,   # fortress / sub-city prestige
    9: 4000,            # resource output cap
    21: 300,            # seconds per decree point
    26: 180,            # seconds per energy point
    28: 5,              # reserve output seconds
    37: 10, 42: 2, 43: 2, 44: 5000, 49: 10, 50: 20, 55: 10, 58: 10, 59: 3000, 62: 100,
    65: 10, 66: 5, 67: 10, 68: 100000, 69: 12,   # AnyThingKey: union create level/decree/coin, name length
    70: 10, 71: 5, 74: 1000, 76: 30, 77: 50, 85: 600, 90: 5000, 94: 3000, 104: 100, 105: 300,
    110: 50, 115: 100, 116: 50, 119: 500, 120: 200, 122: 100, 123: 100, 138: 60, 154: 50, 155: 50,
    169: 100000000, 177: 12, 183: 12, 184: 50, 185: 20, 186: 12, 187: 50, 188: 100, 189: 100,
    191: 100000000, 193: 100000000, 194: 100000000, 212: 500, 213: 500, 225: 300, 226: 9001,
    236: 100, 244: 25, 245: 25, 252: 5000, 253: 3, 254: 24, 258: 5, 259: 1000, 270: 1000,
    273: 1000, 276: 3000, 280: 0, 285: 3, 286: 9003, 289: 5000, 292: 9002, 293: 1000,
}   # 226/286/292: task ids that start guides, none of the shipped tasks
ANY_TEXTS = {
    34: "OK",                       # word typed to confirm moving the city
    179: "eft_map_select", 180: "eft_map_march", 181: "eft_map_target",
    182: "city_120001",             # main city models preloaded after login
    201: "10239+10240",             # newbie buff: title language id + text language id
    227: "9003",                    # task ids counted by the capture tip
    241: "19801132",                # language ids of the user agreement
    274: "+".join(str(i) for i in range(1, 17)),   # main menu ids (MainMenuEnum)
    278: "1",                       # small map scale
    279: "6+100",                   # recommended planet reward: prop + count
    290: "", 291: "",               # current map bundle name / resource
}

# ---------------------------------------------------------------- start
row("t_resolving_power", t_id=1, width=1280, height=720, Adaptation_width=1280, Adaptation_height=720)
row("t_resolving_power", t_id=2, width=1920, height=1080, Adaptation_width=1280, Adaptation_height=720)
row("t_server_function", t_id=7, t_switch=1)
row("t_server_function", t_id=110, t_switch=1)
MENUS = [("英雄", "Heroes"), ("技能", "Skills"), ("部队", "Troops"), ("城市", "Cities"), ("联盟", "Union"),
         ("兵种", "Soldiers"), ("编年史", "Chronicle"), ("排行", "Rank"), ("内政", "Commerce"), ("战报", "War Reports"),
         ("邮件", "Mail"), ("黑名单", "Black List"), ("活动", "Activities"), ("公告", "Notice"),
         ("势力", "Player Info"), ("设置", "Settings")]
for i, (zh, en) in enumerate(MENUS, 1):   # MainMenuEnum
    row("t_mainmenu", t_id=i, name=L(zh, en))
for i in (1, 2):
    row("t_back_music", t_id=i)
for i in (2, 4, 14, 16, 22, 23, 24, 26, 27, 28):
    row("t_ui_music", t_id=i, t_music="ui_sound_%d" % i)

# ---------------------------------------------------------------- props and icons
PROPS = [
    (1, "钛", "Titanium"), (2, "晶体", "Crystal"), (3, "氢气", "Hydrogen"), (4, "水", "Water"),
    (5, "金币", "Coin"), (6, "钻石", "Diamond"), (7, "威望", "Prestige"), (8, "技能经验", "Skill EXP"),
    (13, "蓝图", "Blueprint"),
]
for pid, zh, en in PROPS:
    row("t_prop", t_id=pid, type=1, icon=pid, name=L(zh, en), chinesename=zh)
for iid in (1, 2, 3, 4, 5, 6, 7, 8, 13, 18, 20, 21, 25, 48, 49, 50, 51, 52, 61, 62, 63, 64, 65, 66, 67,
            72, 74, 75, 76, 77, 78, 79):
    row("t_iconList", t_id=iid, type="prop", typeId=iid, pic="icon_%d" % iid)
for arms in (1, 2, 3):
    row("t_iconList", t_id=100 + arms, type="t_skillResearch", typeId=arms, pic="soldier_type_%d" % arms)
for q in (1, 2, 3):
    row("t_iconList", t_id=110 + q, type="quene", typeId=q, pic="quene_%d" % q)
row("t_icon_building", t_id=120001, iconSmall="icon_city_120001")   # main city type

# ---------------------------------------------------------------- buildings (cId = type * 100 + level)
BUILDINGS = [
    (600, "指挥中心", "Command Center", "0,120"), (601, "城墙", "City Wall", "-300,-200"),
    (602, "兵营", "Barracks", "-200,60"), (603, "科技中心", "Tech Center", "200,60"),
    (604, "仓库", "Warehouse", "-150,-80"), (605, "钛矿场", "Titanium Mine", "150,-80"),
    (606, "晶体矿", "Crystal Mine", "-300,0"), (607, "训练场", "Training Ground", "300,0"),
    (608, "氢气厂", "Hydrogen Plant", "-250,200"), (609, "水厂", "Water Plant", "250,200"),
    (610, "星球酒馆", "Planet Tavern", "0,-160"), (611, "雷达", "Radar", "-100,260"),
    (612, "医院", "Hospital", "100,260"), (613, "指挥所", "Command Post", "-380,120"),
    (614, "市场", "Market", "380,120"), (615, "大使馆", "Embassy", "0,330"),
    (616, "星际酒馆", "Star Tavern", "0,-300"),
]
MAX_LEVEL = 3
# what a building gives (buff1, buff2: the server stand-in sums them per city and player), value = base * (level + 1):
# 1 warehouse, 2-5 titanium/crystal/hydrogen/water per hour, 6 troop count, 7 formation cost, 8 draft queues,
# 9 reserve limit, 10 city durability, 11 centre durability, 12 defence troops, 13 tax base, 14 view, 15 squads
EFFECTS = {600: [(15, 1), (11, 10000)], 601: [(10, 5000)], 602: [(9, 1000), (8, 1)], 604: [(1, 100000)],
           605: [(2, 1000)], 606: [(3, 1000)], 607: [(6, 2), (7, 10)], 608: [(4, 1000)], 609: [(5, 1000)],
           611: [(14, 1)], 613: [(12, 1000)], 614: [(13, 100)]}
for btype, zh, en, coord in BUILDINGS:
    name = L(zh, en)
    desc = L(zh + "是城市的重要建筑", "The %s is a key building of the city" % en)
    effects = EFFECTS.get(btype, []) + [(0, 0), (0, 0)]
    for lv in range(0, MAX_LEVEL + 1):
        cost = 100 * lv * lv
        gives = {"buff%d" % (i + 1): e for i, (e, _) in enumerate(effects[:2])}
        gives.update({"value%d" % (i + 1): base * (lv + 1) for i, (_, base) in enumerate(effects[:2])})
        row("t_building", t_id=btype * 100 + lv, name=name, level=lv, levelCap=MAX_LEVEL,
            unlockCondition="" if btype == 600 or lv == 0 else str(60000 + lv),
            time=30 * lv, titanium=cost, crystal=cost, H2=cost // 2, water=cost // 2,
            maxvalue1=effects[0][1] * (MAX_LEVEL + 1), desc=desc, functionDesc1=L("产量", "Output"),
            numberDesc11=str(effects[0][1] * (lv + 1)), numberDesc12=str(effects[0][1] * (lv + 2)), **gives,
            coordinate=coord, pic="building_%d" % btype, model="building_%d" % btype,
            scaleX_UI="1", scaleY_UI="1", scaleZ_UI="1", offsetX_UI="0", offsetY_UI="0", offsetZ_UI="0")

# ---------------------------------------------------------------- soldiers (id = arms * 10000 + grade * 100 + level)
SOLDIERS = [(1, "突击兵", "Assault"), (2, "重装兵", "Heavy"), (3, "狙击兵", "Sniper")]
for arms, zh, en in SOLDIERS:
    for grade in (1, 2):
        sid = arms * 10000 + grade * 100 + 1
        row("t_soldier", t_id=sid, arms=arms, name=L("%s%d阶" % (zh, grade), "%s T%d" % (en, grade)),
            grade=grade, level=1, titanium=10 * grade, H2=5 * grade, water=5 * grade, waterCost=1, cash=10 * grade,
            time=5, upgradeCash=1000, upgradeBlueprint=10, upgradeTime=60, attack=100 * grade,
            armor=80 * grade, technic=50 * grade, siege=60 * grade, speed=100, rate=1, hp=1000 * grade, range=arms,
            desc=L(zh, en), model="soldier_%d" % sid, picture="soldier_%d" % sid, icon="soldier_icon_%d" % arms,
            scaleX_UI="1", scaleY_UI="1", scaleZ_UI="1", offsetX_UI="0", offsetY_UI="0", offsetZ_UI="0",
            modelRate=1, attackTimes=1, modelRange="1", moveSpeed="1", formation=1, troopNumber="1")

# ---------------------------------------------------------------- heroes and their skills (skill id = baseId * 100 + level)
HEROES = [
    (1001, "雷恩", "Ryan", 3, 1, 101), (1002, "艾娃", "Ava", 3, 2, 102),
    (1003, "卡洛斯", "Carlos", 4, 3, 103), (1004, "星野", "Hoshino", 5, 1, 104),
]
for hid, zh, en, rank, arms, skill in HEROES:
    row("t_herolist", t_id=hid, name=L(zh, en), desc=L(zh + "是一名出色的指挥官", "%s is a fine commander" % en),
        rank=rank, cost=rank, amrs=arms, range=arms, attackRatio=100, attackGrow=10, armorRatio=100, armorGrow=10,
        siegeRatio=100, siegeGrow=10, speed=100, speedGrow=5, technic=100, technicGrow=10, skill=skill * 100 + 1,
        makeSkill=skill, tag="hero_tag_%d" % arms, tagText=L("输出", "Damage"), cardPic="hero_card_%d" % hid,
        big_card="hero_big_%d" % hid, avatarBattle="hero_head_%d" % hid)
    for lv in (1, 2):
        row("t_skill", t_id=skill * 100 + lv, baseId=skill, quality=rank, triggerType=1, soldier="1+2+3",
            target=1, quantity=1, range=1, chance="10000", effectId="", name=L(zh + "之击", "%s Strike" % en),
            desc=L("造成伤害", "Deals damage"), variable="", level=lv, maxLevel=2, upgrade=10000,
            triggerTypeText=L("主动", "Active"), targetText=L("敌军", "Enemy"), icon="skill_%d" % skill)

# ---------------------------------------------------------------- tasks (main line, category 6, type 1 = building level)
for tid, target, obj in ((1001, "60002", 19000001), (1002, "60402", 19000002), (1003, "60502", 19000003)):
    row("t_task", t_id=tid, name=L("主线任务%d" % (tid - 1000), "Main task %d" % (tid - 1000)), category=6,
        type=1, target=target, taskValue="1", taskShowValue="1", objectiveDescription=str(obj),
        taskDescription=L("发展你的城市", "Develop your city"), taskReward="5+1000;1+500")
row("t_Reward", t_id=1, reward="5+1000;6+10")

# ---------------------------------------------------------------- mall
for pid, typ, dia, price in ((1, 1, 300, "30"), (2, 2, 60, "6"), (3, 2, 300, "30"), (4, 2, 980, "98")):
    row("t_pay", t_id=pid, type=typ, diamond=dia, firstgift=dia, nextgift=dia // 10, price=price,
        icon="pay_%d" % pid, desc_fitst=L("首充额外赠送{0}钻石", "First purchase: {0} bonus diamonds"),
        desc_next=L("额外赠送{0}钻石", "{0} bonus diamonds"))
for gid, price in ((1, "6"), (2, "30")):
    row("t_package_price", t_id=gid, t_price=price)

# ---------------------------------------------------------------- map
for star, zh, en in ((1, "阿尔法星", "Alpha"), (2, "贝塔星", "Beta"), (3, "伽马星", "Gamma")):
    row("t_starDes", t_id=star, PlayerCapacity=1000, name=L(zh, en),
        describe=int(L(zh + "是一颗宜居的星球", "%s is a habitable planet" % en)), icon="star_%d" % star,
        xLength=200, yLength=200, quantity="1000", coordinate="0,0", scale="1", type=1, maxCityCount=1000,
        recommendCoord="0;0")
row("t_selectPlanet", t_id=1, frontIP="0.0.0.0", AfterIP="255.255.255.255", starId="1+2+3", IconId="flag_1")
LANDS = [
    (1, "资源地", "Resource Land"), (2, "主基地", "Main Base"), (3, "分基地", "Sub Base"),
    (4, "兵站", "Depot"), (5, "哨所", "Outpost"), (6, "堡垒", "Bastion"), (7, "太空要塞", "Space Fortress"),
    (8, "商队", "Caravan"), (9, "跃迁站", "Warp Station"), (10, "障碍", "Obstacle"),
]
for lid, zh, en in LANDS:
    row("t_landName", t_id=lid, name=L(zh, en), level=1, value=lid, desc=L(zh, en),
        tip=L("无法通行", "Impassable") if lid == 10 else "")
    row("t_guard", t_id=lid, landLv=1, guardLv=1, guardLvSvr=1, guardAmount=1, durability=1000,
        durabilityPlayer=1000, occupyType=lid, occupyIntegral=10, time=60, prestige=10, collect=100,
        reward="1+100", siegeReward="1+100", killReward="1+100", commanderReward="1+100")
    row("t_button", t_id=lid, buttonList0="3;5;6;9", buttonList1="1;7;9;11", buttonList2="8;9", buttonList3="3;4;9")
BUTTONS = [
    (1, "进入", "Enter"), (2, "建造", "Build"), (3, "占领", "Occupy"), (4, "镇压", "Suppress"),
    (5, "采集", "Gather"), (6, "演习", "Drill"), (7, "派遣", "Dispatch"), (8, "驻守", "Garrison"),
    (9, "标记", "Mark"), (10, "取消标记", "Unmark"), (11, "放弃", "Abandon"), (12, "取消放弃", "Keep"),
    (13, "联盟标记", "Union mark"), (14, "取消联盟标记", "Union unmark"), (26, "行军", "March"),
    (28, "宣战", "Declare war"), (29, "探索", "Explore"), (30, "劫掠", "Loot"),
]
for bid, zh, en in BUTTONS:
    row("t_battleButton", t_id=bid, name=L(zh, en), pic="tile_btn_%d" % bid)

# ================================================================ each job area's rows, in its own part

# ---------------------------------------------------------------- area: login and profile


# ---------------------------------------------------------------- area: city and buildings


# ---------------------------------------------------------------- area: soldiers, heroes and skills


# ---------------------------------------------------------------- area: troops, map and marches
# the world map the client reads by the server list's map name (RockMapConfigList): width x height tiles, 3 ints each
# at (x * width + y) * 3: terrain tile id - 81, star id * 10, 0. Resource land; the planets 1..3 are bands of
# STAR_WIDTH columns (x), as the server stand-in places the cities born on them (World.StarWidth).
STAR_WIDTH = 110
MAP_SIZE = 3 * STAR_WIDTH
with open(os.path.join(os.path.dirname(OUT), "worldmap.json"), "w") as f:
    f.write('{"width":%d,"height":%d,"terrain":[%s]}' % (MAP_SIZE, MAP_SIZE, ",".join(
        "1,%d,0" % ((x // STAR_WIDTH + 1) * 10) for x in range(MAP_SIZE) for y in range(MAP_SIZE))))

# planets as the satellite map draws them: coordinate "bg x,y,z+info x,y+panel x,y,z", icon "bg+select+bgScale+infoScale"
STARS = {1: ("阿尔法星", "Alpha"), 2: ("贝塔星", "Beta"), 3: ("伽马星", "Gamma"), 4: ("德尔塔星", "Delta"),
         5: ("艾普西隆星", "Epsilon"), 6: ("泽塔星", "Zeta"), 7: ("伊塔星", "Eta"), 8: ("西塔星", "Theta"),
         9: ("约塔星", "Iota"), 10: ("卡帕星", "Kappa"), 11: ("拉姆达星", "Lambda"), 12: ("缪星", "Mu"), 13: ("纽星", "Nu")}
for r in ROWS["t_starDes"]:
    r.update(coordinate="0,0,0+0,0+0,0,0", scale="1", icon="star_bg_%d+star_sel_%d+1+1" % (r["t_id"], r["t_id"]))
for star in range(4, 14):
    zh, en = STARS[star]
    row("t_starDes", t_id=star, PlayerCapacity=1000, name=L(zh, en), describe=int(L(zh, en)),
        icon="star_bg_%d+star_sel_%d+1+1" % (star, star), xLength=200, yLength=200, quantity="1000",
        coordinate="0,0,0+0,0+0,0,0", scale="1", type=1, maxCityCount=1000, recommendCoord="0;0")

# map elements by element id: resource land, main base centre / its city / its ring, sub-base, fortress
TERRAIN_RES = 82        # terrain tile id of resource land (worldmap.json's 1 + 81)
ELEMENTS = [
    (100001, "资源地", "Resource Land", TERRAIN_RES, 0, "3;4;5;6", "7;8", "7;8", "3;30"),
    (120000, "主基地", "Main Base", 0, 2, "", "", "8", "3"),
    (120001, "主基地", "Main Base", 0, 2, "", "", "8", "3"),
    (120002, "主基地", "Main Base", 0, 2, "", "", "8", "3"),
    (130000, "分基地", "Sub Base", 0, 3, "", "7;8", "8", "3"),
    (130001, "分基地", "Sub Base", 0, 3, "", "7;8", "8", "3"),
    (140000, "兵站", "Fortress", 0, 4, "", "7;8", "8", "3"),
    (140001, "兵站", "Fortress", 0, 4, "", "7;8", "8", "3"),
]
for eid, zh, en, value, occupy, b0, b1, b2, b3 in ELEMENTS:
    row("t_landName", t_id=eid, name=L(zh, en), level=1 if eid % 10 < 2 else eid % 10, value=value, desc="", tip="")
    row("t_guard", t_id=eid, landLv=1, guardLv=1, guardLvSvr=1, guardAmount=100, durability=1000,
        durabilityPlayer=1000, occupyType=0, occupyIntegral=10, time=60, prestige=10, collect=100,
        reward="1+100", siegeReward="1+100", killReward="1+100", commanderReward="1+100")
    row("t_button", t_id=eid, buttonList0=b0, buttonList1=b1, buttonList2=b2, buttonList3=b3)
    if eid >= 120000 and eid != 120001:     # 120001: the shared part's row
        row("t_icon_building", t_id=eid, iconSmall="icon_city_%d" % eid)
LANG.update({
    30002: ("只能占领与己方领地相邻的地块", "You can only occupy a tile next to your own land"),
    30123: ("坐标超出范围", "The coordinates are out of range"),
    20048: ("星球", "Planet"),
    20249: ("{0}", "{0}"),
    20332: ("坐标：{0}", "Position: {0}"),
    20204: ("请输入标记名称", "Enter a mark name"),
    20206: ("添加标记", "Add mark"),
    20207: ("修改标记", "Edit mark"),
    20210: ("标记数量已达上限", "You have reached the mark limit"),
    19801091: ("标记已添加", "Mark added"),
    19801092: ("标记已删除", "Mark deleted"),
    10070: ("部队", "Troop "),
    10338: ("卫星地图", "Satellite Map"), 10339: ("我的位置", "My places"), 10340: ("联盟位置", "Union places"),
    10341: ("前往", "Go"), 10342: ("主基地", "Main base"), 10343: ("顶级要塞", "Top fortress"),
    10344: ("关卡", "Pass"), 10345: ("己方要塞", "Own fortress"), 10346: ("跃迁站", "Warp station"),
    10347: ("短程跃迁站", "Short warp station"), 10348: ("地图边缘", "Map edge"), 10349: ("高级要塞", "High fortress"),
    10350: ("中级要塞", "Mid fortress"), 10351: ("低级要塞", "Low fortress"), 10352: ("地图", "Map"),
    10353: ("城邦", "Cities"), 10371: ("暂无位置", "No places"),
})

# march path icons by whose march it is (MarchPathProgress.setIconByBelong): own, others, union
for bid in (31, 36, 37):
    row("t_battleButton", t_id=bid, name="", pic="march_icon_%d" % bid)
LANG.update({
    10308: ("武将COST超过上限", "The heroes' COST passes the limit"),
    1019: ("武将正在征兵中", "This hero is drafting"),
    10068: ("部队中", "In a troop"),
    30040: ("待命", "Ready"), 30041: ("征兵中", "Drafting"), 30042: ("疲劳", "Tired"), 30043: ("出征中", "Marching"),
    30044: ("重伤", "Wounded"), 30045: ("未编入", "No troop"), 30046: ("驻守中", "Garrisoned"), 30047: ("返回中", "Returning"),
    30048: ("调动中", "Dispatched"), 30049: ("采集中", "Gathering"), 30050: ("演习中", "Drilling"), 30051: ("僵持", "Stalemate"),
})
row("t_iconList", t_id=9, type="prop", typeId=9, pic="icon_9")     # tile owner's union line in the tile menu
LANG.update({10024: ("无联盟", "No union")})
ANY_VALUES.update({1: 10, 2: 10})     # prestige for the first fortress and for each further one (one taken tile gives 10)
LANG.update({
    30004: ("建造", "Build"), 30063: ("分基地", "Sub Base"), 30062: ("兵站", "Fortress"),
    30007: ("在领地上建造分基地，可驻扎部队", "A sub-base on your land holds troops"),
    30008: ("在领地上建造兵站，部队可从这里出征", "Troops can march from a fortress on your land"),
    30127: ("分基地需要周围8块都是己方资源地", "A sub-base needs the 8 tiles around to be your resource land"),
    30029: ("威望不足，无法建造分基地", "Not enough prestige for a sub-base"),
    30030: ("威望达到{0}可建造下一个分基地", "The next sub-base needs {0} prestige"),
    30031: ("分基地数量已达上限", "You have the most sub-bases"),
    30032: ("兵站数量已达上限", "You have the most fortresses"),
    30033: ("威望不足，无法建造兵站", "Not enough prestige for a fortress"),
    30034: ("威望达到{0}可建造下一个兵站", "The next fortress needs {0} prestige"),
    10355: ("资源不足", "Not enough resources"), 10356: ("资源不足，无法升级", "Not enough resources to upgrade"),
})
row("t_prop", t_id=24, type=1, icon=24, name=L("政令", "Decree"), chinesename="政令")   # energy cost of map buildings
LANG.update({
    30124: ("兵站坐标：{0}", "Fortress at {0}"), 30125: ("分基地坐标：{0}", "Sub-base at {0}"),
    30017: ("提示", "Notice"), 10034: ("建造条件", "Requirements"), 30018: ("建筑信息", "Building info"),
    19801176: ("请输入名字", "Enter a name"), 20055: ("政令不足", "Not enough decree"),
})
table("t_output", "t_id:i all:s")                  # resource land output: "propId+perHour;..."
row("t_output", t_id=100001, all="1+100;2+100")
table("t_guardTroop", "t_id:i level:i exp:i " + " ".join(
    "hero%d:i hero%dLv:i hero%dArmy:i hero%dArmyLevel:i hero%dSkill1Lv:i hero%dSkill2:i hero%dSkill3:i" % ((h,) * 7)
    for h in (1, 2, 3)))
row("t_guardTroop", t_id=10101, level=1, hero1=1001, hero1Lv=1, hero1Army=100, hero1ArmyLevel=1)  # guard level 1
# map buildings: sub-base 130000, fortress 140000 and its next level 140001 (cost and time of building each)
table("t_build", "t_id:i name:s level:i levelCap:i time:i energy:i titanium:i crystal:i H2:i water:i desc:s "
      "attention:s functionDesc1:s numberDesc11:s numberDesc12:s value2:i functionDesc2:s numberDesc21:s "
      "numberDesc22:s pic:s model:s scaleX_UI:s scaleY_UI:s scaleZ_UI:s offsetX_UI:s offsetY_UI:s offsetZ_UI:s "
      "rollX_UI:i rollY_UI:i rollZ_UI:i")
for bid, zh, en, lv, cap, secs, cost in ((130000, "分基地", "Sub Base", 1, 1, 10, 1000),
                                        (140000, "兵站", "Fortress", 1, 2, 5, 500),
                                        (140001, "兵站", "Fortress", 2, 2, 60, 20000)):
    row("t_build", t_id=bid, name=L(zh, en), level=lv, levelCap=cap, time=secs, titanium=cost, crystal=cost,
        H2=cost // 2, water=cost // 2, desc=L(zh, en), pic="map_build_%d" % bid, model="map_build_%d" % bid,
        scaleX_UI="1", scaleY_UI="1", scaleZ_UI="1", offsetX_UI="0", offsetY_UI="0", offsetZ_UI="0")


# ---------------------------------------------------------------- area: battles


# ---------------------------------------------------------------- area: union


# ---------------------------------------------------------------- area: chat, mail and tasks


# ---------------------------------------------------------------- area: activities and mall


# ---------------------------------------------------------------- area: guide, updates, hot update and GM
LANG.update({
    19801205: ("下载资源包", "Download resources"), 19801206: ("资源包大小：{0} KB", "Size: {0} KB"),
    19801207: ("正在下载中，请稍候", "Downloading, please wait"), 19801208: ("没有需要下载的资源", "Nothing to download"),
    19801185: ("发现新版本，请更新", "A new version is out, please update"), 20330: ("需要更新 {0} KB", "{0} KB to update"),
    10155: ("更新失败", "Update failed"), 10156: ("文件列表损坏，请重试", "The file list is broken, please retry"),
    30035: ("跳过", "Skip"),
})


# ================================================================ end of the areas' parts

for i in sorted(set(ANY_VALUES) | set(ANY_TEXTS) | {60}):
    row("t_anything", t_id=i, value=ANY_VALUES.get(i, 0), text=ANY_TEXTS.get(i, ""),
        numberFontSize=30 if i in (59, 60) else 0)
for i, (zh, en) in sorted(LANG.items()):
    row("t_language", t_id=i, chinese=zh, english=en)


# ---------------------------------------------------------------- writing
def table_bytes(table):
    cols = [c.split(":") for c in COLUMNS[table].split()]
    out = bytearray()
    for cells in ROWS[table]:
        unknown = set(cells) - {n for n, _ in cols}
        assert not unknown, (table, unknown)
        for name, kind in cols:
            if kind == "i":
                out += struct.pack(">i", int(cells.get(name, 0)))
            else:
                data = str(cells.get(name, "")).encode("utf-8")
                out += struct.pack(">H", len(data)) + data
    return bytes(out)


CRC_TABLE = []
for n in range(256):
    c = n
    for _ in range(8):
        c = (c >> 1) ^ 0xEDB88320 if c & 1 else c >> 1
    CRC_TABLE.append(c)


class ZipCrypto:
    """Traditional PKWARE zip encryption."""

    def __init__(self, password):
        self.k = [0x12345678, 0x23456789, 0x34567890]
        for b in password:
            self.update(b)

    def update(self, b):
        k = self.k
        k[0] = CRC_TABLE[(k[0] ^ b) & 0xFF] ^ (k[0] >> 8)
        k[1] = ((k[1] + (k[0] & 0xFF)) * 134775813 + 1) & 0xFFFFFFFF
        k[2] = CRC_TABLE[(k[2] ^ (k[1] >> 24)) & 0xFF] ^ (k[2] >> 8)

    def encrypt(self, data):
        out = bytearray()
        for b in data:
            t = (self.k[2] | 2) & 0xFFFF
            out.append(b ^ (((t * (t ^ 1)) >> 8) & 0xFF))
            self.update(b)
        return bytes(out)


def write_zip(path, entries):
    body, central = bytearray(), bytearray()
    dos_time, dos_date = 0, (2017 - 1980) << 9 | 1 << 5 | 1
    for name, data in entries:
        crc = zlib.crc32(data) & 0xFFFFFFFF
        comp = zlib.compressobj(9, zlib.DEFLATED, -15)
        packed = comp.compress(data) + comp.flush()
        header = bytes((crc >> (8 * (i % 4))) & 0xFF for i in range(11)) + bytes([crc >> 24])
        enc = ZipCrypto(PASSWORD).encrypt(header + packed)
        fname = name.encode("ascii")
        offset = len(body)
        fields = struct.pack("<HHHHHIIIH", 20, 1, 8, dos_time, dos_date, crc, len(enc), len(data), len(fname))
        body += b"PK\x03\x04" + fields + b"\x00\x00" + fname + enc
        central += (b"PK\x01\x02" + struct.pack("<H", 20) + fields
                    + struct.pack("<HHHHII", 0, 0, 0, 0, 0, offset) + fname)
    end = struct.pack("<4sHHHHIIH", b"PK\x05\x06", 0, 0, len(entries), len(entries), len(central), len(body), 0)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(bytes(body) + bytes(central) + end)


write_zip(OUT, [(t + "Bean.bytes", table_bytes(t)) for t in sorted(COLUMNS)]
          + [(t + "Bean.bytes", b"") for t in sorted(EMPTY) if t not in COLUMNS])
print("%s: %s" % (OUT, ", ".join("%s %d" % (t, len(ROWS[t])) for t in sorted(COLUMNS))))
