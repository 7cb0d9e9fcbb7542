using System;

namespace Corgi
{
    /// <summary>
    /// Critical and continuous-damage variants are separate members rather than flags, so each
    /// combination needs its own entry.
    /// </summary>
    public enum TextUIType
    {
        Info,
        Damage,
        Heal,
        Hit,
        Power,
        Absorb,
        Damage_Critical,
        Heal_Critical,
        Hit_Critical,
        DamageByContinuous,
        DamageCriticalByContinuous,
    }

    public enum TutorialAssetType
    {
        None,

        Story,

        UI,

        SOUND_UI,
    }

    public enum TutorialCharacterCommand
    {
        None,
        Set,
        Change,
        SlideIn,
        SlideOut,
        Hop,
        Shaking,
    }

    public enum TutorialCharacterPosition
    {
        Left,
        Right,
    }

    public enum TutorialCommandType
    {
        None,

        Highlight,

        ShowMessage,

        HideMessage,

        AddEvent,

        EnterDungeon,

        SelectDungeonGroup,

        CallMethod,

        EnableCamera,

        DisableCamera,

        PauseSceneChange,

        ResumeSceneChange,

        HideUI,

        HideMonster,

        HideCharacter,

        HideEffect,

        ShowUI,

        ShowMonster,

        ShowCharacter,

        ShowEffect,

        Tag,

        NextTutorial,

        HoldCombat,

        ResumeCombat,

        ShowCharacterInfo,

        HighlightInventorySlot,

        ShowShopPage,

        MoveToWorldmap,

        LoadAsset,

        UnloadAsset,

        JumpToCharacterSkillBook,

        JumpToCharacterEquip,

        MoveToNextDungeon,

        OpenEpilogue,

        JumpChapterTo,

        SetPartyMember,

        OpenWidget,

        CloseWidget,

        DungeonContinue,

        SetMessageCharacter,

        SetGuideDone,

        GotoWorldmap,

		OpenPrologueS2,

		GotoWorldmapS2,
		STOP_INPUT,
    }


    public enum TutorialConditionType
    {
        Unknown,

        InDungeon,

        InStage,

        DungeonState,

        ItemTooltipOpen,

        HaveCharacter,

        IsActiveWorldmapSpecialDungeonButton,

        IsActiveWorldmapRaidButton,

        CloseEpilogue,

        IsWidgetOpen,

        DungeonFinalized,
    }

    public enum TutorialEventType
    {
        None,

        OnClick,

        OnPressingShort,
    }

    public enum TutorialHighlightTargetType
    {
        None,

        UI,

        CombatMonster,

        CombatCharacter,
        COVER_MOVED,
        COVER_TUTORIAL_ABOVEUI_CHARACTER,
        COVER_TUTORIAL_UI_CHARACTER,
    }

    public enum TutorialMessagePosition
    {
        TopLeft,

        TopRight,

        MiddleLeft,

        MiddleRight,

        BottomLeft,

        BottomRight,

        TopGNBLeft,

        TopGNBRight,

        BottomGNBLeft,

        BottomGNBRight,
        Bottom,
    }

    public enum TutorialPopupType
    {
        None,

        Sequencial,

        Instant,
    }

    public enum TutorialSceneType
    {
        None,

        Lobby,

        Combat,
        All,
        STORY,
    }

    public enum TutorialState
    {
        Stop,

        Waiting,

        Paused,

        Playing,
        TRANSITION_NEXT,
        TRANSITION_TO_CHAPTER_START,
    }

    /// <summary>
    /// Values are grouped in blocks of 100 that follow the matching range in UIWidgetType, for
    /// example 900 for inventory and 1900 for special dungeons. Unnumbered members count up from
    /// the block start, so inserting one renumbers the members after it.
    /// </summary>
    public enum UIButtonWidgetType
    {
        Undefined = 0,

        AchievementTabButton = 100,

        CombatHoldButton = 300,
        CombatSkipButton,
        CombatLogButton,

        InventoryTabButton = 900,
        InventoryExpandButton,

