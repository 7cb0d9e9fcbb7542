/*
 * Declares the shared enumerations of the Corgi namespace and one small logging interface. There
 * is no logic here, only names and the integer values the rest of the program reads, stores and
 * compares. Most members take implicit values counted up from zero in declaration order, while a
 * few enums pin values explicitly. Several enums place None, Unknown or a count-like member
 * somewhere other than first. The safe rule for any edit is to append members at the end, because
 * inserting or reordering shifts every implicit value after the change.
 */
using System;

namespace Corgi
{
	/// <summary>
	/// Steps are numbered in declaration order from Enter = 0 to Lose = 14. None sits at 13, so an
	/// unassigned DungeonState field reads as Enter, not None, and Lose follows None with 14.
	/// </summary>
	[Serializable]
	public enum DungeonState
	{
		Enter,
		EnterStage,
		EnterTurn,
		PreAction,
		MonsterAction,
		PlayerAction,
		FinishTurn,
		FinishStage,
		Finish,
		Reward,
		FinishReward,
		GameOver,
		Destroy,
		None,
		Lose,
	}

	/// <summary>
	/// Values run from Normal = 0 to RAID = 10, with Unknown at 8, so an unset DungeonType is
	/// Normal rather than Unknown.
	/// </summary>
	[Serializable]
	public enum DungeonType
	{
		Normal,
		Heroic,
		Term,
		Abyss,
		SubStory,
		Periodic,
		Tier,
		TierGroup,
		Unknown,
		CHALLENGE,
		RAID,
	}

	/// <summary>
	/// Six members numbered 0 to 5, with NoPermission as the default. None of them line up with
	/// DungeonType by number: AllowedInNormalAndHeroic is 2 while DungeonType.Heroic is 1, so a
	/// cast between the two enums does not match names.
	/// </summary>
	[Serializable]
	public enum DuplicatedCharacterPermissionType
	{
		NoPermission,
		AllowedInNormal,
		AllowedInNormalAndHeroic,
		AllowedInNormalAndPeriodic,
		AllowedExceptTerm,
		AllAllowed
	}

	/// <summary>
	/// Explicit and implicit values mix here, and each unnumbered member takes one more than the
	/// member above it. WorldMap = 40 makes Dungeon 41, Prologue 42 and Epilogue 43, which stop
	/// just below the explicit ExactDungeon = 44. Inserting a member between WorldMap and Dungeon
	/// would push Epilogue to 44, the same value as ExactDungeon, and the compiler allows duplicate
	/// enum values without complaint. Likewise Character = 10 gives CharacterInfo 11, right next to
	/// the explicit Equipment = 12.
	/// </summary>
	[Serializable]
	public enum EGamePhase
	{
		Login,
		MainMenu,
		PostLogin,
		Character = 10,
		CharacterInfo,
		Village = 20,
		Combat = 30,
		WorldMap = 40,
		Dungeon,
		Prologue,
		Epilogue,
		Shop = 50,
		Unknown = 99,
		Equipment = 12,
		MainCombat = 31,
		WorldCombat = 32,
		MultiBossCombat = 33,
		MultiBossRaid = 34,
		ExactDungeon = 44,
		DungeonIntro = 45,
		LoadWorldMap = 46,
		WaitIntroMovie = 47,
		/// <summary>
		/// Loading through Connect fill 3 to 6, the gap after PostLogin = 2. Declaration order
		/// differs from numeric order here, and Enum.GetValues lists members by value, so these
		/// come before Character in that list.
		/// </summary>
		Loading = 3,
		WaitForServer = 4,
		AccountCreation = 5,
		Connect = 6,
		/// <summary>
		/// The block from 100 to 108 lies above Unknown = 99, so Unknown is not the largest phase
		/// value.
		/// </summary>
		GAME_EXPEDITION = 100,
		INGAME_QUEST = 101,
		INSTANCE_RANK = 102,
		EGP_SELECT_REWARD = 103,
		Login_OutLobby = 104,
		GLOBAL_NAVIGATION = 105,
		GAME_LOAD_SCENE = 106,
		GAME_BACK_LOAD_SCENE = 107,
		DIGIMON_MERGE_SCENE = 108,
	}

	/// <summary>
	/// None is 6, so an unset anchor is UnitCenter. ANIMATION through Target take 7 to 15 after
	/// None.
	/// </summary>
	[Serializable]
	public enum EffectAnchorType
	{
		UnitCenter,
		UnitHead,
		UnitFoot,
		Stage,
		CustomInUnit,
		CustomInAll,
		None,
		ANIMATION,
		ATTACK,
		BASE,
		Behavior,
		BONE,
		CONTAINER,
		MonsterDeath,
		MULTIPLE,
		Target,
	}

	/// <summary>
	/// Values run in declaration order from Casting = 0, so new effect kinds belong after
	/// Returnable to keep existing numbers unchanged.
	/// </summary>
	[Serializable]
	public enum EffectType
	{
		Casting,
		Area,
		Projectile,
		ReverseProjectile,
		Attacked,
		Status,
		Alarm,
		Camera,
		GameSpeed,
		DungeonBGColor,
		MonsterCutIn,
		AnimationTrigger,
		CustomProjectile,
		ApplyEffectByDirectEvent,
		BeingHit,
		CameraShake,
		CASTING_FOR_SKILL_SCENE,
		Control,
		CURVED_PROJECTILE,
		DAMAGE,
		Flash,
		Fog,
		HIT,
		HPChange,
		PointToPoint,
		PRE_VIEW,
		ProjectileAndStop,
		SCT,
		Shader,
		Skin,
		Returnable,
	}

