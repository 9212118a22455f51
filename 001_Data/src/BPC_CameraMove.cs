/*
 * When queued for the Enter state, this step plays the scene's start camera animation; for any
 * other state it ends immediately. It swaps the main camera for the animation camera and, after
 * the animation's length, ends the step and swaps them back.
 */
using UnityEngine;
using DG.Tweening;

public class BPC_CameraMove : ProcBase
{
    public BPC_CameraMove()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {


        if (mProcessState == ProcessState.Enter)
        {
            EnterScenePlay();
        }
        else
        {

            swithToEnd();
        }
    }

    private void EnterScenePlay()
    {
        GameObject animationListObj = null;
        // Without an animation list under the scene root there is nothing to play, so the step
        // ends at once.
        animationListObj = ToolsEx.FindGameObject(BattleSys.instance.mSceneSys.mRoot, StrFixed.Fixed_animationlist);
        if (animationListObj == null)
        {
            swithToEnd();
            return;
        }
        GameObject _CameraObj = ToolsEx.FindGameObject(animationListObj, StrFixed.Fixed_Camera_scene_start);
        Animation animation = ToolsEx.FindScriptInChildren<Animation>(_CameraObj);
        GameObject _goAni = animation.gameObject;
        if (_goAni == null)
        {
            swithToEnd();
            return;
        }

        BattleSys.instance.mSceneSys.mMainCamera.gameObject.SetActive(false);
        _CameraObj.SetActive(true);

        GUIText _animationAllTime = _goAni.GetComponent<GUIText>();
        // The play duration is read from the lineSpacing of the GUIText on the animated object.
        float _playTime = _animationAllTime.lineSpacing;

        TimeInfoMgrBattle.instance.ExeDelayFun(_playTime, delegate
        {
            swithToEnd();
            _CameraObj.SetActive(false);
            BattleSys.instance.mSceneSys.mMainCamera.gameObject.SetActive(true);

        }, SingletonTemplate<UIMgr>.Singleton.CurWinName);
    }

    public override void ExitState()
    {

    }
}