        RaidCompleteTabButton = 1800,
        RankingTabButton,

        SpecialDungeonButton = 1900,

        GuildHomePopup = 2000,
    }

    public enum UILabelType
    {
        Undefined = 0,
        Title,
        SubTitle,
        TabTitle,
        HighlightText,
        Text,
        Number,
        Etc,
    }

#if false // built once: the screens bind to Corgi.UI.UIShortTopltipButtonType (UI/ShortTooltip.cs, same values 0-23)
    public enum UIShortTopltipButtonType
    {
        EquipEnhance,
        EquipFuse,
        Sell,

        SkillLern,
        SkillEnhance,
        SkillGradeUp,
        SkillAwake,

        DetailInfo,
        SkillEquip,
        ItemEquip,
        EquipRelease,
        EquipUnbind,

        ItemLock,
        ItemUnLock,
        EquipJewelFusion,

        SkillAlmanac,
        EquipSmelt,

        RelicEquip,
        RelicEnhance,
        RelicDetail,
        LuxuryCombine,

		EquipEnhanceS2,

		SoulStoneEnhance,

		SoulStoneManage,
	}
#endif

    /// <summary>
    /// Each block starts at a fixed multiple of 100, and members inside a block count up from it.
    /// Append new members at the end of a block so the ones after keep their numbers, and make sure
    /// a block never grows into the next explicit value.
    /// </summary>
    public enum UIWidgetType
    {
        Undefined = 0,

        AchievementAccomplishDialog = 100,
        AchievementDialog,
        AchievementRankListDialog,
        AttendanceRewardDialog,

        BalloonGuidePopup = 200,
        BossRaidSummonDialog,
        BossRaidGemChargeDialog,

        CharacterInfo = 300,
        CharacterModelSet,
        CombatTestTool,
        CombatLogDialog,
        CommentBoardDialog,
        CombatUnitInfoDialog,
        ChatingNoticePopup,
        ChatingPopup,

        /// <summary>
        /// These two continue the 300 block at 308 and 309 and must stay below Dialog at 400.
        /// </summary>
        CharacterInfoEffectLayer,
        CombatResultDialog,

        Dialog = 400,
        DungeonBGOverlay,
        DungeonGroupPanel,
        DungeonList,
        DungeonStaticGroupPanel,
        DropInfoDialog,
        WorldmapDragPanel,
        DungeonListS2,
		DropItemInfoDialog,

        EquipDialog = 500,
        EquipEnhanceDialog,
        ExploreInfoDialog,
        ExplorePartySelectDialog,
        EquipJewelFusionDialog,
        EquipSmeltDialog,
        EquipReSmeltDialog,
        ExploreSelectDialog,
        ExplorePartySelectDialogS2,
		ExploreInfoDialogS2,
		EquipJewelFusionDialogS2,
		EquipEnhanceDialogS2,

        FriendHomeDialog = 600,
        FriendInfoDialog,
        FuseResultDialog,
        FriendFeatDialog,

        GemShopDialog = 700,
        GlobalCover,
        GNB,
        GNBShield,
        GNBDoor,
        GoldGachaDialog,
        GoldGachaResultDialog,
        GuerillaTimeTable,
        GNBCharacter,
        GNBShop,
        GuildCreatePopup,
        GuildInfoPopup,
        GuildRankPopup,
        GuildSettingPopup,
        GuildRaidPopup,
        GuildRaidPartyPopup,
        GuildMarkChangePopup,
        GuildMissionPopup,
        GuildShopPopup,
        GuildHomePopup,
        GuildGuerillaRaidPopup,

        InstantTutorialPopup = 900,
        InventoryPopup,
        ItemTooltip,
        InventoryHelpDialog,

        LoginPopup = 1200,
        LuxuryCombinePopup,

        NewbiePackagePopup = 1400,

        OptionDialog = 1500,
        OptionBalloonGuidePopup,

        PartySelectDialog = 1600,
        ProlgoueMessagePopup,
        PackageShopDialog,