	/// <summary>
	/// Starts at 1000, giving Epic 1001, Fabled 1002 and Legendary 1003. These do not match
	/// EquipGrade, where Epic is 3 and Legendary 5, so a grade cannot be cast to its dust type. No
	/// member is 0, so an unset value is an unnamed 0.
	/// </summary>
	[Serializable]
	public enum EnhanceDustType
	{
		CommonRare = 1000,
		Epic,
		Fabled,
		Legendary
	}

	/// <summary>
	/// None is last at 37, so an unset EnhanceType is Damage (0), not None.
	/// </summary>
	[Serializable]
	public enum EnhanceType
	{
		Damage,
		AttackDamage,
		SkillDamage,
		PhysicalDamage,
		MagicalDamage,
		IncomingDamage,
		IncomingAttackDamage,
		IncomingSkillDamage,
		IncomingPhysicalDamage,
		IncomingMagicalDamage,
		HealAmount,
		IncomingHeal,
		DisableIncomingHeal,
		Aggro,
		Armor,
		SpellResist,
		CritModifier,
		IncomingCritModifier,
		Cooldown,
		IgnoreArmor,
		CriticalChance,
		IncomingCriticalChance,
		LuckChance,
		PowerCost,
		ParryModifier,
		BitterChance,
		CounterChance,
		AmountDirect,
		AmountIndirect,
		BuffDamageChange,
		Drain,
		DrainInput,
		DrainOutput,
		InputDamageBuffChange,
		InputMaxHPHealChange,
		MaxHPHealChange,
		CantAttack,
		None,
	}

	/// <summary>
	/// None = 0 is the default, and Common through Legendary run 1 to 5. BETTER (6) and UNCOMMON
	/// (7) follow Legendary, so any comparison by numeric value ranks them above it.
	/// </summary>
	[Serializable]
	public enum EquipGrade
	{
		None,
		Common,
		Rare,
		Epic,
		Fabled,
		Legendary,
		BETTER,
		UNCOMMON,
	}

	/// <summary>
	/// None is pinned to -1, so slots count from Skill0 = 0 to Trinket = 6. A default-initialised
	/// EquipSlotType is therefore Skill0, not None, and an empty slot must be assigned None
	/// explicitly. The numbers also differ from EquipType: casting EquipType.Weapon (0) gives
	/// Skill0, not Weapon (3).
	/// </summary>
	[Serializable]
	public enum EquipSlotType
	{
		None = -1,
		Skill0,
		Skill1,
		Skill2,
		Weapon,
		Armor,
		Cloak,
		Trinket
	}

	/// <summary>
	/// Etc = 0 is the default sub type. Axe, Gun, Spear and Sword take 20 to 23 after HonorFlag =
	/// 19.
	/// </summary>
	[Serializable]
	public enum EquipSubType
	{
		Etc,
		OneHanded,
		TwoHanded,
		Scepter,
		Staff,
		Bow,
		Dagger,
		Heavy,
		Medium,
		Robe,
		Helm,
		Hood,
		Gauntlet,
		Mitt,
		PlateBoots,
		Shoes,
		BlueCloak,
		RedCloak,
		Trinket,
		HonorFlag,
		Axe,
		Gun,
		Spear,
		Sword,
	}

	/// <summary>
	/// Weapon = 0 up to Gem = 16. TYPE_5 has the value 14, so the digit in its name is not its
	/// number.
	/// </summary>
	[Serializable]
	public enum EquipType
	{
		Weapon,
		Armor,
		Cloak,
		Trinket,
		Helmet,
		Glove,
		Boots,
		HonorFlag,
		Relic,
		BRASS,
		LUXURY,
		SKILL,
		SoulStone,
		SPECIAL_BOOK,
		TYPE_5,
		Crown,
		Gem,
	}

	/// <summary>
	/// Requested (1) and Request (2) are distinct values despite their near-identical names.
	/// </summary>
	[Serializable]
	public enum FriendRelationType
	{
		None,
		Requested,
		Request,
		Friend,
		Suggested
	}

	[Serializable]
	public enum GachaItemType
	{
		Skill,
		Item,
		Equip
	}

	/// <summary>
	/// The first eight members are lower case and the rest upper case. ToString and case-sensitive
	/// Enum.Parse use these exact spellings, so text forms must match that casing.
	/// </summary>
	[Serializable]
	public enum GuerillaType
	{
		none,
		exp,
		gold,
		scroll,
		damage,
		heal,
		enhance,
		weaken,
		MATERIAL_01,
		MATERIAL_02,
		MATERIAL_03,
		MATERIAL_04,
		NORMAL_01,
		NORMAL_02,
		NORMAL_03,
	}

	[Serializable]
	public enum GuideCommandType
	{
		None,
		ShowMessage,
		ExecuteInstantTutorial
	}

	/// <summary>
	/// Unknown = 0 is the default condition. Disable (9) and DISABLE4COMBAT (31) are separate
	/// values, so a check against one never matches the other.
	/// </summary>
	[Serializable]
	public enum GuideConditionType
	{
		Unknown,
		RequestError,
		DungeonSelect,
		DungeonClear,
		Lucky,
		HPUnderPercent,
		MezUpdate,
		HaveNewMail,
		PeriodicDungeonOpen,
		Disable,
		HaveBetterEquip,
		GetDungeonClearReward,
		ActiveCharacterLevelOver,
		VIPRankOver,
		QualifyCharacterUpgrade,
		HaveContinuous,
		StageTurn,
		SkillUsed,
		CompleteGuide,
		CanExplore,
		DungeonProcessClear,
		EquipS2InEquipDialog,
		HaveInventoryItemCode,
		HaveInventoryItemType,
		EnterSeason2,
		IsGuildPage,
		InAnyGuild,
		MaxSmeltEquipOnSmeltDialog,
		HaveEquippedRelic,
		Test,
		Battle,
		DISABLE4COMBAT,
		DS_PARTY_DECK,
		DUNGEON_GIVEUP,
		FLAGSHIP_SELECT,
	}

