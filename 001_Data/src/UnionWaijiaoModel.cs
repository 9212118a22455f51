/*
 * Holds the relationship list that UnionWaijiaoCtr last received, for the view to display.
 */
using System.Collections.Generic;
using Message;

public class UnionWaijiaoModel
{
    public List<RelationshipInfo> infoList;
	
	public UnionWaijiaoModel ()
	{
	}
}
