/*
 * Counts a Text up or down from startNum to finalNum, one step per frame over durFrame frames,
 * inside a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UICreasingNumber : BaseBehaviour
{
    private Text mText;

    public void startAnimation(int finalNum, int startNum = 0, int durFrame = 120)
    {
        mText = GetComponent<Text>();
        startCoroutine(numAnimation(finalNum, startNum, durFrame));
    }

    IEnumerator numAnimation(int finalNum, int startNum, int durFrame) {
        int num = 0;
        int frame = 0;
        while (frame < durFrame)
        {
            frame++;
            // Truncated lerp; e.g. 0 to 100 over 120 frames shows 50 at frame 60. The last step
            // equals finalNum, and with durFrame 0 the loop is skipped.
            num = (int)Mathf.Lerp(startNum, finalNum, 1.0f * frame / durFrame);
            mText.text = num.ToString();
            yield return null;
        }
        mText.text = finalNum.ToString();
        yield return num;
    }
}
