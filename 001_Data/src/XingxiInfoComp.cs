/*
 * A minimal component whose DoStart only binds the given object's children to fields through
 * AutoSetGoProperty; it has no other state or behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Message;
using Data;
using Data.Beans;
using Data.Containers;

public class XingxiInfoComp:ComponentEx{
    public XingxiInfoComp():base() {

    }

    public void DoStart(GameObject go) {
        this.AutoSetGoProperty(this, go);
    }
}
