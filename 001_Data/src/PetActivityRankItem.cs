/*
 * A ranking row: Awake calls ToolsEx.AutoSetUIProperty on this object, then Init writes the rank,
 * name and score into the three text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetActivityRankItem : MonoBehaviour
{
    public Text ui_Rank;
    public Text ui_Name;
    public Text ui_Score;

    public void Awake()
    {
        ToolsEx.AutoSetUIProperty<PetActivityRankItem>(this, this.gameObject);
    }

    public void Init(int rank, string name, long score)
    {
        ui_Rank.text = rank.ToString();
        ui_Name.text = name;
        ui_Score.text = score.ToString();
    }
}
