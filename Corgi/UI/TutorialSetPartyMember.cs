/*
 * Tutorial command that collects up to three character codes from param0 to param2 and hands them
 * to the party select dialog as reserved party members.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialSetPartyMember : TutorialCommand
    {
        #region Fields
        // 예약 멤버 리스트 세팅
        protected List<long> _inviteCharacterCodeList = new List<long>();
        #endregion


        public override bool Load(long code)
        {
            bool result = base.Load(code);

            if (result == false || _spec == null)
                return false;


            // A param is kept only when it parses as a long and is not negative, so "101", "" and
            // "-1" yield just [101]. Load fails when none are kept.
            long charCode = -1L;
            if (long.TryParse(_spec.param0, out charCode) && charCode >= 0)
                _inviteCharacterCodeList.Add(charCode);

            if (long.TryParse(_spec.param1, out charCode) && charCode >= 0)
                _inviteCharacterCodeList.Add(charCode);

            if (long.TryParse(_spec.param2, out charCode) && charCode >= 0)
                _inviteCharacterCodeList.Add(charCode);


            return (_inviteCharacterCodeList.Count > 0);
        }


        public override void Execute(TutorialPopupType popupType)
        {
            NewPartySelectPopup partySelectDialog = Singleton<GamePhaseManager>.Instance.GetPartySelectDialog();
            // Nothing happens when no party select dialog is available.
            if (partySelectDialog != null)
                partySelectDialog.ReservePartyMember(_inviteCharacterCodeList);
        }
    }
}
