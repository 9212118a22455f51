/*
 * Holds at most one callback per integer key and runs them all on eventHappen. Duplicate adds and
 * removals of missing keys are logged and otherwise ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class FunctionGroup {
    private Dictionary<int, UnityAction> funList;
    public FunctionGroup() {
        funList = new Dictionary<int, UnityAction>();
    }

    public void addFun(int index, UnityAction fun) {
        if (funList.ContainsKey(index)) {
            Debug.LogError("重复添加了征兵滑动通知方法 index="+index);
        }
        else {
            funList.Add(index, fun);
        }
    }

    public void removeFun(int index) {
        if (funList.ContainsKey(index)) {
            funList.Remove(index);
        }
        else {
            Debug.LogError("删除不存在的征兵滑动通知方法 index=" + index);
        }
    }

    public void removeAll() {
        funList.Clear();
    }

    public void eventHappen() {
        Dictionary<int, UnityAction>.ValueCollection keyCol = funList.Values;
        // Callbacks run in dictionary enumeration order and must not add or remove entries,
        // because changing a Dictionary while enumerating it throws.
        foreach (UnityAction fun in keyCol) {
            fun();
        }
    }


}
