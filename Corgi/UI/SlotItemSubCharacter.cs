/*
 * Drives one pickable slot in a party selection list, for either the player's own character or a
 * helper friend. SetCharacterInfo or SetFriendInfo fills the portrait, labels, experience bar,
 * skill slots and relic from a cached character or partner. The click handlers read those cached
 * values, so one of these methods must run first. Eligibility checks depend on the owner popup's
 * PartySelectType and compare level, stamina and character score against explore, raid or dungeon
 * requirements, showing a cover with a reason when a check fails. Adding to a party goes through
 * OnClickAddPartyButton, and DisableSlot and ActiveSlot toggle the _isDisabled flag that also
 * stops stamina-driven refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class SlotItemSubCharacter : MonoBehaviour
    {
        /// <summary>
        /// Party popup that receives this slot when it is added. Its PartySelectType picks which
        /// requirement checks SetCharacterInfo runs and which stamina cost GetDungeonRequireStamina
        /// returns. The non-guild-raid add paths dereference it without a null check.
        /// </summary>
        [HideInInspector] public NewPartySelectPopup owner = null;
        /// <summary>
        /// Used instead of owner when IsGuildRaid is true. Its AddPartyMember result decides
        /// whether the slot gets disabled.
        /// </summary>
        [HideInInspector] public GuildRaidPartySelectPanel guildRaidOwner = null;
        public CharacterPortraitWidget characterPortrait = null;
        public UIWidget suggestIcon = null;
        public UISprite friendIcon = null;
        public UISprite getFpIcon = null;
        /// <summary>
        /// Read by index 0 to 2 whenever it is non-empty, so a non-empty list needs at least three
        /// entries, matching Skill0 to Skill2.
        /// </summary>
        public List<SkillBookSlot> skillSlotList = new List<SkillBookSlot>();
        public InventorySlot relicSlot = null;
        public UIButton addPartyButton = null;
        public UIButton detailButton = null;
        public UIButton chargeStaminaButton = null;
        // 비활성화된 슬롯에 설명할 문구를 표시한다.
        public UISprite disableCoverBG = null;
        public UILabel labelDisableDesc = null;
        public UILabel labelCharacterName = null;
        public UILabel labelCharacterTitleName = null;
        public UILabel labelCharacterScore = null;
        public UISprite spriteExpBar = null;
        public UISprite characterFlagSprite = null;
        public GameObject groupExpBar = null;
        public AdditionalLevelExpBar groupALVExpBar = null;
        public UILabel maxCSLabel = null;

        /// <summary>
        /// Set only by SetCharacterInfo and read by the click handlers and refreshes. It is null
        /// until then, which makes UpdateCharacterInfo and SetRelic do nothing.
        /// </summary>
        private CharacterItem cachedCharacter = null;
        /// <summary>
        /// Set by SetFriendInfo. OnPressingCharacterCallback reads its Id when _isFriend is true.
        /// </summary>
        private Partner cachedFriend = null;

        /// <summary>
        /// Set in SetFriendInfo. When true, the add button adds a friend, and the skill book and
        /// relic dialogs stay closed.
        /// </summary>
        private bool _isFriend = false;

        public bool IsFriend { get { return _isFriend; } }

        private bool _isSuggest = false;
        /// <summary>
        /// True between DisableSlot and the next ActiveSlot. It stops stamina updates from the
        /// portrait from rebuilding a slot that is already taken into the party.
        /// </summary>
        private bool _isDisabled = false;
        public bool IsSuggest { get { return _isSuggest; } }

        public CharacterItem CachedCharacter { get { return cachedCharacter; } }
        public Partner CachedFriend { get { return cachedFriend; } }
        /// <summary>
        /// Chooses the guild raid add path in OnClickAddPartyButton.
        /// </summary>
        public bool IsGuildRaid = false;

        /// <summary>
        /// Reads the GameObject layer as a CorgiLayer. Setting it goes through
        /// CorgiArtTools.SetLayer with the integer value.
        /// </summary>
        public CorgiLayer Layer { get { return (CorgiLayer)gameObject.layer; } set { CorgiArtTools.SetLayer(gameObject, (int)value); } }
        /// <summary>
        /// Visibility of the disable cover. It reads false when no cover is assigned and ignores
        /// writes in that case, so checks such as the one in CheckDungeonStamina treat a missing
        /// cover as hidden.
        /// </summary>
        public bool ActiveDisableCoverBG
        {
            get
            {
                if (null != disableCoverBG && disableCoverBG.gameObject.activeSelf)
                    return true;
                return false;
            }
            set
            {
                if (null != disableCoverBG)
                    disableCoverBG.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Resets the slot to a blank, pickable look before any Set call. Icons are hidden through
        /// alpha rather than deactivation, and the cover and description components are enabled but
        /// their objects switched off, so later code only needs SetActive to show them.
        /// </summary>
        void Awake()
        {	// 초기화 작업.
            if (null != suggestIcon)
                suggestIcon.alpha = 0.0f;
            if (null != friendIcon)
                friendIcon.alpha = 0.0f;
            if (null != disableCoverBG)
                disableCoverBG.enabled = true;
            ActiveDisableCoverBG = false;
            if (null != labelDisableDesc)
            {
                labelDisableDesc.enabled = true;
                labelDisableDesc.gameObject.SetActive(false);
            }
            if (null != characterFlagSprite)
            {
                characterFlagSprite.gameObject.SetActive(false);
            }
            if (null != chargeStaminaButton)
            {
                chargeStaminaButton.gameObject.SetActive(false);
            }
            if (null != getFpIcon)
                getFpIcon.alpha = 0.0f;
            if (null != maxCSLabel)
                maxCSLabel.text = string.Empty;
            if (null != labelCharacterTitleName)
                labelCharacterTitleName.text = string.Empty;
            if (null != labelCharacterName)
                labelCharacterName.text = string.Empty;
        }
        /// <summary>
        /// Refreshes the skill slots and the relic from the cached character at its current level,
        /// without touching names, bars or eligibility. It runs when the skill book or relic dialog
        /// closes.
        /// </summary>
        public void UpdateCharacterInfo()
        {
            if (cachedCharacter != null)
            {
                if (skillSlotList.Count > 0)
                {
                    skillSlotList[0].SetItem(cachedCharacter.Skill0, cachedCharacter.Level);
                    skillSlotList[1].SetItem(cachedCharacter.Skill1, cachedCharacter.Level);
                    skillSlotList[2].SetItem(cachedCharacter.Skill2, cachedCharacter.Level);
                }

                SetRelic();
            }
        }
        /// <summary>
        /// Callback assigned to the portrait's onUpdateStamina. It rebuilds the whole slot so
        /// stamina covers and buttons match the new value, but skips a slot that is taken, empty or
        /// a friend's.
        /// </summary>
        void OnUpdateCharacterStaminaState()
        {
            if (_isDisabled)
                return;

            if (null == cachedCharacter)
                return;

            if (cachedCharacter.IsFriend)
                return;

            SetCharacterInfo(cachedCharacter);
        }
        void OnCloseSkillBook()
        {
            // 캐릭터의 스킬정보를 갱신한다.
            UpdateCharacterInfo();
        }
        /// <summary>
        /// Shorthand that uses the default not-enough-max-stamina message. SetCharacterInfoS2
        /// passes its own message to the overload instead.
        /// </summary>
        void CheckDungeonStamina(int characterCurStamina, int dungeonReqStamina)
        {
            CheckDungeonStamina(characterCurStamina, dungeonReqStamina, GameDataString.GetString("NotEnoughMaxStamina"));
        }
        /// <summary>
        /// Handles two cases. If the character's maximum stamina is below the requirement, the slot
        /// gets a cover showing the shortfall; otherwise the charge and add buttons are toggled by
        /// current stamina. Example: max 20, current 15, required 25 gives a cover with shortfall
        /// 10; max 30, current 15, required 25 shows the charge button and disables adding. It
        /// reads CachedCharacter, so SetCharacterInfo must have run.
        /// </summary>
        void CheckDungeonStamina(int characterCurStamina, int dungeonReqStamina, string NotEnoughMaxStamina)
        {
            // 친구는 가볍게 스킵합니다!!
            if (CachedCharacter.IsFriend)
                return;

            // 강화로 최대 스테미나가 부족하면!!! 
            if (CachedCharacter.MaxStamina < dungeonReqStamina)
            {
                // A cover that is already shown keeps its own message and is not overwritten.
                if (false == ActiveDisableCoverBG)
                {
                    // With required 25 and current 15, diffStamina is 10 and becomes the first
                    // format argument of the message.
                    int diffStamina = dungeonReqStamina - characterCurStamina;
                    if (diffStamina > 0)
                    {
                        ActiveDisableCoverBG = true;

                        string NotEnoughStaminaMessage = NotEnoughMaxStamina;
                        // A null message from GetString leaves the cover shown with no
                        // description.
                        if (null != NotEnoughStaminaMessage)
                        {
                            labelDisableDesc.gameObject.SetActive(true);
                            labelDisableDesc.text = CorgiString.Format(NotEnoughStaminaMessage, diffStamina);
                        }
                    }
                }
            }
            else
            {	// 일반 스테미나를 확인합니다~
                // Both branches set the charge button and the add button together, so a later call
                // with enough stamina re-enables adding after an earlier block.
                if (characterCurStamina < dungeonReqStamina)
                {
                    if (null != chargeStaminaButton)
                    {
                        chargeStaminaButton.gameObject.SetActive(true);
                    }

                    if (null != addPartyButton)
                    {
                        addPartyButton.isEnabled = false;
                    }
                }
                else
                {
                    if (null != chargeStaminaButton)
                    {
                        chargeStaminaButton.gameObject.SetActive(false);
                    }

                    if (null != addPartyButton)
                    {
                        addPartyButton.isEnabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true when the cached character's score meets dungeonReqCS. Otherwise it shows
        /// the cover with the raid CS message and returns false. It never hides the cover itself
        /// and relies on SetCharacterInfo having hidden it first. Example: score 4800 against 5000
        /// returns false and covers the slot.
        /// </summary>
        public bool CheckDungeonCS(int dungeonReqCS)
        {
            if (CachedCharacter.CharacterScore < dungeonReqCS)
            {
                ActiveDisableCoverBG = true;

                string notEnoughRaidCSMessage = GameDataString.GetString("RaidNotEnoughCS");
                if (null != notEnoughRaidCSMessage)
                {
                    labelDisableDesc.gameObject.SetActive(true);
                    // The message is formatted with no arguments, so the required score is not
                    // filled into it here.
                    labelDisableDesc.text = CorgiString.Format(notEnoughRaidCSMessage);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Season-two explore variant. It runs the general SetCharacterInfo, then wipes the cover
        /// and text that call left and re-checks against the explore given by exploreCode. The
        /// order is level, then already exploring, then stamina, and each failure returns before
        /// the later checks. Outside explore mode the slot is left uncovered.
        /// </summary>
        public void SetCharacterInfoS2(CharacterItem character, long exploreCode)
        {
            SetCharacterInfo(character);

            ActiveDisableCoverBG = false;
            // Clearing the text here discards messages SetCharacterInfo may have set, such as the
            // other-dungeon explore notice.
            labelDisableDesc.text = null;

            if (null != owner && owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Explore)
            {
                SpecExploreInfo exploreInfo = Singleton<CorgiStaticData>.Instance.GetExploreInfo(exploreCode);
                if (null != exploreInfo)
                {
                    // Example: explore level 30 and character level 25 give diffLevel 5, but the
                    // label shows the character's own level, not the gap.
                    int diffLevel = exploreInfo.exploreLevel - character.Level;
                    if (diffLevel > 0)
                    {
                        ActiveDisableCoverBG = true;
                        disableCoverBG.spriteName = "portrait_slot_disable2";
                        labelDisableDesc.gameObject.SetActive(true);
                        labelDisableDesc.text = "LV " + character.Level;
                        return;
                    }

                    if (Singleton<GamePhaseManager>.Instance.IsExploringS2(character))
                    {
                        ActiveDisableCoverBG = true;
                        disableCoverBG.spriteName = "portrait_slot_disable1";
                        labelDisableDesc.gameObject.SetActive(true);
                        labelDisableDesc.text = Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog08");
                        return;
                    }

                    // Passes the S2 message, so the max-stamina cover wording differs from the
                    // season-one path.
                    CheckDungeonStamina(cachedCharacter.CurStamina, exploreInfo.exploreStamina, GameDataString.GetString("NotEnoughMaxStaminaS2"));
                }
            }
        }

        /// <summary>
        /// Rebuilds the relic slot from scratch. Clear runs before SetItem, so a character without
        /// a relic shows an empty slot rather than an earlier character's relic, and the click
        /// handler is reassigned each time.
        /// </summary>
        void SetRelic()
        {
            if (null == relicSlot)
                return;

            if (null == cachedCharacter)
                return;

            relicSlot.IsRelic = true;
            relicSlot.Clear();
            relicSlot.onClickSlot = OnClickRelicSlot;

            RelicItem relicItem = cachedCharacter.RelicItem;
            if (null != relicItem)
            {
                relicSlot.ShowItemName = false;
                relicSlot.SetItem(relicItem);
            }
        }

        /// <summary>
        /// Main entry for an own character. It resets the slot with ActiveSlot, caches the
        /// character, fills the portrait, labels, bars, flag, skills and relic, then runs
        /// eligibility checks. A failing check shows the cover with a reason and usually returns
        /// early. Which checks run depends on owner.PartySelectType, and none run when owner is
        /// null. A null character leaves the slot untouched.
        /// </summary>
        public void SetCharacterInfo(CharacterItem character)
        {
            if (null == character)
                return;

            // ActiveSlot clears _isDisabled and the cover first, so re-running this on a taken
            // slot would make it pickable again. OnUpdateCharacterStaminaState checks _isDisabled
            // to avoid that.
            ActiveSlot();

            this.cachedCharacter = character;

            if (null != chargeStaminaButton)
            {
                chargeStaminaButton.gameObject.SetActive(false);
            }

            if (null != labelDisableDesc)
            {
                labelDisableDesc.gameObject.SetActive(false);
            }

            ActiveDisableCoverBG = false;

            characterPortrait.SetCharacterInfo(character);
            // Registering the callback here lets stamina changes on the portrait re-run this
            // method through OnUpdateCharacterStaminaState.
            characterPortrait.onUpdateStamina = OnUpdateCharacterStaminaState;
            if (null != labelCharacterName)
            {
                labelCharacterName.text = character.Name;
            }
            if (null != labelCharacterScore)
            {
                labelCharacterScore.text = character.CharacterScore.ToString();
            }
            if (null != spriteExpBar)
            {
                // Example: Exp 250 and MaxExp 1000 fill a quarter of the bar. A MaxExp of zero
                // gives a float infinity or NaN rather than an exception.
                float Amount = (float)character.Exp / (float)character.MaxExp;
                spriteExpBar.fillAmount = Amount;
            }

            // At max level, with additional levels enabled in static data, the normal bar is
            // hidden and the additional-level bar shows AdditionalLevel and AdditionalExp. Any
            // other case shows the normal bar and hides the other one.
            if (character.Level == character.MaxLevel && Singleton<CorgiStaticData>.Instance.UseAdditionalLevel())
            {
				if (null != groupExpBar)
				{
					groupExpBar.SetActive(false);
				}

				if (null != groupALVExpBar)
				{
					groupALVExpBar.SetVisible(true);
					groupALVExpBar.Set(character.AdditionalLevel, character.AdditionalExp);
				}

            }
            else
            {
				if (null != groupExpBar)
				{
					groupExpBar.SetActive(true);
				}

				if (null != groupALVExpBar)
				{
					groupALVExpBar.SetVisible(false);
				}
            }
            
			if (null != characterFlagSprite)
			{
				// 문양 표시...
				characterFlagSprite.gameObject.SetActive(true);
				string flagSprite = SpriteNameStringHelper.CharacterFlag(character.CharType);
				Singleton<UIAtlasManager>.Instance.SetUISprite(characterFlagSprite, CorgiConst.UNIT_PORTRAIT, flagSprite);
			}

            // Click handlers are assigned on every call, so each non-null skill slot opens the
            // skill book for the currently cached character.
            if (null != skillSlotList && skillSlotList.Count > 0)
            {	// 보유 스킬셋을 표현한다.

                skillSlotList[0].SetItem(character.Skill0, character.Level);
                skillSlotList[1].SetItem(character.Skill1, character.Level);
                skillSlotList[2].SetItem(character.Skill2, character.Level);

                for (int i = 0; i < skillSlotList.Count; ++i)
                {
                    var slotSkillBook = skillSlotList[i];
                    if (null != slotSkillBook)
                    {
                        slotSkillBook.onClickSlot = OnClickSkillBookSlot;
                    }
                }
            }

            SetRelic();

            // 탐험중인 캐릭터는 버튼 비활성 처리한다.
            if (character.IsFriend)
            {
                // Friend characters skip all the eligibility checks below.
                return;
            }
            else
            {
                // A non-null ExploreId marks a character busy in another explore. The cover then
                // blocks it and no other check runs.
                if (false == character.IsFriend && null != character.ExploreId)
                {
                    ActiveDisableCoverBG = true;

                    if (null != labelDisableDesc)
                    {
                        labelDisableDesc.gameObject.SetActive(true);
                        labelDisableDesc.text = GameDataString.GetString("ExploreOtherDungeonProcess");
                    }

                    return;
                }
            }

            // 스테미나가 부족한 경우에 대한 처리
            if (null != owner)
            {
                // Explore mode resolves an explore code from the owner. An S2 popup supplies it
                // directly; a season-one popup takes the first explore code of its dungeon group,
                // falling back to the heroic group table. If neither applies the code stays 0, and
                // a null explore lookup skips all checks.
                if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Explore)
                {
                    long exploreCode = 0;
                    var exploreS2 = owner as ExplorePartySelectPopupS2;
                    if (null != exploreS2)
                    {
                        exploreCode = exploreS2.ExploreCode;
                    }
                    else
                    {
                        var explore = owner as ExplorePartySelectPopup;
                        if (null != explore)
                        {
                            long dungeonGroupCode = explore.DungeonGroupCode;
                            var dungeonGroup = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);
                            if (null == dungeonGroup)
                            {
                                dungeonGroup = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
                            }

                            if (null != dungeonGroup && null != dungeonGroup.exploreCode && dungeonGroup.exploreCode.Count > 0)
                            {
                                exploreCode = dungeonGroup.exploreCode[0];
                            }
                        }
                    }

                    SpecExploreInfo exploreInfo = Singleton<CorgiStaticData>.Instance.GetExploreInfo(exploreCode);
                    if (null != exploreInfo)
                    {
                        int dungeonReqStamina = exploreInfo.exploreStamina;

                        int exploreReqLevel = exploreInfo.exploreLevel;
                        int diffLevel = exploreReqLevel - character.Level;
                        // Level is checked before stamina. Example: required 20 and level 17 give
                        // diffLevel 3, shown as the gap for season one or as the character's level
                        // for S2.
                        if (diffLevel > 0)
                        {
                            ActiveDisableCoverBG = true;
                            labelDisableDesc.gameObject.SetActive(true);
                            if (null != exploreS2)
                            {
                                labelDisableDesc.text = "LV " + character.Level;
                            }
                            else
                            {
                                labelDisableDesc.text = CorgiString.Format(GameDataString.GetString("ExploreLowLevel"), diffLevel);
                            }
                            return;
                        }

                        CheckDungeonStamina(cachedCharacter.CurStamina, dungeonReqStamina);
                    }
                }
                else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_RaidOpen)
                {
                    // Raid open and raid join run stamina and then score. A score failure leaves
                    // its cover. A stamina shortfall only toggles the buttons, unless maximum
                    // stamina is too low.
                    SummonItem summonItem = Singleton<RaidManager>.Instance.SelectSummonItem;
                    if (null != summonItem)
                    {
                        SpecRaidDungeonInfo raidDungeonInfo = CorgiLogicHelper.GetRaidDungeonInfoBySummonItem(summonItem.Code);
                        if (null != raidDungeonInfo)
                        {
                            CheckDungeonStamina(cachedCharacter.CurStamina, raidDungeonInfo.stamina);

                            if (CheckDungeonCS(raidDungeonInfo.reqCS))
                                return;
                        }
                    }
                }
                else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_BossRaidOpen)
                {	// 레이드 개설하기 창이라면...
                    // The boss raid modes check level and then score, but not stamina, which
                    // matches GetDungeonRequireStamina returning 0 for them.
                    BossRaidSummonInfo bossRaidSummonInfo = Corgi.GameLogic.RaidManager.Instance.selectedBossRaidSummonInfo;
                    if (null != bossRaidSummonInfo && null != bossRaidSummonInfo.specRaidDungeonInfo)
                    {
                        int diffLevel = bossRaidSummonInfo.specStageInfo.reqLevel - character.Level;
                        if (diffLevel > 0)
                        {
                            ActiveDisableCoverBG = true;
                            labelDisableDesc.gameObject.SetActive(true);
                            labelDisableDesc.text = CorgiString.Format(GameDataString.GetString("RaidLowLevel"), diffLevel);
                            return;
                        }

                        if (CheckDungeonCS(bossRaidSummonInfo.specStageInfo.reqCS))
                            return;
                    }
                }
                else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_RaidJoin)
                {
                    RaidInfo raidInfo = Singleton<RaidManager>.Instance.SelectRaidInfo;
                    if (null != raidInfo)
                    {
                        CheckDungeonStamina(cachedCharacter.CurStamina, raidInfo.Stamina);

                        if (CheckDungeonCS(raidInfo.reqCS))
                            return;
                    }
                }
                else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_BossRaidJoin)
                {
                    RaidInfo raidInfo = Singleton<RaidManager>.Instance.SelectRaidInfo;
                    if (null != raidInfo)
                    {
                        int diffLevel = raidInfo.RequireLevel - character.Level;
                        if (diffLevel > 0)
                        {
                            ActiveDisableCoverBG = true;
                            labelDisableDesc.gameObject.SetActive(true);
                            labelDisableDesc.text = CorgiString.Format(GameDataString.GetString("RaidLowLevel"), diffLevel);
                            return;
                        }

                        if (CheckDungeonCS(raidInfo.reqCS))
                            return;
                    }
                }
                else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Dungeon)
                {
                    // Stamina comes from the owner's selected dungeon, while the score requirement
                    // comes from the active dungeon code in GamePhaseManager.
                    CheckDungeonStamina(cachedCharacter.CurStamina, owner.CurrentSelectedDungeonStamina);

                    long dungeonCode = Singleton<GamePhaseManager>.Instance.ActiveDungeonCode;
                    SpecDungeonInfo SpecInfo = CorgiLogicHelper.GetSpecDungeonInfo(dungeonCode);
                    if (null != SpecInfo)
                    {
                        if (CheckDungeonCS(SpecInfo.reqCS))
                            return;
                    }
                }
                else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Abyss)
                {
                    // 별도 체크 없음. 어비스는 전투 들어갈 때 체크.
                }
                else
                {
                    // Reached for any other select type. The slot stays pickable.
                    Debug.LogError("owner.PartySelectType == none");
                }
            }
        }

        /// <summary>
        /// Fills the slot for a helper friend. It marks the slot as a friend's, puts the name on
        /// the portrait label, shows a feat title or the default title, sets the friend and FP
        /// icons, and applies the active dungeon's friend score cap. It does not set
        /// cachedCharacter, and a null friend changes nothing.
        /// </summary>
        public void SetFriendInfo(Partner friend)
        {
            if (null == friend)
                return;

            this.cachedFriend = friend;
            _isFriend = true;
            _isSuggest = friend.isSuggest;

            // The slot's own name label is blanked because the name goes on the portrait's label
            // instead.
            labelCharacterName.text = string.Empty;
            characterPortrait.NameLabel.text = friend.Name;
            // A found spec that is not a SpecFeatInfo leaves the title label unchanged. Only a
            // missing spec uses the default title.
            StaticSpecData featSpec = Singleton<CorgiStaticData>.Instance.GetData("featInfo", friend.TitleCode);
            if (null != featSpec)
            {
                SpecFeatInfo featInfo = featSpec as SpecFeatInfo;
                if (null != featInfo)
                {
                    if (null != labelCharacterTitleName)
                    {
                        labelCharacterTitleName.text = featInfo.title;
                    }
                }
            }
            else if (null != labelCharacterTitleName)
            {
                labelCharacterTitleName.text = GameDataString.GetString("DefaultFeatTitle");
            }

            // Suggested partners hide the friend icon, and regular friends show it.
            if (_isSuggest)
            {
                if (null != friendIcon)
                    friendIcon.alpha = 0.0f;
            }
            else
            {
                if (null != friendIcon)
                    friendIcon.alpha = 1.0f;
            }

            if (null != getFpIcon)
            {
                if (friend.HasFp)
                    getFpIcon.alpha = 1.0f;
                else
                    getFpIcon.alpha = 0.0f;
            }

            // The cap check runs only when maxCSLabel exists, since DisableSlotByMaxCS writes to
            // it.
            if (null != maxCSLabel)
            {
                long dungeonCode = Singleton<GamePhaseManager>.Instance.ActiveDungeonCode;
                SpecDungeonInfo SpecInfo = CorgiLogicHelper.GetSpecDungeonInfo(dungeonCode);
                if (null != SpecInfo)
                {
                    maxCSLabel.text = string.Empty;

                    // 지원친구가 던전의 Cs 제한을 넘을 경우, 광고문구 대신 슬롯비활성 문구로 대체되야 함.
                    if (SpecInfo.maxFriendCS > 0 && friend.CharacterScore > SpecInfo.maxFriendCS)
                    {
                        // A cap of 0 or less means no limit. Example: cap 5000 with friend score
                        // 5200 disables the slot and shows 5000 in the label.
                        DisableSlotByMaxCS(SpecInfo.maxFriendCS);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the slot taken through DisableSlot and shows the formatted cap. maxCSLabel must be
        /// assigned.
        /// </summary>
        public void DisableSlotByMaxCS(int cs)
        {
            DisableSlot();

            string msg = GameDataString.GetString("dungeonMaxFriendCS");
            maxCSLabel.text = CorgiString.Format(msg, cs);
        }
        /// <summary>
        /// Returns the stamina cost for the owner's mode; CheckStamina uses it when the add button
        /// is pressed. Boss raids and the abyss cost 0. Explore uses the season-one explore info of
        /// the dungeon group, and the raid and dungeon modes read the raid manager or the owner. A
        /// failed lookup falls through to 9999, which blocks adding unless current stamina reaches
        /// it.
        /// </summary>
        private int GetDungeonRequireStamina()
        {
            if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Explore)
            {
                ExplorePartySelectPopup exploreSelectPopup = owner as ExplorePartySelectPopup;
                if (null != exploreSelectPopup)
                {
                    var dungeonGroupCode = exploreSelectPopup.DungeonGroupCode;
                    var dungeonGroup = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);
                    if(null == dungeonGroup)
                    {
                        dungeonGroup = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
                    }

                    if (null != dungeonGroup)
                    {
                        SpecExploreInfo exploreInfo = CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(dungeonGroup.code);
                        if(null != exploreInfo)
                        {
                            return exploreInfo.exploreStamina;
                        }
                    }
                }
            }
            else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_RaidOpen)
            {
                SummonItem summonItem = Singleton<RaidManager>.Instance.SelectSummonItem;
                if (null != summonItem)
                {
                    SpecRaidDungeonInfo raidDungeonInfo = CorgiLogicHelper.GetRaidDungeonInfoBySummonItem(summonItem.Code);
                    if (null != raidDungeonInfo)
                    {
                        return raidDungeonInfo.stamina;
                    }
                }
            }
            else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_BossRaidOpen)
            {
                return 0;
            }
            else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_BossRaidJoin)
            {
                return 0;
            }
            else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_RaidJoin)
            {
                RaidInfo raidInfo = Singleton<RaidManager>.Instance.SelectRaidInfo;

                if (null != raidInfo)
                {
                    return raidInfo.Stamina;
                }
            }
            else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Dungeon)
            {
                return owner.CurrentSelectedDungeonStamina;
            }
            else if (owner.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_Abyss)
            {
                return 0;
            }

            // 실패했다면?? 팔수없는 값으로 반환한당...
            return 9999;
        }

        /// <summary>
        /// Gate for adding an own character, where friends pass. Otherwise, if current stamina is
        /// below the mode's cost, it opens the stamina use dialog for the cached character plus a
        /// confirmation dialog. It then returns false so the caller does not add the slot. Example:
        /// stamina 8 against cost 10 returns false.
        /// </summary>
        private bool CheckStamina(CharacterItem characterItem)
        {
            if (characterItem.IsFriend)
                return true;

            int dungeonReqStamina = GetDungeonRequireStamina();

            if (characterItem.CurStamina < dungeonReqStamina) // 충전이 필요해 알림
            {
                // 스테미나전용보유이용창
                UIStaminaUseDialog StaminaUseDialog = Singleton<GamePhaseManager>.Instance.GetStaminaUseDialog();
                if (null != StaminaUseDialog)
                {
                    StaminaUseDialog.SetCharagerId(cachedCharacter.Id);
                    StaminaUseDialog.Open();
                }

                Dialog DialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                // OnStaminaCheckDialogHandler reopens the stamina dialog when the player confirms.
                DialogUI.ShowDialog(GameDataString.GetString("DialogTextChargeStaminaQ"), DialogType.OKOnly, OnStaminaCheckDialogHandler, true);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Reopens the stamina use dialog without setting a character id, relying on the id that
        /// CheckStamina already set.
        /// </summary>
        private void OnStaminaCheckDialogHandler(DialogAnswerType answer)
        {
            if (answer == DialogAnswerType.OK)
            {
                UIStaminaUseDialog StaminaUseDialog = Singleton<GamePhaseManager>.Instance.GetStaminaUseDialog();
                if (null != StaminaUseDialog)
                {
                    StaminaUseDialog.Open();
                }
            }
        }

        /// <summary>
        /// Has three paths. An own character outside guild raids must pass CheckStamina, then is
        /// disabled and added through owner. In guild raids the slot is disabled only if
        /// guildRaidOwner accepts it. A friend is disabled and added with AddPartyFriend without a
        /// stamina check. The method is virtual so SlotItemSubFriend can force the friend path.
        /// </summary>
        public virtual void OnClickAddPartyButton()
        {
            if (false == _isFriend)
            {
                if (false == IsGuildRaid)
                {
                    if (false == CheckStamina(cachedCharacter))
                    {
                        return;
                    }

                    DisableSlot();
                    owner.AddPartyMember(this);
                }
                else
                {
                    if (guildRaidOwner.AddPartyMember(this))
                        DisableSlot();
                }

            }
            else
            {
                DisableSlot();
                owner.AddPartyFriend(this);
            }
        }

        /// <summary>
        /// Adds the cached character through the normal stamina-checked path, passing true to
        /// AddPartyMember.
        /// </summary>
        public void LastPlayedMemberAddParty()
        {
            if (false == CheckStamina(cachedCharacter))
            {
                return;
            }

            DisableSlot();
            owner.AddPartyMember(this, true);
        }


        /// <summary>
        /// Marks the slot as taken. It sets _isDisabled so stamina refreshes stop, hides the detail
        /// button, shows the portrait's cover and locks the skill slots. It then shows the slot
        /// cover, switching its sprite for S2 explore owners.
        /// </summary>
        public void DisableSlot()
        {
            _isDisabled = true;

            if (null != detailButton)
            {
                detailButton.gameObject.SetActive(false);
            }

            if (null != characterPortrait.DisableCover)
            {
                characterPortrait.DisableCover.gameObject.SetActive(true);
            }

            foreach (SkillBookSlot skillSlot in skillSlotList)
            {
                if (null != skillSlot)
                {
                    skillSlot.IsEnabled = false;
                }
            }

            if (owner is ExplorePartySelectPopupS2 && null != disableCoverBG)
            {
                disableCoverBG.spriteName = "portrait_slot_already_select";
            }
            ActiveDisableCoverBG = true;
        }

        /// <summary>
        /// Inverse of DisableSlot, called at the start of SetCharacterInfo. It leaves the cover's
        /// sprite name as it is.
        /// </summary>
        public void ActiveSlot()
        {
            _isDisabled = false;

            if (null != detailButton)
            {
                detailButton.gameObject.SetActive(true);
            }

            if (null != characterPortrait.DisableCover)
            {
                characterPortrait.DisableCover.gameObject.SetActive(false);
            }

            foreach (SkillBookSlot skillSlot in skillSlotList)
            {
                if (null != skillSlot)
                {
                    skillSlot.IsEnabled = true;
                }
            }

            ActiveDisableCoverBG = false;
        }

        public void OnClickSkillSlotButton(InventorySlot slot)
        {
        }

        /// <summary>
        /// Ignored for friends and empty slots. Otherwise it opens the shared skill book dialog for
        /// the cached character, and OnCloseSkillBook refreshes the slot's skills and relic when
        /// the dialog closes.
        /// </summary>
        public void OnClickSkillBookSlot(SkillBookSlot slot)
        {
            if (null == slot || null == cachedCharacter || _isFriend)
                return;

            SkillBookDialog dlgGeneral = Singleton<GamePhaseManager>.Instance.GetSkillbookDialogGeneral();
            if (null != dlgGeneral)
            {
                dlgGeneral.Active = true;
                if (null != guildRaidOwner)
                    dlgGeneral.Layer = CorgiLayer.GlobalUILayer;
                else
                    dlgGeneral.Layer = CorgiLayer.GlobalUILayer;
                dlgGeneral.SetCharacterSkillBook(cachedCharacter);
                dlgGeneral.ReservedCloseCallback = OnCloseSkillBook;
                dlgGeneral.Open();
            }
        }

        /// <summary>
        /// Same pattern as the skill book: the relic dialog opens on the character's code, and on
        /// close OnCloseSkillBook refreshes the skills and the relic.
        /// </summary>
        public void OnClickRelicSlot(InventorySlot slot)
        {
            if (null == slot || null == cachedCharacter || _isFriend)
                return;

            RelicDialog dlgRelic = Singleton<GamePhaseManager>.Instance.GetRelicDialogGeneral();
            if (null != dlgRelic)
            {
                dlgRelic.Active = true;
                if (null != guildRaidOwner)
                    dlgRelic.Layer = CorgiLayer.GlobalUILayer;
                else
                    dlgRelic.Layer = CorgiLayer.GlobalUILayer;
                dlgRelic.ReservedCloseCallback = OnCloseSkillBook;
                dlgRelic.StartWithCahracterCode(cachedCharacter.Code);
            }
        }
        
        /// <summary>
        /// Opens the stamina dialog for the cached character. The button is only shown by
        /// CheckDungeonStamina, which runs after cachedCharacter is set.
        /// </summary>
        public void OnClickChargeStaminaButton()
        {
            UIStaminaUseDialog StaminaUseDialog = Singleton<GamePhaseManager>.Instance.GetStaminaUseDialog();
            if (null != StaminaUseDialog)
            {
                StaminaUseDialog.SetCharagerId(cachedCharacter.Id);
                StaminaUseDialog.Open();
            }
        }

        /// <summary>
        /// Friend slots request the friend's user info by Id, using the dialog lookup only as a
        /// presence check. Own characters open the character info dialog on the effect layer.
        /// </summary>
        void OnPressingCharacterCallback(int buttonId)
        {
            if (true == _isFriend)
            {
                FriendInfoDialog friendPopup = Singleton<GamePhaseManager>.Instance.GetFriendInfoDialog();
                if (null != friendPopup)
                {
                    Singleton<GamePhaseManager>.Instance.RequestUserInfo(cachedFriend.Id);
                }
            }
            else
            {
                CharacterInfoDialog characterPopup = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialogEffectLayer();
                if (null != characterPopup)
                {
                    characterPopup.Active = true;
                    characterPopup.SetCharacterInfo(cachedCharacter);
                    characterPopup.Open();
                }
            }

        }

        /// <summary>
        /// Guild raid counterpart that shows the character through SetSubStoryCharacterInfo.
        /// </summary>
        void OnPressingGuildRaidCharacterCallback(int buttonId)
        {
            CharacterInfoDialog characterPopup = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialogEffectLayer();
            if (null != characterPopup)
            {
                characterPopup.Active = true;
                characterPopup.SetSubStoryCharacterInfo(cachedCharacter);
                characterPopup.Open();
            }
        }

        /// <summary>
        /// Drops the cached references when the slot object is destroyed.
        /// </summary>
        void OnDestroy()
        {
            cachedFriend = null;
            cachedCharacter = null;
        }
    }
}
