/*
 * Declares the enumerations used across the Corgi namespace for combat actions and effects, combat
 * events and logs, aggro, characters, dialogs, rendering layers, dungeon rankings and server
 * result codes. It holds no methods or state; other code reads and compares these values. Most
 * enums take implicit values counted from 0 in declaration order. Inserting, removing or
 * reordering a member therefore shifts the number of every member after it, which changes the
 * meaning of any value already kept or exchanged as a number. Members given explicit numbers keep
 * them whatever their position.
 */
using System;
using ProtoBuf;

namespace Corgi
{
	/// <summary>
	/// Values run from None at 0 to Timeline at 16. The number in a member's name is not its value:
	/// Blank5 is 5, but Blank10 is 6 and Active1 is 8.
	/// </summary>
	public enum ActionActivateType
	{
		None,
		Active,
		Passive,
		Toggle,
		Channeling,
		Blank5,
		Blank10,
		ACTIVE_COMBO,
		Active1,
		Active2,
		CONDITION,
		HIDDEN,
		PASSIVE_TRIGGER,
		PassiveCasting,
		PassiveTiming,
		Reserving,
		Timeline,
	}

	/// <summary>
	/// Values run from Skip at 0 to ActionEnd at 7, so ActionEnd equals the count of members before
	/// it, Skip through Relic.
	/// </summary>
	public enum ActionIndexType
	{
		Skip,
		Attack,
		Skill0,
		Skill1,
		Skill2,
		Hold,
		Relic,
		ActionEnd,
	}

	/// <summary>
	/// Over is 0, so a field of this type that was never assigned reads as Over rather than Doing
	/// or Error.
	/// </summary>
	public enum ActionProgress
	{
		Over,
		Doing,
		Hold,
		Error,
		STAGE_OVER,
	}

	/// <summary>
	/// DispelBuff is 14 here but 9 in ActiveEffectType, so casting between enums that share member
	/// names by number lands on a different member.
	/// </summary>
	public enum ActionResultType
	{
		Skip,
		UseSkill,
		Luck,
		Damage,
		Heal,
		RestorePower,
		Revive,
		Continuous,
		Die,
		Casting,
		CastingCancel,
		BuffRemove,
		DebuffRemove,
		AbsorbDamage,
		DispelBuff,
		DispelDebuff,
		Immune,
		Etc,
		BaseAttack,
		Expired,
		RemoveAllContinuous,
		RemoveContinuous,
		RemoveRandomContinuous,
	}

	/// <summary>
	/// Ready is 0, the value an unassigned field of this type holds.
	/// </summary>
	public enum ActionState
	{
		Ready,
		Casting,
		Start,
	}

	public enum ActionType
	{
		None,
		Hold,
		Skip,
		Attack,
		Skill,
		SkillInst,
		ACTIVE,
		Buff,
		Debuff,
		DebuffEffect,
		Etc,
		SUPPORT,
		Ultimate,
	}

	/// <summary>
	/// Caster, not None, is 0, and None is 1, so an unassigned field reads as Caster.
	/// </summary>
	public enum ActiveAggroTargetType
	{
		Caster,
		None,
		Self,
		Attacker,
		OriginCaster,
		OriginUnit,
		Target,
	}

	public enum ActiveAmountType
	{
		None,
		Physical,
		Magical,
	}

	/// <summary>
	/// Values run from None at 0 to Active at 37. For example, DispelBuff is 9 and Interrupt is 31.
	/// </summary>
	public enum ActiveEffectType
	{
		None,
		InstantDamage,
		DamageCurHPPercent,
		DamageMaxHPPercent,
		DamageCurPowerPercent,
		InstantHeal,
		InstantAggro,
		DrainHPDamagePercent,
		Resurrection,
		DispelBuff,
		DispelDebuff,
		DispelContinuous,
		DispelSelfContinuous,
		DispelOwnContinuous,
		DispelMez,
		HealMaxHPPercent,
		HealDamagePercent,
		InstantKill,
		AggroPercent,
		AggroPercentOnMe,
		AggroCurTarget,
		ReduceCooldown,
		ReduceCooldownSelf,
		ReduceCooldownAll,
		ResetCooldown,
		ReflectDamage,
		ResetAggroList,
		SwitchAggro,
		RestorePower,
		RestoreCurPowerPercent,
		RestorePowerRegenPercent,
		Interrupt,
		Infection,
		ResetContinuous,
		ConsumePower,
		DamageSkillOutput,
		HealSkillOutput,
		Active,
	}

