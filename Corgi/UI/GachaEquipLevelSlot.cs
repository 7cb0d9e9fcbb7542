/*
 * Fills one equip gacha level row. The level builds the string keys for the level label and
 * description, picks the background by parity, and decides whether the marker for the player's
 * current equip gacha level is shown. A null spec leaves the slot untouched.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class GachaEquipLevelSlot : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_lbLevel;

        [SerializeField]
        private UILabel m_lbDesc;

        [SerializeField]
        private UISprite m_spBG;

        [SerializeField]
        private GameObject m_goApply;

        public void SetSpec(SpecEquipGachaLevelInfo spec)
        {
            if (null == spec) return;

            int lv = spec.level;

            if (null != m_lbLevel)
            {
                // The key is built from the level; for example, level 3 gives
                // "gacha_EquipDetail_Page1_Lv3", and the description uses
                // "gacha_EquipDetail_Page1_Lv3_Detail".
                m_lbLevel.text = GameDataString.GetString(
                    CorgiString.Format("gacha_EquipDetail_Page1_Lv{0}", lv)
                );
            }
            if (null != m_lbDesc)
            {
                m_lbDesc.text = GameDataString.GetString(
                    CorgiString.Format("gacha_EquipDetail_Page1_Lv{0}_Detail", lv)
                );
            }

            // Alternates backgrounds by parity: level 2 gets the search background, while level 3
            // gets the blank one.
            if (lv % 2 == 0)
            {
                bgSpriteName = "ui_social_search_bg";
            }
            else
            {
                bgSpriteName = "ui_party_pc_blank";
            }

            if (null != m_goApply)
            {
                // Shown only on the row whose level equals the player's equip gacha level, and
                // hidden on all other rows.
                m_goApply.SetActive(lv == Player.Instance.equipGachaLevel);
            }
        }
        /// <summary>
        /// Write-only. The sprite name is ignored when no background sprite is assigned.
        /// </summary>
        public string bgSpriteName
        {
            set
            {
                if (null != m_spBG)
                {
                    m_spBG.spriteName = value;
                }
            }
        }
    }
}
