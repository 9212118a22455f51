/*
 * Drives a battle hero's floating head UI: the HP text and pip bar, a flash of the skill name,
 * buff text, and a queue of pop-up texts that shows one at a time. DoStart must run first, because
 * it binds the UI fields, sets beginnum and curnum from the team's remaining HP, and creates the
 * lists and the WarUIEffect that later calls use. UpdateHP changes curnum, hides pips in
 * proportion to lost HP and fades the head out at zero; losing every pip schedules the death
 * conversion of the units at that position. Position calls ease the head toward a point above the
 * hero's world position and scale it by its height on screen.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Data.Beans;
using Message;
using Data;

using DG.Tweening;
using UnityEngine.Networking;
using ICSharpCode.SharpZipLib.Zip;

public class HeroHeadComp : ComponentEx {

    /// <summary>
    /// Gates UpdateHeroHeadPosition; DoStart clears it, so the head does not follow the hero until
    /// a caller sets beginUpdatePos.
    /// </summary>
    bool mBeginUpdatePos;

    public bool beginUpdatePos
    {
        get { return mBeginUpdatePos; }
        set { mBeginUpdatePos = value; }
    }

    public UnitTeam data;

    public Transform ui_dynamicTextPos;
    public Transform ui_headBg;

    public WarUIEffect uiEffect;
    public  RawImage ui_rawImage;
    
    public Transform ui_bloodItems;
    public  Text ui_bloodTxt;
    public  Image ui_imgicon;
    public  Text ui_skillName;
    /// <summary>
    /// True while no pop-up text is animating; showDynamicText clears it and the tween's completion
    /// sets it again, which is what makes texts show one after another.
    /// </summary>
    private bool isShowDynamicTextEnd = true;
    private float intervalTime = 1.2f;
    public float moveSpeed = 50f;
    /// <summary>
    /// beginnum is the HP at DoStart and is the denominator for the pip fraction; curnum is the
    /// running HP changed by UpdateHP and tested by IsDead.
    /// </summary>
    int beginnum, curnum;

    public Vector2 headSize;
    public List<string> buffStrs;
    public List<string> dynamicStrings;
    public List<Transform> dynamicObjs;

    /// <summary>
    /// Name given to clones so pushDynamicObj can tell pooled clones from the template
    /// ui_dynamicTextPos, which is never pooled or destroyed there.
    /// </summary>
    public string dynamicClone = "dynamicClone";

    public Vector3 dynamicTextPos;
    public Vector3 dynamicOffset;

    public long timerId;
    Vector3 direction;

    public void DoStart(GameObject go, UnitTeam _data)
    {
        AutoSetGoProperty(this, go);
        beginUpdatePos = false;
        dynamicStrings = new List<string>();
        dynamicObjs = new List<Transform>();
        buffStrs = new List<string>();
        headSize = ui_headBg.rectTransform().sizeDelta;
        // Without a blood text the rest of setup is skipped, so data, the HP counters and uiEffect
        // keep their default values.
        if (ui_bloodTxt == null)
        {
            return;
        }
        data = _data;
        ui_bloodTxt.text = _data.remainHP.ToString();
        beginnum = _data.remainHP;
        curnum = beginnum;
        t_herolistBean bean = _data.hero.heroBean;
        if (bean != null)
        {
            Res.Singleton.SetImageSprite(ui_imgicon, bean.avatarBattle);
            go.name = bean.name + "_" + data.batPos;
        }
        go.SetActive(!data.isDead);
        ui_dynamicTextPos.gameObject.SetActive(false);
        dynamicTextPos = ui_dynamicTextPos.transform.localPosition;
        dynamicOffset = new Vector3(0, 50, 0);

        uiEffect = new WarUIEffect();
        uiEffect.DoStart(ui_rawImage.gameObject);
        ui_skillName.gameObject.SetActive(false);
    }
    
    public void UpdateNum(int num)//更新血量
    {
        if (ui_bloodTxt == null)
        {
            return;
        }
        ui_bloodTxt.text = num.ToString();
    }

    public void ShowPassitveSkillEffect(string skillaction)//人物绝招

    {
    }
    /// <summary>
    /// Returns 0.5 seconds as the skill animation time, while the name fades in over 0.2 s, holds
    /// 0.8 s and fades out over 0.2 s (about 1.2 s in all) before it is deactivated.
    /// </summary>
    public float ShowSmallSkillEffect(Message.WarSkill skill)//主动技能
    {
        t_skillBean bean = BeanFactory.getSkillBean(skill.cId);
        if (bean != null)
        {
            ui_skillName.text = bean.name;
        }

        uiEffect.ShowEffect("shifangjineng01", Vector3.zero);
        float xtime = 0.5f;//技能动画

        ui_skillName.gameObject.SetActive(true);
        ui_skillName.canvasGroup().alpha = 0;
        ui_skillName.canvasGroup().DOFade(1f, 0.2f).OnComplete(() =>
        {
            ui_skillName.canvasGroup().DOFade(0, 0.2f).SetDelay(0.8f).OnComplete(() =>
            {
                ui_skillName.gameObject.SetActive(false);
            });
        });
        return xtime;
    }

    public void ShowHeroStepEffect(string skillaction)
    {
        Debug.Log("..........................skillaction:" + skillaction);
    }

    public void displayBuffDes()
    {
        // The skill-name label is cloned, handed to BuffDesComp, faded and slid down 30 units over
        // 0.5 s, then destroyed when the move completes.
        UnityEngine.GameObject obj = GameObject.Instantiate(ui_skillName.gameObject) as GameObject;
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        BuffDesComp comp = new BuffDesComp();
        comp.DoStart(obj);
        obj.transform.canvasGroup().DOFade(0, 0.5f);
        obj.transform.DOBlendableLocalMoveBy(Vector3.down * 30f, 0.5f, false).OnComplete(() =>
        {
            if (obj != null)
            {
                GameObject.DestroyImmediate(obj.gameObject);
            }
        });
    }

    //设置血量
    public void setRemainBlood(int remainBlood)
    {
        // Example: beginnum 1000 and remainBlood 400 give 0.6; with 10 pip children, disableCount
        // is 6 and the first six pips are hidden. Clamp keeps overheal and negative HP within
        // 0..1.
        float precent = (beginnum - remainBlood) * 1.0f / beginnum;
        precent = Mathf.Clamp(precent, 0, 1);
        int totalCount = ui_bloodItems.childCount;
        int disableCount = (int)(totalCount * precent) ;
        // Pips are only ever switched off from index 0 upward, so healing does not bring hidden
        // pips back.
        for (int i = 0; i < disableCount; i++)
        {
            Transform tf = ui_bloodItems.GetChild(i);
            tf.gameObject.SetActive(false);
        }

        // The int cast truncates, so every pip is hidden only at full loss; with no pip children,
        // 0 equals 0 and this branch runs on every call.
        if (disableCount == totalCount)
        {
            //死亡的表现
            int pos = data.hero.heroSD.pos;
            if (BattleSys.instance.mRoleSys.allPlayerDic.ContainsKey(pos))
            {
                List<UnitPlayer> list = BattleSys.instance.mRoleSys.GetUnits(pos);
                for (int i = 0; i < list.Count; i++)
                {
                    UnitPlayer player = list[i];
                    // player is a fresh local on each pass, so each delayed callback converts its
                    // own unit 0.3 s later.
                    BattleCtr.Singleton.delayCall(0.3f, () => { player.convertToDead(); });
                }
            }
        }
    }

   
    // ---------------------------------------------------------------------
    public void  UpdateHeroHeadPosition(Vector3 worldPos)

    {
        if (IsDead())
        {
            return;
        }
        if (!beginUpdatePos)
        {
            return ;
        }
       
        Vector3 endPos = GetEndLocalPos(worldPos);
        float distance = UnityEngine.Vector2.Distance((Vector2)ts.localPosition, (Vector2)endPos);
        // A 5-unit dead zone stops the head from stepping once it is nearly at its target.
        if (distance > 5f)
        {
            MoveToLocalPosition(endPos);
        }
    }
    public Vector3 GetEndLocalPos(Vector3 worldPos)
    {
        // Projects the world point into ts's local space through the battle 3D camera, then lifts
        // it 100 units so the head sits above the hero.
        return ts.GetLocalPosition(worldPos, SingletonEx<BattleCtr>.Singleton.view.Camera3d)+Vector3.up*100f;
    }

    /// <summary>
    /// Snaps straight to the target, unlike UpdateHeroHeadPosition, which eases toward it.
    /// </summary>
    public void  SetHeroHeadPosition(Vector3 worldPos)

    {
        Vector3 endPos = GetEndLocalPos(worldPos);
        SetHeroHeadLocalPosition(endPos);
    }
    public  void SetHeroHeadLocalPosition(Vector3 localPos)
    {
        ts.localPosition = localPos;

        UpdateHeroScale();
    }
    public void UpdateHeroScale()
    {
        // Example: a head at 25% of the screen height gives f = 0.1 and scale 1.3; at the top f =
        // -0.2 and scale 1.0; at the bottom scale 1.4, so lower heads draw larger.
        Vector2 pos = ts.screenPosition();
        pos = new Vector2( pos.x / Screen.width,pos.y / Screen.height);
        float f = (0.5f - pos.y) * 0.4f;
        ts.localScale = Vector3.one*(1.2f+f);

    }
   /// <summary>
   /// Extra speed equals the distance once it is more than 10 units, so far heads catch up faster;
   /// within 10 units it returns 0 and only moveSpeed applies.
   /// </summary>
   public float GetAcceleratedSpeed(Vector3 endPos)
    {
        float accelateDistance = 10f;
        float distance = UnityEngine.Vector2.Distance((Vector2)ts.localPosition, (Vector2)endPos);
        float t = 0;
        if (distance > accelateDistance)
        {
            t = distance * 1f;
        }
        return t;
    }

    public void MoveToLocalPosition(Vector3 endPos)//移动
    {
       
        // z is zeroed before Normalize so the step stays in the screen plane.
        direction = endPos - ts.localPosition;
        direction.z = 0;
        direction.Normalize();
        float accelerated = GetAcceleratedSpeed(endPos);
        Vector3 _saveHunHePos=  ts.localPosition;
        // Example: 60 units away with moveSpeed 50 and a fixed delta of 0.02 gives a step of
        // (50+60)*0.02 = 2.2 units.
        _saveHunHePos += direction * (moveSpeed+accelerated) * TimeInfoMgrBattle.fiexeddeltaTime;
        SetHeroHeadLocalPosition(_saveHunHePos);
    }

    /// <summary>
    /// deltaHP is added as given, so damage must be negative.
    /// </summary>
    public void UpdateHP(int deltaHP)
    { 
        curnum += deltaHP;
        setRemainBlood(curnum);
        ui_bloodTxt.text = curnum.ToString();
        if (IsDead())
        {
            Hide();
        }
    }

    public void Hide()
    {
        // Fades to transparent over 1 s after a 1 s delay; the object stays active.
        gameObject.transform.canvasGroup().DOFade(0f, 1f).SetDelay(1f); ;
    }

    public void Show()
    {
        // Setting the index to the child count moves the head to the last sibling, so it draws
        // over the other heads.
        gameObject.transform.SetSiblingIndex(gameObject.transform.parent.childCount);
        gameObject.transform.canvasGroup().DOFade(1f, 1f);
    }
    public bool IsDead()
    {
        return curnum <= 0;
    }

    public void UpdateBuff(WarEffectData buffData)
    {
        Debug.Log("....UpdateBuff.........");
        // Empty descriptions are dropped; the text goes to the team at the buff's batPos, looked
        // up in the role system, not to this head's own data.
        if (buffData.desc.isNullOrEmpty()) return;
        int pos = buffData.batPos;
        if (BattleSys.instance.mRoleSys.allPlayerDic.ContainsKey(pos))
        {
            UnitTeam team = BattleSys.instance.mRoleSys.allPlayerDic.get(pos);
            team.addDynamicString(buffData);
        }
    }
    public void updateSkillRelease(UnitPlayer param)
    {
        if (param == null) return;
        c_WarSkillEffect warskill = param.Skill;
        var skillname = warskill.bean.name;
        Debug.LogError("begin show skill:" + skillname);
        showDynamicText(skillname);
    }

    public void showTopDynamicText()
    {
        if (dynamicStrings.Count > 0)
        {
            showDynamicText(dynamicStrings[0]);
        }
    }

    public void showDynamicText(string txt)
    {
        if (isShowDynamicTextEnd == true)
        {
            Transform textPos = popupDynamicObj();
            textPos.localPosition = dynamicTextPos;
            textPos.gameObject.SetActive(true);
            Text dynamicText = textPos.gameObject.FindGameObject("dynamicText").GetComponent<Text>();
            dynamicText.text = txt;
            isShowDynamicTextEnd = false;

            // Removes the first queued copy, so a text taken from the queue is not shown twice.
            if (dynamicStrings.Contains(txt))
            {
                dynamicStrings.Remove(txt);
            }
            // While animating, the text is moved under the shared panel; pushDynamicObj puts it
            // back under this head.
            var parent = SingletonEx<BattleCtr>.Singleton.view.ui_dynamicPanel;
            if (parent != null)
            {
                textPos.SetParent(parent);
                textPos.localScale = Vector3.one;
            }
            textPos.canvasGroup().alpha = 1;
            textPos.canvasGroup().DOFade(0, 1.5f).SetEase(Ease.InQuart);
            // The flag is reset before showTopDynamicText so the next queued text can start; that
            // pop happens before this object is pushed back, so it may clone a new one.
            textPos.DOLocalMoveY(textPos.localPosition.y-30f, 1.5f, false).OnComplete(() =>
             {
                isShowDynamicTextEnd = true;
                 showTopDynamicText();
                 pushDynamicObj(textPos);
             });
        }
        else
        {
            dynamicStrings.Add(txt);
        }
    }

    /// <summary>
    /// Takes the front of the pool, or clones the template under the template's parent, hidden and
    /// named dynamicClone.
    /// </summary>
    public Transform popupDynamicObj()
    {
        Transform retObj = null;
        if (dynamicObjs.Count > 0)
        {
            retObj = dynamicObjs[0];
            dynamicObjs.RemoveAt(0);
        }
        else
        {
            retObj = GameObject.Instantiate(ui_dynamicTextPos);
            retObj.SetParent(ui_dynamicTextPos.parent);
            retObj.localPosition = dynamicTextPos;
            retObj.localScale = Vector3.one;
            retObj.gameObject.SetActive(false);
            retObj.name = dynamicClone;
        }
        return retObj;
    }

    public void pushDynamicObj(Transform obj)
    {
        // While the battle is exiting, the object is left where it is.
        if (SingletonEx<BattleCtr>.Singleton.isExit)
        {
            return;
        }
        if (obj == null)
        { 
            return;
        }
        // The pool keeps at most three clones and destroys the rest; the template is reparented
        // here but never pooled.
        int maxcount = 3;
        obj.gameObject.SetActive(false);
        obj.SetParent(gameObject.transform);
        obj.localScale = Vector3.one;
        obj.localPosition = dynamicTextPos;
        if (obj.name.Contains(dynamicClone))
        {
            if (dynamicObjs.Count < maxcount)
            {
                dynamicObjs.Add(obj);
            }
            else
            {
                GameObject.DestroyImmediate(obj.gameObject);
            }
        }
    }

    public void reset()
    {
        // Puts the template back under this head, drops queued texts and destroys pooled clones;
        // clones still animating are not in the list.
        ui_dynamicTextPos.SetParent(this.gameObject.transform);
        dynamicStrings.Clear();
        while (dynamicObjs.Count > 0)
        {
            var obj = dynamicObjs[0];
            dynamicObjs.RemoveAt(0);
            GameObject.DestroyImmediate(obj.gameObject);
        }
    }
}
