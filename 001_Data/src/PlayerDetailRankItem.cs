/// <summary>
/// List row that shows a name and a rank as text and shows or hides its background. setData binds
/// the UI references with AutoSetUIProperty before it writes to them.
/// </summary>
public class PlayerDetailRankItem : BaseBehaviour
{
    BaseWindow owner;
    public UnityEngine.UI.Image ui_ImgBg;
    public UnityEngine.UI.Text ui_TxtName;
    public UnityEngine.UI.Text ui_TxtRank;

    /// <param name="name">名字</param>
    /// <param name="rank">当前排名</param>
	public void setData(string name, string rank, bool showBG, BaseWindow win)
	{
        this.AutoSetUIProperty<PlayerDetailRankItem>(this);

        owner = win;

        ui_ImgBg.gameObject.SetActive(showBG);
        ui_TxtName.text = name;
        ui_TxtRank.text = rank;
	}

}
