/*
 * A SingletonTemplate singleton exposing one parameterless method, whose body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotoMgr : SingletonTemplate<PhotoMgr>
{
	public void UnityGetXiangChe(){}
}
