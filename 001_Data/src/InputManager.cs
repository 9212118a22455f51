/*
 * Tracks the left mouse button each frame, recording where it went down and clearing the pressed
 * flag when it comes up. The owner must call initialize once and then update every frame.
 */
using UnityEngine;

/// <summary>
/// 每帧读取指针输入：按下、抬起的位置
/// </summary>
public class InputManager : SingletonTemplate<InputManager>
{
    bool mInited;
    bool isPressed;
    Vector3 pressPosition;

    public void initialize()
    {
        mInited = true;
        isPressed = false;
    }

    public void update()
    {
        if (!mInited)
        {
            return;
        }
        // Only the frames where the button goes down or up change state; holding it keeps the last
        // values.
        if (Input.GetMouseButtonDown(0))
        {
            isPressed = true;
            pressPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isPressed = false;
        }
    }
}
