/*
 * Holds login and queue state; LoginMainCtr.resQueue writes waitNum and the firstQueue fields and
 * sets isInQueue, and InQueueNum returns waitNum.
 */
using System.Collections.Generic;
using Data;
using UnityEngine;

public class LoginModel {
    // 角色列表
    public List<CharacterInfo> HasCharacterList {get; private set;}
    public List<CharacterInfo> AllCharacterList {get; private set;}
    public string UserName {get;set;}
    public string ActivationCode { get; set; }

    public long firstQueueTime;
    public long firstQueueNum;
    public bool isInQueue = false;
    public int InQueueNum
    {
        get {
            return waitNum;
        }
    }

    public int waitNum;
}