	[Serializable]
	public enum GuideEventType
	{
		Unknown,
		Click,
		UIOpen,
		SceneChange,
		GetCombatReward,
		PlayerAction,
		EnterStage,
		HaveNewMail,
		ActiveCharacterCanUpgrade,
		WorldmapOpenComplete,
		UIUpdate,
		COMBAT_SKILL_SLOT_INIT,
		EventTutoStartFinish,
	}

	/// <summary>
	/// All is the ordinary value 8, declared before Login = 9. The enum has no [Flags] attribute,
	/// so All is not a bit mask over the other scenes.
	/// </summary>
	[Serializable]
	public enum GuideSceneType
	{
		None,
		Lobby,
		MainMenu,
		Character,
		WorldMap,
		Shop,
		Combat,
		Adventure,
		All,
		Login,
	}

	/// <summary>
	/// Unkown = 0, spelled as written, is the value an unset field takes here and in each guild
	/// enum below that begins with it.
	/// </summary>
	[Serializable]
	public enum GuildAchievementCategory
	{
		Unkown,
		Honor,
		Capital,
		Authority,
		SEASON,
	}

	[Serializable]
	public enum GuildAchievementType
	{
		Unkown,
		RaidGroupClear,
		TotalRankingPoint,
		GuildGoldStack,
		PurchaseCount,
		GuildLevel,
		GuildMissionCount,
		GuildBuff,
	}

	[Serializable]
	public enum GuildBenefitType
	{
		Unkown,
		SellingPriceBonus,
		SkillEnhanceIncrease,
		EquipEnhanceIncrease,
		GuildShopLevel,
		ExploreTimeDiscount
	}

	/// <summary>
	/// Declared without [Serializable], unlike most neighbouring enums. None = 0 is the default
	/// order.
	/// </summary>
	public enum GuildMemberSortType
	{
		None,
		AuthOrder,
		LastelyConnectionOrder,
		CSHighOrder,
		LevelHighOrder,
		GuildJoinOrder
	}

	[Serializable]
	public enum GuildMissionType
	{
		Unkown,
		GuildGoldStack,
		GuerillaClear,
		ExploreFinish,
		AreaClear,
		AttendanceCount
	}

	[Serializable]
	public enum GuildPersonalMissionType
	{
		Unkown,
		GoldStack,
		AccumulationPeriodicDungeonClear,
		ExploreFinish,
		AbyssStageClear,
		EquipEnhanceCount,
		ScrollCombineCount
	}

	[Serializable]
	public enum GuildShopCategory
	{
		Unkown,
		Guild,
		Personal,
		Special,
		Gear,
		Item,
		Material,
		SPECIAL1,
		STORE,
		UserDayLimit,
		UserOnce,
	}

	[Serializable]
	public enum GuildShopItemType
	{
		Unkown,
		Item,
		Equip,
		Ticket,
		InstantStamina,
		Blessing,
		GuildBlessing
	}

	[Serializable]
	public enum GuildShopSellType
	{
		Unkown,
		Gold,
		Gem,
		GuildGold,
		BothItemGold,
		FirstGoldGem,
		Item,
		TicketSetOrPotion,
		Free,
	}

	/// <summary>
	/// Target = 0 is the default hold target. Caster (4) and Self (9) are separate values.
	/// </summary>
	[Serializable]
	public enum HoldTargetType
	{
		Target,
		DamagedTarget,
		RandomEnemy,
		LowestAggro,
		Caster,
		LinkedTarget,
		HighestHP,
		LowestHP,
		RandomFriend,
		Self
	}

	/// <summary>
	/// A single-method contract for receiving combat log text. How the text is formatted, stored or
	/// shown is left entirely to each implementer.
	/// </summary>
	public interface ICombatLogInterface
	{
		void AddLog(string text);
	}

	/// <summary>
	/// All is 8 and is not a mask. CONTINUOUS_GOOD, SpecifiedEffectType and TRUE follow it at 9 to
	/// 11.
	/// </summary>
	[Serializable]
	public enum ImmuneType
	{
		None,
		Damage,
		Heal,
		Debuff,
		DebuffMez,
		DebuffDispelable,
		Stun,
		Interrupt,
		All,
		CONTINUOUS_GOOD,
		SpecifiedEffectType,
		TRUE,
	}

	/// <summary>
	/// Skill through SoulPiece take 0 to 17. None is pinned to 99 and Material onward to 100–104,
	/// so an unset item type is Skill, not None. New implicit members added after SoulPiece would
	/// take 18 and up, well below None.
	/// </summary>
	[Serializable]
	public enum InventoryItemType
	{
		Skill,
		Equip,
		Dust,
		Scroll,
		Token,
		Essence,
		Enhancer,
		Summons,
		Item,
		Jewel,
		Boost,
		Stamina,
		Relic,
		FortuneCoin,
		Luxury,
		FortuneEquip,
		SoulStone,
		SoulPiece,
		None = 99,
		Material = 100,
		RAID_INVITE_ITEM = 101,
		SoulStoneUpgradeStone = 102,
		StoryItem = 103,
		Upgrade = 104,
	}

	[Serializable]
	public enum InventorySelectModeType
	{
		None,
		Sell,
		Fuse,
		SkillEnhance,
		EquipEnhance
	}

	/// <summary>
	/// eMax is 4, yet Self follows it at 5, so a bound of eMax excludes Self.
	/// </summary>
	[Serializable]
	public enum InventorySortType
	{
		All,
		Equip,
		Skill,
		ETC,
		eMax,
		Self,
	}

