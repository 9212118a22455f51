/*
 * Holds the currently selected notice and a GameObject reference.
 */
using UnityEngine;

public class AnnouncementModel
{
    public NoticeJsonData curdata;
    public GameObject obj;
}
