/// <summary>
/// Shows two separate rolling one-line messages, one for item pickups and one for messages about
/// others, and each is fed by its own first-in-first-out queue. ShowGetObject and ShowOther only
/// add to a queue. Update takes the next string when a label is empty, keeps it visible for
/// DeleteTime milliseconds, then hides the label's object for DeltyTime more milliseconds before it
/// clears the text and shows the object again. Awake creates the queues, so it must run before
/// anything is queued. Time is added up from frame deltas in whole milliseconds.
/// </summary>
public class MessageText : SingletonBehaviour<MessageText>
{
    public UnityEngine.UI.Text ObjectText;
    public UnityEngine.UI.Text OtherText;

    private int mObjectTime;
    private int mOtherTime;

    /// <summary>
    /// Gap in milliseconds, after a message is hidden, before the next one can appear.
    /// </summary>
    public int DeltyTime = 500;
    /// <summary>
    /// Milliseconds a message stays visible. With the defaults, a message shows for 3000 ms and
    /// stays hidden until the running total reaches 3500 ms.
    /// </summary>
    public int DeleteTime = 3000;

    private System.Collections.Generic.Queue<string> mObjectStrQueue;
    private System.Collections.Generic.Queue<string> mOtherStrQueue;
    // Use this for initialization
    void Awake()
    {
        ObjectText.text = string.Empty;
        OtherText.text = string.Empty;

        mObjectStrQueue = new System.Collections.Generic.Queue<string>();
        mOtherStrQueue = new System.Collections.Generic.Queue<string>();

        mObjectTime = 0;
        mOtherTime = 0;
    }

    /// <summary>
    /// 显示别人的信息
    /// </summary>
    public void ShowOther(string str)
    {
        mOtherStrQueue.Enqueue(str);
    }

    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="str">物品名称</param>
    /// <param name="num">个数</param>
    /// <param name="color">物品颜色</param>
    public void ShowGetObject(string str, int num, UnityEngine.Color color)
    {
        string strColor = string.Empty;
        string strNum = string.Empty;

        // Each 0..1 channel is scaled to 0..255 and written as two lowercase hex digits, so pure
        // red (1,0,0) gives "ff0000" for the rich-text color tag.
        strColor += ((int)(color.r * 255)).ToString("x2");
        strColor += ((int)(color.g * 255)).ToString("x2");
        strColor += ((int)(color.b * 255)).ToString("x2");

        // The count suffix is added only for more than one item: num 3 gives " x 3", and num 1 or
        // less gives nothing.
        if (num > 1)
        {
            strNum = " x " + num.ToString();
        }

        string tmp = "you get [ <color=#" + strColor + "> " + str + "</color> ]" + strNum;

        mObjectStrQueue.Enqueue(tmp);
    }

    // Update is called once per frame
    void Update()
    {
        // The label text doubles as the busy flag, so an empty string taken from the queue leaves
        // the slot free for the next message.
        if (ObjectText.text == string.Empty)
        {
            if (mObjectStrQueue.Count > 0)
            {
                ObjectText.text = mObjectStrQueue.Dequeue();
            }
        }
        else
        {
            // Each frame's delta is cut to whole milliseconds. At 60 fps about 16 ms is added per
            // frame, so the elapsed time runs slightly low.
            mObjectTime += (int)(UnityEngine.Time.deltaTime * 1000);
            if (mObjectTime >= DeleteTime)
            {
                ObjectText.gameObject.SetActive(false);
                if (mObjectTime >= DeleteTime + DeltyTime)
                {
                    // After the gap, the timer resets and the text is cleared so the next Update
                    // can take a queued message.
                    mObjectTime = 0;
                    ObjectText.text = string.Empty;
                    ObjectText.gameObject.SetActive(true);
                }
            }
        }

        // Same show-then-gap cycle for the other channel, which has its own timer.
        if (OtherText.text == string.Empty)
        {
            if (mOtherStrQueue.Count > 0)
            {
                OtherText.text = mOtherStrQueue.Dequeue();
            }
        }
        else
        {
            mOtherTime += (int)(UnityEngine.Time.deltaTime * 1000);
            if (mOtherTime >= DeleteTime)
            {
                OtherText.gameObject.SetActive(false);
                if (mOtherTime >= DeleteTime + DeltyTime)
                {
                    mOtherTime = 0;
                    OtherText.text = string.Empty;
                    OtherText.gameObject.SetActive(true);
                }
            }
        }
    }
}
