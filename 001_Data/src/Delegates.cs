using UnityEngine;

/// <summary>
/// Same signature as Event_Void_Int, but delegate types are distinct, so an instance of one cannot
/// be assigned to a variable of the other without wrapping.
/// </summary>
public delegate void Event_VInt(int _value);
public delegate void Event_VString(string _str);
public delegate void Event_Void();
public delegate void Event_Void_EffectMono(EffectMono _go);
public delegate void Event_Void_GameObject(GameObject _go);
public delegate void Event_Void_Int(int _value);
public delegate void Event_Void_UnitColliderEventMono(UnitColliderEventMono _self, UnitColliderEventMono _target);
public delegate void Event_Void_UnitColliderEventSingleMono(UnitColliderEventMono _self);
/// <summary>
/// Same signature as Event_VString; the two are not interchangeable as variables.
/// </summary>
public delegate void Event_Void_str(string _str);
public delegate void Event_Void_str_str(string _str, string _str1);
public delegate void Event_Void_str_str_str(string _str1, string _str2, string _str3);

public delegate bool FrameFunc();

public delegate void OnClickEvent(object sender);
public delegate void OnDLC_CallBack(bool opSuccess, bool needDownload, bool mustDownload);
public delegate void OnDataChangedHandler();
public delegate void OnLoaded(bool success, string resName, WWW www);
public delegate void OnLoadedEvent(string resName, GameObject resObj);
public delegate void OnNotifyEvent();
public delegate void OnSceneChange(string pre, string current);

public delegate void PlayerComeOutCallBack(UnitPlayer _player);
public delegate void PopupCallBack();