	/// <summary>
	/// Critical is the only member and is 0, so every default value of this type is Critical.
	/// </summary>
	public enum ActiveSkillConditionType
	{
		Critical,
	}

	public enum AdditionalSkillTargetType
	{
		None,
		Sequential,
		ActionTarget,
		Self,
	}

	/// <summary>
	/// None is -1 so that Green starts at 0.
	/// </summary>
	public enum AggroState
	{
		None = -1,
		Green,
		Orange,
		Red,
		/// <summary>
		/// The explicit 3 is one past Red at 2. A member added after Red without its own number
		/// would also get 3 and share Universal's value.
		/// </summary>
		Universal = 3,
	}

	public enum Axis
	{
		X,
		Y,
		Z,
	}

	public enum BannerType
	{
		StageStart,
		DungeonFinish,
		GameOver,
	}

	public enum BlessingProductType
	{
		Unkown,
		Blessing,
		GuildBlessing,
	}

	/// <summary>
	/// Unkown is 0, so an unassigned field of this type reads as Unkown.
	/// </summary>
	public enum BlessingType
	{
		Unkown,
		EnhanceEarningExp,
		EnhanceMaxHP,
		EnhanceDamage,
		EnhanceGuildRaidMaxHP,
		EnhanceGuildRaidHealReceived,
		EnhanceGuildRaidDamage,
		EnhanceGuildRaidArmor,
		TITLE,
	}

	public enum BroadcastParamType
	{
		User,
		Dungeon,
		Feat,
		Equip,
		Skill,
		Guild,
		Achievement,
		Relic,
	}

	/// <summary>
	/// Because no member is 0, an unassigned field of this type matches no named member, and
	/// converting it to a string gives "0".
	/// </summary>
	public enum BroadcastType
	{
		/// <summary>
		/// Starts at 1, so 0 is not a valid broadcast type.
		/// </summary>
		AdminText = 1,
		FirstCleared,
		RankingChange1st,
		FinishRanking,
		FeatCleared1,
		GetFableEquipment,
		GetMasterScroll,
		GuildAchievementCleared1,
		GetRelic,
	}

	public enum CameraEffectType
	{
		None,
		ZoomInOnTarget,
		ZoomOutFromTarget,
		CameraShake,
		Loop,
	}

	/// <summary>
	/// Values run from Hp at 0 to LuckRating at 6.
	/// </summary>
	public enum CharEnhanceStat
	{
		Hp,
		AttackPower,
		Armor,
		SpellPower,
		SpellResist,
		CritRating,
		LuckRating,
	}

	public enum CharEnhanceType
	{
		Training,
		Stat,
		CHARENAHNECETYPE_GEM,
	}

	public enum CharModelDialogType
	{
		StoryView,
		PartyView,
	}

	public enum CharRoleType
	{
		/// <summary>
		/// None is -1 and Tank is 0, so an unassigned field reads as Tank rather than None. Support
		/// is 3, and Universal is explicitly 4, one past it.
		/// </summary>
		None = -1,
		Tank,
		Dealer,
		Heal,
		Support,
		Universal = 4,
	}

	/// <summary>
	/// Grade_Start and Grade_End are aliases for the bounds, letting loops run from Grade_0 to
	/// Grade_3 inclusive.
	/// </summary>
	public enum CharacterGrade
	{
		Grade_0 = 0,
		Grade_1,
		Grade_2,
		Grade_3,
		/// <summary>
		/// Grade_Start and Grade_0 share the value 0, and Grade_End and Grade_3 share 3, so
		/// converting those numbers back to a name can yield either alias.
		/// </summary>
		Grade_Start = Grade_0,
		Grade_End = Grade_3,
		/// <summary>
		/// C at 4 and Universal at 5 lie past Grade_End at 3, so a loop bounded by Grade_End never
		/// reaches them.
		/// </summary>
		C = 4,
		Universal = 5,
	}

