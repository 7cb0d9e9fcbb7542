/*
 * Character slot whose add button skips stamina checks and adds itself as a friend.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SlotItemSubFriend : SlotItemSubCharacter
    {
        public override void OnClickAddPartyButton()
        {
            DisableSlot();
            owner.AddPartyFriend(this);
        }
    }
}
