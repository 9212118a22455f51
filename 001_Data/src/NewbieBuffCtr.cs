/*
 * Holds the view reference that NewbieBuffView registers on load.
 */
using UnityEngine;

public class NewbieBuffCtr : Controller<NewbieBuffCtr>{
    public NewbieBuffView view;

    
}
