/*
 * Fills one reward or unlocked-function cell of a chronicle detail panel from a single entry
 * string, whose '+' separated fields are used as follows: the first field picks between the two
 * main branches, the second is an icon id and the third is a language id whose text is the display
 * template. When the first field is "1", the fourth field selects how the template's placeholders
 * are filled from the chronicle's openfunction list. Otherwise the template is filled from the
 * chronicle's first targetReward entry. GalaxyInfoComp.displayAward creates one of these per
 * function_display entry and passes the raw entry plus the chronicle bean.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Data.Beans;

public class AwardInfoCellComp:ComponentEx {
    public Image ui_AwardIcon;
    public Text ui_AwardName;

    public void DoStart(GameObject go,string str,t_chronicleBean bean) {
        this.AutoSetGoProperty(this, go);
        string[] galaxyValue = StringExtension.split(str,'+');

        // Entries of bean.openfunction are ';' separated, and each one is a '+' separated type and
        // value pair that is compared against the fourth field here.
        if (galaxyValue[0].Equals("1")) {
            if (galaxyValue[3].Equals("2")) {
                string functionStr = bean.openfunction;
                string[] openFunctions = StringExtension.split(functionStr, ';');

                // Each matching entry overwrites the text, so when several type-2 entries exist
                // only the last one's recruit name is shown.
                foreach (string temp in openFunctions) {
                    string[] funcs = StringExtension.split(temp, '+');

                    if (funcs[0].Equals("2")) {

                        // The value field of a type-2 entry is a recruit id, and the looked-up
                        // recruit's name fills placeholder {0}.
                        t_recruitBean recruitBean = BeanFactory.getRecruitBeanById(Convert.ToInt32(funcs[1]));
                        ui_AwardName.text = string.Format(BeanFactory.getLanguageContent(Convert.ToInt32(galaxyValue[2])), recruitBean.name);
                    }
                }
            } else if (galaxyValue[3].Equals("7") || galaxyValue[3].Equals("8") || galaxyValue[3].Equals("3") || galaxyValue[3].Equals("4")) {
                string functionStr = bean.openfunction;
                string[] openFunctions = StringExtension.split(functionStr, ';');

                foreach (string temp in openFunctions) {
                    string[] funcs = StringExtension.split(temp, '+');

                    // Only entries of the same type as the fourth field match, and their raw value
                    // is formatted in directly; as above, the last match wins.
                    if (funcs[0].Equals(galaxyValue[3])) {
                        ui_AwardName.text = string.Format(BeanFactory.getLanguageContent(Convert.ToInt32(galaxyValue[2])), funcs[1]);
                    }
                }
            } else if (galaxyValue[3].Equals("16")) {
                string functionStr = bean.openfunction;
                string[] openFunctions = StringExtension.split(functionStr, ';');

                List<string> starNames = new List<string>();

                for (int i = 0; i < openFunctions.Length; ++i) {
                    string[] funcs = StringExtension.split(openFunctions[i], '+');

                    if (funcs[0].Equals("16")) {
                        starNames.add(funcs[1]);
                    }
                }
                // Exchange sort by numeric value while keeping the strings, e.g. "5","2","9"
                // becomes "2","5","9", so the template gets the smallest and largest values ("2"
                // and "9").
                for (int i = 0; i < starNames.Count; ++i) {
                    for (int j = i + 1; j < starNames.Count; ++j) {
                        if (Convert.ToInt16(starNames[j]) < Convert.ToInt16(starNames[i])) {
                            string temp = starNames[i];
                            starNames[i] = starNames[j];
                            starNames[j] = temp;
                        }
                    }
                }
                // With no type-16 entries the list stays empty and the name text is left
                // unchanged.
                if (starNames.Count >= 1) {
                    ui_AwardName.text = StringExtension.format(BeanFactory.getLanguageContent(Convert.ToInt32(galaxyValue[2])), starNames[0], starNames[starNames.Count - 1]);
                }
            } else {
                ui_AwardName.text = BeanFactory.getLanguageContent(Convert.ToInt32(galaxyValue[2]));
            }  
        }else {
            // Uses only the first ';' separated reward and its third '+' field as placeholder {0}.
            string[] awards = StringExtension.split(bean.targetReward, ';');
            string[] award = StringExtension.split(awards[0], '+');
            ui_AwardName.text = string.Format(BeanFactory.getLanguageContent(Convert.ToInt32(galaxyValue[2])), award[2]);
        }

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_AwardIcon, BeanFactory.getIconNameBeanById(Convert.ToInt32(galaxyValue[1])).pic);
        // Resizes the icon to the sprite's own pixel size after it is assigned.
        ui_AwardIcon.SetNativeSize();
    }
}