	/// <summary>
	/// New = 0 is the default sort. Appending keeps the other values, while inserting renumbers
	/// every later member.
	/// </summary>
	[Serializable]
	public enum ItemSortType
	{
		New,
		Old,
		Lock,
		UnLock,
		EquipSlotWeapon,
		EquipSlotArmor,
		EquipSlotCloak,
		EquipSlotTrinket,
		EquipGradeHigh,
		EquipGradeLow,
		EquipLevelHigh,
		EquipEnhanceHigh,
		ScrollGradeHigh,
		ScrollGradeLow,
		SkillGradeHigh,
		SkillGradeLow,
		SkillSchool,
		SkillType,
		EtcType,
		SkillEnhanceSameSchool,
		SkillEnhanceScroll,
		EtcTypeReverse,
		EquipValueHigh,
		EquipEnhance,
		EquipTierHigh,
		EquipTierLow,
		EquipLevelLow,
		EquipSlotHigh,
		EquipSlotLow,
		EquipDialog,
		EtcAll,
		Dust,
		Token,
		Essence,
		Enhancer,
		Summons,
		Boost,
		Stamina,
		FortuneCoin,
		Luxury,
		FortuneEquip,
		SoulStone,
		Normal,
		BySkillEnhance,
		E_SORT_ENABLE_SKILLBOOK,
		eClosed,
		eOpenend,
		Equip_Fav,
		Equip_Honor,
		Equip_UnHonor,
		Etc_Aura,
		Etc_Crystal,
		Skill_EnhanceHigh,
		Skill_EnhanceLow,
		Skill_EnhanceSchoolHigh,
		EquipType,
	}

	[Serializable]
	public enum JsonType
	{
		Number,
		Text
	}

	[Serializable]
	public enum LangStringType
	{
		system,
		unitInfo,
		unitDescInfo,
		skillInfo,
		skillScrollInfo,
		skillContinuousInfo,
		itemInfo,
		dungeonGroupInfo,
		dungeonInfo,
		heroicDungeonInfo,
		termDungeonGroupInfo,
		periodicDungeonGroup,
		termDungeonInfo,
		periodicDungeonInfo,
		combat,
		SCT,
		equipInfo,
		characterInfo,
		modelInfo,
		shopProductGemInfo,
		featInfo,
		broadcast,
		shopProductEtcInfo,
		balloonGuide,
		raidHelp,
		gameDataString,
		labelString,
		achievementStepInfo,
		loadingTip,
		tutorialInfo,
		instantTutorialInfo,
		raidDungeonInfo,
		setInfo,
		shopTokenTierText,
		chapterTitleInfo,
		shopStaminaPotionInfo,
		shopTicketSetInfo,
		prologueInfo,
		shopPackageInfo,
		rankingInfo,
		guildSystem,
		guildFeat,
		guildRaidGroup,
		guildRaidDungeon,
		subStoryDungeonGroupInfo,
		subStoryDungeonInfo,
		guildAchievementInfo,
		guildMissionInfo,
		guildPersonalMissionInfo,
		guildBenefit,
		guildShop,
		guildBlessingInfo,
		blessingInfo,
		heroicDungeonGroupInfo,
		skinInfo,
		relicInfo,
		luxuryInfo,
		tierDungeonInfo,
		tierDungeonGroupInfo,
		bossRaidDungeonInfo,
		soulStoneInfo,
		NETWORK,
	}

	/// <summary>
	/// count equals 11, the number of languages before it, which makes it usable as the length of
	/// an array indexed by LangType. A new language must go before count to keep that true.
	/// </summary>
	[Serializable]
	public enum LangType
	{
		ko,
		en,
		ja,
		zh,
		tw,
		de,
		fr,
		it,
		es,
		pt,
		ru,
		count
	}

	[Serializable]
	public enum LoginRewardType
	{
		None,
		Gold,
		Gem,
		Fp,
		Item,
		Ticket,
		Stamina
	}

	/// <summary>
	/// The values run from None = 0 to TAUNTED = 15. For Disappear (1) through Confuse (8),
	/// StatusEffectCode happens to equal 191 + 10 × this value, for example Stun 3 → 221. The
	/// relation ends there: Casting is 9 here but 101 there.
	/// </summary>
	[Serializable]
	public enum MezType
	{
		None,
		Disappear,
		Banish,
		Stun,
		NoAction,
		Blind,
		Silence,
		DisableAttack,
		Confuse,
		Casting,
		Chaos,
		Fear,
		Pacify,
		RemoveMez,
		STAT,
		TAUNTED,
	}

	/// <summary>
	/// Max is 29, and accessory through weapon take 30 and up after it. Max is therefore not an
	/// upper bound on the values.
	/// </summary>
	[Serializable]
	public enum NewTagIconType
	{
		None,
		GNB_Social,
		GNB_Character_NewItem,
		GNB_Shop,
		GNB_Trophy,
		InventoryButton,
		FeatButton,
		AchievementTab,
		FeatTab,
		RankingTab,
		ShopHeroTab,
		ShopGachaTab,
		ShopTokenTab,
		ShopRubyTab,
		InventoryAllTab,
		InventoryEquipTab,
		InventoryScrollTab,
		InventoryEtcTab,
		SpecialDungeon,
		RaidDungeon,
		FriendTab,
		FriendAcceptTab,
		MailTab,
		CharacterInfoButton,
		GNB_Character_InventoryFull,
		GNB_Character_Upgrade,
		GuildAcceptTab,
		AcceptTab,
		GuildGuerillaRaid,
		Max,
		accessory,
		armor,
		Attendance,
		ComboMenu,
		DlgHeroSelect,
		FriendMemberIcon,
		GameMenu_CharacterSortie,
		GameMenu_Menu,
		GameMenu_Quest,
		GuildInvite,
		GuildLobby,
		GuildLobbyInvite,
		IntroduceMenu,
		Inventory_Card,
		Inventory_Cat,
		Inventory_Item,
		Inventory_Push,
		Inventory_Weapon,
		LOBBY_POST,
		MailItem,
		MenuInEtc,
		RaidListPopupGuild,
		RequestedFriendMemberIcon,
		SHOP_POST,
		stone,
		weapon,
	}

