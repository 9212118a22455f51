/*
 * Small contracts for recyclable objects, start and move callbacks, named objects and loadable
 * scenes. UnityEngine supplies GameObject, and UnityEngine.Events supplies the UnityAction that
 * IScene.LoadAsync takes as its completion callback.
 */
using UnityEngine;
using UnityEngine.Events;

public interface FactoryObj
{
    void recycle();
}

public interface IComponentEx
{
    void HandleStart(params object[] parma);
    void moveToPosCB();
}

public interface IMyType
{
    GameObject gameObject { get; set; }
    string GetName();
    string GetDesc();
    void SetName(string name);
}

public interface IRecyclable
{
    void onSpawn();
    void onRecycle();
}

public interface IRecycleObject
{
    void ReAlloc();
    void Recycle();
}

/// <summary>
/// 场景
/// </summary>
public interface IScene
{
    void Init(string sceneFile, string sceneType);
    void LoadAsync(UnityAction loadCompleted);
    void OnEnter();
    void OnExit();
    void Destroy();
    GameObject SceneRoot { get; set; }
    bool IsLoadCompleted();
    SceneAsycn AysycnData { get; set; }
}
