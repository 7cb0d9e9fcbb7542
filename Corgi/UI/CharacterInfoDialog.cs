/*
 * Fills a character detail panel with name, level, class and score, role and flag sprites,
 * portrait, stats, passive skills, experience bar and story. The data can come from an owned
 * CharacterItem, which is kept for Refresh, stat upgrade and the promotion effects. It can also
 * come from spec data plus level and grade, which builds a temporary item only for the passive
 * skill panel. OnPreLoadComplete picks the widget type from the object's layer, and that type
 * decides whether the stat upgrade button may be enabled. Open and Close set and clear the model
 * set's IsCharacterInfoOpen flag. The promotion effect covers the screen, plays the upgrade
 * effect, then starts the skill install effect before lifting the cover.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CharacterInfoDialog : DialogBase
    {
        public UnitPortraitSprite characterPortrait;
        public CharacterStatViewer statInfo;
        public UILabel nameLabel;
        public UILabel levelLabel;
        public UILabel classNameLabel;
        public UISprite roleType;
        public UISprite characterFlag;
        /// <summary>
        /// Passive skill panel; upgrading from it is enabled on the UI layer and disabled on the
        /// global UI layer.
        /// </summary>
        [SerializeField] CharacterPassiveSkills m_uiCharacterPassiveSkills;
        public UILabel storyLabel;

        [SerializeField] CharacterStatUpgrade m_uiCharStatUpgrade;
        [SerializeField] UIButtonIDEx m_btnStatUpgrade;
        [SerializeField] GameObject m_goStatUpgradeCondition;
        [SerializeField] UILabel m_lbStatUpgradeLevel;

        public UISlider expBar;
        public UILabel expText;

        [SerializeField] GameObject groupExpBar;
        [SerializeField] AdditionalLevelExpBar groupAdditionalExpBar;

        /// <summary>
        /// Last item given to SetCharacterInfo(CharacterItem). Refresh, OpenStatUpgrade and both
        /// effect coroutines read it. The spec overload leaves it unchanged.
        /// </summary>
        CharacterItem m_cCurrentcharacterItem;

        void OnDestroy()
        {
            m_cCurrentcharacterItem = null;
        }

        public override void OnPreLoadComplete()
        {
            base.OnPreLoadComplete();

            // On any other layer the widget type and the passive upgrade setting are left as they
            // were.
            if (gameObject.layer == (int)CorgiLayer.UILayer)
            {
                CorgiWidgetType = UIWidgetType.CharacterInfo;
                if (m_uiCharacterPassiveSkills != null)
                {
                    m_uiCharacterPassiveSkills.SetUpgradeEnable(true);
                }
            }
            else if (gameObject.layer == (int)CorgiLayer.GlobalUILayer)
            {
                CorgiWidgetType = UIWidgetType.CharacterInfoEffectLayer;
                if (m_uiCharacterPassiveSkills != null)
                {
                    m_uiCharacterPassiveSkills.SetUpgradeEnable(false);
                }
            }

            // Only a known widget type is registered with GamePhaseManager.
            if (_uiWidgetType != UIWidgetType.Undefined)
                GamePhaseManager.Instance.RegisterWidget(this);
        }

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Open()
        {
            base.Open();

            // Paired with Close, which sets the same flag back to false.
            CharacterModelSet characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if (characterModelSet != null)
            {
                characterModelSet.IsCharacterInfoOpen = true;
            }

            if (statInfo != null)
            {
                statInfo.Open();
            }
        }
        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();

            if (statInfo != null)
            {
                statInfo.OnOpenComplete();
            }
        }

        public override void Close()
        {
            base.Close();

            CharacterModelSet characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if (characterModelSet != null)
            {
                characterModelSet.IsCharacterInfoOpen = false;
            }

            // Hidden on close; SetCharacterInfo reactivates it.
            if (null != statInfo)
            {
                statInfo.gameObject.SetActive(false);
            }
        }

        //서브 스토리 effect 설정. 능력치 보는 버튼 비활성화
        public void SetSubStoryCharacterInfo(CharacterItem characterItem)
        {
            SetCharacterInfo(characterItem);
            EnableStatUpgradeButton(false);
        }

        public void EnableStatUpgradeButton(bool isEnable)
        {
            if (m_btnStatUpgrade != null)
            {
                m_btnStatUpgrade.IsEnabled = isEnable;
            }
        }

        public void SetCharacterInfo(CharacterItem characterItem)
        {
            // A null item is ignored, so the stored item and current display stay as they were.
            if (characterItem == null)
                return;

            m_cCurrentcharacterItem = characterItem;

            int possibleLevel = CorgiLogicHelper.GetCharacterStatUpgradePossibleLevel();
            bool useUpgradeButton = false;
            // The upgrade button is never usable on the effect layer. Elsewhere it needs the level
            // to reach the threshold and additional levels to be enabled. For example, with a
            // threshold of 30, level 30 enables it, while level 29 disables it and shows the
            // condition object with "30".
            if (CorgiWidgetType != UIWidgetType.CharacterInfoEffectLayer)
                useUpgradeButton = (characterItem.Level >= possibleLevel) && CorgiStaticData.Instance.UseAdditionalLevel();

            EnableStatUpgradeButton(useUpgradeButton);

            if (null != m_goStatUpgradeCondition)
            {
                // The condition hint is shown exactly when the button is not usable.
                m_goStatUpgradeCondition.SetActive(!useUpgradeButton);
            }

            if (null != m_lbStatUpgradeLevel)
            {
                m_lbStatUpgradeLevel.text = possibleLevel.ToString();
            }

            string lvText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "lvText");

            nameLabel.text = characterItem.CharName;
            // Builds "<localized lv text>.<level>".
            levelLabel.text = CorgiString.Format("{0}.{1}", lvText, characterItem.Level.ToString());
            // Builds "Name (<characterScore text> Score)".
            classNameLabel.text = CorgiString.Format("{0} ({1} {2})", characterItem.Name, GameDataString.GetString("characterScore"), characterItem.CharacterScore);
            roleType.spriteName = SpriteNameStringHelper.CharacterRoleType(characterItem.CharRoleType, characterItem.CharacterGrade);

            string characterFlagString = SpriteNameStringHelper.CharacterFlag(characterItem.CharType);
            UIAtlasManager.Instance.SetUISprite(characterFlag, CorgiConst.UNIT_PORTRAIT, characterFlagString, false, 1.0f);

            characterPortrait.PortraitName = characterItem.PortraitName;
            if (statInfo != null)
            {
                statInfo.gameObject.SetActive(true);
                statInfo.Set(characterItem);
            }

            m_uiCharacterPassiveSkills.Set(characterItem);

            // At max level the bar is full. Otherwise it is Exp / MaxExp in float division: for
            // example 250 / 1000 gives 0.25, which the p2 percent format shows with two decimals.
            float _expValue;
            if (characterItem.Level == characterItem.MaxLevel)
            {
                _expValue = 1f;
            }
            else
            {
                _expValue = (float)characterItem.Exp / characterItem.MaxExp;
            }

            expBar.value = _expValue;
            expText.text = CorgiString.Format("{0:p2}", _expValue);

            // At max level with additional levels on, the normal bar is swapped for the
            // additional-level bar fed with AdditionalLevel and AdditionalExp; in all other cases
            // the normal bar is shown.
            if (characterItem.Level == characterItem.MaxLevel && CorgiStaticData.Instance.UseAdditionalLevel())
            {
                if (groupExpBar != null)
                    groupExpBar.SetActive(false);

                if (groupAdditionalExpBar != null)
                {
                    groupAdditionalExpBar.SetVisible(true);
                    groupAdditionalExpBar.Set(characterItem.AdditionalLevel, characterItem.AdditionalExp);
                }
            }
            else
            {
                if (groupExpBar != null)
                    groupExpBar.SetActive(true);

                if (groupAdditionalExpBar != null)
                    groupAdditionalExpBar.SetVisible(false);
            }

            if (null != storyLabel)
            {
                storyLabel.text = characterItem.Desc;
            }

            // Reports the level to the guide system each time an item is displayed.
            GuideManager.Instance.AddGuideCondition(GuideConditionType.ActiveCharacterLevelOver, new string[] { characterItem.Level.ToString() });

            if (null != m_lbStatUpgradeLevel)
            {
                m_lbStatUpgradeLevel.text = possibleLevel.ToString();
            }
        }

        //강화 연출에서 쓸 용도
        public void SetCharacterInfo(Spec.SpecCharacterInfo specCharInfo, int level, CharacterGrade grade)
        {
            // A null spec is ignored. The upgrade button is always disabled here and its condition
            // hint hidden. m_cCurrentcharacterItem is not touched, so Refresh still shows the last
            // owned item.
            if (specCharInfo == null) return;

            EnableStatUpgradeButton(false);
            if (null != m_goStatUpgradeCondition)
            {
                m_goStatUpgradeCondition.SetActive(false);
            }
            if (null != m_lbStatUpgradeLevel)
            {
                int upgradePossibleLevel = CorgiLogicHelper.GetCharacterStatUpgradePossibleLevel();
                m_lbStatUpgradeLevel.text = upgradePossibleLevel.ToString();
            }

            if (groupExpBar != null)
                groupExpBar.SetActive(true);

            if (groupAdditionalExpBar != null)
                groupAdditionalExpBar.SetVisible(false);

            // The name comes from the character string table keyed by charType.
            nameLabel.text = CorgiStaticStringData.Instance.GetString
            (LangStringType.characterInfo, "charName", (long)specCharInfo.charType, -1);
            levelLabel.text = "Lv." + level.ToString();
            classNameLabel.text = specCharInfo.Name;
            roleType.spriteName = SpriteNameStringHelper.CharacterRoleType(specCharInfo.type, grade);

            string characterFlag = SpriteNameStringHelper.CharacterFlag(specCharInfo.charType);
            UIAtlasManager.Instance.SetUISprite(this.characterFlag, CorgiConst.UNIT_PORTRAIT, characterFlag, false, 1.0f);

            this.characterPortrait.PortraitName = specCharInfo.PortraitName;
            // Stats are looked up by spec name and level; if none are found, the stat viewer keeps
            // its previous state.
            Spec.SpecCharacterLevelInfo charLvInfo =
                (Spec.SpecCharacterLevelInfo)CorgiStaticData.Instance.GetData(specCharInfo.name, level);

            if (charLvInfo != null)
            {
                statInfo.gameObject.SetActive(true);
                statInfo.Set(charLvInfo, specCharInfo.Story);
            }

            // Temporary item loaded from the spec code and level only to fill the passive skill
            // panel; it is not stored.
            var tempcharitem = new CharacterItem(false);
            tempcharitem.Load(specCharInfo.Code, level);

            m_uiCharacterPassiveSkills.Set(tempcharitem);
            tempcharitem = null;

            // The bar is reset to empty, so the text reads 0 with the p2 format.
            expBar.value = 0;
            expText.text = CorgiString.Format("{0:p2}", expBar.value);

            if (null != storyLabel)
            {
                storyLabel.text = specCharInfo.Story;
            }

            GuideManager.Instance.AddGuideCondition(GuideConditionType.ActiveCharacterLevelOver, new string[] { level.ToString() });

            if (null != m_lbStatUpgradeLevel)
            {
                int upgradePossibleLevel = CorgiLogicHelper.GetCharacterStatUpgradePossibleLevel();
                m_lbStatUpgradeLevel.text = upgradePossibleLevel.ToString();
            }
        }

        /// <summary>
        /// Redraws the stored item; does nothing before any item has been set.
        /// </summary>
        public void Refresh()
        {
            if (m_cCurrentcharacterItem != null)
            {
                SetCharacterInfo(m_cCurrentcharacterItem);
            }
        }

        public void OpenStatUpgrade()
        {
            Debug.Log("OpenStatUpgrade");

            if (null != m_uiCharStatUpgrade)
            {
                m_uiCharStatUpgrade.Active = true;
                // Passes the stored item, which is null if SetCharacterInfo(CharacterItem) has not
                // yet received one.
                m_uiCharStatUpgrade.Open(m_cCurrentcharacterItem);
            }
        }

        public void ShowCharacterUpgradeEffect()
        {
            StartCoroutine(CrtShowCharacterUpgradeEffect());
        }

        IEnumerator CrtShowCharacterUpgradeEffect()
        {
            // The effect cover stays up for the whole sequence and is removed both on load failure
            // and at the end.
            if (GamePhaseManager.Instance.GetGNB() != null)
                GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);

            // Even with a sync load request, IsDone is polled one frame at a time before
            // allocating.
            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.CHARACTER_UPGRADE_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
            if (resStack == null)
            {
                if (GamePhaseManager.Instance.GetGNB() != null)
                    GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
                yield break;
            }
            while (!resStack.IsDone)
            {
                yield return 0;
            }

            //캐릭터 등급업 효과 연출
            GameObject effectGO = resStack.Alloc();

            CharacterModelSet charModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if (charModelSet != null)
            {
                // Marks the promotion scene for the effect's duration; reset after the effect
                // finishes.
                charModelSet.IsCharacterPromotionScene = true;
            }

            SoundHelper.PlayUISound("sound_ui_character_promote");

            if (null != effectGO)
            {
                // Detached from any parent. Toggling it off and on makes a pooled instance receive
                // OnEnable again.
                effectGO.transform.parent = null;
                effectGO.SetActive(false);
                effectGO.SetActive(true);

                CharacterUpgradeEffectController controller = effectGO.GetComponent<CharacterUpgradeEffectController>();
                if (controller != null)
                {
                    string charModel = m_cCurrentcharacterItem == null ? null : m_cCurrentcharacterItem.ModelName;
                    // The controller sets the timing using the stored item's model name (null when
                    // none); without a controller a fixed 4.5 s wait is used.
                    yield return StartCoroutine(controller.CrtShowEffect(charModel));
                }
                else
                {
                    yield return new WaitForSeconds(4.5f);
                }

                if (resStack != null)
                {
                    // Returns the instance to its pool.
                    resStack.Release(effectGO);
                }
            }

            if (charModelSet != null)
            {
                charModelSet.IsCharacterPromotionScene = false;
            }

            // Started without waiting. The cover lifts 2 s later, while the install effect holds
            // for 3.3 s after its own load, so it finishes after the cover is gone.
            StartCoroutine(CrtShowSkillInstallEffect());

            yield return new WaitForSeconds(2.0f);

            if (GamePhaseManager.Instance.GetGNB() != null)
                GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
        }

        IEnumerator CrtShowSkillInstallEffect()
        {
            // Needs the stored item to locate the passive skill slot.
            if (m_cCurrentcharacterItem == null)
            {
                yield break;
            }

            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
            if (resStack == null)
            {
                yield break;
            }
            while (!resStack.IsDone)
            {
                yield return 0;
            }

            GameObject effectGO = resStack.Alloc();
            if (effectGO != null)
            {
                effectGO.transform.parent = null;
                // Moved to the global UI layer so it renders with that layer.
                CorgiArtTools.SetLayer(effectGO, CorgiLayer.GlobalUILayer, true);
                effectGO.SetActive(false);
                effectGO.SetActive(true);

                SkillBookSlot installedSlot = null;
                if (m_cCurrentcharacterItem != null && null != m_uiCharacterPassiveSkills)
                {
                    // The slot index is the character grade cast to int.
                    installedSlot = m_uiCharacterPassiveSkills.GetPassiveSkillSlot( (int)m_cCurrentcharacterItem.CharacterGrade );
                }
                // Placed over the slot at 0.6 scale only when the slot is active in the hierarchy;
                // otherwise the effect keeps its position and scale.
                if (installedSlot != null && installedSlot.gameObject.activeInHierarchy)
                {
                    Debug.LogWarning("installedSlot : " + installedSlot);
                    effectGO.transform.position = installedSlot.transform.position;
                    effectGO.transform.localScale = Vector3.one * 0.6f;
                }
                // Held for 3.3 s and then returned to the pool.
                yield return new WaitForSeconds(3.3f);

                if (resStack != null)
                {
                    resStack.Release(effectGO);
                }
            }
        }

        public void OnClickOKButton()
        {
            Close();
        }
    }
}