	/// <summary>
	/// Values are spaced by 10, and combat slots sit at 100 and up; Combat1 through Combat3 step by
	/// 10 from Combat0.
	/// </summary>
	public enum CharacterModelCameraType
	{
		Main = 0,
		Friend = 10,
		Combat0 = 100,
		Combat1 = 110,
		Combat2 = 120,
		Combat3 = 130,
	}

	public enum CharacterModelType
	{
		Normal = 0,
		SameCharacter = 10,
		Flagship = 20,
		Tutorial = 30,
		Combat = 40,
		/// <summary>
		/// From Combat at 40 onward, values step by 1 instead of 10: CHARACTER_BONUS is 41 and User
		/// is 44.
		/// </summary>
		CHARACTER_BONUS = 41,
		EVOLUTION_CAM = 42,
		INVENTORY = 43,
		User = 44,
	}

	/// <summary>
	/// Values are explicit because this enum is parsed from config names and stored numerically.
	/// All is 99, outside the class range 1 to 16.
	/// </summary>
	public enum CharacterType
	{
		None = 0,
		Guardian = 1,
		Assassin = 2,
		Wizard = 3,
		Cleric = 4,
		Ranger = 5,
		Druid = 6,
		Paladin = 7,
		Berserker = 8,
		Reaver = 9,
		Warlock = 10,
		Illusionist = 11,
		Mystic = 12,
		Brigand = 13,
		Bard = 14,
		Defiler = 15,
		Monk = 16,
		All = 99,
		QuestNewComer = 100,
		WARRIOR = 101,
		Worker = 102,
	}

	public enum CharacterVoiceType
	{
		None,
		Flagship,
		Touch,
		TouchRepeat,
		Dead,
		NoPower,
		CoolDown,
		ActiveLuck,
		guildRaidBuff,
		CHARACTER_VOICE_REVIVE,
		COMBAT_ATTACK,
		COMBAT_BIRTH,
		DUNGEON_SKILL,
		UNLOCK,
	}