	[Serializable]
	public enum OperationEventType
	{
		None,
		DungeonRewardGold,
		DungeonRewardExp,
		DungeonStamina,
		SkillGrindingCost,
		SkillGrindingReward,
		EquipEnhanceCost,
		EquipEnhanceReward,
		ShopGemSkill,
		ShopGemEquip,
		EquipUnbindCost,
		ShopGemRelic,
		EquipEnhanceExpBoost,
		EquipResetSmeltDiscount,
		EquipFuseBoost,
		EquipSmeltDiscount,
		RelicEnhanceDiscount,
		LuxuryEnhanceDiscount,
		CHAR_EQUIP_ATTR_EXP_PLUS,
		CHAR_EQUIP_GACHA_GRADE_PLUS,
		CHAR_EQUIP_GACHA_TYPE_PLUS,
		CHAR_EQUIP_REINF_END_TIME_MINUS,
		CHAR_EQUIP_UPG_END_TIME_MINUS,
		CHAR_SKILL_SCHOOL_EXP_PLUS,
		DROP_ITEM_EVENT,
		DROP_SPECIFIC_ITEM_RATE_EVENT,
		DUNGEON_EQUIP_EXP_PLUS,
		DUNGEON_REWARD,
	}

	[Serializable]
	public enum OrbitCurveType
	{
		AnimationCurve,
		Ease,
		Magnetic,
	}

	[Serializable]
	public enum PackageLimitType
	{
		none,
		daily,
		monthly,
		once,
		monthlyProduct,
		monthlyProductEtc,
		Weekly,
		MonthlyInstance,
		Permanent,
	}

	/// <summary>
	/// There is no None member, so an unset PassiveEffectType is Stat (0).
	/// </summary>
	[Serializable]
	public enum PassiveEffectType
	{
		Stat,
		Enhance,
		DisableEnhance,
		DisableTarget,
		Duration,
		MezGrade,
		Barrier,
		Mez,
		Taunt,
		Targeting,
		IgnoreArmor,
		IgnoreInitial,
		Immune,
		EnableMez,
		PowerCost,
		SaveFromDeath,
		HoldTarget,
		AdditionalSkillComp,
		SwitchAttack,
		CloneAction,
		Unique,
		TransferDamage,
		TransferHeal,
		AccumulateDamage,
		AccDamageHP,
		Amount,
		Salvation,
		AdditionalAttackToHoldTarget,
		ClonePassiveTargetSkill,
		ChangeActionWaste,
		ChangeCastingTurn,
		IgnoreStatMezResist,
		BreakMez,
		Buff,
		CannotBeCrowdControlled,
		ChangeContinuousSkillDamage,
		ChangeContinuousSkillHeal,
		IgnoreResistDebuff,
		ImmuneBreak,
		ImmuneDebuffWhenDeath,
		INSTANT_ACTION,
		SET_UNIT_GRADE,
		Sleep,
		StatMultiplier,
		Stealth,
	}

	[Serializable]
	public enum PatternConType
	{
		None,
		LiveAlone,
		HpLow,
		LiveLink
	}

	[Serializable]
	public enum PatternType
	{
		None,
		Self,
		Aggro,
		Random,
		RandomButAggro,
		LowestHP,
		LowestAggro,
		TargetLink,
		LinkedAggro
	}

	/// <summary>
	/// PT_COUNT is 4, the number of members before it, yet ROBY follows at 5, so a bound of
	/// PT_COUNT excludes ROBY.
	/// </summary>
	[Serializable]
	public enum PaymentType
	{
		Gem,
		Gold,
		Fp,
		Cash,
		PT_COUNT,
		ROBY,
	}

	[Serializable]
	public enum PhaseSwitchType
	{
		None,
		HPPercent,
		LinkedDead,
		OnServer,
	}

	[Serializable]
	public enum RelicType
	{
		None,
		Damage,
		Heal,
		Enhance,
		Weaken
	}

	[Serializable]
	public enum ResourceType
	{
		None,
		Gold,
		Gem,
		FP,
		VIP,
		GOLD_GACHA_COUNT,
	}

	/// <summary>
	/// None is last at 6, so an unset value is Unified (0).
	/// </summary>
	[Serializable]
	public enum SceneManagerType
	{
		Unified,
		Main,
		Character,
		Worldmap,
		Shop,
		Combat,
		None
	}

	[Serializable]
	public enum SeasonType
	{
		Unknown,
		Season1,
		Season2
	}

	[Serializable]
	public enum ShopEventType
	{
		None,
		New,
		Sale,
		Event,
		Limited,
		All,
		Etc,
		BEST,
	}

	[Serializable]
	public enum ShopPageType
	{
		Character,
		Gacha,
		Token,
		Gem,
		Etc,
		MonthlyRewardShop,
	}

	[Serializable]
	public enum SkillActorType
	{
		SkillInst,
		Skill
	}

	[Serializable]
	public enum SkillConditionAggroType
	{
		Free,
		NotAggro,
	}

