/*
 * Shows one row of the prestige count tip. DoStart binds the Text fields from the given GameObject
 * and activates it. update splits a '+'-separated string: part 0 fills the first text and part 1
 * fills the second. A numeric part is coloured white (first) or yellow (second), and a non-numeric
 * part is blue. Any third part turns both texts gray.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountTipCell : ComponentEx
{
    public Text ui_firstText;
    public Text ui_secondText;
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty<CountTipCell>(this, go, new object[0]);
        go.gameObject.SetActive(true);
    }

    public void update(string content)
    {
        // A header such as "name+label" yields two parts. A row such as "3+50" or "3+50+1" yields
        // two or three.
        string[] levels = StringExtension.split(content, '+');
        if (levels == null)
        {
            return;
        }

        int seq=0;
        for (int i = 0; i < levels.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // TryParse only picks the colour. seq is overwritten and never read.
                    if (int.TryParse(levels[i], out seq))
                    {
                        ui_firstText.color = Color.white;
                    }
                    else
                    {
                        ui_firstText.color = ColorEx.blueNormal; 
                    }
                    ui_firstText.text = levels[i];
                    break;
                case 1:
                    if (int.TryParse(levels[i], out seq))
                    {
                        ui_secondText.color = ColorEx.yellowNormal; 
                    }
                    else
                    {
                        ui_secondText.color = ColorEx.blueNormal; 
                    }
                    ui_secondText.text = levels[i];
                    break;
                // Only the presence of a third part matters, not its value. "3+50+1" shows "3" and
                // "50" in gray.
                case 2:
                    ui_firstText.color = Color.gray;
                    ui_secondText.color = Color.gray;
                    break;
                default:
                    break;
            }
        }
    }
}
