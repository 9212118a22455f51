/*
 * A Unity behaviour whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class TaskMgr : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {

    }
}