	/// <summary>
	/// There is no None member, so an unset condition is CurHP (0).
	/// </summary>
	[Serializable]
	public enum SkillConditionType
	{
		CurHP,
		PerDamagedHP,
		Aggro,
		Initiative,
		Target,
		Attacker,
		Immune,
		ContinuousGroupType,
		PerContinuousGroupType,
		Debuff,
		PerDebuff,
		CriticalChance,
		CurPower,
		Mez,
		NoMez,
		ActiveSkillComp,
		CheckSkillOutput,
		SkillType,
		Damage,
		SkillActor,
		SkillActionType,
		CheckEnemyAlive,
		SkillCode,
		TargetFriend,
		TargetRelationType,
		BaseSkillCode,
		ContinuousGroupTypeStackable,
		DebuffStackable,
		SkillSchoolType,
	}

	/// <summary>
	/// None = 0 is the default. All is the plain value 3, and Unknown is last at 12.
	/// </summary>
	[Serializable]
	public enum SkillContinuousType
	{
		None,
		Buff,
		Debuff,
		All,
		ADD_STATE,
		Aura,
		Damage,
		Heal,
		Passive,
		SKILL_AURA,
		TAUNT,
		UNIT_GRADE,
		Unknown,
	}

	/// <summary>
	/// Phases are numbered Wait = 0 through Hide = 6 in declaration order, so any comparison by
	/// value treats later phases as larger.
	/// </summary>
	[Serializable]
	public enum SkillEffectObjectPhase
	{
		Wait,
		Start,
		FadeIn,
		Duration,
		FadeOut,
		End,
		Hide,
	}

	/// <summary>
	/// The single member Critical is 0, so an unset value already reads as Critical.
	/// </summary>
	[Serializable]
	public enum SkillFeatureForceType
	{
		Critical
	}

	[Serializable]
	public enum SkillFeatureIgnoreType
	{
		Defence,
		Enhance,
		Critical,
		CoolTime,
		Event,
		MezBlind,
		Immune
	}

	[Serializable]
	public enum SkillFeatureType
	{
		AmplifyingDamage,
		Ignore,
		DrainHP,
		Force,
		Enhance,
		AmountFactor
	}

	/// <summary>
	/// None = 0, Apprentice through GrandMaster run 1 to 5, then All = 6 and Awaken = 7. A numeric
	/// comparison ranks Awaken above both GrandMaster and All.
	/// </summary>
	[Serializable]
	public enum SkillGradeType
	{
		None,
		Apprentice,
		Adept,
		Expert,
		Master,
		GrandMaster,
		All,
		Awaken,
	}

	[Serializable]
	public enum SkillInstState
	{
		Ready,
		Live,
		Dead,
		Instant,
	}

	/// <summary>
	/// Declared without [Serializable]. NotLearn = 0 is the default status.
	/// </summary>
	public enum SkillLearnStatusType
	{
		NotLearn,
		HighLevel,
		SameLevel,
		LowerLevel,
		Active,
		E_SKILL_NOT_ENABLE_BOOK,
	}

	[Serializable]
	public enum SkillSchoolType
	{
		None,
		Physical,
		Spirit,
		MarksmanShip,
		Elemental,
		Shadow,
		Nature,
		Holy,
		Prime,
		All,
		Attack,
		Buff,
		Common,
		Dex,
		Gut,
		Int,
		Luk,
		Spr,
		Str,
		Unique,
		Vit,
	}

	[Serializable]
	public enum SkillTargetStatusType
	{
		None,
		Mez
	}

	/// <summary>
	/// None = 0 is the default. EnemyIndex1 through EnemyIndex4 are 39 to 42, so EnemyIndex1 + n
	/// reaches EnemyIndex4 only for n up to 3. AggroFourth is 33, not adjacent to AggroThird at 26.
	/// </summary>
	[Serializable]
	public enum SkillTargetType
	{
		None,
		Self,
		Caster,
		Target,
		InputTarget,
		Attacker,
		LatestAttacker,
		NearTarget,
		FriendTarget,
		FriendAll,
		FriendAllButSelf,
		FriendAllButTarget,
		FriendButSelf,
		RandomFriendButSelf,
		RandomFriend,
		EnemyTarget,
		EnemyAll,
		EnemyAllButTarget,
		RandomEnemy,
		RandomTwoEnemy,
		RandomThreeEnemy,
		RandomEnemyButTarget,
		RandomTwoEnemyButTarget,
		Aggro,
		AggroOfTarget,
		AggroSecond,
		AggroThird,
		LowestHPFriend,
		HighestHPFriend,
		TurnListNextEnemy,
		TurnListPrevEnemy,
		TurnListNextFriend,
		TurnListPrevFriend,
		AggroFourth,
		LowestAggro,
		TurnListNextEnemyAll,
		TurnListPrevEnemyAll,
		TurnListNextFriendAll,
		TurnListPrevFriendAll,
		EnemyIndex1,
		EnemyIndex2,
		EnemyIndex3,
		EnemyIndex4,
		Enemy,
		Friend,
		UnitOwnerSearch,
	}

	[Serializable]
	public enum SkillType
	{
		None,
		Damage,
		Heal,
		Enhance,
		Weaken,
		Material,
		All,
		Active,
		Attack,
		Etc,
		Guardian,
		MELEE_ATTACK,
		MID_CASTLOCK_INTERRUPT,
		PASSIVE_CHARACTER,
		Passemon,
		RANGED_ATTACK,
		SKILL_BOOK,
		Summon,
		TEST,
	}

	[Serializable]
	public enum SocialSortType
	{
		None,
		LastelyConnectionOrder,
		AgainstLastelyConnectionOrder,
		CSHighOrder,
		CSLowOrder,
		LevelHighOrder,
		FriendRegistrationOrder,
		FriendRegistrationOrderReverse,
		ClassTypeOrder,
		ClassTypeOrderReverse,
		StaminaOrder
	}

	[Serializable]
	public enum SoundType
	{
		None,
		BGM,
		SE,
		UI,
		ENV,
		SPECIAL_ACTION,
		VOICE
	}

