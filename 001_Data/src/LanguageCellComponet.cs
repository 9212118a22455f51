/*
 * Binds one row of the language list. The toggle label shows the language text, and the toggle
 * starts on when the row key equals Main.CurLanguage. Turning a row on asks SettingCtr to switch
 * language, which reaches SettingView.chooseLanguageType. That view then calls setStatus on every
 * row, so only the chosen key stays on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class LanguageCellComponet : ComponentEx
{
    public Toggle ui_LanguageTog;
    public Text ui_LanguageTogTxt;

    /// <summary>
    /// Key is the property name used as the language type, and Value is its display text, as built
    /// by SettingCtr.getLanguageTypeData.
    /// </summary>
    private KeyValuePair<string, string> _data;

    public void DoStart(GameObject go, KeyValuePair<string, string> data)
    {
         AutoSetGoProperty(this, go);

        _data = data;
        ui_LanguageTogTxt.text = _data.Value;
        ui_LanguageTog.isOn = _data.Key == SingletonBehaviour<Main>.Singleton.CurLanguage;
        ui_LanguageTog.onValueChanged.AddListener(valueChanged);

        ToolsEx.setTogTextColor(ui_LanguageTogTxt, ui_LanguageTog.isOn);
    }

    private void valueChanged(bool ison)
    {
        Debug.LogError(_data + "-----" + ison);
        if (ison == true)
        {
            SingletonEx<SettingCtr>.Singleton.chooseLanguageType(_data.Key);
        }
        else
        {
            //语言类型不能被取消,原来点击的语言类型被选中
            if (_data.Key == SingletonBehaviour<Main>.Singleton.CurLanguage)
            {
                ui_LanguageTog.isOn = true;
            }
        }

        ToolsEx.setTogTextColor(ui_LanguageTogTxt, ui_LanguageTog.isOn);
    }

    public void setStatus(string lanType)
    {
        // Setting isOn raises onValueChanged when the value changes, so rows switched off here run
        // valueChanged(false), which only recolors them because their key is no longer current.
        ui_LanguageTog.isOn = (_data.Key == lanType);
    }
}
