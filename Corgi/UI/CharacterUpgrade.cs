/*
 * Lets the player promote a character to the next grade. Open takes the character, the passive
 * skill it gains and a precomputed condition object. From these it fills the requirement text, the
 * confirm label, the material slots, the before and after class icons and names, the passive skill
 * details and the gold button, coloring each unmet requirement red. The button sends a
 * CharacterUpgrade request. On success the character info dialog is refreshed, promotion
 * availability is rechecked and the dialog closes.
 */
using UnityEngine;
using System.Text;
using System.Xml.Serialization;
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class CharacterUpgrade : DialogBase
    {
        [SerializeField]
        InventorySlot[]     m_aConditionItems = null;
        [SerializeField]
        UILabel             m_uiConditionSkill = null;
        [SerializeField]
        UILabel             m_uiConfirm = null;
        [SerializeField]
        ResourceButton      m_btnUpgrade = null;

        [SerializeField]
        UILabel             m_uiSkillName = null;
        [SerializeField]
        UILabel             m_uiSkillDesc1 = null;
        [SerializeField]
        UILabel             m_uiSkillDesc2 = null;
        [SerializeField]
        SkillBookSlot       m_uiSkillBookSlot = null;
        [SerializeField]
        UISprite            m_spBeforeRoleType = null;
        [SerializeField]
        UILabel             m_spBeforeRoleTypeStr = null;
        [SerializeField]
        UISprite            m_spAffterRoleType = null;
        [SerializeField]
        UILabel             m_spAffterRoleTypeStr = null;

        [SerializeField]
        GameObject          m_prefabExcuteEffect = null;
        [SerializeField]
        UIScrollView        m_skillDescScrollView = null;

        CharacterItem                   m_cCharacterItem = null;
        CharacterUpgradeCondition       m_cCondition = null;
        SpecSkillInfo                   m_cSpecPassiveSkillInfo = null;

        void OnDestroy()
        {
            m_cCharacterItem = null;
            m_cCondition = null;
            m_cSpecPassiveSkillInfo = null;
        }

        #region DialogBase
        /// <summary>
        /// Red when the held value is below the requirement, white when it is equal or above: level
        /// 28 against 30 is red, 30 against 30 is white.
        /// </summary>
        private string GetColor(int myVal, int requireVal)
        {
            string color = (myVal < requireVal) ? CorgiColor.BBC_COLOR_RED : CorgiColor.BBC_COLOR_WHITE;
            return color;
        }

        public void Open(CharacterItem i_cCharacterItem, SpecSkillInfo i_cSpecPassiveSkillInfo, CharacterUpgradeCondition i_cCondition)
        {
            // Any missing argument leaves the dialog unopened.
            if (null == i_cCharacterItem || null == i_cSpecPassiveSkillInfo || null == i_cCondition)
            {
                return;
            }

            this.m_cCharacterItem = i_cCharacterItem;
            this.m_cSpecPassiveSkillInfo = i_cSpecPassiveSkillInfo;
            this.m_cCondition = i_cCondition;

            base.Open();

            // 전직 정보를 입력합니다.
            {
                // The skill grade's display name is looked up using the enum value's name as the
                // label key.
                string skillGrade = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, m_cCondition.ConditionSkills.pRequireSkillGradeType.ToString());
                string regCode = "promoteShortCondition";

                string regString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, regCode);
                // Each colored part switches back to white at its end so the color does not spread
                // into the following text.
                string conditionLevel = CorgiString.Format("{0}{1}{2},"
                    , GetColor(this.m_cCharacterItem.Level, this.m_cCondition.ConditionLevel.pRequireLevel)
                    , this.m_cCondition.ConditionLevel.pRequireLevel
                    , CorgiColor.BBC_COLOR_WHITE
                );
                string conditionSkills = CorgiString.Format("{0}{1}"
                    , GetColor(this.m_cCondition.ConditionSkills.pHasRequireSkillCount, this.m_cCondition.ConditionSkills.pRequireSkillCount)
                    , this.m_cCondition.ConditionSkills.pHasRequireSkillCount
                );

                // The localized template receives the level, the skill grade and the held skill
                // count in that order, and the required count is appended after it; holding 2 of 3
                // renders a red "2" then a white "/3".
                string uiCondition = CorgiString.Format(regString, conditionLevel, skillGrade, conditionSkills);
                string uiConditionSkill = CorgiString.Format("{0}{1}/{2}", uiCondition, CorgiColor.BBC_COLOR_WHITE, this.m_cCondition.ConditionSkills.pRequireSkillCount);

                string requireGold = CorgiString.Format(GameDataString.GetString("PackageItemGoldInfo"), this.m_cCondition.ConditionGold.pRequireGold);
                // Gold is colored against the player's gold at the moment the dialog opens.
                string ugradeCondition = CorgiString.Format("{0}, {1}{2}"
                    , uiConditionSkill
                    , GetColor(Singleton<Corgi.GameLogic.Player>.Instance.Gold, this.m_cCondition.ConditionGold.pRequireGold)
                    , requireGold
                );

                m_uiConditionSkill.text = ugradeCondition;
            }

            // 확인버튼 정보를 입력합니다.
            {
                // Both the color and the text follow the overall condition flag, not the
                // individual checks above.
                string color = (this.m_cCondition.bIsCondition == true) ? CorgiColor.BBC_COLOR_WHITE : CorgiColor.BBC_COLOR_RED;
                string regCode = (this.m_cCondition.bIsCondition == true) ? "promoteConfirm" : "promoteUnable";
                string confirmMsg = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, regCode);
                m_uiConfirm.text = color + Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, regCode);
            }

            // Every slot is cleared first so slots past the current item count show nothing left
            // from an earlier opening.
            for (int i = 0; i < m_aConditionItems.Length; i++)
            {
                if (null == m_aConditionItems[i])
                {
                    continue;
                }

                m_aConditionItems[i].Clear();
                m_aConditionItems[i].StackCount.text = string.Empty;
            }

            // Condition item i goes into slot i, so there must be at least as many slots as
            // condition items.
            for (int i = 0; i < this.m_cCondition.ConditionItems.Length; i++)
            {
                CharacterUpgradeConditionItem conditionItem = this.m_cCondition.ConditionItems[i];

                Corgi.GameLogic.DustItem item = new Corgi.GameLogic.DustItem();
                item.Load((long)conditionItem.pItemCode);
                m_aConditionItems[i].SetItem(item);

                string color = (conditionItem.bIsCondition == true)  ? CorgiColor.BBC_COLOR_WHITE : CorgiColor.BBC_COLOR_RED;

                // Encoding must be on for the color codes in the count to render as colors rather
                // than as literal text.
                m_aConditionItems[i].StackCount.supportEncoding = true;
                // Holding 4 of 5 gives a red "4" then a white "/5".
                m_aConditionItems[i].StackCount.text = CorgiString.Format("{0}{1}{2}/{3}", color, conditionItem.pHasItemCount, CorgiColor.BBC_COLOR_WHITE, conditionItem.pRequireItemCount);
            }

            m_spBeforeRoleType.spriteName = SpriteNameStringHelper.CharacterRoleType(this.m_cCharacterItem.CharRoleType, this.m_cCharacterItem.CharacterGrade, false);
            m_spBeforeRoleTypeStr.text = CharacterItem.GetClassName(this.m_cCharacterItem.CharType, this.m_cCharacterItem.CharacterGrade);

            // The after side uses grade + 1, the grade this promotion leads to.
            m_spAffterRoleType.spriteName = SpriteNameStringHelper.CharacterRoleType(this.m_cCharacterItem.CharRoleType, this.m_cCharacterItem.CharacterGrade + 1, false);
            m_spAffterRoleTypeStr.text = CharacterItem.GetClassName(this.m_cCharacterItem.CharType, this.m_cCharacterItem.CharacterGrade + 1);

            // 패시브 정보 표시
            m_uiSkillBookSlot.SetItem(this.m_cSpecPassiveSkillInfo);
            m_uiSkillName.text = m_cSpecPassiveSkillInfo.name;
            m_uiSkillDesc1.text = this.m_cSpecPassiveSkillInfo.desc;
            // 다음 전직 대사표시
            m_uiSkillDesc2.text = Singleton<CorgiStaticStringData>.Instance.getDescPromoteStat(m_cCharacterItem.CharType, (CharacterGrade)(m_cCharacterItem.CharacterGrade + 1));

            // The button shows the required gold and is enabled only when the overall condition
            // holds.
            int goldPrice = m_cCondition.ConditionGold.pRequireGold;
            m_btnUpgrade.RequiredResource = goldPrice;
            m_btnUpgrade.LatterText = goldPrice.ToString();
            m_btnUpgrade.IsEnabled = m_cCondition.bIsCondition;

            // 파시브 스킬 정보를 맨위로 올리기 위한 스크롤링 조정.
            m_skillDescScrollView.ResetPosition();
        }
        #endregion

        #region Controller
        public void CharacterUpgradeRequest()
        {
            if (Singleton<CorgiClient>.Instance != null)
            {
                // Only the character id is sent, and nothing is checked locally here.
                Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.CharacterUpgrade(this.m_cCharacterItem.Id, OnCharacterUpgradeCallback));
            }
        }

        private void OnCharacterUpgradeCallback(CorgiRequest req)
        {
            // A failed request leaves the dialog open.
            if (!req.IsOk)
            {
                return;
            }

            // 화면 갱신
            CharacterInfoDialog cid = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialog();
            if (cid != null)
            {
                cid.Refresh();
                cid.ShowCharacterUpgradeEffect();
            }

            // 모든 캐릭터의 전직 가능 여부를 확인한다.
            ApiPostProcessor.CheckCanAllCharacterUpgrade();

            // 해당 캐릭터의 전직 가능 여부를 확인한다.
            ApiPostProcessor.CheckCanCharacterUpgrade(m_cCharacterItem);

            // Closes only after the rechecks, which use the stored character.
            Close();
        }
        #endregion
    }
}