	/// <summary>
	/// Absolute = 0 is the default and None is 23. PhysicalMastery is 8 here but 22 in StatType, so
	/// a cast between the two enums does not preserve member names.
	/// </summary>
	[Serializable]
	public enum StatChangeType
	{
		Absolute,
		Percent,
		AttackPowerPercent,
		SpellPowerPercent,
		SpellPower,
		DamagedHPPercent,
		LuckRatingPercent,
		CritRatingPercent,
		PhysicalMastery,
		ElementalMastery,
		MarksmanshipMastery,
		NatureMastery,
		ShadowMastery,
		HolyMastery,
		PrimalMastery,
		SpritMastery,
		Crit,
		CritPow,
		Def,
		Gui,
		HP,
		Luck,
		Men,
		None,
		Pow,
		Pro,
		Res,
		Spe,
		Tec,
	}

	/// <summary>
	/// All = 0 is the default stat, and None sits deep in the list rather than first. Same-named
	/// members in StatChangeType carry different numbers.
	/// </summary>
	[Serializable]
	public enum StatType
	{
		All,
		CurHP,
		MaxHP,
		CurPower,
		MaxPower,
		HPRegen,
		Initiative,
		AttackPower,
		Armor,
		SpellPower,
		SpellResist,
		CritRating,
		CritModifier,
		LuckRating,
		PowerRegen,
		Dodge,
		HigherPower,
		BitterRating,
		CounterRating,
		PhysicalPenetrate,
		MagicalPenetrate,
		ParryRating,
		PhysicalMastery,
		ElementalMastery,
		MarksmanshipMastery,
		NatureMastery,
		ShadowMastery,
		HolyMastery,
		PrimalMastery,
		SpritMastery,
		PowerConsumption,
		Toughness,
		MezResist,
		ParryModifier,
		MaxHpPercent,
		MaxPowerPercent,
		PowerRegenPercent,
		AttackModifier,
		EnhanceEarningGold,
		EnhanceEarningExp,
		AdditionalHealOfOthersByHealSkillEnhanceRate,
		AttackModifierDex,
		AttackModifierGut,
		AttackModifierHeal,
		AttackModifierInt,
		AttackModifierLuk,
		AttackModifierSpr,
		AttackModifierStr,
		AttackModifierUnique,
		AttackModifierVit,
		bleeding_duration_rate,
		blind_duration_rate,
		BlockRatingRatio,
		boss_attack,
		boss_damage,
		ChangeSkillCoolTimeBeforeUseUltimateSkillEnhanceRate,
		control_duration_rate_spell,
		CreateDamageSelfHP,
		CritResist,
		CRITICAL_RELIEF,
		CriticalDamageReductionRate,
		CriticalResistRateBreak,
		dark_resist,
		DebuffResistance,
		DecreaseDamageEnhance,
		DecreaseUseStaminaRateOfMoonLightSweepEnhance,
		DECRIT_PROB,
		DodgeRatingRatio,
		EvadeEnhance,
		exp_increase,
		gold_increase,
		IgnorDefence,
		IgnorResist,
		IncreaseDamageEnhance,
		IncreaseHealEnhance,
		IncreaseStatEnhance,
		knockback_duration_rate,
		MagicCritProb,
		MagicResistBlock,
		MagicResistBreak,
		MASTERY_POINT,
		MIN_ELE_ATK,
		MIN_HOLY_ATK,
		MIN_MAGIC_AMP,
		MIN_NATURE_ATK,
		MIN_PRIMAL_MAGIC_ATK,
		MIN_PROJECTILE_ATK,
		MIN_SHADOW_ATK,
		MOVE_SPEED,
		move_speed_boss,
		None,
		PhysicCritProb,
		PhysicResist,
		PowerCostReductionRate,
		RaiserSkillBonus,
		READY_TIME,
		ShieldHP,
		SKILL_ACC,
		skill_recover_time,
		SpellHealerResist,
		SpellPunisherBonus,
		stun_duration_rate,
		TrueDamage,
		WEIGHT_DOWN,
		ACC_POINT,
		ATK_POINT,
		ATK_POWER,
		AtkOrSpell,
		DEF_POINT,
		DEF_RATE,
		DODGE_RATE,
		HP_POINT,
		MATK_POINT,
		MDEF_POINT,
		PVP_HP,
		PVP_MATK_POINT,
		PVP_SP_REGEN,
		SP_REGEN,
	}

	[Serializable]
	public enum StaticDataCategory
	{
		configInfo,
		charInfo,
		skillInfo,
		dungeonInfo,
		abyssDungeonInfo,
		itemInfo,
		artInfo,
		shopInfo,
		raidInfo,
		tutorialInfo,
		achievementInfo,
		skillEffectInfo,
		broadcastConfigInfo,
		langInfo,
		chapterTitleInfo,
		defaultGraphicQuality,
		guildInfo,
		exploreInfo
	}

