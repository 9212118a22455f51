using UnityEngine;
using UnityEngine.UI;
using talleTix;
using Message;
using Data.Beans;

public class UIPanelCtr : Controller<UIPanelCtr>
{
    public UIPanelView view;




}
