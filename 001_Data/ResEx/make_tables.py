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
# tables the game loads but never looks a row up in: shipped without rows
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
    20021: ("敌对", "Hostile"),                  # the union's relation button (the update flow's failures are not reached)
    20024: ("这是你自己的联盟", "That is your own union"),   # diplomacy's search of one's own union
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
    110: 50, 115: 100, 116: 50, 119: 500, 120: 50, 122: 100, 123: 100, 138: 60, 154: 50, 155: 50,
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
# hero and soldier figures are in ten-thousandths: TroopModel adds them and divides by 10000 (Const.NumRadio)
RADIO = 10000
SOLDIERS = [(1, "突击兵", "Assault"), (2, "重装兵", "Heavy"), (3, "狙击兵", "Sniper")]
for arms, zh, en in SOLDIERS:
    for grade in (1, 2):
        sid = arms * 10000 + grade * 100 + 1
        row("t_soldier", t_id=sid, arms=arms, name=L("%s%d阶" % (zh, grade), "%s T%d" % (en, grade)),
            grade=grade, level=1, titanium=10 * grade, H2=5 * grade, water=5 * grade, waterCost=1, cash=10 * grade,
            time=5, upgradeCash=1000, upgradeBlueprint=10, upgradeTime=60, attack=100 * grade * RADIO,
            armor=80 * grade * RADIO, technic=50 * grade * RADIO, siege=60 * grade * RADIO, speed=100 * RADIO, rate=1,
            hp=1000 * grade, range=arms,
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
        rank=rank, cost=rank, amrs=arms, range=arms, attackRatio=100 * RADIO,
        attackGrow=10 * RADIO, armorRatio=100 * RADIO, armorGrow=10 * RADIO, siegeRatio=100 * RADIO, siegeGrow=10 * RADIO,
        speed=100 * RADIO, speedGrow=5 * RADIO, technic=100 * RADIO, technicGrow=10 * RADIO, skill=skill * 100 + 1,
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
        durabilityPlayer=1000, occupyType=0, occupyIntegral=10, time=60, prestige=10, collect=100,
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

# ================================================================ each game area's rows, in its own part

# ---------------------------------------------------------------- area: login and profile
LANG.update({
    # server list: server and group names (ServerIndexConfig ServerName / GroupServer Name)
    1: ("1服", "Server 1"), 2: ("2服", "Server 2"), 10: ("星域一", "Sector 1"),
    # announcements
    10306: ("公告", "Announcements"),
    # settings
    20129: ("设置", "Settings"), 20288: ("语言", "Language"), 20289: ("推送消息", "Push messages"),
    20290: ("音效", "Sound"), 20291: ("音乐", "Music"), 20292: ("用户中心", "User center"),
    30129: ("地图标签", "Map labels"), 30130: ("小建筑标签", "Small building labels"),
    30131: ("大建筑标签", "Large building labels"),
    19805000: ("星际指挥官", "Star Commander"),
    # push messages (t_notify)
    90100001: ("建造完成", "Construction finished"), 90100002: ("征兵完成", "Draft finished"),
    90100003: ("行军到达", "March arrived"), 90100004: ("部队回城", "Troops returned"),
    90100005: ("体力恢复", "Energy restored"), 90100006: ("政令已满", "Decree full"),
    90100007: ("免费招募", "Free recruit"), 90100008: ("联盟活动", "Union events"),
    90100011: ("{1}升到{0}级了", "{1} reached level {0}"), 90100012: ("快回来看看吧", "Come back and see"),
    # personal info
    10012: ("兵力", "Strength"), 10046: ("钛", "Titanium"), 10047: ("晶体", "Crystal"), 10048: ("氢气", "Hydrogen"),
    10049: ("水", "Water"), 10088: ("联盟", "Union"),
    10265: ("个人信息", "Personal info"), 10266: ("星球", "Planet"), 10267: ("排名", "Rank"),
    10268: ("个人简介", "Introduction"), 10269: ("点击查看排行", "Tap to see the ranking"),
    10271: ("势力信息", "Power info"), 10272: ("点击查看领地", "Tap to see the territory"),
    10273: ("领地", "Territory"), 10275: ("资源产量", "Resource output"),
    10277: ("金币", "Coin"),
    10279: ("领地信息", "Territory info"), 10280: ("资源产量", "Resource output"),
    10290: ("请输入个人简介", "Write your introduction"), 10291: ("这个人很懒，什么也没写", "No introduction yet"),
    10373: ("修改简介", "Edit introduction"), 30012: ("确定", "Confirm"),    # the description's OK, the build-confirm title
    30079: ("无", "None"),
    # rank
    10292: ("排行榜", "Ranking"), 10293: ("个人排行", "Players"),
    10294: ("排名", "Rank"), 10295: ("成员", "Members"), 10296: ("势力值", "Power"), 10297: ("联盟势力", "Union power"),
    10298: ("联盟名", "Union"), 10301: ("未上榜", "Not ranked"), 10302: ("我的排名", "My rank"),
    10303: ("联盟排名", "Union rank"), 20046: ("等级", "Level"),
    20083: ("名字", "Name"), 30005: ("排行说明", "About the ranking"),
    30006: ("按势力值排名", "Players are ranked by power"),
    19802009: ("等级", "Level"),
    # power detail and black list
    20059: ("声望", "Prestige"),
    20060: ("所属联盟", "Union"),
    20063: ("任命", "Appoint"), 20064: ("踢出", "Expel"),
    20066: ("你没有权限", "You have no right to do this"),
    20068: ("确定踢出该成员吗", "Expel this member?"),
    # read at start: the main interface's name label, the map marks' kinds
    10050: ("指挥官", "Commander"), 20198: ("普通", "Normal"), 20199: ("友好", "Friendly"), 20200: ("敌对", "Hostile"),
    # the main interface's land count label, before "3/100"
    10051: ("领地：", "Land: "),
    # newbie buff
    10372: ("新手保护已结束", "Newbie protection has ended"), 19815007: ("新手保护", "Newbie protection"),
    19815008: ("剩余时间：", "Time left: "),
    # refusals of buying decree (the server's ResPrompt)
    90100101: ("今日购买次数已用完", "No decree purchases left"), 90100102: ("政令已满", "Decree is full"),
    90100103: ("金币不足", "Not enough coins"),
})
ANY_VALUES.update({310: 10, 311: 20})   # buying decree: points per buy, coin price
table("t_sensitive_word", "t_id:i t_name:s")
for i, word in enumerate(("fuck", "shit", "admin", "GM", "管理员", "系统")):
    row("t_sensitive_word", t_id=i + 1, t_name=word)
table("t_notify", "t_id:i t_title:i t_title_desc:s t_content:s t_day_of_week:s t_notify_time:s")
for tid, cid in ((1, 6), (2, 7), (3, 9), (4, 10), (5, 11), (6, 12), (7, 13), (8, 15)):
    row("t_notify", t_id=tid, t_title=cid, t_title_desc=str(90100000 + tid), t_content=str(90100000 + tid))
for tid in list(range(2001, 2013)) + [1010, 1011, 1012]:     # the texts of the pushes themselves
    row("t_notify", t_id=tid, t_title=tid, t_content="90100011" if tid == 2005 else "90100012",
        t_day_of_week="1+3+5" if tid == 2012 else "", t_notify_time="20_0_0" if tid == 2012 else "")



# ---------------------------------------------------------------- area: city and buildings
LANG.update({
    # city list and city panel
    10056: ("城市", "Cities"),
    20334: ("{0}:", "{0}:"),
    10221: ("守城", "Garrison"),
    10216: ("主基地", "Main base"), 10217: ("分基地", "Sub base"), 10218: ("兵站", "Depot"),
    10219: ("哨所", "Outpost"), 10220: ("堡垒", "Bastion"),
    10081: ("免费队列", "Free queue"), 10082: ("付费队列", "Paid queue"),
    # the city panel's troop cells: a hero card's heading, a troop past the city's troop count ("Troop 3 locked")
    10023: ("武将卡牌", "Hero card "), 20005: ("第", "Troop "), 20006: ("部队未解锁", " locked"),
    19815001: ("主基地是你的核心城市。", "The main base is your core city."),
    19815010: ("兵站可以驻扎部队。", "A depot keeps troops."),
    19815011: ("分基地可以建造建筑。", "A sub base has buildings of its own."),
    19815012: ("哨所和堡垒守卫你的领地。", "Outposts and bastions guard your land."),
    20141: ("剩余{0}", "{0} left"),
    # building tree and building info
    90007: ("空地", "Empty slot"),
    10060: ("取消", "Cancel"),
    30020: ("拆除", "Dismantle"),
    10382: ("确定拆除该分基地吗？", "Dismantle this sub base?"),
    30128: ("拆除后城市将消失", "The city disappears once dismantled"),
    30016: ("建筑说明", "About"),
    10058: ("升级", "Upgrade"),
    10059: ("立即完成", "Finish now"),
    10033: ("时间", "Time"),
    10034: ("解锁条件", "Unlock conditions"),
    10035: ("已达到最高等级", "Highest level reached"),
    10030: ("已解锁", "Unlocked"),
    10031: ("满级解锁", "Unlocks at the highest level"),
    # build queue
    10032: ("资源不足", "Not enough resources"),
    10065: ("建造队列已满", "The building queues are full"),
    10067: ("队列已满，是否花费{0}金币开启付费队列？", "Queues are busy. Spend {0} coins on a paid queue?"),
    10080: ("花费{0}钻石立即完成？", "Finish now for {0} diamonds?"),
    10141: ("取消升级将返还{0}%的资源", "Cancelling returns {0}% of the resources"),
    10229: ("钻石不足", "Not enough diamonds"),
    # dismantle
    10181: ("取消拆除", "Stop dismantling"),
    30064: ("拆除中", "Dismantling"),
    19801103: ("有建筑正在升级，无法拆除", "A building there is upgrading: it cannot be dismantled"),
    # resource output
    10280: ("资源产量", "Resource output"),
    10274: ("税收", "Tax"),
    10275: ("资源产量", "Resource output"),
    10276: ("点击查看", "Tap for details"),
    10277: ("金币", "Coin"),
    # interior: tax
    10094: ("黑市", "Exchange"),
    10096: ("迁城", "Move city"),
    10097: ("流浪", "Wander"),
    19801188: ("兵营1级解锁征税", "Barracks level 1 unlocks tax"),
    10192: ("已征收", "Collected"),
    10193: ("征收", "Collect"),
    10194: ("城市税收", "City tax"),
    10195: ("要塞税收", "Fortress tax"),
    10196: ("第一次", "1st"), 10197: ("第二次", "2nd"), 10198: ("第三次", "3rd"),
    10199: ("第四次", "4th"), 10200: ("第五次", "5th"), 10201: ("第六次", "6th"),
    10202: ("每天最多征收6次，前3次每2小时免费", "Up to 6 taxes a day, the first 3 free every 2 hours"),
    10203: ("今日征收次数已用完", "No more taxes today"),
    10204: ("今日还可征收{0}次", "{0} taxes left today"),
    10205: ("钻石征收", "Diamonds to collect"),
    20266: ("下次免费征收", "Next free tax"),
    30111: ("立即", "Now"),
    # interior: exchange
    10330: ("黑市尚未解锁", "The exchange is locked"),
    19801160: ("兑换", "Exchange"),
    10046: ("钛", "Titanium"), 10047: ("晶体", "Crystal"), 10048: ("氢气", "Hydrogen"), 10049: ("水", "Water"),
    10206: ("钻石", "Diamonds"),
    10207: ("仓库已满", "The warehouse is full"),
    10208: ("不能兑换正在消耗的资源", "The resource being spent cannot be bought"),
    10223: ("用一种资源兑换其他资源", "Trade one resource for others"),
    10230: ("今日可购买", "Left to buy today"),
    10231: ("超过购买上限", "Over the buying limit"),
    20267: ("拥有市场{0}个，兑换比例{1}:10", "Markets owned: {0}, rate {1}:10"),
    # redeem
    10332: ("赎回", "Redeem"),
    10333: ("赎回资源", "Resources to pay"),
    10334: ("资源不足", "Not enough resources"),
    10336: ("确定赎回？", "Redeem the city?"),
    10337: ("距离免费赎回", "Free redeem in "),
    # before the redeem deadline the city is bought back with resources, after it for free (BuildingInterfaceView.onShuhui)
    10331: ("赎回", "Redeem"), 10335: ("免费赎回", "Free redeem"),
    19801095: ("资源总量不足", "The total is below the limit"),
    19815030: ("期限内用资源赎回，期满后可免费赎回", "Redeem with resources now, or for free once the time is up"),
})
for iid in (57, 58, 59, 60):     # city type icons (sub base, depot, outpost, bastion)
    row("t_iconList", t_id=iid, type="city", typeId=iid, pic="icon_city_%d" % iid)
# the Star Tavern's empty slot wants a level-2 Command Center (its lock list shows)
next(r for r in ROWS["t_building"] if r["t_id"] == 61600)["unlockCondition"] = "60002"


# ---------------------------------------------------------------- area: soldiers, heroes and skills
# soldiers: a level-2 row after each grade's first (the upgrade looks cid+1 up first); Assault upgrades cheaply,
# Heavy and Sniper cost more coin than a new player has; upgrades take seconds, a draft a second a soldier
for r in [r for r in ROWS["t_soldier"] if r["level"] == 1]:
    r.update(upgradeCash=60 if r["arms"] == 1 else 1000, upgradeTime=5, time=1000)
    row("t_soldier", **dict(r, t_id=r["t_id"] + 1, level=2, attack=r["attack"] + 10 * RADIO, armor=r["armor"] + 10 * RADIO))
table("t_soldier_tech", "t_id:i tech_id:i tech_name:s soldier:i max_level:i level:i unlock_t_id:i battle_buff:s "
                        "normal_buff:s normal_buff_parameter:s position:s name:s description:s buff_number:s")
TECH_BUFFS = [(L("攻击", "Attack"), L("攻击+{0}%", "Attack +{0}%")), (L("防御", "Armor"), L("防御+{0}%", "Armor +{0}%"))]
for arms in (1, 2, 3):
    for n, (tname, tdesc) in enumerate(TECH_BUFFS, 1):
        tech = arms * 100 + n
        row("t_soldier_tech", t_id=tech * 100 + 1, tech_id=tech, tech_name=tname, soldier=arms, max_level=1, level=1,
            unlock_t_id=0 if n == 1 else (tech - 1) * 100 + 1, position="%d;%d" % (n * 200, 0),
            name="soldier_tech_%d" % n, description=tdesc, buff_number="5")
# heroes: skill chance a fraction, level-1 upgrade paid in skill exp; Ava's skill cannot be split
for r in ROWS["t_skill"]:
    r.update(chance="0.4", upgrade=100 if r["level"] == 1 else 0)
for r in ROWS["t_herolist"]:
    if r["t_id"] == 1002:
        r["makeSkill"] = 0
table("t_skillResearch", "t_id:i learnLimit:i baseProgress:i sourceProgress:i armsLimit:s qualityLimit:i progress:i "
                         "learnArmsLimit:s")
for base in (101, 102, 103, 104):
    row("t_skillResearch", t_id=base, learnLimit=2, baseProgress=20, sourceProgress=10, armsLimit="1+2+3",
        qualityLimit=3, progress=30, learnArmsLimit="1+2+3")
table("t_recruit", "t_id:i type:i position:i name:s pic:s effect:i flat:s grade:s unlock:s time:i free:s limit:i "
                   "daily:i button1:s discount1:s button2:s discount2:s bouns:s child:s weight_common:s "
                   "weight_bouns:s weight_free:s")
row("t_recruit", t_id=10001, type=4, position=1, name=L("招募", "Recruit"), pic="recruit_bag_1", flat="chouka_taizi_1",
    grade="A", limit=-1, button1="1+100+10", button2="1+10+1", weight_common="1001+10;1002+10;1003+10;1004+10")
ANY_VALUES.update({124: 100, 125: 30, 126: 10, 127: 100, 192: 100000})
LANG.update({
    # soldiers
    10113: ("兵种", "Soldier type"), 20338: ("预览", "Preview"), 16120001: ("科技", "Tech"),
    20222: ("属性", "Attributes"), 20223: ("下一阶", "Next grade"), 20224: ("已满级", "Max level"),
    19801124: ("兵种预览", "Soldier preview"), 16120006: ("科技点：{0}", "Tech points: {0}"),
    20249: ("{0}", "{0}"), 20331: ("<color=#ff0707>{0}</color>", "<color=#ff0707>{0}</color>"),
    10058: ("升级", "Upgrade"), 30083: ("提升", "Improve"), 10060: ("取消", "Cancel"),
    20056: ("金币不足", "Not enough coin"), 20282: ("蓝图不足", "Not enough blueprints"),
    19801063: ("确定要这样做吗？", "Are you sure?"), 19815009: ("说明", "Info"),
    19815003: ("升级兵种需要金币和蓝图，升级完成后获得科技点", "Upgrading a soldier type costs coin and blueprints and gives a tech point"),
    16120002: ("{0} {1}", "{0} {1}"), 16120003: ("科技升级", "Tech upgrade"), 16120004: ("需要{0}", "Requires {0}"),
    16120007: ("重置后返还全部科技点", "A reset returns every tech point"), 16120008: ("科技重置", "Tech reset"),
    16120009: ("重置", "Reset"), 16120010: ("{0}后恢复", "Restores in {0}"), 16120011: ("剩余{0}次", "{0} left"),
    16120012: ("重置科技", "Reset tech"), 16120013: ("返还{0}科技点", "Returns {0} tech points"),
    16130001: ("科技点不足", "Not enough tech points"), 16130002: ("重置次数不足", "No resets left"),
    19801179: ("没有可重置的科技", "No tech to reset"),
    20235: ("兵种介绍", "About"), 20236: ("操控", "Control"), 20237: ("特点", "Traits"), 20238: ("消耗", "Costs"),
    # draft
    20008: ("征兵", "Draft"), 20009: ("征兵数量", "Draft count"), 20010: ("当前兵力", "Soldiers"),
    20011: ("征兵数量", "Count"), 20012: ("预备兵", "Reserves"), 20013: ("征兵中", "Drafting"), 20014: ("立即完成", "Finish now"),
    20015: ("征兵时长", "Draft time"), 20025: ("{0}{1}", "{0}{1}"), 20316: ("征兵消耗资源", "A draft costs resources"),
    10002: ("征兵", "Draft"), 10101: ("征兵队列已满", "The draft queue is full"),
    10103: ("请选择征兵数量", "Choose how many to draft"), 20240: ("确定取消征兵吗？", "Cancel this draft?"),
    # heroes
    30085: ("拆解", "Split"), 10109: ("保护", "Protect"), 10110: ("取消保护", "Unprotect"), 10111: ("体力", "Energy"),
    10112: ("定位", "Role"), 10115: ("未学习", "Not learnt"), 10116: ("解锁等级", "Unlocks at "),
    10117: ("可学习", "Learn a skill"), 10118: ("未觉醒", "Not awakened"), 10119: ("觉醒", "Awaken"),
    10120: ("需要{0}", "Needs {0}"), 10121: ("需要{0}", "Needs {0}"), 10122: ("英雄介绍", "About the hero"),
    10125: ("攻击", "Attack"), 10126: ("防御", "Armor"), 10127: ("攻城", "Siege"), 10128: ("速度", "Speed"),
    10129: ("谋略", "Tactics"), 19801129: ("品质", "Quality"), 19815051: ("进阶", "Advance"),
    19801130: ("攻击距离", "Range"),
    10191: ("该英雄没有可拆解的技能", "This hero has no skill to split"),
    10114: ("英雄{0}级解锁", "Unlocks at hero level {0}"),
    19801141: ("近战", "Melee"), 19801142: ("远程", "Ranged"), 19801143: ("飞行", "Flying"),
    # recruit
    20251: ("分解", "Dismiss"), 20252: ("图鉴", "Catalogue"), 20253: ("免费", "Free"), 20254: ("低级", "Low"),
    20255: ("中级", "Middle"), 20256: ("高级", "High"), 20257: ("{0}金币", "{0} coin"), 20259: ("自动分解", "Auto dismiss"),
    20260: ("按需招募", "Recruit on demand"), 20339: ("招募{0}次", "Recruit x{0}"), 20145: ("{0}", "{0}"),
    20146: ("暂不可招募", "Recruiting is not possible now"),
    20263: ("英雄数量已达上限，是否分解英雄？", "You have as many heroes as you can hold. Dismiss some?"),
    20258: ("可免费招募", "Free recruit ready"), 19801154: ("关闭特效", "Effects off"), 20324: ("英雄图鉴", "Hero catalogue"),
    19815031: ("自定义招募", "Custom recruit"), 19815032: ("使用体力", "Use energy"), 19815033: ("招募数量", "Count"),
    19815034: ("选项", "Options"), 19815035: ("自动领取", "Collect automatically"), 19815047: ("每次招募10名", "10 per step"),
    19815050: ("请选择招募数量", "Choose how many to recruit"), 19815036: ("请选择招募方式", "Choose how to recruit"),
    19815038: ("已达到招募数量", "count reached"), 19815039: ("货币不足", "money ran out"),
    19815040: ("英雄数量已达上限", "hero limit reached"), 19815041: ("招募数量", "Recruited"),
    19815042: ("花费金币", "Coin spent"), 19815046: ("{0}级英雄", "Grade {0} heroes"),
    19815049: ("金币不足", "Not enough coin"),
    # skills
    30090: ("技能", "Skills"), 19801174: ("获取技能经验", "Get skill exp"), 19801175: ("获取技能", "Get skills"),
    19801112: ("暂无技能", "No skills yet"), 30066: ("技能类型", "Skill type"), 30067: ("学习兵种", "Soldier types"),
    30068: ("距离", "Range"), 30069: ("目标", "Target"), 30070: ("发动概率", "Chance"), 30071: ("品质", "Quality"),
    30072: ("技能描述", "Description"), 30073: ("已学英雄", "Heroes who learnt it"), 30075: ("研究条件", "Research needs"),
    30076: ("遗忘", "Forget"), 30077: ("研究进度", "Research progress"), 30078: ("技能经验", "Skill exp"),
    30079: ("无", "None"), 30080: ("{0}", "{0}"), 30081: ("拆解", "Split"), 30082: ("删除", "Delete"),
    20310: ("技能经验用于升级技能", "Skill exp upgrades skills"), 10066: ("提示", "Notice"),
    19801166: ("确定删除该技能吗？", "Delete this skill?"),
    1037: ("已被英雄学习的技能不能删除", "A skill heroes have learnt cannot be deleted"),
    10374: ("确定遗忘该技能吗？", "Forget this skill?"),
    19801090: ("技能经验不足", "Not enough skill exp"), 30091: ("学习技能", "Learn a skill"), 10183: ("学习", "Learn"),
    10182: ("学习人数已满", "No more heroes can learn it"), 10184: ("已拥有", "Already known"),
    10304: ("该英雄已拥有此技能", "The hero already has this skill"), 10234: ("请选择英雄", "Choose a hero"),
    10188: ("该英雄已学习其他技能，不能拆解", "This hero has learnt other skills and cannot be split"),
    30092: ("该英雄已被保护，不能拆解", "A protected hero cannot be split"),
    30093: ("该英雄在部队中，不能拆解", "A hero in a troop cannot be split"),
    1036: ("该技能已在技能池中", "This skill is already in the pool"),
})
# quality names (ToolsEx.getHeroQualityName): ids of their own
for q, zh, en in ((1, "普通", "Common"), (2, "优秀", "Fine"), (3, "精良", "Rare"), (4, "史诗", "Epic"), (5, "传说", "Legendary")):
    LANG[19815060 + q] = (zh, en)


# ---------------------------------------------------------------- area: troops, map and marches
# the world map the client reads by the server list's map name (RockMapConfigList): width x height tiles, 3 ints each
# at (x * width + y) * 3: terrain tile id - 81, star id * 10, 0. Resource land; the planets 1..3 are bands of
# STAR_WIDTH columns (x), as the server stand-in places the cities born on them (World.StarWidth).
STAR_WIDTH = 110
MAP_SIZE = 3 * STAR_WIDTH
TERRAIN_RES, TERRAIN_OUTPOST = 82, 86    # terrain tile ids of resource land and of an outpost (the map's value + 81)
# the NPC cities (t_npcCityInfo): an outpost east of each of a planet's first 60 city places (three rows of 20), where
# the server stand-in places its cities (World.Create)
OUTPOSTS = [(star, (star - 1) * STAR_WIDTH + 10 + place % 20 * 5 + 2, 10 + place // 20 * 5)
            for star in (1, 2, 3) for place in range(60)]
OUTPOST_AT = set(OUTPOSTS)
with open(os.path.join(os.path.dirname(OUT), "worldmap.json"), "w") as f:
    f.write('{"width":%d,"height":%d,"terrain":[%s]}' % (MAP_SIZE, MAP_SIZE, ",".join(
        "%d,%d,0" % ((TERRAIN_OUTPOST if (x // STAR_WIDTH + 1, x, y) in OUTPOST_AT else TERRAIN_RES) - 81, (x // STAR_WIDTH + 1) * 10)
        for x in range(MAP_SIZE) for y in range(MAP_SIZE))))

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

# map elements by element id: resource land, main base centre / its city / its ring, sub-base, fortress, outpost;
# occupy: t_guard occupyType, 1 a union city, which only a union member may occupy
ELEMENTS = [
    (100001, "资源地", "Resource Land", TERRAIN_RES, 0, "3;4;5;6", "7;8", "7;8", "3;30"),
    (120000, "主基地", "Main Base", 0, 0, "", "1;7;8", "8", "3;28"),
    (120001, "主基地", "Main Base", 0, 0, "", "1;7;8", "8", "3;28"),
    (120002, "主基地", "Main Base", 0, 0, "", "1;7;8", "8", "3;28"),
    (130000, "分基地", "Sub Base", 0, 0, "", "7;8", "8", "3"),
    (130001, "分基地", "Sub Base", 0, 0, "", "7;8", "8", "3"),
    (140000, "兵站", "Fortress", 0, 0, "", "7;8", "8", "3"),
    (140001, "兵站", "Fortress", 0, 0, "", "7;8", "8", "3"),
    (150001, "哨所", "Outpost", TERRAIN_OUTPOST, 1, "3;9", "7;8", "8", "3"),       # the NPC cities below, a union's cities once taken
]
for eid, zh, en, value, occupy, b0, b1, b2, b3 in ELEMENTS:
    row("t_landName", t_id=eid, name=L(zh, en), level=1 if eid % 10 < 2 else eid % 10, value=value, desc="", tip="")
    row("t_guard", t_id=eid, landLv=1, guardLv=1, guardLvSvr=1, guardAmount=5, durability=1000,
        durabilityPlayer=1000, occupyType=occupy, occupyIntegral=10, time=5, prestige=10, collect=100,
        reward="1+100", siegeReward="1+100", killReward="1+100", commanderReward="1+100")
    row("t_button", t_id=eid, buttonList0=b0, buttonList1=b1, buttonList2=b2, buttonList3=b3)
    if eid >= 120000 and eid != 120001:     # 120001: the shared part's row
        row("t_icon_building", t_id=eid, iconSmall="icon_city_%d" % eid)
LANG.update({
    30002: ("只能占领与己方领地相邻的地块", "You can only occupy a tile next to your own land"),
    30123: ("坐标超出范围", "The coordinates are out of range"),
    20048: ("星球", "Planet"),
    20249: ("{0}", "{0}"),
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
    11200012: ("短程跃迁站", "Short warp stations"),
    20196: ("地图标记", "Map marks"), 20197: ("全部", "All"), 20198: ("普通", "Normal"), 20199: ("友好", "Friendly"),
    20200: ("敌对", "Hostile"), 20201: ("暂无标记", "No marks yet"), 20202: ("分享标记", "Share mark"), 20203: ("聊天", "Chat"),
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
    30037: ("未知", "Unknown"), 30038: ("未知", "Unknown"), 30039: ("未知", "Unknown"),
    30113: ("确定撤退吗？", "Retreat this troop?"),
    # the deploy view's button and its choose-a-troop text; a marching troop's retreat button
    20317: ("出征", "Depart"), 20318: ("请选择出征的部队", "Choose a troop to send"), 30109: ("撤退", "Retreat"),
    # the army view: its tabs, hint and column titles, a squad drafting
    20002: ("配置", "Assign"), 20003: ("互换", "Swap"), 10013: ("攻城", "Siege"), 10014: ("速度", "Speed"),
    19801165: ("把英雄拖入小队来配置部队", "Drag heroes into the squads to set up the troop"), 20004: ("征兵中", "Drafting"),
    # the tile menu's award labels: kill, siege (also its ranking cells), union and rank
    10170: ("消灭奖励", "Kill reward"), 10171: ("攻城奖励", "Siege reward"), 10172: ("联盟奖励", "Union reward"),
    10173: ("排名奖励", "Rank reward"),
})
row("t_iconList", t_id=9, type="prop", typeId=9, pic="icon_9")     # tile owner's union line in the tile menu
LANG.update({10024: ("无联盟", "No union")})
# prestige for the first fortress and for each further one (one taken tile gives 10), and for the first sub-base (its
# tile and the 8 around taken)
ANY_VALUES.update({1: 10, 2: 10, 3: 90})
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
    30019: ("建造", "Build"), 30126: ("为建筑命名", "Name the building"),
    # moving the main city to a sub-base (QianchengComp)
    20151: ("输入“{0}”，把主基地迁到{1}", "Type \"{0}\" to move the main base to {1}"), 20152: ("被占领时不能迁城", "Cannot move while occupied"),
    20153: ("迁城冷却：{0}", "Next move in {0}"), 20154: ("未选择分基地", "No sub-base chosen"), 20156: ("迁城", "Move city"),
    20157: ("主基地与分基地互换位置", "The main base and a sub-base swap places"), 20158: ("选择分基地", "Choose a sub-base"),
    20159: ("可迁往的分基地", "Sub-bases to move to"), 20160: ("请先选择分基地", "Choose a sub-base first"),
    20161: ("建造中不能迁城", "Cannot move while building"), 20268: ("迁城", "Move"), 19803004: ("没有分基地", "No sub-base"),
    19803001: ("迁城会让主基地与一个分基地互换位置，需消耗钻石，之后需要冷却",
               "Moving swaps your main base with one of your sub-bases; it costs diamonds and then cools down"),
    19803002: ("迁城后无法撤销，请确认", "A move cannot be undone; please confirm"),
    30024: ("确定放弃({0},{1})？", "Give up ({0},{1})?"), 30025: ("放弃后地块不再属于你", "The tile will no longer be yours"),
    30026: ("放弃后兵站随之消失", "The fortress goes with the tile"),
    30017: ("提示", "Notice"), 30018: ("建筑信息", "Building info"),
    19801176: ("请输入名字", "Enter a name"),
})
table("t_output", "t_id:i all:s")                  # resource land output: "propId+perHour;..."
row("t_output", t_id=100001, all="1+100;2+100")
table("t_guardTroop", "t_id:i level:i exp:i " + " ".join(
    "hero%d:i hero%dLv:i hero%dArmy:i hero%dArmyLevel:i hero%dSkill1Lv:i hero%dSkill2:i hero%dSkill3:i" % ((h,) * 7)
    for h in (1, 2, 3)))
row("t_guardTroop", t_id=10101, level=1, hero1=1001, hero1Lv=1, hero1Army=5, hero1ArmyLevel=1)  # guard level 1: fewer than a new player's first draft (10)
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
# battle reports: the list, a cell, the detail, sharing; the text report's round titles and the lines the server
# stand-in writes into a fight's brief (14200030-14200034, World.Battle.cs)
LANG.update({
    10083: ("战报", "Battle Reports"), 10084: ("战报详情", "Report"), 30065: ("全部", "All"),
    20225: ("进攻", "Attack"), 10220002: ("防守", "Defence"), 19802003: ("个人战报", "Personal"),
    19802004: ("联盟战报", "Union"), 19802005: ("全部已读", "Mark all read"), 19801149: ("筛选", "Filter"),
    10043: ("联盟战报", "Union reports"), 10044: ("个人战报", "Personal reports"),
    10360: ("分享战报", "Share report"), 10361: ("星球频道", "Planet channel"), 10362: ("联盟频道", "Union channel"),
    10365: ("分享成功", "Report shared"), 10278: ("你还没有加入联盟", "You have not joined a union"),
    10089: ("胜利", "Victory"), 10092: ("失败", "Defeat"), 10090: ("奖励", "Rewards"), 10091: ("守军", "Guard"),
    19802024: ("战斗地点", "Location"),
    10139: ("进攻方击败了守军，获得奖励", "The attacker beat the defenders and takes the rewards"),
    10140: ("守军守住了阵地", "The defenders held their ground"),
    10086: ("进攻方", "Attacker"), 10087: ("防守方", "Defender"), 10088: ("联盟", "Union"),
    10130: ("进攻胜利", "Attack won"), 10131: ("进攻失败", "Attack lost"), 10132: ("未发生战斗", "No battle"),
    10133: ("防守失败", "Defence lost"), 10134: ("防守成功", "Defence held"), 10135: ("未发生战斗", "No battle"),
    10138: ("守军剩余{0}兵力", "The defenders have {0} soldiers left"), 10210: ("平局", "Draw"), 10363: ("没有可回放的战斗", "No battle to replay"),
    10364: ("【{0}】与【{1}】在{2}{3}{4}({5},{6})交战", "【{0}】 fought 【{1}】 at {2} {3} {4} ({5},{6})"), 19801171: ("俘虏", "Captured"), 19801172: ("恢复兵力", "Recovered"),
    19802012: ("攻击杀敌", "Attack kills"), 19802013: ("技能杀敌", "Skill kills"), 19802014: ("技能释放", "Skills used"),
    19802015: ("总兵力", "Soldiers"), 19802016: ("损失兵力", "Lost"), 19802017: ("伤兵", "Wounded"),
    14200001: ("战前", "Before the battle"),
    **{14200001 + i: ("第%d回合" % i, "Round %d" % i) for i in range(1, 9)},
    14200010: ("战斗结束", "Battle over"), 14200011: ("战后", "After the battle"),
    14200030: ("{0}率领{1}兵力参战", "{0} joins with {1} soldiers"),
    14200031: ("{0}攻击{1}，{1}损失{2}兵力，剩余{3}", "{0} attacks {1}: {1} loses {2}, {3} left"),
    14200032: ("{0}兵力耗尽", "{0} has no soldiers left"),
    14200033: ("{0}的进攻取得胜利", "{0}'s attack won"), 14200034: ("{0}的进攻失败了", "{0}'s attack failed"),
})
LANG.update({14200020: ("{0}对{1}发动普通攻击", "{0} attacks {1}"),
             14200012: ("{0}的{1}未能生效", "{1} on {0} failed"), 14200014: ("{0}兵力耗尽", "{0} has no soldiers left")})
# the normal attack every hero uses in a fight (c_WarSkillEffect, ReportItemDesc)
row("t_skill", t_id=1000000, baseId=10000, quality=1, triggerType=0, soldier="1+2+3", target=1, quantity=1, range=5,
    chance="1", effectId="1", name=L("普通攻击", "Attack"), desc=L("普通攻击", "A normal attack"), variable="",
    level=1, maxLevel=1, triggerTypeText="", targetText="", icon="skill_attack")
# replay: soldiers shown as up to 5 models in formation 1, with their effects; the effect of soldiers lost (id 1)
LANG.update({14200021: ("来吧，让你们见识我的厉害！", "Come on, see what we can do!"),
             14200022: ("胜利属于我们！", "Victory is ours!"), 14200023: ("撤退，下次再战！", "Fall back, we fight again!")})
for r in ROWS["t_soldier"]:
    r.update(troopNumber="1+100000+5+0", formation=1, attack1Eft="1", bulletEft="2", idleEft="3", walkEft="4", dieEft="5")
table("t_formation", "t_id:i width:i height:i widthBlock:i heightBlock:i position:s")
row("t_formation", t_id=1, width=20000, height=20000, widthBlock=4, heightBlock=4, position="1+1;1+3;2+2;3+1;3+3")
table("t_battle_effect", "t_id:i name:s hangType:i flyAction:i flySpeed:i hitType:i hitEftId:i isdelete:i")
for eid, name, fly, hit in ((1, "eft_fire", 0, 0), (2, "eft_bullet", 0, 6), (3, "eft_idle", 0, 0), (4, "eft_walk", 0, 0),
                            (5, "eft_die", 0, 0), (6, "eft_hit", 0, 0)):
    row("t_battle_effect", t_id=eid, name=name, flyAction=fly, flySpeed=20 if fly else 0, hitEftId=hit, isdelete=1)
table("t_skillEffect", "t_id:i chance:s baseEffect:i rule:i parameter:s soldier:s target:i quantity:i range:i "
      "damageType:i takeEffect:s takeEffectParam:s takeEffectReport:s takeEffectReportParam:s")
row("t_skillEffect", t_id=1, chance="1", baseEffect=1, rule=1, parameter="", soldier="1+2+3", target=1, quantity=1,
    range=5, damageType=1, takeEffect="", takeEffectParam="", takeEffectReport="", takeEffectReportParam="")
# the guard of level 1 tiles: a hero no new player has (a hero's cId is one side's only)
for r in ROWS["t_guardTroop"]:
    if r["t_id"] == 10101:
        r.update(hero1=1004)


# ---------------------------------------------------------------- area: union
LANG.update({
    # join / create (JoinUnionView, UnionCellComponet, InviteUnionCellComponent)
    10088: ("联盟", "Union"),
    1044: ("联盟名称不能为空", "Enter a union name"),
    1060: ("退出联盟后冷却中，暂时不能申请", "You left a union recently and cannot apply yet"),
    10053: ("威望", "Prestige"),
    20016: ("盟主", "Leader"),
    20019: ("已经在联盟中", "You are already in a union"),
    20026: ("创建联盟", "Create Union"),
    20027: ("加入联盟", "Join Union"),
    20028: ("邀请", "Invitations"),
    20029: ("联盟", "Unions"),
    20030: ("团结就是力量", "Together we are strong"),
    20032: ("联盟名称", "Union name"),
    20033: ("联盟名称", "Union name"),
    20034: ("名称最多12个字符", "At most 12 characters"),
    20035: ("创建联盟所需条件", "To create a union you need"),
    20036: ("指挥中心等级", "Command Center level"),
    20037: ("指挥官权威", "Authority"),
    20038: ("星币", "Coin"),
    20039: ("{0}级及以上", "Level {0} or higher"),
    20040: ("所属星球", "Planet"),
    20041: ("联盟将建立在你所在的星球", "The union is founded on your planet"),
    20042: ("再次创建剩余时间", "Time until you can create again"),
    20043: ("尚未搜索联盟", "Search for a union by name"),
    20044: ("申请", "Apply"),
    20045: ("联盟名称", "Union"),
    20046: ("等级", "Level"),
    20047: ("成员", "Members"),
    20049: ("申请", "Apply"),
    20050: ("申请", "Apply"),
    20051: ("暂无联盟邀请", "No invitations"),
    20053: ("联盟名不能为空", "The union name must not be empty"),
    20054: ("退出联盟后冷却中", "Cooling down after leaving a union"),
    20055: ("指挥官权威不够", "Not enough authority"),
    20057: ("指挥中心等级不足", "Command Center level too low"),
    20284: ("已申请", "Applied"),
    20304: ("请输入联盟名称", "Enter a union name"),
    19801001: ("加入联盟共享情报+联盟成员互相支援+占领联盟城池获得加成", "Allies share intelligence+Members support each other+Union cities give bonuses"),
    # main screen (UnionMainView)
    19801139: ("星球", "Planet"),
    20122: ("盟主", "Leader"),
    20123: ("成员", "Members"),
    20124: ("声望", "Renown"),
    20125: ("等级", "Level"),
    20126: ("联盟经验", "Union EXP"),
    20077: ("联盟管理", "Manage"),
    20103: ("联盟成员", "Members"),
    20118: ("联盟外交", "Diplomacy"),
    20127: ("联盟战报", "Reports"),
    20294: ("联盟日志", "Log"),
    20088: ("联盟标记", "Marks"),
    20293: ("联盟势力", "Power"),
    20130: ("联盟公告", "Notice"),
    20131: ("联盟加成", "Union bonus"),
    20132: ("资源产量", "Resource output"),
    20133: ("城池加成", "City bonus"),
    20128: ("联盟日志", "Union log"),
    10383: ("暂无日志", "No log yet"),
    10384: ("联盟等级", "Union level"),
    10385: ("本次贡献", "This donation"),
    10386: ("捐献", "Donate"),
    10387: ("请选择捐献的资源", "Choose the resources to donate"),
    20150: ("兵力达到{0}才能捐献", "You need {0} strength to donate"),
    10047: ("晶体", "Crystal"),
    10048: ("氢气", "Hydrogen"),
    19801163: ("修改", "Save"),
    20307: ("请输入公告内容", "Enter the notice"),
    20134: ("外交关系", "Relation"),
    20135: ("盟主很懒，还没有写公告", "No notice yet"),
    20136: ("无法查看其他联盟的日志", "Other unions' logs are private"),
    20137: ("取消敌对", "End hostility"),
    20138: ("取消友好", "End friendship"),
    20139: ("关系数量已达上限", "Relation limit reached"),
    20020: ("友好", "Friendly"),
    19806002: ("(沦陷)", "(occupied)"),
    10300: ("中立", "Neutral"),
    19809021: ("友好", "Friendly"),
    19809022: ("敌对", "Hostile"),
    # log lines: "id|parameters"
    19809001: ("{0}创建了联盟", "{0} created the union"),
    19809002: ("{0}加入了联盟", "{0} joined"),
    19809003: ("{0}离开了联盟", "{0} left"),
    19809004: ("{0}被移出联盟", "{0} was removed"),
    19809005: ("{0}捐献了{1}经验", "{0} donated {1} EXP"),
    19809006: ("{0}的职位已变更", "{0} got a new job"),
    # members, detail and jobs
    10123: ("名字", "Name"),
    20104: ("职位", "Job"),
    20105: ("总贡献", "Contribution"),
    19806003: ("周贡献", "This week"),
    20091: ("坐标", "Coordinates"),
    20106: ("状态", "Status"),
    20107: ("管辖城池", "City led"),
    20322: ("在线", "Online"),
    20323: ("离线", "Offline"),
    19809010: ("盟主", "Leader"),
    19809011: ("副盟主", "Second leader"),
    19809012: ("官员", "Officer"),
    19809013: ("成员", "Member"),
    19801126: ("禅让倒计时：", "Handover in: "),
    20067: ("只能对普通成员执行此操作", "Only a plain member can be kicked or appointed"),
    20070: ("任命职位", "Appoint"),
    20071: ("禅让中", "Handover pending"),
    20072: ("禅让盟主", "Hand over leadership"),
    20073: ("任命副盟主", "Make second leader"),
    20074: ("撤销副盟主", "Revoke second leader"),
    20075: ("撤销官员", "Revoke officer"),
    20076: ("取消禅让", "Cancel handover"),
    20308: ("任命官员", "Make officer"),
    20313: ("城主", "City leader"),
    # manage (UnionManagerView)
    20078: ("申请列表", "Applications"),
    20079: ("邀请", "Invite"),
    20080: ("退出联盟", "Quit"),
    20081: ("解散联盟", "Disband"),
    10368: ("请输入玩家名字", "Enter a player name"),
    20082: ("暂无申请", "No applications"),
    20084: ("同意", "Accept"),
    20085: ("邀请", "Invite"),
    19801089: ("暂无可邀请的玩家", "No players to invite"),
    30017: ("提示", "Notice"),
    19801003: ("退出后将失去联盟的所有加成", "Leaving loses all union bonuses"),
    19801002: ("解散后联盟将不复存在", "The union will be gone"),
    20086: ("确定退出联盟？", "Quit the union?"),
    20087: ("确定解散联盟？", "Disband the union?"),
    # diplomacy
    20119: ("暂无外交关系", "No relations yet"),
    20120: ("搜索", "Search"),
    20121: ("操作", "Action"),
    20023: ("没有找到该联盟", "No union by that name"),
    # marks
    20089: ("标记者", "Marked by"),
    20092: ("时间", "Time"),
    20093: ("暂无联盟标记", "No marks yet"),
    20094: ("删除", "Delete"),
    20095: ("查看", "View"),
    20096: ("标记详情", "Mark details"),
    20097: ("标记者", "Marked by"),
    20098: ("标记名称", "Mark name"),
    20099: ("标记描述", "Description"),
    20101: ("目标：", "Target: "),
    20102: ("联盟标记已达上限", "The union has all the marks it can have"),
    20208: ("联盟标记已达上限", "The union has all the marks it can have"),
    20209: ("没有标记的权限", "You have no right to mark"),
    20305: ("请输入描述", "Enter a description"),
    20306: ("请输入名称", "Enter a name"),
    # power and city leaders
    20108: ("联盟势力", "Union power"),
    20109: ("联盟城池", "Cities"),
    20110: ("联盟附属", "Subordinates"),
    20111: ("当前没有联盟城池", "The union has no cities"),
    20112: ("城池名", "City"),
    20113: ("类型", "Type"),
    20114: ("城池类型", "City types"),
    20115: ("全选", "All"),
    20116: ("当前没有联盟附属", "No subordinates"),
    10286: ("城主", "City leader"),
    19801113: ("任命城主", "Appoint a city leader"),
    19801114: ("请选择城池", "Choose a city"),
    19801115: ("任命为{0}的城主", "Appoint as leader of {0}"),
    19801120: ("当前城主：{0}", "Current leader: {0}"),
    19801121: ("更换", "Replace"),
})
ANY_VALUES[66] = 1     # Command Center level a new union needs
ANY_VALUES[68] = 50    # coin a new union costs
ANY_VALUES[74] = 0     # strength a donation needs
ANY_VALUES[72] = 3600  # seconds after quitting a union before applying to or creating one (server stand-in's cool-down)
ANY_VALUES[115] = 10   # renown a union needs before war is declared on it
LANG[19801078] = ("加入联盟后才能占领", "Join a union to occupy it")
LANG.update({     # declaring war from another union's tile (MapTileMenu.declareWar)
    30117: ("被占领时不能宣战", "An occupied player cannot declare war"),
    30118: ("该联盟的盟主已被占领", "That union's leader is occupied"),
    30119: ("该地块正在联盟战中", "This tile is in a union war"),
    30120: ("联盟已在宣战中", "Your union is already at war"),
    30121: ("确定向该联盟宣战？", "Declare war on this union?"),
})
# the NPC cities, each an outpost (map element 150001, a union city)
table("t_npcCityInfo", "t_id:i name:s desc:s level:i cityType:i executiveLevel:i starId:s coordX:i coordY:i")
OUTPOST = L("哨所", "Outpost")
for i, (star, x, y) in enumerate(OUTPOSTS):
    row("t_npcCityInfo", t_id=i + 1, name=OUTPOST, desc="", level=1, cityType=0, executiveLevel=0, starId=str(star), coordX=x, coordY=y)
row("t_output", t_id=150001, all="3+200;4+200")   # an outpost's output an hour: its union's, and its leader's city row
table("t_union", "t_id:i level:i exp:i UpperLimit:i official:i prestige:i resource:s")
for lv, exp, limit in ((0, 0, 0), (1, 1000, 50), (2, 3000, 55), (3, 6000, 60), (4, 10000, 65), (5, 15000, 70)):
    row("t_union", t_id=lv, level=lv, exp=exp, UpperLimit=limit, official=2 + lv, prestige=100 * lv)
table("t_union_right", "t_id:i quit:i dissolve:i join:i invite:i kick:i transfer:i appoint_officer:i "
                       "appoint_deputy:i appoint_executive:i mail:i mark:i notice:i donate:i declare:i diplomacy:i")
RIGHTS = "quit dissolve join invite kick transfer appoint_officer appoint_deputy appoint_executive mail mark notice donate declare diplomacy".split()
for job, allowed in ((0, set(RIGHTS) - {"quit"}),                     # leader
                     (1, set(RIGHTS) - {"dissolve", "transfer", "appoint_deputy"}),   # second leader
                     (2, {"quit", "join", "invite", "mark", "donate"}),              # officer
                     (3, {"quit", "donate"})):                                      # member
    row("t_union_right", t_id=job + 1, **{r: int(r in allowed) for r in RIGHTS})


# ---------------------------------------------------------------- area: chat, mail and tasks
# chat: channel titles (20170 + channel type; the black list's 20175, as 20173 is the mail's Write), input row,
# its notices
LANG.update({
    20155: ("请输入", "Please enter"),       # also the move-city confirm word's placeholder and notice
    20170: ("系统", "System"),
    20171: ("星球", "Planet"),
    20172: ("联盟", "Union"),
    20175: ("黑名单", "Black list"),
    20174: ("发送", "Send"),
    20189: ("您尚未加入联盟", "You have not joined a union"),
    20031: ("加入联盟", "Join a union"),
    20190: ("今日发言次数已用完", "No messages left today"),
    20191: ("发言间隔时间不足", "Wait before sending again"),
    10149: ("请在设置中允许使用麦克风", "Allow the microphone in the settings"),
    10150: ("没有找到麦克风", "No microphone found"),
})
ANY_VALUES.update({301: 3, 302: -1, 303: 5})   # lines a day on the planet / union channel (-1 any), seconds between
# mail
LANG.update({
    20180: ("邮件", "Mail"),
    20181: ("收件箱", "Inbox"),
    20182: ("联盟邮件", "Union"),
    20183: ("已发送", "Sent"),
    20173: ("写邮件", "Write"),
    20184: ("暂无邮件", "No mail"),
    20185: ("回复", "Reply"),
    20186: ("附件", "Attachments"),
    20187: ("领取", "Claim"),
    20164: ("发给{0}的邮件", "Mail to {0}"),
    20166: ("系统", "System"),
    20167: ("联盟成员", "Union members"),
    20168: ("收件人", "To"),
    20169: ("发件人", "From"),
    20332: ("{0}", "{0}"),
    19804001: ("来自{0}的邮件", "Mail from {0}"),
    19804002: ("来自{0}的联盟邮件", "Union mail from {0}"),
    10085: ("坐标({0},{1})", "Position ({0},{1})"),
    19801137: ("获得物品", "Items gained"),
    19801061: ("仓库容量不足，超出部分将丢失，是否领取？", "The warehouse is too small, the rest will be lost. Claim anyway?"),
    19804010: ("欢迎你，{0}！这些金币助你起步。", "Welcome, {0}! Here are some coins to start with."),
    19804011: ("没有这个名字的玩家", "No player has this name"),
    19804012: ("不能给自己写邮件", "You cannot write to yourself"),
})
row("t_Reward", t_id=900, reward="5+100")     # the welcome mail's props
# black list and a player's detail
LANG.update({
    20213: ("黑名单为空", "Your black list is empty"),
    19806001: ("屏蔽的玩家的聊天不会显示", "Chat of blocked players is hidden"),
    10024: ("无", "None"),
    20058: ("玩家信息", "Player info"),
    20059: ("声望", "Prestige"),
    20060: ("所属联盟", "Union"),
    10270: ("上级联盟", "Parent union"),
    20061: ("介绍", "About"),
    20062: ("屏蔽", "Block"),
    20069: ("取消屏蔽", "Unblock"),
    20063: ("任命", "Appoint"),
    20064: ("踢出", "Expel"),
    20065: ("发邮件", "Send mail"),
    20211: ("黑名单已满", "Your black list is full"),
})
# tasks: the main line follows on (predecessors1), a building task opens the building tree (link 1); the first
# one asks for what a new city has
for cells in ROWS["t_task"]:
    if cells["t_id"] in (1001, 1002, 1003):
        cells.update(link=1, predecessors1=0 if cells["t_id"] == 1001 else cells["t_id"] - 1)
        if cells["t_id"] == 1001:
            cells.update(target="60001")
LANG[19000001] = ("拥有1级指挥中心", "Have a level 1 Command Center")
LANG[30150] = ("金币", "Coins")
# the task list (TaskView, categories 1-5, group titles 12440001-12440005) follows the main line: two building
# tasks of each category, the first after the last main task, the second after the first
TASK_GROUPS = {12440001: ("建设任务", "Build task"), 12440002: ("军事任务", "Forces task"),
               12440003: ("成长任务", "Growth task"), 12440004: ("战略任务", "Strategic task"),
               12440005: ("其他任务", "Other task")}
LANG.update(TASK_GROUPS)
TASK_LIST_TEXT = L("发展你的城市", "Develop your city")
for category, targets in ((1, ((606, "晶体矿", "Crystal Mine"), (608, "氢气厂", "Hydrogen Plant"))),
                          (2, ((602, "兵营", "Barracks"), (603, "科技中心", "Tech Center"))),
                          (3, ((607, "训练场", "Training Ground"), (612, "医院", "Hospital"))),
                          (4, ((614, "市场", "Market"), (615, "大使馆", "Embassy"))),
                          (5, ((611, "雷达", "Radar"), (613, "指挥所", "Command Post")))):
    for n, (btype, zh, en) in enumerate(targets):
        tid = 2000 + category * 100 + n + 1
        row("t_task", t_id=tid, name=L("建造%s" % zh, "Build the %s" % en), category=category, type=1, link=1,
            predecessors1=tid - 1 if n else 1003, target=str(btype * 100 + 1), taskValue="1", taskShowValue="1",
            objectiveDescription=L("将%s升到1级" % zh, "Upgrade the %s to level 1" % en),
            taskDescription=TASK_LIST_TEXT, taskReward="5+100;1+200")
# chronicle: the galaxy's chapters (category 1) run from the world's start for their time, each unlocked once the
# one before is reached (the first is over and reached, the third stays locked); each planet's record (category 2)
# counts its commanders
table("t_chronicle", "t_id:i name:s category:i type:i unlock:i predecessors:i chronicletarget:s targetValue:i "
                     "marquee:i target_display:s openfunction:s time:i reward_range:i targetReward:s "
                     "function_display:s targetDescription:s objectiveDescription:s")
GALAXY_GOAL = L("{0}名指挥官来到银河", "{0} commanders reach the galaxy")
for cid, n, pre, time, goal, diamonds in ((100001, 1, 0, 0, 1, 100), (100002, 2, 100001, 7 * 86400, 50, 200),
                                          (100003, 3, 100002, 14 * 86400, 200, 300)):
    row("t_chronicle", t_id=cid, name=L("第%d章" % n, "Chapter %d" % n), category=1, type=1, predecessors=pre,
        chronicletarget="1", targetValue=goal, target_display=str(goal), time=time, reward_range=1,
        targetReward="1+6+%d" % diamonds, function_display="2+6+" + L("钻石奖励", "Diamond reward"),
        targetDescription=L("银河的编年史开始了", "The galaxy's chronicle begins"), objectiveDescription=GALAXY_GOAL)
row("t_chronicle", t_id=200001, name=L("星球定居", "Planet settled"), category=2, type=1, chronicletarget="1",
    targetValue=10, target_display="10", time=0, reward_range=1, targetReward="1+6+50", function_display="2+6+" +
    L("钻石奖励", "Diamond reward"), targetDescription=L("星球迎来指挥官", "Commanders settle the planet"),
    objectiveDescription=L("{0}名指挥官定居星球", "{0} commanders settle the planet"))
LANG.update({
    20264: ("编年史", "Chronicle"),
    10305: ("银河编年史", "Galaxy"),
    10311: ("剩余时间", "Time left"),
    10312: ("进度", "Progress"),
    10313: ("未解锁", "Locked"),
    10314: ("需要完成{0}", "Needs {0}"),
    10315: ("已完成", "Completed"),
    10316: ("无", "None"),
    10317: ("编年史记录了银河的历史", "The chronicle records the galaxy's history"),
    10318: ("开启功能", "Unlocks"),
    10319: ("领取", "Claim"),
    10320: ("尚未开始", "Not started"),
    10321: ("进行中", " in progress"),
    10322: ("未完成", "Not reached"),
    10323: ("已过期", "Expired"),
    10324: ("完成时间：", "Completed at: "),
    10325: ("截止时间：", "Ends at: "),
    10326: ("完成联盟", "Reached by"),
    10327: ("已完成", "Completed"),
    10328: ("未达成", "Not reached"),
    10329: ("未完成", "Not completed"),
    20333: ("剩余{0}", "{0} left"),
})


# ---------------------------------------------------------------- area: activities and mall
LANG.update({
    # activity list, sign-in
    19818001: ("活动时间", "Activity time"),
    19818002: ("活动说明", "Activity details"),
    19818003: ("活动奖励", "Rewards"),
    19818037: ("第{0}天", "Day {0}"),
    19818038: ("{0}天后可领取", "Claimable in {0} days"),
    20187: ("领取", "Claim"),
    # gift code
    10380: ("兑换码", "Gift code"),
    10381: ("兑换", "Redeem"),
    19801086: ("输入兑换码领取奖励，每个兑换码只能使用一次", "Enter a gift code for its reward; each code works once"),
    19801087: ("兑换码无效或已被使用", "This code is invalid or already used"),
    19801088: ("请输入兑换码", "Please enter a gift code"),
    # recharge and consume awards
    19818039: ("已充值：", "Recharged: "),
    19818040: ("已消费：", "Spent: "),
    19818041: ("再充值{0}钻石可领取下一档奖励", "Recharge {0} more diamonds for the next reward"),
    19818042: ("已达成全部档位", "All tiers reached"),
    19818052: ("重置倒计时：{0}", "Resets in {0}"),
    19818065: ("进度", "Progress"),
    19818066: ("去充值", "Recharge"),
    19818067: ("消费钻石未达到领取条件", "Not enough diamonds spent for this reward yet"),
    19818069: ("再消费{0}钻石可领取下一档奖励", "Spend {0} more diamonds for the next reward"),
    19818071: ("充值满额即可领取对应奖励", "Recharge the amount shown to claim each reward"),
    19818072: ("消费钻石满额即可领取对应奖励", "Spend the diamonds shown to claim each reward"),
    # prestige rank
    10319: ("领取", "Claim"),
    19818006: ("当前排名", "Current ranking"),
    19818011: ("奖励通过邮件发放", "Rank rewards are sent by mail"),
    19818016: ("活动期间兵力排名靠前的指挥官可获得奖励", "Commanders with the highest forces win rewards"),
    19818028: ("开服冲榜", "Prestige race"),
    19818029: ("第{0}名：", "Rank {0}: "),
    19818030: ("兵力达到{0}", "Forces reach {0}"),
    # mall
    12640007: ("商城", "Mall"),
    12640008: ("暂无礼包", "No gift packs now"),
    12640003: ("礼包已售罄", "This pack is sold out"),
    12640004: ("钻石已达上限", "Diamonds are at their limit"),
    12640005: ("钻石已达上限，无法领取", "Diamonds are at their limit, cannot claim"),
    12640006: ("该商品暂不可购买", "This item cannot be bought now"),
    12610001: ("购买立得{0}钻石", "Get {0} diamonds at once"),
    12610002: ("购买立得{0}钻石，{1}", "Get {0} diamonds at once, {1}"),
    12610003: ("生效中，{0}", "Active, {0}"),
    12610004: ("剩余{0}天", "{0} days left"),
    12610005: ("剩余{0}小时", "{0} hours left"),
    12620003: ("剩余次数：{0}", "Left: {0}"),
    # month card
    12630001: ("月卡", "Month card"),
    12630002: ("剩余时间：{0}", "Time left: {0}"),
    12620011: ("新手礼包", "Starter pack"),
    12620012: ("资源礼包", "Resource pack"),
    19818070: ("暂时不能领取该奖励", "This reward cannot be claimed now"),
})
for name, columns in (("t_activity", "t_id:i name:s title:s describe:s rank:i progressbar:i endTime:i"),
                      ("t_sign_reward", "t_id:i round:i days:i reward:s"),
                      ("t_event_rank_reward", "t_id:i eventId:i type:i sign:s target:s taskReward:s explain:i")):
    if name not in COLUMNS:
        table(name, columns)
row("t_activity", t_id=1, name=L("开服冲榜", "Prestige race"), title="19818028", describe="19818016",
    rank=4, progressbar=0, endTime=7)
row("t_activity", t_id=2, name=L("冲榜奖励", "Forces rewards"), title="19818028", describe="19818016",
    rank=5, progressbar=0, endTime=7)
row("t_activity", t_id=5, name=L("每日签到", "Daily sign-in"), title=L("每日签到", "Daily sign-in"), describe="",
    rank=1, progressbar=0, endTime=0)
row("t_activity", t_id=6, name=L("累计充值", "Recharge awards"), title=L("累计充值", "Recharge awards"),
    describe="19818071", rank=2, progressbar=1, endTime=7)
row("t_activity", t_id=7, name=L("累计消费", "Spending awards"), title=L("累计消费", "Spending awards"),
    describe="19818072", rank=3, progressbar=1, endTime=7)
row("t_activity", t_id=14, name="10380", title="10380", describe="", rank=6, progressbar=0, endTime=0)
# sign-in: round 1, one reward a day (t_Reward ids)
for day in range(1, 8):
    row("t_sign_reward", t_id=day, round=1, days=day, reward=str(1 if day == 1 else 10 + day))
    if day > 1:
        row("t_Reward", t_id=10 + day, reward="5+%d;6+%d" % (1000 * day, 10 * day))
# gift code reward, recharge / spending tiers and prestige rewards
row("t_Reward", t_id=21, reward="5+500;6+50")
row("t_Reward", t_id=22, reward="5+2000")
row("t_Reward", t_id=23, reward="5+5000;6+100")
row("t_Reward", t_id=24, reward="5+3000")
row("t_Reward", t_id=25, reward="5+6000")
row("t_Reward", t_id=31, reward="5+3000;6+60")      # gift packs by t_package_price id + 30
row("t_Reward", t_id=32, reward="5+10000;6+300")
# sign = award ids, target = limits ("forces" for the prestige rewards, "forces+" for the rank range), taskReward
row("t_event_rank_reward", t_id=1, eventId=1, type=1, sign="1;2", target="1+1;2+10", taskReward="23;22")
row("t_event_rank_reward", t_id=2, eventId=2, type=2, sign="24;25", target="100;1000", taskReward="24;25")
row("t_event_rank_reward", t_id=6, eventId=6, type=0, sign="1;2", target="60;300", taskReward="22;23")
row("t_event_rank_reward", t_id=7, eventId=7, type=0, sign="1;2", target="100;500", taskReward="22;23")


# ---------------------------------------------------------------- area: guide, updates, hot update and GM
LANG.update({
    19801205: ("下载资源包", "Download resources"), 19801206: ("资源包大小：{0} KB", "Size: {0} KB"),
    19801207: ("正在下载中，请稍候", "Downloading, please wait"), 19801208: ("没有需要下载的资源", "Nothing to download"),
    19801185: ("发现新版本，请更新", "A new version is out, please update"), 20330: ("需要更新 {0} KB", "{0} KB to update"),
    10155: ("更新失败", "Update failed"), 10156: ("文件列表损坏，请重试", "The file list is broken, please retry"),
    30035: ("跳过", "Skip"),
})
# the strong guide: 1 (step 82, done by claiming the main task's reward, MainInterfaceView.getPorp) then 2, its end
table("t_newbie", "t_id:i steps:i next:i")
table("t_newbie_step", "t_id:i describe:s sound:s guider:s fingermove:i")
row("t_newbie", t_id=1, steps=82, next=2)
row("t_newbie", t_id=2, steps=2, next=0)
row("t_newbie_step", t_id=82, describe=L("指挥官，先看看星图，再领取任务奖励", "Commander, look at the star map, then claim your mission reward"),
    sound="", guider="", fingermove=0)
row("t_newbie_step", t_id=2, describe=L("这里是你的基地", "This is your base"), sound="", guider="", fingermove=0)
LANG.update({19801203: ("基地建设完成", "Your base is ready")})
# a weak guide: the draft view's (DraftSoldierView, 1010), then its next step 1011
row("t_newbie", t_id=1010, steps=1010, next=1011)
row("t_newbie", t_id=1011, steps=1011, next=0)
row("t_newbie_step", t_id=1010, describe=L("拖动滑条选择征兵数量", "Drag the slider to choose how many to draft"),
    sound="", guider="", fingermove=0)
row("t_newbie_step", t_id=1011, describe=L("点击征兵，士兵将补入部队", "Tap Draft and the soldiers join the troop"),
    sound="", guider="", fingermove=0)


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
