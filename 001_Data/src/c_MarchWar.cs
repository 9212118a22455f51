/*
 * Wraps a map war notification, caching its star-scoped coordinate key from DataMgr and its x, y
 * as a Vector2.
 */
using Message;
using UnityEngine;

public class c_MarchWar
{
	public long id;

	public long timer;

	public int coordKey;

	public NotifyWarInMap warSD;

	public Vector2 coord;

	public void init(NotifyWarInMap notify)
	{
		warSD = notify;
		coordKey = SingletonEx<DataMgr>.Singleton.coordToKey(warSD.starId, warSD.x, warSD.y);
		coord = new Vector2(warSD.x, warSD.y);
	}
}
