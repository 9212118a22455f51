/*
 * Keeps the rank response that the rank view reads and clears when it is destroyed.
 */
using Message;

public class RankModel
{
    public ResRank rankInfo;
}
