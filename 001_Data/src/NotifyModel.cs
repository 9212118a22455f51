/// <summary>
/// Plain holder of three integer fields, with no behaviour.
/// </summary>
public class NotifyModel
{
    public int cId;
    public int t_id;
    public int isOpen;
}
