/*
 * One selectable tile in GuildMarkChangePopup that shows a mark and reports its selection to the
 * owning popup. The mark's icon is drawn, and it can be selected, only when its code is among the
 * guild's owned mark codes.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildMarkPrefab : MonoBehaviour
    {
        private GuildMarkChangePopup owner;

        public UISprite m_markBG;
        public UISprite m_spIcon;
        public GameObject Cover;
        public GameObject SelectObj;
        public UILabel name;

        private long _code;

        /// <summary>
        /// True only when the code appears in GetMyGuildMarkCodes; it gates Select.
        /// </summary>
        public bool IsChangeOk;

        public void SetMarkInfo(int code, GuildMarkChangePopup ownerPopup)
        {
            owner = ownerPopup;
            _code = code;

            Singleton<UIAtlasManager>.Instance.SetUISprite(m_markBG, CorgiConst.UI_GUILD_MARK,
                "guild_mark_tile_slot");

            // The guild's current mark starts selected and also seeds the owner's
            // curSelectMarkCode.
            if (Singleton<GuildManager>.Instance.MyGuildInfo.iconCode == code)
            {
                owner.curSelectMarkCode = code;
                SelectObj.SetActive(true);
            }
            
            // The icon is cleared first, so unowned or unknown marks show only the slot
            // background.
            m_spIcon.spriteName = string.Empty;

            var markCode = Singleton<GuildManager>.Instance.GetSpecGuildMark(code);

            // Without a spec entry, the method stops here, leaving the icon, name and cover
            // untouched.
            if (markCode == null)
                return;

            IsChangeOk = false;
            long[] list = Singleton<GuildManager>.Instance.GetMyGuildMarkCodes();
            for (int i = 0; i < list.Length; i++)
            {
                if (code == list[i])
                {
                    Singleton<UIAtlasManager>.Instance.SetUISprite(m_spIcon, CorgiConst.UI_GUILD_MARK,
                        markCode.iconName);
                    IsChangeOk = true;
                }
            }

            name.text = markCode.subject;

            // The cover is shown only when the mark's achievementStepCode is 1.
            if (markCode.achievementStepCode == 1)
                Cover.SetActive(true);
            else
                Cover.SetActive(false);
        }

        /// <summary>
        /// Ignored for marks that are not owned; otherwise every tile is released through the owner
        /// before this one is marked.
        /// </summary>
        private void Select()
        {
            if (!IsChangeOk)
                return;

            owner.ResetSelect();

            owner.curSelectMarkCode = _code;
            SelectObj.SetActive(true);
        }

        public void SelectRelease()
        {
            SelectObj.SetActive(false);
        }
    }
}
