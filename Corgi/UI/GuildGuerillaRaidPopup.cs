/*
 * Guerilla raid variant of the raid list popup that starts with every tab hidden and the
 * playing-raid tab selected.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// 게릴라 레이드 팝업 관리 클래스
    /// </summary>
    public class GuildGuerillaRaidPopup : RaidListPopup
    {
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GuildGuerillaRaidPopup;

            foreach (TabInfo info in TabInfoList)
            {
                info.Awake();
                info.SetActive(false);
            }

            if (raidDetailSlotBase != null)
            {
                raidDetailSlotBase.gameObject.SetActive(false);
            }

            // Setting eTab_Max first makes the current state differ from the requested tab before
            // SwitchTab runs.
            currentTabState = eTabMenu.eTab_Max;
            SwitchTab(eTabMenu.eTab_RaidPlaying);

            BaseAwake();
        }
    }
}