        RaidBossSummonDialog = 1800,
        RaidList,
        RaidPartySelectDialog,
        RaidTalkDialog,
        RaidTalkLine,
        RankRewardDialog,
        RelicDialog,
        RelicEnhanceDialog,
        RelicDialogGeneral,

        SellResultDialog = 1900,
        ShortTooltip,
        SkillBookDialog,
        SkillEnhanceDialog,
        SkillGradeUpDialog,
        SkillLearnDialog,
        SkillCombineDialog,
        SkillAwakeDialog,
        SocialDialog,
        StaminaChargeDialog,
        SuggestFirendAddDialog,
        SystemMessage,
        StoryAssetContainer,
        SkillScrollSelectDialog,
        SendMailDialog,
        SkillBookDialogGeneral,
        SubStoryDialog,
        SubStoryPartyDialog,
        SkinShopDialog,
        StaminaUseDialog,
        StatisticDialog,
        ShopChangeNicknamePopup,
        ServerChangeNoticeDialog,
		SoulStoneFusionDialog,
		SoulStoneEnhanceDialog,

		TutorialPopup = 2000,
        TierDungeonGroupPanel,

        VIpDetailInfoDialog = 2200,

        SkillAlmanacDialog = 2300,
        LoadingDoor,
        RewardFP,
        EpiloguePopup,
        FeatsAccomplishDialog,

        AbyssPartySelectDialog = 2500,
        AbyssStartDialog,
        AbyssRewardDialog,

        MonsterModelSet = 3000,
        MaterialPopup,
        MileageAccomplishDialog,
        WorldmapCover = 3003,
        NetworkGlobalCover = 3004,
        WORLDMAP_PANEL = 3005,
    }

    /// <summary>
    /// Flags enum, so several actions can be set at once; each member owns one bit, and a new
    /// member must take the next unused power of two or it will overlap an existing flag.
    /// </summary>
    [Flags]
    public enum UnitActionState
    {
        /// <summary>
        /// Zero is the empty set, so testing (value &amp; None) != 0 is never true; compare with ==
        /// None to check that no action is set.
        /// </summary>
        None = 0,
        Hold = 1 << 0,
        Skip = 1 << 1,
        Attack = 1 << 2,
        Skill = 1 << 3,
        Targeting = 1 << 4,
        TargetingDead = 1 << 5,
        Passive = 1 << 6,
        RESERVED = 1 << 7,
        Silence = 1 << 8,
        Unavailable = 1 << 9,
    }

    /// <summary>
    /// Characters and monsters use inclusive index ranges: characters take 0 to 3 and monsters take
    /// 4 to 10, so there are four character slots and seven monster slots. The range bounds share
    /// numbers with real slots, so CharacterEnd equals slot 3.
    /// </summary>
    public enum UnitIndexType
    {
        Character = 0,
        CharacterEnd = 3,
        Monster = 4,
        MonsterEnd = 10,
        /// <summary>
        /// With no explicit value this takes MonsterEnd + 1, which is 11, and CharacterRandom takes
        /// 12. Adding a member before it shifts both numbers.
        /// </summary>
        CharacterAll,
        CharacterRandom,
        /// <summary>
        /// MonsterAll is pinned at 21 and MonsterRandom follows at 22, which leaves a gap after
        /// CharacterRandom. Group selectors stay outside the 0 to 10 slot range.
        /// </summary>
        MonsterAll = 21,
        MonsterRandom,
    }

    /// <summary>
    /// Flags enum whose zero value is Ready, so a unit counts as Ready only when no other state bit
    /// is set, and HasFlag(Ready) returns true for every value.
    /// </summary>
    [Flags]
    public enum UnitState
    {
        Ready = 0,
        Confuse = 1 << 0,
        DisableAttack = 1 << 1,
        Silence = 1 << 2,
        Blind = 1 << 3,
        Stun = 1 << 4,
        NoAction = 1 << 5,
        Banish = 1 << 6,
        Disappear = 1 << 7,
        /// <summary>
        /// Dead is the highest bit at 256; the nine states together fit in the low nine bits, and a
        /// unit can carry Dead together with any other state.
        /// </summary>
        Dead = 1 << 8,
        HIDDEN = 1 << 9,
        MAX_CP = 1 << 10,
        MezChaos = 1 << 11,
        MezFear = 1 << 12,
        MezPacify = 1 << 13,
        MezRemove = 1 << 14,
        RELIC_ONLY = 1 << 15,
        Switch = 1 << 16,
        WAIT = 1 << 17,
    }