	/// <summary>
	/// Explicit numbers make up the server result contract shared with the client. New codes should
	/// take fresh values and leave existing ones alone. UnknownError is 0 and Ok is 1, so a zero
	/// default does not read as success.
	/// </summary>
	public enum CodeType
	{
		UnknownError = 0,
		Ok = 1,
		Error = 2,
		Exception = 3,
		NotFound = 4,
		InvalidParameter = 5,
		NotYours = 6,
		InvalidAuth = 7,
		TimestampError = 8,
		NonceError = 9,
		NoAuthToken = 10,
		SignatureError = 11,
		Restriction = 12,
		UserNotExists = 13,
		DuplicatedName = 14,
		DuplicatedHiveUser = 15,
		BannedWord = 16,
		BannedChar = 17,
		NotEnoughStamina = 18,
		InventoryFull = 19,
		NoMoreFreeStamina = 20,
		NoMoreSkillBoost = 21,
		NoMoreEquipBoost = 22,
		DupChar = 23,
		DupEnterHeroicDungeon = 24,
		TooShortTime = 25,
		AlreadyFriend = 26,
		AlreadyRequest = 27,
		AlreadyRequested = 28,
		FriendMax = 29,
		FriendRequestedMax = 30,
		DungeonClosed = 31,
		BindToRaid = 32,
		MaxUserForRaid = 33,
		RaidIsDone = 34,
		Unknown = 35,
		Locked = 36,
		NotEnoughGem = 37,
		RepackageDetect = 38,
		GemBlocked = 39,
		AlreadyBuy = 40,
		FriendFriendMax = 41,
		InventoryMax = 42,
		FriendExpandMax = 43,
		NotMyReceipt = 44,
		InvalidTransactionId = 45,
		AlreadyProcessedTransaction = 46,
		AlreadyHasMonthly = 47,
		/// <summary>
		/// TempError01 to TempError10 take 48 to 57, so TempErrorNN equals 47 + NN. For example,
		/// TempError05 is 52.
		/// </summary>
		TempError01 = 48,
		TempError02 = 49,
		TempError03 = 50,
		TempError04 = 51,
		TempError05 = 52,
		TempError06 = 53,
		TempError07 = 54,
		TempError08 = 55,
		TempError09 = 56,
		TempError10 = 57,
		AlreadyHasGuild = 58,
		MustSomeDayPassedForGuild = 59,
		MustClearNormalDungeonForGuild = 60,
		InvalidGuildName = 61,
		DuplicateGuildName = 62,
		NotEnoughGold = 63,
		GuildAlreadyRequest = 64,
		AlreadyJoinedGuild = 65,
		GuildAlreadyInvite = 66,
		GuildMaxMember = 67,
		GuildMaxMemberInvite = 68,
		GuildNotExists = 69,
		NoGuildAuth = 70,
		NoMoreOfficer = 71,
		MaxTryCount = 72,
		GuildQueryInvalid = 73,
		CannotExitCaption = 74,
		CannotExitCosRaid = 75,
		GuildRaidAlreadyDeclare = 76,
		GuildRaidIsGiveUp = 77,
		GuildRaidIsSuccess = 78,
		GuildRaidIsFailed = 79,
		NoGuildMember = 80,
		GuildMaxStoreCount = 81,
		AlreadyGotGuildReward = 82,
		NotAccomplishedMission = 83,
		ProductNotYet = 84,
		ProductFinished = 85,
		NoProductInfo = 86,
		GuildRaidMaxSuccess = 87,
		NoAuthChangeNickname = 88,
		OverVipLimit = 89,
		CanJoinTwice = 90,
		CanOpenBossRaid = 91,
		BossRaidIsDone = 92,
		BossRaidSummonNoGuild = 93,
		BossRaidSummonCount = 94,
		BossRaidParticipateCount = 95,
		BossRaidChargeCount = 96,
		RaidMaxMemberError = 97,
		/// <summary>
		/// Reserved blocks of ten: 98 to 107 for the reconnect group and 108 to 117 for the OK-only
		/// group.
		/// </summary>
		ReconnectTempError0 = 98,
		ReconnectTempError1 = 99,
		ReconnectTempError2 = 100,
		ReconnectTempError3 = 101,
		ReconnectTempError4 = 102,
		ReconnectTempError5 = 103,
		ReconnectTempError6 = 104,
		ReconnectTempError7 = 105,
		ReconnectTempError8 = 106,
		ReconnectTempError9 = 107,
		/// <summary>
		/// OKOnlyTempErrorN equals 108 + N and ReconnectTempErrorN equals 98 + N. For example,
		/// OKOnlyTempError3 is 111 and ReconnectTempError3 is 101.
		/// </summary>
		OKOnlyTempError0 = 108,
		OKOnlyTempError1 = 109,
		OKOnlyTempError2 = 110,
		OKOnlyTempError3 = 111,
		OKOnlyTempError4 = 112,
		OKOnlyTempError5 = 113,
		OKOnlyTempError6 = 114,
		OKOnlyTempError7 = 115,
		OKOnlyTempError8 = 116,
		OKOnlyTempError9 = 117,
		/// <summary>
		/// Numbering continues without a gap after the OK-only block, which ends at 117.
		/// </summary>
		REQUEST_FAIL_RECONNECT = 118,
		BACK_REQUEST_ERROR = 119,
		ACCESS_DENIED = 120,
		TERMINATED_GAME_MASTER = 121,
		BAD_USER = 122,
		CHECK_UPDATE_ERR_INVAL_PRODUCT = 123,
		INVALID_FRIENDNO = 124,
		NOT_FRIEND_STATUS = 125,
		FRIEND_STRING_SEND_ADD_LIMIT = 126,
		DB_ERROR_INSERT_PROTO = 127,
		INVALID_EXCHANGE_ITEM = 128,
		LIMIT_EXCHANGE_ITEM = 129,
		PARAMS_REQUIRE_NOTNULL = 130,
		USER_AIRBITLIMIT_EXCHANGE = 131,
		INVALID_EXCHANGE_CONDITION = 132,
		FAIL_IAP_VERIFYR_RECEIPT_NOT_FOUND = 133,
		HIVE_INVALID_RECEIPT = 134,
		FAIL_IAP_INAPP_NOT_BUY = 135,
		FAIL_IAP_INAPP_ALREADY_BUY = 136,
		CANNOT_CHALENGE_CLEARED_DUNGEON = 137,
		INVALID_CONTENT = 138,
		CANNOT_CONNECT_HIVE_SERVER = 139,
		HIVE_EXCEPTION_REQUEST = 140,
		HIVE_REQUEST_TIMEOUT = 141,
		HIVE_REQUEST_TIMEOUT_OVER = 142,
		NOT_VERIFIED_PURCHASE = 143,
		HIVE_CANNOT_SENDGIFT_NOFRIEND = 144,
		INVALID_NICKNAME = 145,
		CANNOT_JOIN_FOR_SOMETIME = 146,
		CANNOT_JOIN_BUSINESS_HOUR = 147,
		CANNOT_JOIN_DAY_OF_WEEK = 148,
		DB_CANNOT_JOIN_ONE_HOUR = 149,
		INVALID_TOKEN = 150,
		INVALID_ACCESSTOKEN = 151,
		INVALID_BATTLE_TOKEN = 152,
		HIVE_ADD_GUILD_MEMBER_EXCEPTION = 153,
		TIME_ADJUST_ERROR = 154,
		REQUEST_FAIL_GOTOTITLE = 155,
		CODE_TYPE_RC_ERROR_RETURN_TO_TITLE = 156,
		CODE_TYPE_RC_ERROR_USER_IS_BANNED = 157,
		CODE_TYPE_RC_ERROR_USER_IS_BLOCKED = 158,
		CODE_TYPE_RC_ERROR_USER_IS_MUTED = 159,
		CODE_TYPE_RC_ERROR_USER_ALREADY_EXISTS_USER_ID = 160,
		ERROR_GUILD_NO_INVITE = 161,
		ERROR_GUILD_RAID_NOT_START = 162,
		ERROR_TIMEOUT = 163,
		GUILD_RAID_1156 = 164,
		/// <summary>
		/// SystemError at 165 is the highest code, so the next unused value is 166.
		/// </summary>
		SystemError = 165,
	}

