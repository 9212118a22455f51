/*
 * Shows one city entry in a selectable list. DoStart labels the button with the city's name and
 * coordinates. A click forwards the city's uId to InteriorCtr. setSelected shows the highlight
 * only when the given id matches this city.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;

public class FenCityCellComp : ComponentEx
{
    public Button ui_CityBtn;
    public Image ui_SelectedBg;
    public Text ui_CityBtnTxt;

    private City _city;
    private int _cityId;
    #region 展示
    public void DoStart(GameObject go, City city, int cityId)
    {
        this.AutoSetGoProperty(this, go);
        _city = city;
        ui_CityBtnTxt.text = _city.name + "(" + _city.coord.x + "," + _city.coord.y + ")";
        ui_CityBtn.onClick.AddListener(clicked);
        setSelected(cityId);
    }

    void clicked()
    {
        SingletonEx<InteriorCtr>.Singleton.qianchengCitySelect(_city.uId);
    }

    public void setSelected(int cityId)
    {
        // The id is stored even when it is not this city's, so any cell can later report the
        // latest selection.
        _cityId = cityId;
        if (_city != null && _city.uId == cityId)
        {
            ui_SelectedBg.gameObject.SetActive(true);
        }
        else
        {
            ui_SelectedBg.gameObject.SetActive(false);
        }
    }

    public int getLastSelectCityID()
    {
        return _cityId;
    }
    #endregion
}
