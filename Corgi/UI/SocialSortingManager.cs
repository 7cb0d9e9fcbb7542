/*
 * Returns sorted copies of social member lists. Sort<T> picks a comparison for a SocialSortType
 * and works for any ISocialSortingMember. SortGuildMember handles GuildMember lists with its own
 * orders. Both go through a stable sort helper that breaks ties by original position.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// Sorts friends, party partners and guild members by the order chosen in the sort
    /// drop-downs. The given list is left as it is; a sorted copy is returned.
    /// </summary>
    public class SocialSortingManager : Singleton<SocialSortingManager>
    {
        public List<T> Sort<T>(SocialSortType sortType, List<T> memberList) where T : ISocialSortingMember
        {
            // Copying first leaves the caller's list untouched; a null memberList throws from the
            // List constructor.
            List<T> result = new List<T>(memberList);
            Comparison<ISocialSortingMember> comparison = GetComparison(sortType);
            if (comparison != null)
            {
                // The lambda adapts the interface comparison to T. An unknown sortType leaves the
                // copy in its original order.
                Sort(result, (a, b) => comparison(a, b));
            }
            return result;
        }

        public List<GuildMember> SortGuildMember(GuildMemberSortType sortType, List<GuildMember> memberList)
        {
            List<GuildMember> result = new List<GuildMember>(memberList);
            // AuthOrder and GuildJoinOrder sort ascending, by Auth's int value and by ct; the
            // other three put the highest value first. A sort type not listed here returns the
            // copy unsorted.
            switch (sortType)
            {
                case GuildMemberSortType.AuthOrder:
                    Sort(result, (a, b) => ((int)a.Auth).CompareTo((int)b.Auth));
                    break;
                case GuildMemberSortType.LastelyConnectionOrder:
                    Sort(result, (a, b) => b.LastConnectionTime.CompareTo(a.LastConnectionTime));
                    break;
                case GuildMemberSortType.CSHighOrder:
                    Sort(result, (a, b) => b.CharacterScore.CompareTo(a.CharacterScore));
                    break;
                case GuildMemberSortType.LevelHighOrder:
                    Sort(result, (a, b) => b.Level.CompareTo(a.Level));
                    break;
                case GuildMemberSortType.GuildJoinOrder:
                    Sort(result, (a, b) => a.ct.CompareTo(b.ct));
                    break;
            }
            return result;
        }

        private Comparison<ISocialSortingMember> GetComparison(SocialSortType sortType)
        {
            switch (sortType)
            {
                case SocialSortType.LastelyConnectionOrder:
                    // Comparing b to a gives descending order, so the most recent
                    // LastConnectionTime comes first.
                    return (a, b) => b.LastConnectionTime.CompareTo(a.LastConnectionTime);
                case SocialSortType.AgainstLastelyConnectionOrder:
                    return (a, b) => a.LastConnectionTime.CompareTo(b.LastConnectionTime);
                case SocialSortType.CSHighOrder:
                    return (a, b) => b.CharacterScore.CompareTo(a.CharacterScore);
                case SocialSortType.CSLowOrder:
                    return (a, b) => a.CharacterScore.CompareTo(b.CharacterScore);
                case SocialSortType.LevelHighOrder:
                    return (a, b) => b.Level.CompareTo(a.Level);
                case SocialSortType.FriendRegistrationOrder:
                    return (a, b) => a.FriendTime.CompareTo(b.FriendTime);
                case SocialSortType.FriendRegistrationOrderReverse:
                    return (a, b) => b.FriendTime.CompareTo(a.FriendTime);
                case SocialSortType.ClassTypeOrder:
                    return (a, b) => a.CharacterCode.CompareTo(b.CharacterCode);
                case SocialSortType.ClassTypeOrderReverse:
                    return (a, b) => b.CharacterCode.CompareTo(a.CharacterCode);
            }
            return null;
        }

        /// <summary>
        /// Equal members keep their order (List.Sort alone does not promise that).
        /// </summary>
        private static void Sort<T>(List<T> list, Comparison<T> comparison)
        {
            // The snapshot is taken before sorting, because positions in list change while Sort
            // runs.
            List<T> original = new List<T>(list);
            list.Sort((a, b) =>
            {
                int result = comparison(a, b);
                // Ties fall back to original position. For example, scores A 5, B 3 and C 5 under
                // CSHighOrder give A, C, B, since A started at 0 and C at 2. IndexOf scans the
                // list from the start, so each tie costs a pass over the list.
                return result != 0 ? result : original.IndexOf(a).CompareTo(original.IndexOf(b));
            });
        }
    }
}