	/// <summary>
	/// Values are implicit, starting at OnEnterDungeon as 0. A member added in the middle renumbers
	/// every event after it, including UNIT_CHANGE_EFFECT at the end.
	/// </summary>
	public enum CombatEventType
	{
		OnEnterDungeon,
		OnFinishDungeon,
		OnEnterStage,
		OnFinishStage,
		OnContinue,
		OnEnterCombat,
		OnPassive,
		OnTurn,
		OnCasterTurn,
		OnFinishTurn,
		OnContinuousLive,
		OnLuck,
		OnTurnLucky,
		OnAction,
		OnValuableAction,
		OnSkip,
		OnAttack,
		OnSkill,
		OnSkillDamage,
		OnSkillHeal,
		OnRevive,
		OnStartCasting,
		OnCancelCasting,
		OnSpendDuration,
		OnActiveHit,
		OnAttackHit,
		OnCriticalHit,
		OnBeingPreHit,
		OnBeingHit,
		OnBeingHitAlways,
		OnBeingPhysicalHit,
		OnBeingMagicalHit,
		OnHealed,
		OnHealedMaxHP,
		OnHealedSelf,
		OnDispel,
		OnImmune,
		OnResist,
		OnEnter,
		OnDurationOver,
		OnMaxStack,
		OnExit,
		OnBreak,
		OnMez,
		OnDead,
		OnDeadSelf,
		OnDeadSalvation,
		OnOtherDead,
		OnFriendDead,
		OnLinkedDead,
		OnDeadAlmost,
		OnDeadCompletely,
		OnKill,
		OnPhaseSwitch,
		OnSwitchAggro,
		OnNearDeath,
		/// <summary>
		/// The numbers in OnNearDeath10 through OnNearDeath40 are part of the names only. Their
		/// values are the consecutive integers that follow OnNearDeath.
		/// </summary>
		OnNearDeath10,
		OnNearDeath20,
		OnNearDeath30,
		OnNearDeath40,
		OnSwitchEnter,
		OnSwitchExit,
		OnGuildRaidJoin,
		OnHold,
		OnBitter,
		OnCounter,
		OnRelic,
		OnParry,
		OnCasterTurnOver,
		OnCasterPhaseOver,
		UpdateStat,
		RemoveAccessoryItem,
		ACTIVE_CURRENT,
		ACTIVE_SUCCESS,
		COMBO_MELEE_SUCCESS,
		COMBO_RANGED_SUCCESS,
		SUPPORT_SUCCESS,
		CONTRIBUTE_ON_ACTIVE,
		UNIT_CHANGE_EFFECT,
	}

