/*
 * A controller opens the hero card list view and lazily owns an empty HeroCardModel.
 * HeroCardCellData carries a hero list plus the selected index for a card cell.
 */
using System.Collections.Generic;

public class HeroCardInterfaceCtr : Controller<HeroCardInterfaceCtr>
{
    public HeroCardInterfaceView view;
    HeroCardModel _model;
    public HeroCardModel Model
    {
        get
        {
            // Created on first read, so a null assigned through the setter is replaced on the next
            // get.
            if (_model == null)
            {
                _model = new HeroCardModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public void showHeroCardList()
    {
        // Pushes HeroCardInterfaceView, and once the view is ready its callback hides the region
        // map.
        SingletonTemplate<UIMgr>.Singleton.PushView<HeroCardInterfaceView>(true, LoadingType.invalid, (View view) =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        }, true);
    }
}

public class HeroCardModel
{
}

public class HeroCardCellData
{
    public List<c_HeroData> heroDatas;
    public int heroIndex;
}
