/*
 * A controller that holds the UIPanelView reference; the view sets it when it finishes loading.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class UIPanelCtr : Controller<UIPanelCtr>
{
    public UIPanelView view;




}