	/// <summary>
	/// Under is 0, so an unassigned comparison reads as Under.
	/// </summary>
	public enum CompareType
	{
		Under,
		Over,
		Equal,
	}

	public enum ContinuousGroupType
	{
		None,
		IncMaxHP,
		Bleed,
		IronSkin,
		Salvation,
		/// <summary>
		/// ContinuousGroup01 is 5, so ContinuousGroupNN equals NN + 4. For example,
		/// ContinuousGroup10 is 14.
		/// </summary>
		ContinuousGroup01,
		ContinuousGroup02,
		ContinuousGroup03,
		ContinuousGroup04,
		ContinuousGroup05,
		ContinuousGroup06,
		ContinuousGroup07,
		ContinuousGroup08,
		ContinuousGroup09,
		ContinuousGroup10,
	}

	/// <summary>
	/// None is 0, and the fonts follow from AbsorbFont at 1 to PowerFont at 9.
	/// </summary>
	public enum CorgiBitmapFontType
	{
		None,
		AbsorbFont,
		DamageFont,
		CriticalDamageFont,
		HealFont,
		CriticalHealFont,
		HitFont,
		CriticalHitFont,
		FloorFont,
		PowerFont,
	}

	/// <summary>
	/// The values are engine layer indices in the 0 to 31 range, and the gaps are layers not named
	/// here. NullLayer is -1 and lies outside that range.
	/// </summary>
	public enum CorgiLayer
	{
		NullLayer = -1,
		Default = 0,
		MonsterModelLayer = 8,
		MonsterUILayer = 10,
		InvisibleLayer = 11,
		SideLetterBoxLayer = 12,
		CharacterLayer = 15,
		GameFinishCharacterLayer = 16,
		BelowUILayer = 19,
		UILayer = 20,
		AboveUICharacterLayer = 21,
		CharacterModelLayer = 22,
		GlobalUILayer = 23,
		StoryLayer = 24,
		EffectLayer = 25,
		AboveEffectUILayer = 26,
		TutorialUILayer = 27,
		TutorialMonsterModelLayer = 28,
		TutorialCharacterLayer = 29,
		TopUILayer = 30,
		TopLayer = 31,
	}

	/// <summary>
	/// SL_LevelN equals N + 1, so Default at 0 sorts below every level.
	/// </summary>
	public enum CorgiSortingLayer
	{
		Default = 0,
		SL_Level0 = 1,
		SL_Level1 = 2,
		SL_Level2 = 3,
		SL_Level3 = 4,
		SL_Level4 = 5,
		SL_Level5 = 6,
		SL_Level6 = 7,
		SL_Level7 = 8,
		SL_Level8 = 9,
		SL_Level9 = 10,
	}

	public enum CriteriaType
	{
		Self,
		Caster,
		Target,
		Attacker,
		AggroTarget,
	}

	/// <summary>
	/// None is 0, so an answer field that was never set reads as None rather than any button.
	/// </summary>
	public enum DialogAnswerType
	{
		None,
		OK,
		Yes,
		No,
		Cancel,
		Abort,
		Retry,
		Ignore,
		Unknown,
		Reconnect,
		Disconnected,
	}

