using UnityEngine;
using Common;

[System.Serializable]
public class isLockFunction
{
    public int isLock;
}
