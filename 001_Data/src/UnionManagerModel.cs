/*
 * Caches the invitable-player list for UnionManagerCtr between requests.
 */
using System.Collections.Generic;
using Message;

public class UnionManagerModel
{
    public List<InviteUserItemInfo> inviteUserList;

    public UnionManagerModel() { }
}