	public enum DialogSubType
	{
		Default,
		ConfirmNormalSet,
		ConfirmSlot1Set,
		ConfirmSlot10Set,
		ConfirmPackageItemBuy,
		ConfirmSubscriptionInfo,
		ItemList,
		EquipEnhanceConfirm,
		Image,
	}

	/// <summary>
	/// OKOnly is 0, so an unassigned dialog type reads as OKOnly.
	/// </summary>
	public enum DialogType
	{
		OKOnly,
		OKCancel,
		AbortRetryIgnore,
		YesNoCancel,
		YesNo,
		RetryCancel,
		Retry,
		Reconnect,
		DisabledOKCancel,
	}

	public enum DropItemDialogType
	{
		InCombat,
		Finish,
		GameOver,
	}

	/// <summary>
	/// None is 0 and sits below Normal at 1. A and DIFF_B follow Legendary at 4 and 5.
	/// </summary>
	public enum DungeonGrade
	{
		None,
		Normal,
		Heroic,
		Legendary,
		A,
		DIFF_B,
	}

	public enum DungeonJoinRelation
	{
		None,
		Friend,
		Suggest,
	}

	/// <summary>
	/// EnterDungeon, not None, is 0; None is 63. An unassigned log type therefore reads as
	/// EnterDungeon.
	/// </summary>
	public enum DungeonLogType
	{
		EnterDungeon,
		EnterStage,
		FinishStage,
		EnterTurn,
		FinishTurn,
		ActionOrder,
		OnEvent,
		PhaseSwitch,
		Continue,
		PreAction,
		DoAction,
		CompleteCasting,
		CancelCasting,
		Channeling,
		PreActionOnMez,
		Damage,
		DamageByContinuous,
		CriticalDamage,
		CriticalDamageByContinuous,
		Heal,
		HealByContinuous,
		CriticalHeal,
		CriticalHealByContinuous,
		DrainHP,
		RestorePower,
		Continuous,
		Die,
		Dispel,
		DispelBuff,
		DispelDebuff,
		Revive,
		Passive,
		SwitchAggro,
		Interrupt,
		BuffRemove,
		DebuffRemove,
		AbsorbDamage,
		Immune,
		ResistContinuous,
		Luck,
		Dummy,
		SwitchCharacter,
		RaidJoin,
		Blessing,
		Parry,
		Bitter,
		Counter,
		BaseAttack,
		BaseAttacked,
		ClonePassiveSkill,
		ConsumePower,
		Critical,
		CriticalAttacked,
		CriticalHealAttacked,
		DamageHP,
		Dungeon_Skill_NotImplemented,
		HealAttacked,
		HealHP,
		LEVEL_UP,
		MagicAbsorb,
		MagicMonster,
		MagicPlayer,
		MASTER,
		/// <summary>
		/// None sits in the middle of the list at 63, so adding any member above it changes its
		/// value.
		/// </summary>
		None,
		ON_PASSIVE_USED,
		PhysicalAbsorb,
		PhysicalMonster,
		PhysicalPlayer,
		Recover,
		REWARD_NEVER_SURRENDER,
		REWARD_NEVER_SURRENDER_EX,
		SafetyShield,
		SkillCompProc,
	}

	/// <summary>
	/// None is 0, the value of an unassigned ranking state.
	/// </summary>
	public enum DungeonRankingState
	{
		None,
		Current,
		Finished,
		Prev,
	}

	/// <summary>
	/// Values 101 and up are kept apart from the basic types 0 to 3.
	/// </summary>
	public enum DungeonRankingType
	{
		/// <summary>
		/// Turn is 0, so an unassigned ranking type reads as Turn.
		/// </summary>
		Turn = 0,
		Equip = 1,
		Time = 2,
		Floor = 3,
		Guerilla = 101,
		Raid = 102,
		Helper = 103,
		Gold = 104,
		Score = 105,
		Combo = 106,
		Point1 = 107,
		Point2 = 108,
	}
}
