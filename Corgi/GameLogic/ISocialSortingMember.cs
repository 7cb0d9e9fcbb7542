/*
 * Exposes the fields a social list needs to order its members: name, score, level, character code
 * and two timestamps.
 */
using System;

namespace Corgi.GameLogic
{
    public interface ISocialSortingMember
    {
        string Name { get; }
        int CharacterScore { get; }
        int Level { get; }
        long CharacterCode { get; }
        DateTime FriendTime { get; }
        DateTime LastConnectionTime { get; }
    }
}
