/*
 * Shows the cost and soldier count beside one hero card and owns the HuhuanHeroIconComp for the
 * card under ui_HeroIcon. DoStart renders its own fields before starting the icon. refreshView
 * redraws both from new data, so it needs DoStart to have created the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;


public class HuhuanHeroInfoComp : ComponentEx
{
    
    public Image ui_SoldierTypeImage;

    public Transform ui_HeroIcon;

    public Text ui_CostText;

    public Text ui_SoldierNum;

    HuhuanHeroIconComp heroIcon;

    public HuhuanHeroInfoComp()
    {

    }

    public void DoStart(GameObject go, int heroIndex, c_HeroData heroSquadData, int armyId, int cityId, int curTroopIndex, TroopItem troopItem)
    {
        this.AutoSetGoProperty(this, go);
        heroIcon = new HuhuanHeroIconComp();
        displayView(heroSquadData);
        heroIcon.DoStart(ui_HeroIcon.gameObject, heroIndex, heroSquadData, armyId, cityId, curTroopIndex, troopItem);
    }

    private void displayView(c_HeroData heroSquadData)
    {
        if (heroSquadData == null)
        {
            // An empty slot hides the type image, cost and soldier count together.
            ui_SoldierTypeImage.gameObject.SetActive(false);
            ui_CostText.gameObject.SetActive(false);
            ui_SoldierNum.gameObject.SetActive(false);
        }
        else
        {
            // Cost shows as white rich text, e.g. "cost <color=#ffffff>4</color>", and the soldier
            // count comes from the hero's military value.
            ui_CostText.text = "cost <color=#ffffff>" + heroSquadData.heroConfig.cost + "</color>";
            ui_SoldierNum.text = heroSquadData.heroSD.military + "";
            // The type image is only toggled here; its sprite is not set in this class.
            ui_SoldierTypeImage.gameObject.SetActive(true);
            ui_CostText.gameObject.SetActive(true);
            ui_SoldierNum.gameObject.SetActive(true);
        }
    }

    public void refreshView(c_HeroData heroSquadData, int armyId, int cityId, TroopItem troopInfo)
    {
        displayView(heroSquadData);
        heroIcon.refreshView(heroSquadData, armyId, cityId, troopInfo);
    }
}
