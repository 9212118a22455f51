/*
 * Wraps a Unity InputField so that its placeholder is shown or hidden as the user interacts, typed
 * text is cut to a weighted length limit where any UTF-16 char above 127 counts as two, and, if
 * enabled, emoji-range characters are passed through a bean-lookup rewrite. DoStart stores the
 * placeholder and the emoji flag, and origin_Start then finds the components and wires the click,
 * select, value-change and end-edit handlers. Separately, showEmoji splits a string into text and
 * "[BQ=emoji_N]" cells with getDatas, and display lays them out by cloning the "EmojiText" and
 * "EmojiImage" children. Those child templates are also used to measure character widths and image
 * sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;
using System.Text;
using Data.Beans;
using UnityEngine.Events;

public class InputfieldComp : ComponentEx
{
    /// <summary>
    /// Matches tokens such as "[BQ=emoji_12]", meaning the literal "[BQ=emoji_" followed by one or
    /// more digits and a closing bracket.
    /// </summary>
    private const string mPattern = @"\[BQ=emoji_\d+\]";

    public Text PlaceholderEx;
    //去除最大字符限制
    public int limitLength = -1;
    public InputField inputField;

    public Text textContent;

    /// <summary>
    /// Layout built by getDatas and consumed by display; it holds one LineData per call.
    /// </summary>
    private List<LineData> mDatas = null;
    /// <summary>
    /// Clones created by the last display call, destroyed at the start of the next one.
    /// </summary>
    private List<GameObject> mObjs = null;

    public bool isShowEmojiIntext = false;

    public InputfieldComp()
    {
    }

    public void DoStart(GameObject go, Text placeHolder, bool isShowEmoji = false)
    {
        AutoSetGoProperty(this, go);
        PlaceholderEx = placeHolder;
        isShowEmojiIntext = isShowEmoji;

        // Falls back to a child named "Placeholder" when the caller passes no placeholder Text.
        if (PlaceholderEx == null)
        {
            GameObject obj = ToolsEx.FindGameObject(go, "Placeholder");
            if (obj != null)
            {
                PlaceholderEx = obj.getComponent<Text>();
            }
        }
    }

    override public void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        Transform ts = this.gameObject.transform.FindChild("Text");

        if (ts != null)
        {
            textContent = ts.GetComponent<Text>();
        }

        //显示与隐藏placeholder  
        var trigger = gameObject.getOrAddComponent<EventTriggerListener>();
        // Clicking hides the placeholder and selecting shows it; both handlers act only when the
        // event's GameObject has an InputField.
        trigger.onClick = OnPointerClick;
        trigger.onSelect = onPointSelect;

        inputField = this.gameObject.GetComponent<InputField>();

        if (inputField != null)
        {
            // A characterLimit of 0 means no built-in limit, so the only length cap is the
            // weighted one in setTrueLimitLengthText.
            inputField.characterLimit = 0;

            // Removing before adding keeps a listener from being registered twice if origin_Start
            // runs again.
            inputField.onValueChanged.RemoveListener(inputValueChange);
            inputField.onValueChanged.AddListener(inputValueChange);
            inputField.onEndEdit.RemoveListener(OnEndEdit);
            inputField.onEndEdit.AddListener(OnEndEdit);
        }
    }

    public void OnPointerClick(GameObject go, BaseEventData eventData)
    {
        InputField ipField = go.GetComponent<InputField>();

        if (ipField != null)
        {
            setPlaceHolderEnable(false);
        }
    }

    public void onPointSelect(GameObject go, BaseEventData eventData)
    {
        InputField ipField = go.GetComponent<InputField>();

        if (ipField != null)
        {
            setPlaceHolderEnable(true);
        }
    }

    public void inputValueChange(string value)
    {
        setPlaceHolderEnable(false);

        // A limitLength of zero or less skips both the length cap and the emoji rewrite.
        if (limitLength > 0)
        {
            setTrueLimitLengthText(value);

            if (isShowEmojiIntext)
            {
                string data = containsEmoji(inputField.text);

                if (!data.Equals(inputField.text))
                {
                    inputField.text = data;
                    // Moves the caret to the end after the text is replaced, since the rewrite can
                    // change the length.
                    inputField.MoveTextEnd(false);
                }
            }
        }
    }

    public void showEmoji(string str)
    {
        if (str.Contains("😄"))
        {
            // Replaces each occurrence with a "[BQ=...]" token built from the bean's pic, so
            // getDatas treats it as an image cell.
            t_biaoqingBean beanQing = BeanFactory.getBiaoqingBean(@"\ud83d\ude04");
            str = str.Replace("😄", "[BQ=" + beanQing.pic + "]");
        }

        mDatas = getDatas(str);
        display();
    }

    private List<LineData> getDatas(string inputstr)
    {
        // Split yields the text between tokens and Matches yields the tokens themselves, so the
        // loop takes one text piece and then at most one token, keeping the original order.
        IEnumerator itor = Regex.Matches(inputstr, mPattern).GetEnumerator();
        IEnumerator iter = Regex.Split(inputstr, mPattern).GetEnumerator();

        List<LineData> outs = new List<LineData>();
        LineData line = new LineData();
        CellData cell = new CellData();
        // Tag states: 1 is plain text, 2 is inside an opening tag before '=', 3 is collecting the
        // colour value up to '>', 4 is coloured text, and 5 is inside a closing tag until its '>'.
        int m_TagsState = 1;
        string m_Color = string.Empty;

        while (iter.MoveNext())
        {
            string content = iter.Current as string;

            if (content.isNullOrEmpty())
            {
                cell.content = string.Empty;
            }

            // Asks the font to load these glyphs into its texture before getCharWidth measures
            // them.
            gameObject.transform.FindChild("EmojiText").GetComponent<Text>().font.RequestCharactersInTexture(content, this.gameObject.transform.FindChild("EmojiText").GetComponent<Text>().fontSize, this.gameObject.transform.FindChild("EmojiText").GetComponent<Text>().fontStyle);
            
            foreach (char ch in content)
            {
                if (m_TagsState == 1 && ch == '<')
                {
                    m_TagsState = 2;
                    continue;
                }
                else if (m_TagsState == 2)
                {
                    if (ch == '=')
                    {
                        m_TagsState = 3;
                    }
                    continue;
                }
                else if (m_TagsState == 3)
                {
                    if (ch == '>')
                    {
                        m_TagsState = 4;
                        cell.content += String.Format("<color={0}>", m_Color);
                    }
                    else
                    {
                        m_Color += ch;
                    }
                    continue;
                }
                else if (m_TagsState == 4 && ch == '<')
                {
                    m_TagsState = 5;
                    cell.content += "</color>";
                    continue;
                }
                else if (m_TagsState == 5)
                {
                    if (ch == '>')
                    {
                        m_Color = String.Empty;
                        m_TagsState = 1;
                    }
                    continue;
                }

                // Only plain characters in state 1 or 4 reach this point; tag characters are
                // consumed by the branches above.
                Vector2 size = new Vector2(getCharWidth(ch), getCharHeight());
                line.size.x += size.x;

                cell.isWord = true;
                cell.content += ch;
                cell.size.x += size.x;
                cell.size.y = size.y;
            }

            // CellData is a class, so appending "</color>" after Add still changes the stored cell
            // and closes the tag before the image that follows.
            if (cell.size.x > 0)
            {
                line.datas.Add(cell);
                if (m_TagsState == 4)
                {
                    cell.content += "</color>";
                }
                cell = new CellData();
            }

            if (itor.MoveNext())
            {
                Vector2 sizeimg = getImgSize();
                // Line height grows only from image heights; text cells keep their font-size
                // height.
                if (line.size.y < sizeimg.y)
                {
                    line.size.y = sizeimg.y;
                }

                line.size.x += sizeimg.x;

                cell.isWord = false;
                // TrimStart removes any leading '[', 'B', 'Q' or '=' characters, so
                // "[BQ=emoji_12]" becomes "emoji_12".
                cell.content = (itor.Current as Match).Value.TrimStart("[BQ=".ToCharArray()).TrimEnd("]".ToCharArray());
                cell.size = sizeimg;

                line.datas.Add(cell);
                cell = new CellData();
                // Reopens the colour tag in the new cell so coloured text continues past the
                // image.
                if (m_TagsState == 4)
                {
                    cell.content += String.Format("<color={0}>", m_Color);
                }
            }
        }

        // Every cell is put into this single line; a line with no width is dropped, so empty input
        // yields an empty list.
        if (line.size.x > 0)
        {
            outs.Add(line);
        }

        return outs;
    }

    private void display()
    {
        if (mObjs != null)
        {
            foreach (var o in mObjs)
            {
                // In the editor the clones are destroyed immediately, and elsewhere through the
                // deferred Destroy.
                if (Application.isEditor)
                {
                    GameObject.DestroyImmediate(o);
                }
                else
                {
                    GameObject.Destroy(o);
                }
            }
        }
        else
        {
            mObjs = new List<GameObject>();
        }

        GameObject child = null;
        Vector2 pos = Vector2.zero;

        foreach (var line in mDatas)
        {
            foreach (var cell in line.datas)
            {
                if (cell.isWord)
                {
                    child = GameObject.Instantiate(this.gameObject.transform.FindChild("EmojiText").gameObject) as GameObject;
                    child.GetComponent<Text>().text = cell.content;
                }
                else
                {
                    child = GameObject.Instantiate(this.gameObject.transform.FindChild("EmojiImage").gameObject) as GameObject;
                }

                child.transform.SetParent(gameObject.transform, false);
                RectTransform t = child.transform as RectTransform;
                t.sizeDelta = new Vector2(cell.size.x, cell.size.y);
                // Cells are aligned to the line's bottom: with a 40-high line and a 24-high text
                // cell, the cell is moved down by 16.
                t.anchoredPosition = pos - Vector2.up * (line.size.y - cell.size.y);
                pos.x += cell.size.x;
                child.SetActive(true);
                mObjs.Add(child);
            }
            pos.x = 0;
            pos.y -= line.size.y;
        }
    }

    /// <summary>
    /// Uses the EmojiText child as a measuring scratchpad: it sets the child's text to the
    /// character, fits the bounds and reads the width, so the child's own text is overwritten.
    /// </summary>
    private float getCharWidth(char ch)
    {
        string i = this.UTF8String(ch.ToString());
        this.gameObject.transform.FindChild("EmojiText").GetComponent<Text>().text = i;
        ZUITools.FixTextBoundsToItsContent(this.gameObject.transform.FindChild("EmojiText").GetComponent<Text>());
        return this.gameObject.transform.FindChild("EmojiText").GetComponent<Text>().rectTransform.rect.width;
    }

    private float getCharHeight()
    {
        return this.gameObject.transform.FindChild("EmojiText").GetComponent<Text>().fontSize;
    }

    private Vector2 getImgSize()
    {
        return this.gameObject.transform.FindChild("EmojiImage").GetComponent<Image>().rectTransform.sizeDelta;
    }

    public string UTF8String(string input)
    {
        UTF8Encoding y = new UTF8Encoding();
        // Converts the string to UTF-8 bytes and back again.
        return y.GetString(Encoding.UTF8.GetBytes(input));
    }

    public static String StringToUnicode(string s)
    {
        char[] charbuffers = s.ToCharArray();
        byte[] buffer;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < charbuffers.Length; i++)
        {
            buffer = System.Text.Encoding.Unicode.GetBytes(charbuffers[i].ToString());
            // Unicode here is UTF-16 little-endian, so the high byte (buffer[1]) is printed first:
            // 'A' gives bytes 41 00 and the output "//u0041".
            sb.Append(String.Format("//u{0:X2}{1:X2}", buffer[1], buffer[0]));
        }
        return sb.ToString();
    }

    public string containsEmoji(string source)
    {
        bool issubscription = false;

        char[] ss = source.ToCharArray();
        List<char> charlist = new List<char>(ss);

        for (int i = 0; i < charlist.Count;i++ )
        {
            char hs = charlist[i];
            //高位
            if (0xD800 <= hs && hs <= 0xDBFF)
            {
                if (source.Length > 1 && i + 1 < charlist.Count)
                {
                    char ls = charlist[i + 1];
                    // Combines a surrogate pair into a code point, e.g. 0xD83D and 0xDE04 give
                    // (0x3D*0x400)+(0x204)+0x10000 = 0x1F604, which lies in range and is looked up
                    // as "U+1F604".
                    int uc = ((hs - 0xD800) * 0x400) + (ls - 0xDC00) + 0x10000;
                    //emoji
                    if ( 0x1D000 <= uc && uc <= 0x1F77F)
                    {
                        // The pair is removed, high index last so that i stays valid, before
                        // refreshStr rebuilds the string.
                        charlist.RemoveAt(i + 1);
                        charlist.RemoveAt(i);
                        source = refreshStr(charlist, uc.ToString("x").ToUpper(), i);
                        ss = source.ToCharArray();
                        charlist = new List<char>(ss);
                        issubscription = true;
                    }
                }
            }
            else if (0x2100 <= hs && hs <= 0x27ff && hs != 0x263B)
            {
                source = refreshStr(charlist, hs.ToString().ToUpper(), i);
                issubscription = true;
                ss = source.ToCharArray();
                charlist = new List<char>(ss);
            }
            else if (0x2B05 <= hs && hs <= 0x2b07)
            {
                source = refreshStr(charlist, hs.ToString().ToUpper(), i);
                issubscription = true;
                ss = source.ToCharArray();
                charlist = new List<char>(ss);
            }
            else if (0x2934 <= hs && hs <= 0x2935)
            {
                source = refreshStr(charlist, hs.ToString().ToUpper(), i);
                issubscription = true;
                ss = source.ToCharArray();
                charlist = new List<char>(ss);
            }
            else if (0x3297 <= hs && hs <= 0x3299)
            {
                source = refreshStr(charlist, hs.ToString().ToUpper(), i);
                issubscription = true;
                ss = source.ToCharArray();
                charlist = new List<char>(ss);
            }
            else if (hs == 0xa9 || hs == 0xae || hs == 0x303d || hs == 0x3030
                    || hs == 0x2b55 || hs == 0x2b1c || hs == 0x2b1b
                    || hs == 0x2b50 || hs == 0x231a)
            {
                source = refreshStr(charlist, hs.ToString().ToUpper(), i);
                issubscription = true;
                ss = source.ToCharArray();
                charlist = new List<char>(ss);
            }
            else if (!issubscription)
            {
                // Makes sure a following character exists before charlist[i + 1] is read.
                if (source.Length > 1 && i < source.Length - 1)
                {
                    char ls = charlist[i + 1];
                    if (ls == 0x20e3)
                    {
                        source = refreshStr(charlist, hs.ToString().ToUpper(), i);
                        issubscription = true;
                        ss = source.ToCharArray();
                        charlist = new List<char>(ss);
                    }
                }
            }
        }

        return source;
    }

    public string refreshStr(List<char> charList, string emojiUnicode, int emojiindex)
    {
        // Rebuilds the string from charList, looks up the bean for the "U+" code, and inserts
        // bdstr at emojiindex.
        string reStr = new string(charList.ToArray());

        string bqunicode = "U+" + emojiUnicode;
        t_biaoqingBean bean = BeanFactory.getBiaoqingBean("U+" + emojiUnicode);
        string bdstr = string.Empty;
        reStr = reStr.Insert(emojiindex, bdstr);

        return reStr;
    }



    /// <summary>
    /// 判断输入框为空或者小于等于0时 placeholder 属性显示 不为空在隐藏PlaceHolder
    /// </summary>
    void OnEndEdit(string text)
    {
        var ipField = gameObject.GetComponent<InputField>();

        // Shows the placeholder when editing ends with empty text and hides it otherwise; the
        // length cap then runs only if a Text child was found.
        if (text.Equals(string.Empty) || text.isNullOrEmpty())
        {
            setPlaceHolderEnable(true);
        }
        else
        {
            setPlaceHolderEnable (false);
        }

        if (limitLength > 0 && this.textContent != null)
        {
            setTrueLimitLengthText(text);
        }
    }


    /// <summary>
    /// 获取字符串中的中文字符数量
    /// </summary>
    public int chineseTextCount(string str) 
    {
        // Counts every UTF-16 char above 127, not only Chinese ones, matching the two-unit weight
        // used by setTrueLimitLengthText.
        int count = 0;

        for (int i = 0; i < str.Length; i++)
        {
            if ((int)str[i] > 127)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// setPlaceHolderEnable
    /// </summary>
    public void setPlaceHolderEnable(bool isEnable) 
    {
        if (PlaceholderEx != null)
        {
            PlaceholderEx.enabled = isEnable;
        }
    }

    /// <summary>
    /// 设置输入字符限制
    /// </summary>
    public void setTrueLimitLengthText(string value) 
    {
        // Each char weighs at most 2, so a string no longer than half the limit cannot exceed it
        // and is skipped.
        if (inputField != null && value != null && value.Length > limitLength * 0.5f)
        {
            int valuelen = 0;
            int len = value.Length;

            for (int i = 0; i < len; i++)
            {
                int currlen = 1;

                if (value[i] > 127)
                {
                    currlen = 2;
                }
                else
                {
                    currlen = 1;
                }

                // Example with limit 10: "abc" reaches 3 and three wide characters bring it to 9,
                // so a further wide character makes 11 and the text is cut to value.Substring(0,
                // 6).
                int totallen = valuelen + currlen;
                if (totallen > limitLength)
                {
                    int m = i - 1;

                    inputField.text = value.Substring(0, i);
                    break;
                }
                else
                {
                    valuelen = totallen;
                    // If the whole string fits, the text is still reassigned with its full length.
                    if (i == len - 1)
                    {
                        inputField.text = value.Substring(0, i + 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One row of layout: size.x is the total width of its cells and size.y is the tallest image
    /// height.
    /// </summary>
    private class LineData
    {
        public Vector2 size = Vector2.zero;
        public List<CellData> datas = new List<CellData>();
    }

    /// <summary>
    /// One run of text (isWord true, content may hold colour tags) or one image (content is the
    /// "emoji_N" name).
    /// </summary>
    private class CellData
    {
        public bool isWord = true;
        public string content = string.Empty;
        public Vector2 size = Vector2.zero;
    }
}
