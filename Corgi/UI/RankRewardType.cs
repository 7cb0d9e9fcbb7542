/*
 * Lists two rank reward kinds; TermReward is zero, so it is the default value.
 */
namespace Corgi.UI
{
    public enum RankRewardType
    {
        TermReward = 0,
        OthertReward
    }
}