    public enum UnitType
    {
        None,

        Character,

        Monster,
        ATTACKER,
        Boss,
    }

    /// <summary>
    /// There are no explicit values, so reordering members changes the numbers stored for saved
    /// user data kinds.
    /// </summary>
    public enum UserDataType
    {
        Tutorial,
        Guide,

        Option,
    }

    public enum VipBonusType
    {
        DailyLogin,
        FreeStamina,
        GachaDiscount,
        MaxInventory,
        EquipEnhanceDiscount,
        SkillEnhanceDiscount,
        Exp,
        MaxStamina,
        MaxFriend,
        ExploreTimeReduce,
        SkillEnhanceBoost,
        EquipEnhanceBoost,
        FreeContinue,
        LuxuryEnhanceDiscount,
        RelicEnhanceDiscount,
        SmeltDiscount,
        BossRaidSummon,
        BossRaidSummonParticipate,
        NewLine,
        Associated_Number_Unit,
        AUTO_BATTLE,
        Automatic_Interlude_Deduction_Reduction,
        Character_Experience_Step,
        Continuous_Skill_Cultivation_Unit,
        Continuous_Strength_Unit,
        DUNGEON_BATTLE_GOLD_GET_RATIO,
        DUNGEON_BATTLE_WINGS_COUNT,
        DUNGEON_JUMP,
        EXP_RESTORE,
        Free_Recursive_Unit,
        GACHA_LUCKY,
        GEM,
        GOLD_GACHA_RESET,
        GOLD_RESTORE,
        Luxury_CostumePiece_Enhancement_Reduction,
        MapRecharge_Step,
        Progressive_Reinforcement_Raw_Material_Cost_Reduction,
        RAID_COUNT,
        RAID_TICKET_RESET,
        Resource_Reward_Ratio,
        Room_Recharge_Reduction,
        Skill_Refine_Raw_Material_Cost_Reduction,
        STAMINA_RESTORE,
        Timely_Energy_Recharge_Unit,
        Treasure_CostumePiece_Enhancement_Reduction,
        UBS_Battle_Unit,
        UBS_Summons_Unit,
        WAVE_GOLD,
        WAVE_PROPERTY,
    }

    /// <summary>
    /// Ranks increase in declaration order from None at 0 up to Noble4 at 18. Code that compares
    /// ranks numerically depends on this order.
    /// </summary>
    public enum VipRankType
    {
        None = 0,
        Family,
        Bronze,
        Silver,
        Silver2,
        Gold,
        Gold2,
        Gold3,
        Platinum,
        Platinum2,
        Platinum3,
        Diamond,
        Diamond2,
        Diamond3,
        Diamond4,
        Noble,
        Noble2,
        Noble3,
        Noble4,
        BLACKMAGIC = 19,
        CORGI = 20,
        CROWN = 21,
        DIVINITY = 22,
        DRAGON = 23,
        DRAGONARMS = 24,
        GODMAGIC = 25,
        JEWEL = 26,
        LASER = 27,
        LEGEND = 28,
        MASTERCODE = 29,
        MEMORY = 30,
        ROYAL = 31,
        TORPEDO = 32,
    }

    public enum WorldmapType
    {
        Normal,
        Heroic,
        Unknown,
        Field,
        WORLD,
    }


    /// <summary>
    /// eSocialTab_Max equals the number of tabs, 3, so it can size arrays or bound loops. Keep it
    /// last when adding tabs.
    /// </summary>
    public enum eSocialTabMenu
    {
        eSocialTab_FriendList,
        eSocialTab_FriendAccept,
        eSocialTab_MailBox,
        eSocialTab_Max
    };
}