	/// <summary>
	/// configInfo = 0 is the default. Names shared with StaticDataCategory and LangStringType carry
	/// different numbers: skillInfo is 21 here, 2 in StaticDataCategory and 3 in LangStringType.
	/// Conversions between these enums must therefore go by name, not by value.
	/// </summary>
	[Serializable]
	public enum StaticDataType
	{
		configInfo,
		configCharacterEnhance,
		initInfo,
		characterInfo,
		additionalGrinding,
		guardian,
		assassin,
		wizard,
		cleric,
		ranger,
		druid,
		paladin,
		berserker,
		reaver,
		warlock,
		illusionist,
		mystic,
		brigand,
		bard,
		defiler,
		monk,
		skillInfo,
		skillOnActiveInfo,
		skillContinuousInfo,
		skillOnPassiveInfo,
		skillFeatureInfo,
		skillConditionInfo,
		modelInfo,
		monsterFormationInfo,
		characterSoundInfo,
		atlasInfo,
		atlasMatchInfo,
		unitInfo,
		unitPatternInfo,
		unitPatternPhaseInfo,
		mapInfo,
		dungeonGroupInfo,
		termDungeonGroupInfo,
		periodicDungeonGroup,
		heroicDungeonGroupInfo,
		tierDungeonGroupInfo,
		dungeonInfo,
		heroicDungeonInfo,
		termDungeonInfo,
		periodicDungeonInfo,
		abyssDungeonInfo,
		tierDungeonInfo,
		stageInfo,
		heroicStageInfo,
		termStageInfo,
		periodicStageInfo,
		abyssStageInfo,
		tierStageInfo,
		monsterPresetInfo,
		dungeonBGInfo,
		rankingRewardInfo,
		tRankingRewardInfo,
		rankingInfo,
		rewardSetInfo,
		tRankingRewardSetInfo,
		bossRaidRewardSetInfo,
		equipInfo,
		skillScrollInfo,
		skillExpTable,
		equipGradeInfo,
		equipEnhanceInfo,
		equipEnhanceInfoS2,
		itemInfo,
		jewelInfo,
		setInfo,
		guildBlessingInfo,
		blessingInfo,
		enchanceStatInfo,
		equipBonusStatInfo,
		shopProductGemInfo,
		shopTokenEquip,
		shopGachaPriceInfo,
		shopCharacterPriceInfo,
		shopCharacterSellInfo,
		shopTokenTierText,
		shopFPointSkill,
		shopFPointItem,
		shopFPointRelic,
		shopGemSkill,
		shopGemEquip,
		shopGemRelic,
		shopProductEtcInfo,
		shopGoldGachaInfo,
		shopGoldPriceInfo,
		shopTicketSetInfo,
		shopStaminaPotionInfo,
		shopPackageInfo,
		shopBossRaidInfo,
		raidDungeonInfo,
		raidStageInfo,
		bossRaidDungeonInfo,
		bossRaidStageInfo,
		vipBonusInfo,
		vipRewardInfo,
		tutorialInfo,
		instantTutorialInfo,
		achievementInfo,
		achievementStepInfo,
		featInfo,
		equipGachaLevelInfo,
		castingEffectObjectInfo,
		areaEffectObjectInfo,
		statusEffectObjectInfo,
		attackedEffectObjectInfo,
		projectileEffectObjectInfo,
		cameraEffectObjectInfo,
		gameSpeedEffectObjectInfo,
		dungeonBGColorEffectObjectInfo,
		guideInfo,
		broadcastListInfo,
		langInfo,
		langSkillInfo,
		loginReward,
		chapterTitleInfo,
		defaultGraphicQuality,
		configinfoArray,
		abyssBGInfo,
		abyssRankingRewardInfo,
		abyssRewardSetInfo,
		scrollSynthesis,
		guildConfig,
		guildMark,
		guildPolicy,
		guildEXP,
		guildRaidGroup,
		guildRaidDungeon,
		guildRaidStageInfo,
		guildRaidRewardInfo,
		guildRankingRewardInfo,
		guildAuthority,
		guildLanguage,
		guildContribution,
		guildBenefit,
		guildMissionInfo,
		guildMissionStepInfo,
		guildPersonalMissionInfo,
		guildPersonalMissionStepInfo,
		guildShop,
		guildAchievementInfo,
		guildAchievementStepInfo,
		subStoryDungeonGroupInfo,
		subStoryDungeonInfo,
		subStoryStageInfo,
		presetCharaInfo,
		statValue,
		skinInfo,
		characterModelInfo,
		relicInfo,
		relicEnhanceInfo,
		smeltInfo,
		smeltStatInfo,
		smeltResetInfo,
		exploreInfo,
		luxuryInfo,
		luxuryAdvanceInfo,
		equipSubTypeInfo,
		soulStoneInfo,
		soulStoneStackCountInfo
	}

	/// <summary>
	/// Values are explicit in gaps of ten, and each unnumbered member adds one: Casting 101 gives
	/// CastingComplete 102, and Confuse 271 leads into the explicit 272 to 274. No member is 0, so
	/// an unset code has no name and ToString returns "0".
	/// </summary>
	[Serializable]
	public enum StatusEffectCode
	{
		Casting = 101,
		CastingComplete,
		Channeling = 111,
		ChannelingActivate,
		Disapear = 201,
		Banish = 211,
		Stun = 221,
		NoAction = 231,
		Blind = 241,
		Silence = 251,
		DisableAttack = 261,
		Confuse = 271,
		CancelCast = 272,
		CodeMezChaos = 273,
		Interrupt = 274,
	}

	[Serializable]
	public enum TargetAliveType
	{
		None,
		All,
		Alive,
		Available,
		Dead,
		DieAndNoCreate,
	}

	[Serializable]
	public enum TargetRelationType
	{
		None,
		All,
		Friend,
		Enemy,
		Self,
		Dynamic,
	}

	[Serializable]
	public enum TargetType
	{
		None,
		Targeting,
		All,
		Random,
		Protector,
		Self,
		WHOLE_UNIT_CHOOSE,
	}

	/// <summary>
	/// There is no None member, so an unset condition is NoStunnedTarget (0).
	/// </summary>
	[Serializable]
	public enum TargetingConditionType
	{
		NoStunnedTarget,
		LinkedTargetsTarget,
		CheckFor_Hit_Me,
		CheckFor_You_Hit_Me,
	}

	/// <summary>
	/// Target = 0 is the default taunt type.
	/// </summary>
	[Serializable]
	public enum TauntType
	{
		Target,
		Caster
	}
}
