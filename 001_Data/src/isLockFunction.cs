/*
 * Serializable holder for a single integer lock flag, isLock.
 */
using UnityEngine;

[System.Serializable]
public class isLockFunction
{
    public int isLock;
}
