/*
 * Runs the combat scene. A coroutine state machine reads DungeonManager's dungeon state in a loop,
 * calls the matching step (enter stage, pre-action, monster and player actions, finish stage,
 * finish, reward, game over) and plays that step's last combat log through the unit, skill-slot,
 * turn-list and camera widgets before looping again. Player input comes through click handlers
 * that fill activeSkill, activeActionIndex and activeTargetIndex and then set isPlayerActionOver,
 * which ends the wait in the player-action step. In raids and guild raids each turn's result is
 * also sent to the server, and the loop blocks until a reply callback clears _isRaidAction.
 * Dungeon-done, continue, give-up and raid requests go through CorgiClient, and their callbacks
 * are in this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;


namespace Corgi.UI
{
	/// <summary>
	/// Implements ICombatUIInterface, so combat log nodes that receive this object in ShowLog and
	/// ProcessEffect can call back to show effects, floating text and unit status. Character slots
	/// map to unit indices 0–3 and monster slots to 4–10. ShowTouchIndicator and OnClickUnit read
	/// target codes 11 and 12 as the whole or a random friendly side, and 21 and 22 as the whole or
	/// a random enemy side.
	/// </summary>
	public class CombatSceneManager : SceneManager, ICombatUIInterface 
	{
		/// <summary>
		/// Slot index of the base attack in _skillList and the skill bar. WaitForPlayerAction
		/// preselects it at the start of each player turn, and clicking a selected targeted skill
		/// again falls back to it.
		/// </summary>
		protected const int BASE_ATTACK_INDEX = 1;

		protected const float MONSTER_ACTION_DELAY = 1.0f;

		/// <summary>
		/// Number of frames CrtCheckFinishStage polls for every monster UI to report dead before
		/// the finish-stage step goes on anyway.
		/// </summary>
		protected const int CHECK_FINISH_STAGE_FRAME = 60;

		[SerializeField]
		protected CombatCamera					combatCamera;
		[SerializeField]
		protected GameObject 					dungeonBGContainer;

		/// <summary>
		/// Turn order portraits. They are keyed by unit index as a string and rebuilt by
		/// SetTurnList.
		/// </summary>
		public CombatOrderList					turnList;
		/// <summary>
		/// Monster slots, where slot index = unit index - 4 (unit 4 is slot 0).
		/// </summary>
		public MonsterCombatComponent[]			MonsterCombatComponentList;
		public UnitTouchIndicator				monsterAllTouchIndicator;
		/// <summary>
		/// Character slots, where slot index = unit index for units 0–3.
		/// </summary>
		public CharacterCombatComponent[]		CharacterCombatComponentList;
		public UIPanel							characterUIGroupPanel;
		public UnitTouchIndicator				characterAllTouchIndicator;
		/// <summary>
		/// Cover over the character side. ShowTouchIndicator fades its alpha to 1 when a skill
		/// offers only friendly targets and to 0 otherwise.
		/// </summary>
		public UISprite							characterEmphasizingCover;
		public CombatSkillSlotList				skillSlots;
		public GuildRaidSwitchCharacterPanel	guildRaidSwitchPanel;
		public GuildRaidJoinManager				guildRaidJoinManager;
		public GuildBlessPopup					guildBlessPopup;
		[SerializeField]
		protected StageBanner					stageBanner;
		[SerializeField]
		protected StageBanner					finalStageBanner;
		[SerializeField]
		protected TurnBanner					turnBanner;
		public UIButton							CombatCoverButton;
		public OneLineExplanation				oneLineExplanationUI;
		public GameObject 						SCTContainer;
		public GameObject						effectContainer;
		public MonsterItemDropEffect			itemDropEffect;
		public UILabel							itemDropCountLabel;
		public UILabel							stageProgressLabel;
		public CombatResultDialog				combatResultDialog;
		public DropInfoDialog					dropItemInfoDialog;
		public CombatUnitInfoDialog				combatUnitInfoDialog;
		public SkillStateMessagePopup			skillStateMessagePopup;
		CombatTestToolManager					combatTestTool;
		public RaidCombatInfoPanel				raidInfoPanel;
		[SerializeField]
		CombatSceneInteraction					combatSceneInteraction;
		[SerializeField]
		UIAbyssBG								m_abyssBG;
		UIButton								dropInfoButton;
		RaidTalkButton							raidTalkButton;
		CombatLogDialog							combatLogDialog;
		RaidTalkDialog							raidTalkDialog;
		RaidTalkLine							raidTalkLine;

		/// <summary>
		/// Skills of the character shown in the skill bar, one entry per slot and in slot order,
		/// with nulls kept. SetCharacterSkills rebuilds it, and ActivateSkill and
		/// OnPressingSkillButton index it by button ID.
		/// </summary>
		protected List<Skill> 					_skillList = new List<Skill>();
		/// <summary>
		/// Effect types that ShowSkillEffect has played since the last clear.
		/// WaitProcessCombatResult reads it to decide whether a monster's action animation plays,
		/// and clears it at its end.
		/// </summary>
		protected List<EffectType>				_curActionSkillEffectTypeList = new List<EffectType>();

		/// <summary>
		/// Skill selected in the bar. A second click on the same targeted skill is detected by
		/// comparing against it.
		/// </summary>
		Skill									activeSkill;
		/// <summary>
		/// Action index sent with the next action. It is the chosen skill's slot index, 6 for a
		/// relic, or -1 when nothing is chosen. SetTurnList resets it to -1.
		/// </summary>
		int										activeActionIndex;
		/// <summary>
		/// Unit index picked by OnClickUnit. It is -1 for whole-side targets.
		/// </summary>
		int										activeTargetIndex;
		/// <summary>
		/// Unit index of the character the action camera last focused. Starting at -1 lets the
		/// first character turn move the camera.
		/// </summary>
		int										_currentUnitIndex = -1;

		/// <summary>
		/// Keeps the WaitForCombat loop running. It is cleared in the FinishReward step and by a
		/// successful give-up reply.
		/// </summary>
		bool									isRunning;
		/// <summary>
		/// Set by a skill, relic or target choice. It ends the wait in WaitForPlayerAction.
		/// </summary>
		bool 									isPlayerActionOver;
		/// <summary>
		/// Set by the test hooks. It ends the wait in WaitForMonsterAction.
		/// </summary>
		bool 									isMonsterActionOver;
		/// <summary>
		/// While true, PrepareCombat and the monster-action step wait frame by frame before going
		/// on.
		/// </summary>
		bool 									isHoldCombat;
		/// <summary>
		/// Set by OnFinishDungeonReward. The Reward step waits for it before calling RewardDungeon.
		/// </summary>
		bool 									isRewardFinished;

		Vector3 								_actionCameraFocalPoint = Vector3.zero;

		/// <summary>
		/// Turn number recorded when the current stage was prepared. GetStageTurn counts turns
		/// relative to it.
		/// </summary>
		int 									_stageTurn = -1;

		/// <summary>
		/// Cached DungeonManager. It is fetched again at the start of WaitForCombat and
		/// PrepareCombat and dropped in OnDestroy.
		/// </summary>
		DungeonManager							DM;
		bool									_isRaid;
		/// <summary>
		/// True while a raid action request is waiting for its reply. WaitProcessCombatResult
		/// blocks until a reply callback clears it or the raid is cleared.
		/// </summary>
		bool									_isRaidAction;
		/// <summary>
		/// Guard that lets RequestRaidDead run at most once per combat run.
		/// </summary>
		bool									_isRaidPlayerDead;
		/// <summary>
		/// Set by OnRaidClearedBySomeone. It ends raid waits and makes WaitForPlayerAction pick a
		/// target by itself.
		/// </summary>
		bool									_isRaidCleared;
		bool									_isGuildRaid;
		/// <summary>
		/// Set by OnEnterDungeonAnimationFinish. PrepareCombat waits for it on the first stage and
		/// plays a stage fade-in once it is already set.
		/// </summary>
		bool 									_isEnterDungeonAnimationFinished;

		float									_prevTargetAngle = 0.0f;
		float									_prevTargetAngleValue = 0.0f;

		/// <summary>
		/// Carries RequestDungeonContinue's free flag to ExecuteDungeonContinue. The continue
		/// callback resets it whether or not the request succeeded.
		/// </summary>
		bool									_requestFreeResurrection		= false;
		/// <summary>
		/// Guards against sending the same server request twice. Each flag is cleared again when
		/// its request fails, so the request can be retried.
		/// </summary>
		bool									_requestDungeonDone				= false;
		bool									_requestAbyssDone				= false;
		bool									_requestDungeonGiveup			= false;

		/// <summary>
		/// Player actions taken in this scene. From the second player turn on, the monster buttons
		/// may expand.
		/// </summary>
		int 									_playerActionCount;

		/// <summary>
		/// Set by BackToMainScene before a tutorial pause can hold back the scene change.
		/// </summary>
		bool 									_isSceneChangedTriggered;
		/// <summary>
		/// Guard that lets RequestRaidCombatLog send at most one log per combat run.
		/// </summary>
		bool									_requestRaidCombatLog;
		/// <summary>
		/// Last pause state, kept so OnApplicationPause acts only on the change from paused to
		/// resumed.
		/// </summary>
		bool 									_isPaused;
		/// <summary>
		/// Set when an abyss checkpoint floor is cleared. StageFadeOut saves the game and then
		/// resets it.
		/// </summary>
		bool 									_willSaveGame;
		bool 									_isGuildRaidCharacterSwitchMode;

		/// <summary>
		/// Names of effects cast by characters during this stage. StageFadeOut hands them to
		/// PreloadManager and then clears them.
		/// </summary>
		protected List<string>						_characterSkillEffectList = new List<string>();

		/// <summary>
		/// Relic skills for slots 1–4 in order, with null where a position has none, so slot N maps
		/// to entry N-1.
		/// </summary>
		protected List<Skill>						_relicSkillList = new List<Skill>();

		/// <summary>
		/// Background instance allocated from ResourcePool. ClearDungeonBG releases it before a new
		/// one is attached.
		/// </summary>
		GameObject					m_goDungeonBG;

		#region RelicModeData
		public CombatRelicSwitchPanel relicSwitchPanel;

		public bool IsRelicMode
		{
			get
			{
				return isRelicMode;
			}
		}
		/// <summary>
		/// Relic button ID chosen by ActivateRelic. The player-action step reads _relicSkillList at
		/// this value minus one.
		/// </summary>
		int activeRelicIndex = 0;
		bool isRelicMode;
		#endregion
		/// <summary>
		/// Looks up the test tool widget on first use and caches it. It stays null if the widget is
		/// not registered, so each caller checks for null.
		/// </summary>
		CombatTestToolManager CombatTestTool
		{
			get
			{
				if (combatTestTool == null)
				{
					combatTestTool = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatTestTool) as CombatTestToolManager;
				}

				return combatTestTool;
			}
		}

		/// <summary>
		/// Queue of join voices keyed by role, so each role is voiced at most once per playback.
		/// OnGuildRaidActionLogEvent fills it and PlayGuildRaidJoinCharacterVoice drains it.
		/// </summary>
		[NonSerialized]
		private Dictionary<CharRoleType, long> guildRaidJoinActionCharacterVoicePlayList = new Dictionary<CharRoleType, long>();

		public bool IsRunning
		{
			get { return isRunning; }
		}

		public bool IsHoldCombat
		{
			set { isHoldCombat = value; }
		}

		public bool IsSceneChangeTriggered
		{
			get
			{
				return _isSceneChangedTriggered;
			}
		}

		#region LifeCycle
		/// <summary>
		/// Switches the game phase to Combat if another phase is active, and registers with
		/// GuildRaidManager. OnDestroy removes the registration.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			_sceneManagerType = SceneManagerType.Combat;

			//Combat의 시작 Phase를 Combat Phase로 설정하도록 요청
			if (GamePhaseManager.Instance.GamePhase != EGamePhase.Combat)
			{
				GamePhaseManager.Instance.GamePhase = EGamePhase.Combat;
			}
			GuildRaidManager.Instance.AddListener(this);
		}

		/// <summary>
		/// On resume after a pause (pause false while the stored state is true), re-enables the
		/// character model cameras and rebuilds each character's model. The new state is stored in
		/// every case.
		/// </summary>
		void OnApplicationPause(bool pause)
		{
			if (!pause && _isPaused != pause)
			{
				CharacterModelSet characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
				if (characterModelSet != null)
				{
					characterModelSet.EnableAllCamera(true);
				}

				CharacterCombatComponent[] characterUIs = CharacterCombatComponentList;
				foreach (CharacterCombatComponent characterUI in characterUIs)
				{
					if (characterUI != null)
					{
						Character ch = characterUI.characterUI;

						if (ch != null)
						{
							ch.RefreshCharacterModel();
						}
					}
				}
			}

			_isPaused = pause;

		}

		/// <summary>
		/// Sets the combat time scale before base.Start and hides every combat widget with zero
		/// duration. It then starts WaitForCombat, the coroutine that runs the whole fight.
		/// </summary>
		protected override void Start()
		{

			Singleton<GamePhaseManager>.Instance.BaseTimeScale = CorgiConst.DEFAULT_COMBAT_TIME_SCALE;

			base.Start();

			_playerActionCount = 0;
			ShowDropInfoDialog(false);
			ShowCombatResultDialog(false);
			HideTouchIndicator();
			HideCharacterUI(0);
			HideMonsterUI(0);
			SetAlphaCharacterEmphasizingCover(0.0f);
			StartCoroutine("WaitForCombat");
			ClearOneLineExplanation();
			guildRaidSwitchPanel.Init();
			if (relicSwitchPanel != null)
				relicSwitchPanel.Init(this);

			// Sends a heartbeat at once and then every 90 seconds for the life of this component.
			InvokeRepeating("ProcessRequestHeartBeat", 0.0f, 90.0f);
		}

		/// <summary>
		/// Unregisters the listener and puts the time scale back to 1. It then clears every unit
		/// component and drops the arrays and the skill list, and calls DM.OnDestroy before
		/// dropping that reference.
		/// </summary>
		void OnDestroy()
		{
			GuildRaidManager.Instance.RemoveListener(this);
			Singleton<GamePhaseManager>.Instance.BaseTimeScale = 1.0f;
			if (MonsterCombatComponentList != null)
			{
				foreach (MonsterCombatComponent mob in MonsterCombatComponentList)
				{
					if (mob != null)
					{
						mob.Clear();
					}
				}
				MonsterCombatComponentList = null;
			}
			if (CharacterCombatComponentList != null)
			{
				foreach (CharacterCombatComponent hero in CharacterCombatComponentList)
				{
					if (hero != null)
					{
						hero.Clear();
					}
				}
				CharacterCombatComponentList = null;
			}
			if (_skillList != null)
			{
				_skillList.Clear();
				_skillList = null;
			}
			if (DM != null)
			{
				DM.OnDestroy();
				DM = null;
			}
		}

		/// <summary>
		/// Walks unit indices 0–10, which GetUnit maps to the four character slots and seven
		/// monster slots, and clears each unit's floating text entries.
		/// </summary>
		void ClearUnitHudTextEntry()
		{
			for (int unitIndex = 0; unitIndex <= 10; unitIndex++)
			{
				Unit unitUI = GetUnit(unitIndex);
				if (unitUI != null)
				{
					unitUI.ClearHudTextEntry();
				}
			}
		}

		void ProcessRequestHeartBeat()
		{
			Singleton<CorgiClient>.Instance.Request(new UserHeartBeat(null));
		}
		#endregion

		#region GuildRaid
		/// <summary>
		/// Turns a guild-raid character switch into an action. The action index is
		/// CHARACTER_SWITCH_INDEX plus the tag character's position in SubCharList; if the
		/// character is not found, the position equals the list count. After the dungeon manager
		/// swaps the character, the game is saved. The UI at the target slot is revived, rebound,
		/// refreshed and given a level-up flash, while other slots only refresh.
		/// </summary>
		public void GuildRaidSwitchCharacter(int unitIndex, Corgi.GameLogic.Character tagCharacter)
		{
			// SetTurnList resets activeActionIndex to -1, so the player's current choice is saved
			// here and restored after the turn list is rebuilt.
			int oldIndex = activeActionIndex;

			int i = 0;
			foreach (Corgi.GameLogic.Character c in DM.SubCharList)
			{
				if (c.Equals(tagCharacter))
					break;
				++i;
			}
			int actionIndex = DungeonReplay.CHARACTER_SWITCH_INDEX + i;

			ActionInput actionInput = new ActionInput(DM.GetCurUnit(), actionIndex, unitIndex);
			DM.GuildRaidSwitchCombatCharacter(actionInput);

			Singleton<UserDataManager>.Instance.SaveCombat();

			foreach (Corgi.GameLogic.Character character in DM.CharList)
			{
				if (character != null)
				{
					int slotIndex = GetSlotIndex(UnitType.Character, character.UnitIndex);
					Character uc = GetCharacterUI(slotIndex);
					if (uc != null)
					{
						if (slotIndex == unitIndex)
						{
							uc.Alive();
							uc.BindUnit(tagCharacter);
							uc.UpdateStatus(character, true);
							uc.ShowLevelUpEffect(true);
						}
						else
						{
							uc.UpdateStatus(character, false);
						}
					}
				}
			}

			turnList.Clear();
			SetTurnList(false);

			activeActionIndex = oldIndex;
			// Plays the log the switch produced and closes that node, the same way the action
			// steps do after each action.
			DM.DungeonResult.ShowLog(this);
			DM.DungeonResult.FinishNode();
		}
		#endregion

		#region RelicMode
		/// <summary>
		/// Flips relic mode and swaps the skill bar between skills and relics through
		/// WaitForChangeRelicSkills.
		/// </summary>
		public void ToggleRelicMode()
		{
			isRelicMode = !isRelicMode;
			SetRelicSkills(isRelicMode);
		}
		#endregion

		/// <summary>
		/// These three checks read DungeonManager.Instance's current dungeon rather than the cached
		/// DM, so they work before WaitForCombat fills that field.
		/// </summary>
		public bool IsGuildRaid()
		{
			IDungeon dungeon = DungeonManager.Instance.GetCurDungeon();
			if (dungeon != null && dungeon is GuildRaid)
				return true;

			return false;
		}

		public bool IsRaid()
		{
			IDungeon dungeon = DungeonManager.Instance.GetCurDungeon();
			if (dungeon != null && dungeon is Raid)
				return true;

			return false;
		}

		public bool IsAbyss()
		{
			IDungeon dungeon = DungeonManager.Instance.GetCurDungeon();
			if (dungeon != null && dungeon is Abyss)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The slot lookups take slot indices, not unit indices. An index out of range or an empty
		/// slot gives null, so monster unit indices must go through GetSlotIndex first.
		/// </summary>
		public Character GetCharacterUI(int slotIndex)
		{
			if ((slotIndex >= 0) && (slotIndex < CharacterCombatComponentList.Length)
				&& (CharacterCombatComponentList[slotIndex] != null))
			{
				return CharacterCombatComponentList[slotIndex].characterUI;
			}

			return null;
		}

		public UnitTouchIndicator GetCharacterTouchIndicator(int slotIndex)
		{
			if ((slotIndex >= 0) && (slotIndex < CharacterCombatComponentList.Length)
				&& (CharacterCombatComponentList[slotIndex] != null))
			{
				return CharacterCombatComponentList[slotIndex].touchIndicator;
			}
			return null;
		}

		public Monster GetMonsterUI(int slotIndex)
		{
			if ((slotIndex >= 0) && (slotIndex < MonsterCombatComponentList.Length)
				&& (MonsterCombatComponentList[slotIndex] != null))
			{
				return MonsterCombatComponentList[slotIndex].monsterUI;
			}
			
			return null;
		}

		/// <summary>
		/// Linear search by monster ID over all slots. It returns the first match, or null.
		/// </summary>
		public Monster GetMonsterUIById(string id)
		{
			for (int i = 0; i < MonsterCombatComponentList.Length; i++)
			{
				if (MonsterCombatComponentList[i].monsterUI.MonsterId == id)
				{
					return MonsterCombatComponentList[i].monsterUI;
				}
			}

			return null;
		}

		public UnitTouchIndicator GetMonsterTouchIndicator(int slotIndex)
		{
			if ((slotIndex >= 0) && (slotIndex < MonsterCombatComponentList.Length)
				&& (MonsterCombatComponentList[slotIndex] != null))
			{
				return MonsterCombatComponentList[slotIndex].touchIndicator;
			}
			return null;
		}


		/// <summary>
		/// Sets up one stage. It binds units and formation, resets the action camera, shows
		/// buttons, runs tutorials and story, and waits for the entry animation or a fade-in and
		/// for any hold. It then shows unit UI and the turn list and plays the stage banner. When
		/// resuming from a save, the enter-stage log is replayed early with death effects skipped;
		/// otherwise that log is processed after the banner.
		/// </summary>
		IEnumerator PrepareCombat(bool startFromSaveFile = false)
		{
			IDungeon curDungeon = null;

			DM = DungeonManager.Instance;

			if ((DM == null) || (combatCamera == null))
				yield break;

			InitCombat();

			HideCharacterSkills(0f);

			// The character action camera is reset over 0.5 seconds before anything else is shown.
			yield return StartCoroutine(combatCamera.InitCharacterActionCamera(0.5f));

			yield return 0;

			// DM is checked again after the yields, since state can change while the coroutine
			// waits.
			if (DM == null)
				yield break;

			if (DM.IsTestDungeon && CombatTestTool != null)
			{
				CombatTestTool.Open();
				CombatTestTool.OnEnterStage();
			}

			SetCharacterSkills();
			HideTouchIndicator();

			// Records the turn at stage start for GetStageTurn.
			_stageTurn = DM.CurTurn;

			curDungeon = DM.GetCurDungeon();
			if (curDungeon == null)
				yield break;

			// Interaction buttons stay hidden while a forced tutorial is running.
			if (null != combatSceneInteraction)
			{
				if (Singleton<TutorialManager>.Instance.IsForceProgressing)
				{
					combatSceneInteraction.ShowAllButtons(false);
				}
				else
				{
					combatSceneInteraction.ShowAllButtons(true);
				}
			}

			Singleton<TutorialManager>.Instance.ExecuteTutorial();

			bool isDungeonTutorialExecuted = false;

			IDungeonStage curStage = curDungeon.GetCurStage();
			if (curStage != null) 
			{
				SoundHelper.SetDungeonBgmPlay(curStage.Code);
			}
			yield return 0;

			yield return 0;
			// With the story option on, dungeons whose code is at most the configured
			// Season2EntryConditionDungeonCode can run the season 1 story tutorial. When it runs,
			// the enter-stage guide event is not sent.
			if (Singleton<OptionManager>.Instance.AlwaysShowStory)
			{

				long dungeonCode = (curDungeon != null)? curDungeon.Code : -1;
				long conditionDungeonCode = Singleton<CorgiStaticData>.Instance.GetConfig("Season2EntryConditionDungeonCode");
				if (dungeonCode >= 0 && dungeonCode <= conditionDungeonCode)
				{
					int dungeonStageIndex = (curDungeon != null) ? curDungeon.CurStage : -1;
					long stageCode = (curStage != null) ? curStage.Code : -1;
					isDungeonTutorialExecuted = Singleton<TutorialManager>.Instance.ExecuteSeason1StoryTutorial(dungeonCode, stageCode, dungeonStageIndex);
				}
			}

			yield return 0;
			yield return 0;

			if (isDungeonTutorialExecuted == false)
			{
				Singleton<GuideManager>.Instance.DispatchGuideEvent(GuideEventType.EnterStage,
					new string[] { curStage.Code.ToString() });
			}

			// On resume from a save, the enter-stage result is played with unit death effects
			// switched off, so replaying it does not replay deaths. The turn list and all unit
			// status, including HP, are then rebuilt.
			if (startFromSaveFile)
			{
				SetSkipUnitDeadEffect(true);
				yield return StartCoroutine(WaitProcessCombatResult(DungeonState.Enter, null));
				yield return 0;
				SetTurnList(false);
				UpdateUnitStatus(true);
				SetSkipUnitDeadEffect(false);
			}

			// Abyss floors are one-based here, so CurStage 0 tints monsters with floor 1's colors.
			if (IsAbyss())
			{
				OnSetAbyssMonsterEnvironmentColor(DM.CurStage + 1);
			}

			// Only when the loading door is still closed: open it, wait 0.3 s, set the abyss floor
			// background if needed, and play the stage start camera animation.
			if (GlobalUI.instance.uiLoadingDoor.IsClose)
			{
				GlobalUI.instance.uiLoadingDoor.OpenDoor();
				yield return new WaitForSeconds(0.3f);

				if (combatCamera != null)
				{
					if (IsAbyss() && null != m_abyssBG)
					{
						yield return StartCoroutine(m_abyssBG.CrtSetFloor(DM.CurStage + 1));
					}

					combatCamera.PlayStageStartAnimation();
				}
				else
				{
					Debug.LogError("The combat camera is null!!!");
				}
			}


			// On the first stage this waits for OnEnterDungeonAnimationFinish. On later stages,
			// where the flag is already set, StageFadeIn plays unless this is a test dungeon
			// outside test play mode.
			if (!_isEnterDungeonAnimationFinished)
			{
				while (!_isEnterDungeonAnimationFinished)
				{
					yield return 0;
				}
			}
			else if (!DungeonManager.Instance.IsTestDungeon ||
			         (combatTestTool != null && combatTestTool.IsTestPlayMode))
			{
				yield return StartCoroutine(StageFadeIn());
			}

			// An outside caller can set IsHoldCombat to hold setup here.
			while (isHoldCombat)
			{
				yield return 0;
			}

			ShowMonsterUI(0.5f);
			ShowCharacterUI(0.5f);
			SetTurnList(false);
			SetMonsterButtonSize(false);

			if (guildRaidSwitchPanel != null)
				guildRaidSwitchPanel.StartUI(IsGuildRaid());

			if (guildRaidJoinManager != null)
				guildRaidJoinManager.gameObject.SetActive(IsGuildRaid());

			if (relicSwitchPanel != null)
			{
				relicSwitchPanel.ShowRelicUI();
				// The relic panel is prepared, but its switch stays hidden until a player-action
				// step enables it.
				RelicSwitchButtonEanble(false);
			}

			yield return StartCoroutine("WaitForStageStartBanner");
			// Normal entry processes the enter-stage log only now, after the banner; the save-file
			// path has already done it.
			if (!startFromSaveFile)
			{
				yield return StartCoroutine(WaitProcessCombatResult(DungeonState.Enter, null));
			}
		}

		/// <summary>
		/// Main combat loop. It resets per-run flags, loads the background, waits for preloading,
		/// and either resumes a saved fight or plays any pending log. It then switches on DM.State
		/// again and again until isRunning goes false. Each case calls one DungeonManager step and
		/// plays its result. Most cases yield at least once before the next pass.
		/// </summary>
		IEnumerator WaitForCombat()
		{
			_isEnterDungeonAnimationFinished = false;

			Debug.ClearDeveloperConsole();

			Console console = transform.GetComponentInChildren<Console>();
			if (console != null)
				console.Clear();

			IDungeon curDungeon = null;

			DM = DungeonManager.Instance;
			if (DM == null)
				yield break;

			// The progress label is set before anything else so it is right when the loading UI
			// goes away.
			SetStageProgress();

			isRunning = true;
			isRewardFinished = false;
			_isRaidPlayerDead = false;
			_isRaidCleared = false;
			// The raid kind is cached once per run. The raid info panel opens for both raids and
			// guild raids.
			_isRaid = IsRaid();
			_isGuildRaid = IsGuildRaid();
			_requestRaidCombatLog = false;

			if (null != raidInfoPanel)
			{
				if (_isRaid || _isGuildRaid)
				{
					raidInfoPanel.Open();
				}
			}

			Init();
			SetDungeonBG();

			// Blocks until PreloadManager has loaded this dungeon's assets, then removes the
			// loading UI.
			PreloadManager.instance.Preload(DM);
			while (!PreloadManager.instance.IsDone)
				yield return 0;

			GamePhaseManager.Instance.DestoryLoadingUI();

			// ⚠️ Phase 전환후 이 인스턴스의 필드값 유효성에 대한 보장은 없음.
			// DM 접근시 다시 Null 체크를 시도한다.
			if (DM == null)
				yield break;

			curDungeon = DM.GetCurDungeon();

			// 마지막 저장 시점 이후로 턴이 진행되었다면 다시 해당 턴의 시작 시점부터 이후 던전 단계로 넘어 간다.
			if (DM.StartFromSaveFile
				&& Player.Instance.DungeonId != null)
			{
				// Clearing the saved dungeon ID makes the resume happen only once. A saved state
				// other than Enter rebuilds the stage through PrepareCombat(true) and shows the
				// turn banner and skill bar right away. A saved Enter state falls through to the
				// loop, which enters the stage normally.
				Player.Instance.DungeonId = null;

				if (DM.State != DungeonState.Enter)
				{
					yield return StartCoroutine(PrepareCombat(true));

					StartCoroutine("WaitForShowTurn");

					SkillListReverseDown(0f);
					ShowCharacterSkills(CorgiConst.SKILL_SLOT_REVERSE_TIME_HALF);

					UpdateUnitStatus(true);
					SetTurnList(true);
					ClearOneLineExplanation();
				}
			}
			else
			{
				// With no save to resume, any log already waiting in the dungeon manager is shown
				// and closed before the loop starts.
				CombatLogNode resultNode = DM.GetLastCombatLog();
				if (resultNode != null)
				{
					DM.DungeonResult.ShowLog(this);
					DM.DungeonResult.FinishNode();
				}
			}

			while (isRunning)
			{
				// The long key is enabled at the top of each pass. The action steps turn it off
				// while results play, and the player step turns it on again.
				Singleton<OptionManager>.Instance.IsEnableLongKey = true;

				switch (DM.State)
				{
					case DungeonState.Enter:
					{
						// Enter: records the stage as the last cleared abyss floor, hides the
						// switch buttons, and prepares the stage if EnterStage succeeds.
						Singleton<Player>.Instance.AbyssInfo.nLastClearFloor = DM.CurStage;

						CheckGuildRaidSwitchButtonEnable(false);
						RelicSwitchButtonEanble(false);

						if (!DM.EnterStage())
						{
							DebugUtils.Assert(false);
						}
						else
						{
							yield return StartCoroutine(PrepareCombat());
						}
					}
					break;

					case DungeonState.EnterStage:
					{
						// EnterStage: starts the turn banner without waiting for it and enters the
						// turn.
						CheckGuildRaidSwitchButtonEnable(false);
						RelicSwitchButtonEanble(false);

						StartCoroutine("WaitForShowTurn");


						if (!DM.EnterTurn())
						{
							DebugUtils.Assert(false);
						}

						yield return 0;
					}
					break;

					case DungeonState.PreAction:
						{
							// PreAction: runs the dungeon manager's pre-action and plays its
							// result for the acting unit. When the next unit is a character, the
							// skill bar is flipped down and shown again, and the step waits half
							// the flip time before the turn list updates and highlights the unit.
							UpdateUnitStatus(true);

							CheckGuildRaidSwitchButtonEnable(false);

							RelicSwitchButtonEanble(false);

							Unit curUnit = GetCurrentUnit();

							ActionProgress preActionResult = DM.DoPreAction();

							Singleton<OptionManager>.Instance.IsEnableLongKey = false;

							if (preActionResult != ActionProgress.Error)
							{
								yield return StartCoroutine(WaitProcessCombatResult(DungeonState.PreAction, curUnit));
							}

							// preAction으로 죽거나 할 수 있으므로 판단이 끝난다음 갱신한다.
							IUnit preActionNextUnit = DM.GetCurUnit();
							if (preActionNextUnit != null && preActionNextUnit.UnitType == UnitType.Character)
							{
								SkillListReverseDown(0f);
								ShowCharacterSkills(CorgiConst.SKILL_SLOT_REVERSE_TIME_HALF);
								yield return new WaitForSeconds(CorgiConst.SKILL_SLOT_REVERSE_TIME_HALF);
							}

							SetTurnList(true);
							ClearOneLineExplanation();

							yield return 0;
						}
						break;

					case DungeonState.MonsterAction:
						{
							//홀드 체크
							while (isHoldCombat)
							{
								yield return 0;
							}

							// MonsterAction: hides the skill bar and clears the action index. In a
							// test dungeon outside play mode, the test tool fills
							// activeActionIndex through DoMonsterActionTest before DoMonsterAction
							// runs with it; otherwise -1 is passed.
							UpdateUnitStatus(true);

							CheckGuildRaidSwitchButtonEnable(false);

							RelicSwitchButtonEanble(false);

							Singleton<OptionManager>.Instance.IsEnableLongKey = false;

							HideCharacterSkills(0f);

							activeActionIndex = -1;

							if (DM.IsTestDungeon && combatTestTool != null && !combatTestTool.IsTestPlayMode)
							{
								yield return StartCoroutine("WaitForMonsterAction");
							}

							// The acting monster's UI is captured before DoMonsterAction and
							// handed to WaitProcessCombatResult for its action animation.
							Monster curMon = GetCurrentUnit() as Monster;
							ActionProgress monsterActionResult = DM.DoMonsterAction(activeActionIndex);

							if (monsterActionResult != ActionProgress.Error)
							{
								yield return StartCoroutine(WaitProcessCombatResult(DungeonState.MonsterAction, curMon));
							}

							SetTurnList(false);

							yield return 0;
						}
						break;

					case DungeonState.PlayerAction:
					{
						// PlayerAction: enables the switch buttons and the long key. From the
						// second player action on, it asks for the monster button to expand, which
						// happens only when exactly one monster is alive. It then rebuilds the
						// skill bar, fires the skill-slot guide, and waits for input.
						UpdateUnitStatus(true);

						CheckGuildRaidSwitchButtonEnable(true);

						RelicSwitchButtonEanble(true);

						Singleton<OptionManager>.Instance.IsEnableLongKey = true;


						if (_playerActionCount > 0)
						{
							SetMonsterButtonSize(true);
						}

						SetCharacterSkills();
						SkillListReverseUp(CorgiConst.SKILL_SLOT_REVERSE_TIME);

						Singleton<GuideManager>.Instance.DispatchGuideEvent(GuideEventType.COMBAT_SKILL_SLOT_INIT);
						Singleton<GuideManager>.Instance.Execute();


						if (DM.IsTestDungeon && CombatTestTool != null)
						{
							CombatTestTool.OnEnterAction();
						}

						yield return StartCoroutine("WaitForPlayerAction");

						// A relic action is sent with the relic's owner as the acting unit, using
						// the stored action and target indices. Relic mode then ends and the panel
						// resets.
						if (isRelicMode)
						{
							Skill activeRelicSkill = _relicSkillList[activeRelicIndex - 1];
							Corgi.GameLogic.Character relicOwner = activeRelicSkill.Owner as Corgi.GameLogic.Character;

							ActionInput actionInput = new ActionInput(relicOwner, activeActionIndex, activeTargetIndex);

							ActionProgress ret = DM.DoPlayerRelicAction(actionInput);

							if (ret != ActionProgress.Error)
							{
								yield return StartCoroutine(WaitProcessCombatResult(DungeonState.PlayerAction, null));
							}

							isRelicMode = false;
							if (relicSwitchPanel != null)
								relicSwitchPanel.ResetUI();
						}
						else
						{
							// Normal action: the current unit acts with the chosen slot and
							// target. After a result of Doing or Over, the bar's selection and
							// toggle effects are cleared.
							Character charUI = GetCurrentUnit() as Character;

							ActionInput actionInput = new ActionInput(DM.GetCurUnit(), activeActionIndex, activeTargetIndex);

							ActionProgress ret = DM.DoPlayerAction(actionInput);

							if (ret != ActionProgress.Error)
							{
								yield return StartCoroutine(WaitProcessCombatResult(DungeonState.PlayerAction, charUI));

								if (ret == ActionProgress.Doing || ret == ActionProgress.Over)
								{
									if (skillSlots != null)
									{
										skillSlots.DeselectAll();
										skillSlots.HideToggleSlotEffect();
									}
								}
							}

							// Counted even when the action returned Error.
							_playerActionCount++;

							SetTurnList(false);


							yield return 0;
						}


					}
					break;

					case DungeonState.FinishTurn:
					{
						CheckGuildRaidSwitchButtonEnable(false);

						RelicSwitchButtonEanble(false);

						// FinishTurn: hands the turn end to the dungeon manager and waits one
						// frame.
						DM.FinishTurn();
						yield return 0;
					}
					break;

					case DungeonState.FinishStage:
					{
						// FinishStage: waits for monster deaths to show, marks abyss checkpoint
						// floors for saving, finishes the stage, shows the drops gained, resets
						// the camera and, unless this was the last stage, fades out.
						CheckGuildRaidSwitchButtonEnable(false);

						RelicSwitchButtonEanble(false);

						yield return StartCoroutine(CrtCheckFinishStage());

						if (IsAbyss())
						{
							// In the abyss, a checkpoint stage stores the next floor (CurStage +
							// 1) as the checkpoint and flags the save that StageFadeOut performs.
							SpecStageInfo spec = Singleton<CorgiStaticData>.Instance.GetData("abyssStageInfo", curDungeon.GetCurStage().Code) as SpecStageInfo;

							if (spec != null && true == spec.checkPoint)
							{
								Singleton<Player>.Instance.AbyssInfo.nCheckPointFloor = DM.CurStage + 1;
								_willSaveGame = true;
							}
						}

						// 드랍 개수
						int prevDropCount = (DM.GetCurDrop() == null) ? 0 : DM.GetCurDrop().Count;

						// The drop count is read before and after FinishStage. With 3 drops before
						// and 5 after, the effect shows 2 items and the label later shows the
						// total, 5.
						DM.FinishStage();

						SetTurnList(false);
						InitUnitAction();

						HideCharacterSkills(CorgiConst.SKILL_SLOT_REVERSE_TIME_HALF);

						// 아이템 증가 이펙트
						int dropCount = (DM.GetCurDrop() == null) ? 0 : DM.GetCurDrop().Count;
						ShowItemDropEffect(dropCount - prevDropCount);

						if (combatCamera != null)
						{
							yield return StartCoroutine(combatCamera.InitCharacterActionCamera(0.8f));
							yield return new WaitForSeconds(0.2f);
						}
						else
						{
							yield return new WaitForSeconds(1.0f);
						}

						yield return 0;

						if (itemDropCountLabel != null)
						{
							itemDropCountLabel.text = dropCount.ToString();
						}

						yield return new WaitForSeconds(1.0f);

						// The fade-out and next-stage preload happen only while stages remain.
						if (DM.CurStage < DM.MaxStage)
						{
							ClearOneLineExplanation();
							yield return StartCoroutine(StageFadeOut());
						}
					}
					break;

					case DungeonState.Finish:
					{
						// In test play mode the finish state is turned back into a player action
						// so testing can go on.
						if (combatTestTool != null && combatTestTool.IsTestPlayMode)
						{
							DM.State = DungeonState.PlayerAction;
						}
						else
						{
							// Finish: shows experience on the character cards, then either sends
							// the raid done log and opens its popup, or clears the result drops
							// and opens the result dialog. FinishDungeon comes last.
							Singleton<Player>.Instance.AbyssInfo.nLastClearFloor = DM.CurStage;

							CheckGuildRaidSwitchButtonEnable(false);

							RelicSwitchButtonEanble(false);

							HideCharacterSkills(CorgiConst.SKILL_SLOT_REVERSE_TIME_HALF);

							ClearOneLineExplanation();
							DungeonFinishProcess();
							ClearUnitHudTextEntry();

							if (_isRaid)
							{
								RequestRaidCombatLog("done");
								raidInfoPanel.ShowPopupRaidDone(false);
							}
							else if (_isGuildRaid)
							{
								RequestRaidCombatLog("done");
								GuildRaid raidDungeon = DM.GetCurDungeon() as GuildRaid;

								if (raidDungeon != null)
								{
									if (raidDungeon.GuildRaidInfo.isDone == true)
									{
										raidInfoPanel.ShowPopupGuildRaidDone();
									}
									else
									{
										raidInfoPanel.ShowPopupRaidDone(false);
									}
								}
							}
							else
							{
								EnableDropInfoDialogEventTrigger(false);

								if (combatResultDialog != null)
								{
									combatResultDialog.SetItemDrops(null);
									yield return 0;
									yield return 0;
								}

								ShowCombatResultDialog(true);
							}

							isRewardFinished = false;
							DM.FinishDungeon();

							yield return 0;
						}
					}
					break;

					// Reward: blocks until OnFinishDungeonReward is called, then hands the reward
					// to the dungeon manager.
					case DungeonState.Reward:
						CheckGuildRaidSwitchButtonEnable(false);

						RelicSwitchButtonEanble(false);

						while (!isRewardFinished)
							yield return 0;

						DM.RewardDungeon();
						yield return 0;
						break;

					case DungeonState.FinishReward:
					{
						CheckGuildRaidSwitchButtonEnable(false);

						RelicSwitchButtonEanble(false);

						// FinishReward: registers the dungeon-clear guide condition and the drops,
						// then stops the loop.
						DM.FinishRewardDungeon();

						Singleton<GuideManager>.Instance.AddGuideCondition(GuideConditionType.DungeonClear,
							new string[] { curDungeon.Code.ToString() });

						Singleton<GuideManager>.Instance.AddGuideConditionDungeonClearReward(DM.GetCurDrop());
						isRunning = false;
						yield return 0;
					}
					break;

					case DungeonState.GameOver:
					{
						CheckGuildRaidSwitchButtonEnable(false);

						RelicSwitchButtonEanble(false);

						// GameOver: during a forced tutorial, the tutorial manager drives a
						// continue. Otherwise a raid death is reported, the matching raid popup or
						// the result dialog opens, and the dungeon-clear and give-up guide
						// conditions are removed.
						if (Singleton<TutorialManager>.Instance.IsForceProgressing)
						{
							RequestTutorialDungeonContinue();
							yield return 0;
						}
						else
						{
							RequestRaidDead();

							HideCharacterSkills(CorgiConst.SKILL_SLOT_REVERSE_TIME_HALF);

							if (_isRaid)
							{
								RequestRaidCombatLog("giveUp");
								raidInfoPanel.ShowPopupRaidDone(true);
							}
							else if (_isGuildRaid)
							{
								GuildRaid raidDungeon = DM.GetCurDungeon() as GuildRaid;

								if (raidDungeon != null)
								{
									if (raidDungeon.GuildRaidInfo.isGiveUp == true)
									{
										RequestRaidCombatLog("giveUp");
										raidInfoPanel.ShowPopupGuildRaidGiveup();
									}

									if (raidDungeon.GuildRaidInfo.isFail == true)
									{
										RequestRaidCombatLog("giveUp");
										raidInfoPanel.ShowPopupGuildRaidFail();
									}
									else
									{
										RequestRaidCombatLog("giveUp");
										raidInfoPanel.ShowPopupRaidDone(true);
									}
								}
							}
							else
							{
								EnableDropInfoDialogEventTrigger(false);
								ShowCombatResultDialog(true);
							}

							DM.GameOverDungeon();

							Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.DungeonClear);
							Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.DUNGEON_GIVEUP);

							yield return 0;
						}
					}
					break;

					// Any other state just waits a frame.
					default:
						yield return 0;
						break;

				}
			}
		}

		/// <summary>
		/// Polls once per frame, up to CHECK_FINISH_STAGE_FRAME frames, until no monster UI reports
		/// alive; empty slots and missing UIs count as dead. With 60 frames this waits at most
		/// about one second at 60 fps.
		/// </summary>
		IEnumerator CrtCheckFinishStage()
		{
			Debug.LogWarning("->>> CheckAllMonsterDead()");

			for (int checkDeadCount = 0; checkDeadCount < CHECK_FINISH_STAGE_FRAME; checkDeadCount++)
			{
				bool allDead = true;

				for (int idxMonsterUI = 0; idxMonsterUI < this.MonsterCombatComponentList.Length; idxMonsterUI++)
				{
					MonsterCombatComponent monsterCombatComponent = this.MonsterCombatComponentList[idxMonsterUI];

					if (monsterCombatComponent != null)
					{
						Monster monsterUI = monsterCombatComponent.monsterUI;

						if ((monsterUI != null) && (monsterUI.IsAlive()))
						{
							allDead = false;
							break;
						}
					}
				}

				if (allDead)
					break;

				yield return 0;
			}
		}

		/// <summary>
		/// Has an effect only in guild raids.
		/// </summary>
		void CheckGuildRaidSwitchButtonEnable(bool isEnable)
		{
			if (IsGuildRaid() && guildRaidSwitchPanel != null)
			{
				guildRaidSwitchPanel.EnableSwitchButton(isEnable);
			}
		}

		/// <summary>
		/// Shows or hides the whole relic panel object.
		/// </summary>
		void RelicSwitchButtonEanble(bool isEnable)
		{
			if (relicSwitchPanel != null)
				relicSwitchPanel.gameObject.SetActive(isEnable);
		}

		/// <summary>
		/// Plays the last combat log of a step and waits for its effects. The raid log is taken
		/// before the node is shown and closed. The wait lasts as long as the delay ProcessEffect
		/// returns. In raids the coroutine then also waits for the server reply.
		/// </summary>
		IEnumerator WaitProcessCombatResult(DungeonState dungeonState, Unit unitUI)
		{
			// Uses a local DungeonManager that hides the field of the same name.
			DungeonManager DM = DungeonManager.Instance;

			if (DM == null)
				yield break;

			CombatLogNode resultNode = DM.GetLastCombatLog();
			float nodeDelay = 0f;
			if (resultNode != null)
			{
				JSONObject raidResultObject = null;

				if (_isRaid || _isGuildRaid)
				{
					raidResultObject = DM.GetCombatRaidLog();
				}

				DM.DungeonResult.ShowLog(this);
				DM.DungeonResult.FinishNode();

				// ProcessEffect plays the node's effects through this class and returns how long
				// to wait. nodeDelay is passed by reference so effects can chain their timing.
				float delay = resultNode.ProcessEffect(this, ref nodeDelay);

				// For a player action, the used slot stays emphasized until 0.3 s before the
				// effects end (a delay of 2.0 gives 1.7). It is then released and flipped down,
				// followed by a further wait of three quarters of the flip time.
				if (dungeonState == DungeonState.PlayerAction)
				{
					if (skillSlots != null)
					{
						skillSlots.EmphasizeOn(activeActionIndex, CorgiConst.SKILL_SLOT_REVERSE_TIME, delay - 0.3f);
					}

					yield return new WaitForSeconds(delay);

					if (skillSlots != null)
					{
						skillSlots.EmphasizeOff(activeActionIndex, CorgiConst.SKILL_SLOT_REVERSE_TIME);
						skillSlots.ReverseDown(activeActionIndex, CorgiConst.SKILL_SLOT_REVERSE_TIME);
					}

					yield return new WaitForSeconds(CorgiConst.SKILL_SLOT_REVERSE_TIME * 0.75f);
				}
				else
				{
					// A monster's action animation plays unless a PRE_VIEW effect was shown for
					// this action. In a pre-action it plays only for a monster whose log holds a
					// never-surrender reward entry.
					bool showAnimation = false;
					if (dungeonState == DungeonState.MonsterAction)
					{
						showAnimation = !_curActionSkillEffectTypeList.Contains( EffectType.PRE_VIEW );
					}
					else if( dungeonState == DungeonState.PreAction && unitUI.IsMonster() )
					{
						if( resultNode.FindLogTypeInChildren( DungeonLogType.REWARD_NEVER_SURRENDER ) == true ||  resultNode.FindLogTypeInChildren( DungeonLogType.REWARD_NEVER_SURRENDER_EX ) == true )
						{
							showAnimation = !_curActionSkillEffectTypeList.Contains( EffectType.PRE_VIEW );
						}
					}

					if (showAnimation == true)
					{
						Monster curUnit = unitUI as Monster;
						if (curUnit != null)
							curUnit.StartCurrentActionAnimation();
					}

					yield return new WaitForSeconds(delay);
				}

				// Raid turns send the log as a boss raid action, a raid action or a guild raid
				// action. The coroutine then waits until a reply callback clears _isRaidAction or
				// the raid is cleared. A send that returns false hides the cover.
				if (raidResultObject != null)
				{
					IDungeon curDungeon = DM.GetCurDungeon();

					if (_isRaid || _isGuildRaid)
					{
						if (curDungeon != null && curDungeon is Raid)
						{
							Raid raidDungeon = curDungeon as Raid;

							if (raidDungeon != null)
							{
								if (raidDungeon.IsBossRaid)
								{
									if (!Singleton<CorgiClient>.Instance.Request(new BossRaidAction(raidDungeon.Shard, raidDungeon.RaidId, raidDungeon.LastTimestamp, raidDungeon.LastMessageTimestamp, raidResultObject,
										this.OnRaidAction)))
									{
										DebugUtils.Assert(false);
										ShowCover(false);
									}
								}
								else
								{
									if (!Singleton<CorgiClient>.Instance.Request(new RaidAction(raidDungeon.Shard, raidDungeon.RaidId, raidDungeon.LastTimestamp, raidDungeon.LastMessageTimestamp, raidResultObject,
										this.OnRaidAction)))
									{
										DebugUtils.Assert(false);
										ShowCover(false);
									}
								}
							}

							_isRaidAction = true;
						}
						else if (curDungeon != null && curDungeon is GuildRaid)
						{
							GuildRaid raidDungeon = curDungeon as GuildRaid;

							if (GuildRaidManager.Instance.RequestGuildRaidAction(raidDungeon.GuildRaidId, raidDungeon.LastTimestamp, raidResultObject, this.OnCallbackGuildRaidAction) == false)
							{
								DebugUtils.Assert(false);
								ShowCover(false);
							}

							_isRaidAction = true;
						}


						while (_isRaidAction && !_isRaidCleared)
						{
							yield return 0;
						}
					}
				}
			}

			// Refreshes status without HP and clears the effect type list for the next action.
			UpdateUnitStatus(false);

			_curActionSkillEffectTypeList.Clear();
		}

		/// <summary>
		/// Fade-in: plays the abyss or normal camera fade, then fades the monster UI in over 0.3 s,
		/// then resets the camera with no tween.
		/// </summary>
		IEnumerator StageFadeIn()
		{
			if (combatCamera == null)
				yield break;

			if (IsAbyss())
			{
				yield return StartCoroutine(combatCamera.PlayAbyssStageFadeIn());
			}
			else
			{
				yield return StartCoroutine(combatCamera.PlayStageFadeIn());
			}

			yield return 0;

			ShowMonsterUI(0.3f);
			yield return StartCoroutine(combatCamera.InitCharacterActionCamera(0f));
		}

		/// <summary>
		/// Fade-out between stages. It hides monsters, fades the camera, sets the next abyss floor
		/// background, saves a flagged checkpoint, and has PreloadManager load the next stage with
		/// the character effects used so far while it disposes of the previous ones.
		/// </summary>
		IEnumerator StageFadeOut()
		{
			HideMonsterUI(0.5f);

			if (combatCamera == null)
				yield break;

			if (IsAbyss())
			{
				yield return StartCoroutine(combatCamera.PlayAbyssStageFadeOut());
				if (null != m_abyssBG)
				{
					yield return StartCoroutine(m_abyssBG.CrtSetFloor(DM.CurStage + 1));
				}
			}
			else
			{
				yield return StartCoroutine(combatCamera.PlayStageFadeOut());
			}

			yield return 0;


			if (_willSaveGame)
			{
				GamePhaseManager.Instance.SaveGame();
			}
			_willSaveGame = false;

			ClearUnitHudTextEntry();

			yield return 0;

			PreloadManager.instance.SetCharacterSkillEffectList(_characterSkillEffectList);

			yield return StartCoroutine(PreloadManager.instance.CrtPreloadNextAndDisposePrev());

			_characterSkillEffectList.Clear();

			yield return 0;
		}
		#region Raid & RaidTalk
		/// <summary>
		/// Sends a talk message with the last message timestamp, as a boss raid or regular raid
		/// request; nothing is sent outside regular raids. The reply goes to
		/// OnRaidSendMessageCallback.
		/// </summary>
		public void SendRaidTalkMessage(string message)
		{
			IDungeon curDungeon = DM.GetCurDungeon();

			if (_isRaid)
			{
				Raid raidDungeon = curDungeon as Raid;

				if (raidDungeon != null)
				{
					if (raidDungeon.IsBossRaid)
					{
						Singleton<CorgiClient>.Instance.Request(new BossRaidSendMessage(raidDungeon.Shard, raidDungeon.RaidId, message, raidDungeon.LastMessageTimestamp,
							this.OnRaidSendMessageCallback));
					}
					else
					{
						Singleton<CorgiClient>.Instance.Request(new RaidSendMessage(raidDungeon.Shard, raidDungeon.RaidId, message, raidDungeon.LastMessageTimestamp,
							this.OnRaidSendMessageCallback));
					}
				}

			}
		}

		/// <summary>
		/// Moves unprocessed raid messages into the talk dialog and marks them processed. While the
		/// talk line is open it gets every new message; otherwise it gets only the list's last
		/// message, and only if that one is new. The talk button's unread count grows by the number
		/// of new messages only while the dialog is closed.
		/// </summary>
		public void UpdateRaidTalk()
		{
			if (DM != null)
			{
				if (_isRaid)
				{
					Raid raidDungeon = DM.GetCurDungeon() as Raid;

					if (raidDungeon != null)
					{
						if (raidTalkDialog == null)
						{
							raidTalkDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.RaidTalkDialog) as RaidTalkDialog;
						}

						if (raidTalkLine == null)
						{
							raidTalkLine = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.RaidTalkLine) as RaidTalkLine;
						}

						List<RaidMessage> raidMessages = raidDungeon.RaidMessageList;

						if (raidMessages != null)
						{
							int messageQuantity = 0;

							for (int i = 0; i < raidMessages.Count; i++)
							{
								RaidMessage message = raidMessages[i];

								if (message.IsProcessed == false)
								{
									if (raidTalkDialog != null)
									{
										raidTalkDialog.AddRaidTalk(message.UserNick, message.Message, message.EventTimestamp);
									}

									if (raidTalkLine != null)
									{
										if (raidTalkLine.IsOpen == true)
										{
											raidTalkLine.AddRaidTalk(message.UserNick, message.Message);
										}
										else if (i == raidMessages.Count - 1)
										{
											raidTalkLine.AddRaidTalk(message.UserNick, message.Message);
										}
									}

									message.IsProcessed = true;

									++messageQuantity;
								}

							}

							if (messageQuantity > 0 && raidTalkButton != null)
							{
								if (raidTalkDialog != null && raidTalkDialog.IsOpen == false)
								{
									raidTalkButton.MessageQuantity += messageQuantity;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// On success, merges the server result into DungeonManager and refreshes the talk UI.
		/// </summary>
		public void OnRaidSendMessageCallback(CorgiRequest req)
		{
			if (req.IsOk)
			{
				DungeonManager.Instance.OnRaidAction(req.Response["result"]);
				UpdateRaidTalk();
			}
		}

		/// <summary>
		/// Applies a raid action answer. A missing response returns before _isRaidAction is
		/// cleared, and a failed one clears it before returning. Monsters in the MAX_CP state are
		/// never marked dead here.
		/// </summary>
		public void OnRaidAction(CorgiRequest req)
		{
			if (DM == null)
			{
				return;
			}

			if (req.Response == null)
			{
				return;
			}

			if (!req.IsOk)
			{
				_isRaidAction = false;
			}

			// The result is merged even for a failed request, and the info panel refreshes before
			// the failure is handled.
			if (CorgiJson.IsValid(req.Response, "result"))
			{
				DungeonManager.Instance.OnRaidAction(req.Response["result"]);
			}

			if (raidInfoPanel != null)
			{
				Raid raidDungeon = DM.GetCurDungeon() as Raid;

				if (raidDungeon != null)
				{
					raidInfoPanel.UpdateRaidInfo(raidDungeon.RaidInfo);
				}
			}
			// A failed RaidAction whose result code is GUILD_RAID_1156 is passed to
			// OnRaidClearedBySomeone.
			if (req.IsOk == false)
			{
				RaidAction raidActionReq = req as RaidAction;
				if (raidActionReq != null)
				{
					if (raidActionReq.ResultCode == CodeType.GUILD_RAID_1156)
					{
						OnRaidClearedBySomeone();
					}
				}

				return;
			}

			_isRaidAction = false;

			// Logic monsters that are dead have their slot UI killed, so the view matches the
			// merged server result.
			foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
			{
				if (mi == null)
					continue;

				if (mi.CheckUnitState(UnitState.MAX_CP))
					continue;

				if (!mi.IsAlive())
				{
					int index = GetSlotIndex(UnitType.Monster, mi.UnitIndex);

					Monster mui = GetMonsterUI(index);
					if (mui != null)
					{
						mui.Dead();
					}
				}
			}

			UpdateRaidTalk();
		}

		/// <summary>
		/// Guild raid reply. Result code GUILD_RAID_1156 is handled as a clear. Otherwise the reply
		/// is merged, a join log node is played at once, queued join voices play, and dead
		/// monsters' UI is killed. _isRaidAction is cleared on every path past the code check,
		/// which ends the wait in WaitProcessCombatResult.
		/// </summary>
		void OnCallbackGuildRaidAction(CodeType resultCode, JSONObject json)
		{
			if (DM == null)
			{
				return;
			}

			if (resultCode == CodeType.GUILD_RAID_1156)
			{
				OnRaidClearedBySomeone();
				return;
			}

			if (json != null)
			{
				DungeonManager.Instance.OnGuildRaidAction(json);

				CombatLogNode resultNode = DM.GetLastCombatLog();
				if (resultNode != null && resultNode is RaidJoinCharacterLogNode)
				{
					DM.DungeonResult.ShowLog(this);
					DM.DungeonResult.FinishNode();

					float nodeDelay = 0f;
					resultNode.ProcessEffect(this, ref nodeDelay);
				}

				//길드 레이드 캐릭터 합류 연출용 보이스 재생
				PlayGuildRaidJoinCharacterVoice();
			}

			_isRaidAction = false;

			if (raidInfoPanel != null)
			{
				GuildRaid raidDungeon = DM.GetCurDungeon() as GuildRaid;

				if (raidDungeon != null)
				{
					raidInfoPanel.UpdateRaidInfo(raidDungeon.GuildRaidInfo);
				}
			}
			foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
			{
				if (mi == null)
					continue;

				if (mi.CheckUnitState(UnitState.MAX_CP))
					continue;

				if (!mi.IsAlive())
				{
					int index = GetSlotIndex(UnitType.Monster, mi.UnitIndex);

					Monster mui = GetMonsterUI(index);
					if (mui != null)
					{
						mui.Dead();
					}
				}
			}
		}

		/// <summary>
		/// After the server confirms the death, merges its result and sends the current raid log as
		/// a raid action; OnRaidAction handles the reply.
		/// </summary>
		public void OnRaidDead(CorgiRequest req)
		{
			DungeonManager raidDungeonManager = Singleton<DungeonManager>.Instance;

			raidDungeonManager.OnRaidDead(req.Response["result"]);

			RequestRaidAction();
		}

		/// <summary>
		/// Ends the stage for all monsters and kills their UI, then sets _isRaidCleared. That ends
		/// the raid waits in WaitProcessCombatResult and makes WaitForPlayerAction pick a target by
		/// itself.
		/// </summary>
		public void OnRaidClearedBySomeone()
		{
			foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
			{
				if (mi != null)
				{
					mi.ProcessStageOver(_isRaid);

					int index = GetSlotIndex(UnitType.Monster, mi.UnitIndex);

					Monster mui = GetMonsterUI(index);
					if (mui != null)
					{
						mui.Dead();
					}
				}
			}

			_isRaidCleared = true;
		}
		#endregion

		#region Combat

		/// <summary>
		/// Clears the turn list and all unit UI, sets up the interaction buttons for raid or
		/// non-raid, caches the drop-info and raid-talk buttons, and applies options.
		/// </summary>
		void Init()
		{
			if (turnList != null)
			{
				turnList.Clear();
			}

			foreach (CharacterCombatComponent charComponent in CharacterCombatComponentList)
			{
				if ((charComponent != null) && (charComponent.characterUI != null))
				{
					charComponent.characterUI.Clear();
				}
			}

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if ((monComponent != null) && (monComponent.monsterUI != null))
				{
					monComponent.monsterUI.Clear();
				}
			}

			if (null != combatSceneInteraction)
			{
				combatSceneInteraction.Init(_isRaid);
				dropInfoButton = combatSceneInteraction.GetDropInfoButton();
				raidTalkButton = combatSceneInteraction.GetRaidTalkButton();
			}

			Singleton<OptionManager>.Instance.ApplyOption();
		}

		/// <summary>
		/// Binds logic units to UI for a new stage. Monster HP shows no decimals in normal dungeons
		/// and one decimal in raids and guild raids. Formation and depth order are applied before
		/// monsters are bound. Elite monsters get the small boss bar when the stage has more than
		/// one monster, and the boss bar otherwise.
		/// </summary>
		void InitCombat()
		{
			if (DM == null)
				return;
			
			if (turnList != null)
			{
				turnList.Clear();
			}

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if (monComponent != null)
				{
					Monster mui = monComponent.monsterUI;
					if (mui != null)
					{
						mui.HPDecimalPlace = !_isRaid && !_isGuildRaid ? 0 : 1;
						mui.Clear();
					}
				}
			}

			foreach (Corgi.GameLogic.Character ch in DM.CharList)
			{
				if (ch != null)
				{
					// Characters use their unit index directly as the slot index, which matches
					// GetSlotIndex for indices 0–3.
					Character chUI = GetCharacterUI(ch.UnitIndex);

					if (chUI != null)
					{
						chUI.BindUnit(ch);
					}
				}
			}

			List<float> zDepthList = SetMonsterFormation();
			SetMonsterDepthOrder(zDepthList);

			foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
			{
				if (mi != null)
				{
					int index = GetSlotIndex(UnitType.Monster, mi.UnitIndex);

					Monster mui = GetMonsterUI(index);

					if (mui != null)
					{
						if (mi.IsElite && DM.GetCurDungeon() != null
						    && DM.GetCurDungeon().GetCurStage() != null)
						{
							if (DM.GetCurDungeon().GetCurStage().MonsterCount > 1)
							{
								mui.SetHelthBarType(Monster.eHealthBarType.SmallBoss);
							}
							else
							{
								mui.SetHelthBarType(Monster.eHealthBarType.Boss);
							}
						}
						else
						{
							mui.SetHelthBarType(Monster.eHealthBarType.Normal);
						}

						mui.BindUnit(mi);
					}
				}
			}
		}

		/// <summary>
		/// Tints monster UI with the stage's environment color, then loads the abyss background or
		/// the named stage background. The named background loads in a coroutine, so it can appear
		/// after this method returns.
		/// </summary>
		bool SetDungeonBG()
		{
			List<int> envColor = DM.GetCurDungeonStageEnvironmentColor();

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if ((monComponent != null) && (monComponent.monsterUI != null))
				{
					monComponent.monsterUI.SetEnvironmentColor(envColor);
				}
			}

			if (IsAbyss())
			{
				if (null != m_abyssBG)
				{
					m_abyssBG.Load();
				}
			}
			else
			{
				string dungeonBG = DM.GetCurDungeonStageBG();

				if ((dungeonBGContainer != null) && (dungeonBG != null))
				{
					return LoadDungeonBG(dungeonBG);
				}
			}

			return false;
		}

		/// <summary>
		/// Applies floor-specific abyss colors. A floor with no data leaves the colors as they are.
		/// </summary>
		void OnSetAbyssMonsterEnvironmentColor(int i_nFloor)
		{
			SpecAbyssBGInfo abyssBGInfo = Singleton<CorgiStaticData>.Instance.GetAbyssBGInfo(i_nFloor);

			if (null == abyssBGInfo)
			{
				return;
			}

			List<int> envColor = abyssBGInfo.environmentColor;

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if ((monComponent != null) && (monComponent.monsterUI != null))
				{
					monComponent.monsterUI.SetEnvironmentColor(envColor);
					monComponent.monsterUI.ApplyEnvironmentColor();
				}
			}
		}

		/// <summary>
		/// Starts the background coroutine; the load itself finishes later.
		/// </summary>
		public bool LoadDungeonBG(string dungeonName)
		{
			if ((dungeonBGContainer != null) && (dungeonName != null))
			{
				StartCoroutine(OnCrtLoadDungeonBG(dungeonName));
			}

			return false;
		}

		/// <summary>
		/// Drops any normal background, loads the abyss background once, and sets the floor in a
		/// coroutine.
		/// </summary>
		public bool LoadAbyssDungeonBG(int i_nFloor)
		{
			ClearDungeonBG();

			if (null != m_abyssBG)
			{
				if (null != m_abyssBG && false == m_abyssBG.IsLoaded)
				{
					m_abyssBG.Load();
				}

				StartCoroutine(m_abyssBG.CrtSetFloor(i_nFloor));
			}

			return true;
		}

		/// <summary>
		/// Loads "DungeonBG/" plus the trimmed name from ResourcePool and waits until it is loaded.
		/// Only then is the old background released, and the new one is attached to the container
		/// with its mesh colliders removed.
		/// </summary>
		IEnumerator OnCrtLoadDungeonBG(string dungeonName)
		{
			dungeonName = dungeonName.Trim();
			IResourcesStack cStatck = ResourcePool.instance.GetResourcesStack("DungeonBG/" + dungeonName);

			if (cStatck == null)
			{
				Debug.LogError("can't find a dungeonBG : " + dungeonName);
				yield break;
			}

			while (!cStatck.IsDone)
			{
				yield return 0;
			}

			ClearDungeonBG();

			m_goDungeonBG = cStatck.Alloc();

			if (m_goDungeonBG != null)
			{
				m_goDungeonBG.DestroyMeshColliders();

				m_goDungeonBG.transform.parent = dungeonBGContainer.transform;

				DungeonBG dungeonBG = m_goDungeonBG.GetComponent<DungeonBG>();

                if (dungeonBG != null)
                    dungeonBG.Init(true);
            }
        }

		void ClearDungeonBG()
		{
			if (dungeonBGContainer != null)
			{
				ResourcePool.instance.Release(m_goDungeonBG);
			}
		}

		public void ShowCharacterUI(float duration)
		{
			if (characterUIGroupPanel == null)
				return;

			TweenAlpha.Begin(characterUIGroupPanel.gameObject, duration, 1.0f);
		}

		public void HideCharacterUI(float duration)
		{
			if (characterUIGroupPanel == null)
				return;

			TweenAlpha.Begin(characterUIGroupPanel.gameObject, duration, 0.0f);
		}

		public void HideMonsterUI(float duration)
		{
			if (MonsterCombatComponentList == null)
				return;

			for (int i = 0; i < MonsterCombatComponentList.Length; i++)
			{
				Monster monsterUI = GetMonsterUI(i);

				if (monsterUI != null)
				{
					TweenAlpha.Begin(monsterUI.gameObject, duration, 0.0f);
				}
			}
		}

		/// <summary>
		/// Positions each monster UI before fading it in.
		/// </summary>
		public void ShowMonsterUI(float duration)
		{
			if (MonsterCombatComponentList == null)
				return;

			for (int i = 0; i < MonsterCombatComponentList.Length; i++)
			{
				Monster monsterUI = GetMonsterUI(i);

				if (monsterUI != null)
				{
					monsterUI.SetPosition();
					TweenAlpha.Begin(monsterUI.gameObject, duration, 1.0f);
				}
			}
		}

		/// <summary>
		/// Reads the formation spec for the stage's FormationCode and lays out the monster slots.
		/// Every non-null slot is first disabled. Slot i is enabled again only if i is below
		/// monsterSize and the position, touch position, brightness and scale lists all have an
		/// entry i. The z values of enabled slots are returned in slot order. Returns null when the
		/// dungeon, stage or spec is missing.
		/// </summary>
		List<float> SetMonsterFormation()
		{
			if (DM != null)
			{
				IDungeon curDungeon = DM.GetCurDungeon();
				if (curDungeon != null)
				{
					IDungeonStage curStage = curDungeon.GetCurStage();
					if (curStage != null)
					{
						long formationCode = curStage.FormationCode;

						SpecMonsterFormationInfo mfi = Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", formationCode) as SpecMonsterFormationInfo;

						if (mfi != null && MonsterCombatComponentList != null)
						{
							List<float> zDepthList = new List<float>();

							for (int i = 0; i < MonsterCombatComponentList.Length; ++i)
							{
								MonsterCombatComponent mob = MonsterCombatComponentList[i];
								if (mob != null)
								{
									mob.IsEnabled = false;

									if (i >= mfi.monsterSize)
										continue;
									if (mfi.posList == null || mfi.posList.Count <= i)
										continue;
									if (mfi.touchPosList == null || mfi.touchPosList.Count <= i)
										continue;
									if (mfi.brightnessList == null || mfi.brightnessList.Count <= i)
										continue;
									if (mfi.scaleList == null || mfi.scaleList.Count <= i)
										continue;

									mob.IsEnabled = true;

									Vector3 position = CorgiTools.ConvertToVector(mfi.posList[i]);
									Vector3 touchPosition = CorgiTools.ConvertToVector(mfi.touchPosList[i]);

									zDepthList.Add(position.z);
									mob.Position = position;
									mob.TouchPosition = touchPosition;
									mob.Brightness = mfi.brightnessList[i];
									mob.FormationScale = mfi.scaleList[i];
								}
							}

							return zDepthList;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gives each enabled monster a draw depth from zDepthList and lets the camera set its
		/// focal point from the same depths.
		/// </summary>
		void SetMonsterDepthOrder(List<float> zDepthList)
		{
			for (int i = 0; i < MonsterCombatComponentList.Length; i++)
			{
				MonsterCombatComponent mob = MonsterCombatComponentList[i];
				if (mob != null && mob.IsEnabled && mob.monsterUI != null)
				{
					mob.monsterUI.MonsterDepth = GetDepthOrder(i, zDepthList);
				}
			}

			if (combatCamera != null)
			{
				combatCamera.SetActionCameraFocalPoint(zDepthList);
			}
		}

		/// <summary>
		/// Counts entries that are deeper (larger z), or at equal z with a lower index. For z
		/// values [5, 2, 5] the orders are 0, 2 and 1: index 1 has two larger values, and index 2
		/// ties with index 0 and comes after it. An index out of range gives -1.
		/// </summary>
		int GetDepthOrder(int index, List<float> zDepthList)
		{
			// 이 순서쌍에서 관리하는 index 값은 순서쌍에 채워진 값이 아닌 monster list에서의 인덱스를 의미함 - 주의!
			if (index < 0 || index >= zDepthList.Count)
			{
				return -1;
			}

			int depthOrder = 0;
			float z = zDepthList[index];

			for (int i = 0; i < zDepthList.Count; i++)
			{
				// z축이 컸을 경우 기본뎁스 +1
				if (z < zDepthList[i] || (z == zDepthList[i] && index > i))
				{
					depthOrder++;
				}
			}

			return depthOrder;
		}

		/// <summary>
		/// Rebuilds the turn order portraits from DM.TurnList and inserts a turn marker wherever
		/// two units in a row belong to different turns. Example: A and B in turn 3 and C in turn 4
		/// give A at 0, B at 1, a marker for turn 3 at 2, and C at 3 flagged as next turn. With no
		/// turn change, a marker with the last turn number goes after all units. Each monster's
		/// position in the list is stored as its TurnOrder.
		/// </summary>
		void SetTurnList(bool updateCurrentActionUnit)
		{
			if (DM == null)
				return;

			activeActionIndex = -1;

			int curIndex = 0;
			int orderIndex = 0;
			int curTurnNum = -1;
			bool startNextTurn = false;
			bool showNextTurn = false;
			foreach (IUnit unit in DM.TurnList)
			{
				if (unit != null)
				{
					showNextTurn = (curTurnNum != unit.CurTurn && curTurnNum != -1) ? true : false;
					startNextTurn = (startNextTurn == true) ? true : showNextTurn;

					IDungeon dungeon = DM.GetCurDungeon();
					// This portrait flag is true only for unit index 3 outside Raid and GuildRaid
					// dungeons.
					bool isGoToNextStage = (unit.UnitIndex == 3 && !(dungeon is Raid) && !(dungeon is GuildRaid)) ? true : false;
					string unitKey = unit.UnitIndex.ToString();
					// A unit counts as active when its UnitState comes before Dead in the enum.
					bool isActiveUnit = ((int)unit.UnitState < (int)UnitState.Dead);

					curTurnNum = unit.CurTurn;

					if (showNextTurn)
					{
						turnList.SetCombatOrderTurn(orderIndex, curTurnNum - 1);
						orderIndex++;
					}
					turnList.ShowTurnIndicator(unitKey, showNextTurn);
					turnList.SetCombatOrderPortrait(unitKey, orderIndex
						, unit.PortraitName, unit.UnitType, startNextTurn, isGoToNextStage, isActiveUnit);


					if (unit.UnitType == UnitType.Monster)
					{
						Corgi.GameLogic.Monster mi = unit as Corgi.GameLogic.Monster;
						if (mi != null)
						{
							int index = GetSlotIndex(UnitType.Monster, mi.UnitIndex);
							Monster mui = GetMonsterUI(index);
							if (mui != null)
							{
								mui.TurnOrder = curIndex;
							}
						}
					}

					curIndex++;
					orderIndex++;
				}
			}

			// curIndex equals orderIndex only when no marker was inserted.
			if (curIndex == orderIndex && DM.TurnList.Count > 0)
			{
				turnList.SetCombatOrderTurn(orderIndex, curTurnNum);
			}

			turnList.Invalidate();

			if (updateCurrentActionUnit)
			{
				SetCurrentUnitAction(true);
			}
		}

		/// <summary>
		/// Clears the current-action highlight on every unit UI.
		/// </summary>
		void InitUnitAction()
		{
			foreach (CharacterCombatComponent charComponent in CharacterCombatComponentList)
			{
				if (charComponent != null)
				{
					Character charUI = charComponent.characterUI;
					if (charUI != null)
					{
						charUI.SetCurrentAction(false, false);
					}
				}
			}

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if (monComponent != null)
				{
					Monster monsterUI = monComponent.monsterUI;
					if (monsterUI != null)
					{
						monsterUI.SetCurrentAction(false, false);
					}
				}
			}
		}

		/// <summary>
		/// Highlights the current unit with its lucky flag, adds the Lucky guide condition when it
		/// is lucky, and starts the action camera check.
		/// </summary>
		void SetCurrentUnitAction(bool init)
		{
			if (init == true)
			{
				InitUnitAction();
			}

			Unit currentUnitUI = GetCurrentUnit();
			
			if (currentUnitUI != null)
			{
				bool isLucky = DM.GetCurUnit().IsLucky();

				currentUnitUI.SetCurrentAction(true, isLucky);

				if (isLucky == true)
				{
					Singleton<GuideManager>.Instance.AddGuideCondition(GuideConditionType.Lucky);
				}

				StartCoroutine(SetCharacterActionCamera());
			}
		}

		/// <summary>
		/// Moves the action camera only for a unit in the Hold, RESERVED, Attack or Skill action
		/// state. It moves only when the current unit is a character other than the one last
		/// focused, so repeated turn list updates for the same character leave the camera still.
		/// </summary>
		IEnumerator SetCharacterActionCamera()
		{
			Unit currentUnitUI = GetCurrentUnit();
			IUnit curUnit = DM.GetCurUnit();

			if (currentUnitUI != null && curUnit != null)
			{
				if (!curUnit.CheckUnitActionState(UnitActionState.Hold) &&
					!curUnit.CheckUnitActionState(UnitActionState.RESERVED) &&
					!curUnit.CheckUnitActionState(UnitActionState.Attack) &&
					!curUnit.CheckUnitActionState(UnitActionState.Skill))
				{
					yield break;
				}

				if (currentUnitUI is Character && _currentUnitIndex != curUnit.UnitIndex)
				{
					_currentUnitIndex = curUnit.UnitIndex;

					yield return StartCoroutine(combatCamera.SetCharacterActionCamera(_currentUnitIndex));
				}
			}
		}
		#endregion

		#region  Relic
		void SetRelicSkills(bool isActive)
		{
			StartCoroutine("WaitForChangeRelicSkills", isActive);
		}

		/// <summary>
		/// Swaps the skill bar contents. It clears the selection and flips all slots down over 0.5
		/// s. It then either fills slots 1–4 with the relics of the characters at unit indices 0–3
		/// and hides slots 0 and 5, or rebuilds the normal skills and selects the base attack in
		/// slot 1.
		/// </summary>
		IEnumerator WaitForChangeRelicSkills(bool isActive)
		{
			HideTouchIndicator();
			activeSkill = null;
			activeActionIndex = -1;
			activeRelicIndex = -1;
			ClearOneLineExplanation();

			yield return 0;

			skillSlots.ReverseDownAll(0.5f);
			yield return new WaitForSeconds(0.5f);

			if (isActive)
			{
				_relicSkillList.Clear();

				int slotIndex = 1;
				// Each of the four positions adds exactly one entry, so _relicSkillList index N-1
				// matches slot N.
				for (int i = 0; i < 4; ++i)
				{
					bool isSetRelicSlot = false;

					foreach (Corgi.GameLogic.Character character in DM.CharList)
					{
						if (character.UnitIndex == i)
						{
							isSetRelicSlot = true;

							if (character.RelicSkill != null)
							{
								Skill skill = character.RelicSkill;
								RelicItem relicItem = skill.Relic as RelicItem;

								// A relic slot shows the relic item with its cooldown and
								// remaining uses.
								skillSlots.SetSlotItem(slotIndex, null);
								skillSlots.SetSlotIcon(slotIndex, null, skill.CurCoolTime);
								skillSlots.SetSlotRelic(slotIndex, relicItem, skill.CurRelicUseCount);
								skillSlots.SetToggleSlot(slotIndex, false, false);
								skillSlots.SetSlotEnable(slotIndex, skill);

								_relicSkillList.Add(skill);
							}
							else
							{
								skillSlots.SetSlotItem(slotIndex, null);
								skillSlots.SetSlotIcon(slotIndex, null, 0);
								skillSlots.SetSlotRelic(slotIndex, null, 0);
								skillSlots.SetToggleSlot(slotIndex, false, false);
								skillSlots.SetSlotEnable(slotIndex, null);
								_relicSkillList.Add(null);
							}

							break;
						}
					}

					if (!isSetRelicSlot)
					{
						skillSlots.SetSlotItem(slotIndex, null);
						skillSlots.SetSlotIcon(slotIndex, null, 0);
						skillSlots.SetSlotRelic(slotIndex, null, 0);
						skillSlots.SetToggleSlot(slotIndex, false, false);
						skillSlots.SetSlotEnable(slotIndex, null);
						_relicSkillList.Add(null);
					}

					slotIndex++;
				}

				yield return 0;

				skillSlots.ReverseUpAll(0.5f);
				yield return 0;

				skillSlots.SetActiveSlot(0, false);
				skillSlots.SetActiveSlot(5, false);
			}
			else
			{
				if (relicSwitchPanel != null)
					relicSwitchPanel.UpdateRelicState();

				SetCharacterSkills();

				yield return 0;
				skillSlots.ReverseUpAll(0.5f);
				yield return 0;
				ActivateSkill(1);
			}

			yield return 0;
		}
		#endregion

		#region SkillList
		/// <summary>
		/// Fills the skill bar from the current unit's skills. When a monster is acting, it uses
		/// the first character in the turn list instead, so the bar shows a character's skills even
		/// on monster turns. The slot index equals the position in unit.Skills, and _skillList
		/// mirrors it.
		/// </summary>
		void SetCharacterSkills()
		{
			IUnit unit = DM.GetCurUnit();

			if (unit == null || unit.UnitType != UnitType.Character)
			{
				foreach (IUnit charUnit in DM.TurnList)
				{
					if (charUnit != null && charUnit.UnitType == UnitType.Character)
					{
						unit = charUnit;
						break;
					}
				}
			}

			Corgi.GameLogic.Character charUI = unit as Corgi.GameLogic.Character;
			if (charUI != null && skillSlots != null)
			{
				int index = 0;
				_skillList.Clear();

				skillSlots.SetActiveSlot(0, true);
				skillSlots.SetActiveSlot(5, true);

				foreach (Skill skill in unit.Skills)
				{
					BaseSlot slot = skillSlots.GetSlot(index);
					InventorySlot invenSlot = skillSlots.GetInventorySlot(index);

					if (slot != null)
					{
						slot.gameObject.SetTutorialTag(CorgiTutorialTag.COMBAT_SKILL_SLOT_PREFIX, index);
					}

					if (skill != null)
					{
						// The attack slot shows the weapon's icon and the item in equip type 0
						// when a weapon is equipped, and the skill's own icon otherwise.
						if (skill is Attack)
						{
							string iconName = skill.IconName;
							EquipItem equipItem = null;
							if (charUI != null)
							{
								CharacterItem charItem = charUI.CharacterItem;
								if (charItem != null && charItem.WeaponItem != null)
								{
									iconName = charItem.WeaponItem.IconName;
									equipItem = charItem.GetEquipItem((EquipType)0);
								}
							}

							skillSlots.SetSlotItem(index, null);
							skillSlots.SetSlotIcon(index, iconName, skill.CurCoolTime);
							invenSlot.SetItem(equipItem);
							skillSlots.SetSlotEnable(index, skill);
							skillSlots.SetSelection(index, false);
						}
						else
						{
							// Hold and Skip show their own icon. Other skills show their skill
							// book at the character's level, and toggle skills also show their
							// current toggle state.
							if (skill is Hold || skill is Skip)
							{
								skillSlots.SetSlotIcon(index, skill.IconName, skill.CurCoolTime);
								skillSlots.SetSlotEnable(index, skill);
								skillSlots.SetSelection(index, false);
							}
							else
							{
								skillSlots.SetSlotIcon(index, null, skill.CurCoolTime);
								skillSlots.SetSlotSkillBook(index, skill.SkillBook, charUI.Level);
								skillSlots.SetSlotEnable(index, skill);
								skillSlots.SetSelection(index, false);

								if (skill.ActivateType == ActionActivateType.Toggle)
								{
									SkillToggle skillToggle = skill as SkillToggle;
									if (skillToggle != null)
									{
										skillSlots.SetToggleSlot(index, true, skillToggle.ToggleState);
									}
									else
									{
										skillSlots.SetToggleSlot(index, false, false);
									}
								}
								else
								{
									skillSlots.SetToggleSlot(index, false, false);
								}
							}
						}
					}
					else
					{
						// Empty skill entries still take a slot and an entry in _skillList, which
						// keeps the indices aligned.
						skillSlots.SetSelection(index, false);
						skillSlots.SetSlotIcon(index, null, 0);
						skillSlots.SetSlotItem(index, null);
						skillSlots.SetSlotEnable(index, null);
					}

					_skillList.Add(skill);
					index++;
				}
			}
		}

		/// <summary>
		/// Turns input on the slot list on and fades it in; HideCharacterSkills does the reverse.
		/// </summary>
		void ShowCharacterSkills(float duration)
		{
			if (skillSlots != null)
			{
				skillSlots.EmphasizeOffAll(0f);
				skillSlots.IsEnabled = true;
				duration = Mathf.Min(duration, 0);
				TweenAlpha.Begin(skillSlots.gameObject, duration, 1f);
			}
		}

		void HideCharacterSkills(float duration)
		{
			if (skillSlots != null)
			{
				skillSlots.IsEnabled = false;
				duration = Mathf.Min(duration, 0);
				TweenAlpha.Begin(skillSlots.gameObject, duration, 0f);
			}
		}

		public void SkillListReverseUp(float tweenTime)
		{
			if (skillSlots != null)
			{
				skillSlots.ReverseUpAll(tweenTime);
			}
		}

		public void SkillListReverseDown(float tweenTime)
		{
			if (skillSlots != null)
			{
				skillSlots.ReverseDownAll(tweenTime);
			}
		}
		#endregion

		/// <summary>
		/// Resolves DungeonManager's current unit to its UI. Unit indices 0–3 give a character
		/// slot, 4–10 a monster slot, and anything else null.
		/// </summary>
		Unit GetCurrentUnit()
		{
			if (DM == null)
			{
				return null;
			}

			IUnit unit = DM.GetCurUnit();

			if (unit == null)
			{
				return null;
			}

			int index = GetSlotIndex(UnitType.Character, unit.UnitIndex);
			if (index != -1)
			{
				return GetCharacterUI(index);
			}

			index = GetSlotIndex(UnitType.Monster, unit.UnitIndex);
			if (index != -1)
			{
				return GetMonsterUI(index);
			}

			return null;
		}

		/// <summary>
		/// Maps unit indices to slot indices. Characters 0–3 keep their index, and monsters 4–10
		/// become 0–6 (unit 6 is monster slot 2). Other values give -1.
		/// </summary>
		public int GetSlotIndex(UnitType unitType, int unitIndex)
		{
			switch (unitType)
			{
				case UnitType.Character:
					if (unitIndex >= 0 && unitIndex <= 3)
					{
						return unitIndex;
					}
					break;

				case UnitType.Monster:
					if (unitIndex >= 4 && unitIndex <= 10)
					{
						return unitIndex - 4;
					}
					break;
			}

			return -1;
		}

		/// <summary>
		/// Reverse of GetSlotIndex, bounded by the component arrays: monster slot 2 gives unit
		/// index 6.
		/// </summary>
		int GetUnitIndex(UnitType unitType, int slotIndex)
		{
			switch(unitType)
			{
				case UnitType.Character:
				if (slotIndex >= 0 && slotIndex < CharacterCombatComponentList.Length)
				{
					return slotIndex;
				}
				break;

			case UnitType.Monster:
				if (slotIndex >= 0 && slotIndex < MonsterCombatComponentList.Length)
				{
					return slotIndex + 4;
				}
				break;
			}

			return -1;
		}

		/// <summary>
		/// Monster buttons expand only when expansion is asked for and exactly one monster is
		/// alive; otherwise all of them collapse.
		/// </summary>
		public void SetMonsterButtonSize(bool expandable)
		{
			if (DM == null)
			{
				return;
			}

			int aliveMonsterCount = GetAliveMonsterCount();

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if (monComponent != null)
				{
					expandable = expandable && aliveMonsterCount == 1;
					monComponent.ExpandMonsterButton(expandable);
				}
			}
		}

		/// <summary>
		/// Returns -1 when there is no dungeon manager.
		/// </summary>
		int GetAliveMonsterCount()
		{
			if (DM == null)
			{
				return -1;
			}

			int aliveMonsterCount = 0;
			foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
			{
				if (mi != null && mi.IsAlive())
				{
					aliveMonsterCount++;
				}
			}

			return aliveMonsterCount;
		}

		/// <summary>
		/// When a unit is neither alive nor available, its portrait plays the dead effect and the
		/// turn list is rebuilt, which also resets activeActionIndex.
		/// </summary>
		public void UpdateTurnListDead(IUnit unit)
		{
			if (turnList != null
			    && !unit.IsAlive()
			    && !unit.IsAvailable())
			{
				string key = unit.UnitIndex.ToString();
				turnList.ShowDeadEffect(key);

				SetTurnList(false);
			}
		}

		public void UpdateUnitStatus(int unitIndex, IUnit unit)
		{
			Unit unitUI = GetUnit(unitIndex);
			if (unitUI != null && unit != null)
			{
				UpdateUnitStatus(unitUI, unit);
			}
		}
		
		public void UpdateUnitStatus(Unit unitUI, IUnit unit)
		{
			if (DM == null)
			{
				return;
			}

			if (unitUI.IsMonster() == false)
			{
				Character ch = unitUI as Character;
				Corgi.GameLogic.Character unitChar = unit as Corgi.GameLogic.Character;

				if (ch != null && unitChar != null)
				{
					ch.UpdateStatus(unitChar, true);
					UpdateTurnListDead(unit);
				}
			}
			else
			{
				Monster monUI = unitUI as Monster;
				Corgi.GameLogic.Monster mi = unit as Corgi.GameLogic.Monster;

				if (monUI != null)
				{
					monUI.UpdateStatus(mi, true);
					UpdateTurnListDead(unit);
				}
			}
		}

		/// <summary>
		/// Refreshes every bound character and monster UI from the logic units, with or without HP,
		/// and updates the portraits of dead units.
		/// </summary>
		public void UpdateUnitStatus(bool hpUpdate)
		{
			if (DM == null)
			{
				return;
			}

			// 캐릭터 유닛 업데이트
			foreach (Corgi.GameLogic.Character ch in DM.CharList)
			{
				if (ch != null)
				{
					int index = GetSlotIndex(UnitType.Character, ch.UnitIndex);
					Character chUI = GetCharacterUI(index);

					if (chUI != null)
					{
						chUI.UpdateStatus(ch, hpUpdate);
						UpdateTurnListDead(ch);

						// 일괄 갱신시 tween을 시간차 없이 모두 출발시켜서 초기화 해줌
						chUI.SCTDelay = 0;
					}
				}
			}

			// 몬스터 유닛 업데이트
			foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
			{
				if (mi != null)
				{
					int index = GetSlotIndex(UnitType.Monster, mi.UnitIndex);
					Monster mui = GetMonsterUI(index);

					if (mui != null)
					{
						mui.UpdateStatus(mi, hpUpdate);
						UpdateTurnListDead(mi);

						// 일괄 갱신시 tween을 시간차 없이 모두 출발시켜서 초기화 해줌
						mui.SCTDelay = 0f;
					}
				}
			}
		}

		/// <summary>
		/// While true, unit death effects are skipped. It is used around replaying a saved stage.
		/// </summary>
		void SetSkipUnitDeadEffect(bool skip)
		{
			foreach (CharacterCombatComponent charComponent in CharacterCombatComponentList)
			{
				if (charComponent != null)
				{
					Character charUI = charComponent.characterUI;
					if (charUI != null)
					{
						charUI.SkipDeadEffect = skip;
					}
				}
			}

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if (monComponent != null)
				{
					Monster monsterUI = monComponent.monsterUI;
					if (monsterUI != null)
					{
						monsterUI.SkipDeadEffect = skip;
					}
				}
			}
		}

		/// <summary>
		/// Skills of monsters and other non-character owners show the owner's name; character
		/// skills do not. With showDetail, the CoolTime, PowerCost and ActionWaste values are
		/// passed as well.
		/// </summary>
		public void SetOneLineExplanation(Skill skill, float duration, bool showDetail)
		{
			if (skill == null)
				return;
			
			if (oneLineExplanationUI != null)
			{
				string ownerUnitName = (skill.Owner != null && skill.Owner.UnitType != UnitType.Character) ? skill.Owner.Name : null;

				if (showDetail)
				{
					oneLineExplanationUI.Set(ownerUnitName, skill.Name, skill.ShortDesc, duration,
						skill.CoolTime, skill.PowerCost, skill.ActionWaste);
				}
				else
				{
					oneLineExplanationUI.Set(ownerUnitName, skill.Name, skill.ShortDesc, duration);
				}
			}
		}

		/// <summary>
		/// Only action nodes that carry a Skill show text. Details are shown unless the action is a
		/// monster's.
		/// </summary>
		public void SetOneLineExplanation(CombatLogNode logNode, float duration)
		{
			ActionLogNode actionNode = logNode as ActionLogNode;
			if (actionNode != null)
			{
				Skill skill = actionNode.Action as Skill;
				if (skill != null)
				{
					SetOneLineExplanation(skill, duration, !actionNode.IsMonsterAction);
				}
			}
		}

		public void ClearOneLineExplanation()
		{
			if (oneLineExplanationUI != null)
			{
				oneLineExplanationUI.Clear();
			}
		}

		/// <summary>
		/// Maps unit indices 0–3 to character UI and 4–10 to monster UI; any other index gives
		/// null.
		/// </summary>
		Unit GetUnit(int index)
		{
			Unit unit = null;

			if (index >= 0 && index <= 3)
			{
				unit = GetCharacterUI(index);
			}
			else if (index >= 4 && index <= 10)
			{
				unit = GetMonsterUI(GetSlotIndex(UnitType.Monster, index));
			}

			return unit;
		}

		/// <summary>
		/// Plays each effect and returns the longest delay: effects of 0.8 s and 1.5 s give 1.5.
		/// </summary>
		public float ShowSkillEffect(List<SpecSkillEffectObjectInfo> effectOjbectInfoList, int casterIndex, int targetIndex, ref float nodeDelay, EffectType[] filterTypes)
		{
			float delay = 0f;

			if (effectOjbectInfoList == null)
				return delay;

			foreach (SpecSkillEffectObjectInfo info in effectOjbectInfoList)
			{
				float temp = ShowSkillEffect(info, casterIndex, targetIndex, ref nodeDelay, filterTypes);
				delay = System.Math.Max(delay, temp);
			}

			return delay;
		}

		/// <summary>
		/// Skips effects that have no name or whose type is in filterTypes. Names of effects cast
		/// by characters are collected for preloading at the next stage change. Each effect type
		/// that plays is recorded for the monster animation check in WaitProcessCombatResult.
		/// </summary>
		public float ShowSkillEffect(SpecSkillEffectObjectInfo effectObjectInfo, int casterIndex, int targetIndex, ref float nodeDelay, EffectType[] filterTypes)
		{
			Unit caster = GetUnit(casterIndex);
			Unit target = GetUnit(targetIndex);

			float delay = 0f;

			if (effectObjectInfo == null || effectObjectInfo.EffectName == null)
				return delay;

			if( filterTypes != null )
			{
				bool isFilter = false;
				foreach( EffectType type in filterTypes )
				{
					if( type == effectObjectInfo.EffectType )
					{
						isFilter = true;
						break;
					}
				}

				if( isFilter == true )
				{
					return delay;
				}
			}
			
			if (caster != null && caster.IsMonster() == false && _characterSkillEffectList.Contains(effectObjectInfo.EffectName) == false)
			{
				_characterSkillEffectList.Add(effectObjectInfo.EffectName);
			}

			ISkillEffectObject instance = SkillEffectFactory.Create(effectObjectInfo.Code, effectObjectInfo.EffectType);
			if (instance != null)
			{
				_curActionSkillEffectTypeList.Add(effectObjectInfo.EffectType);

				if (combatCamera != null)
				{
					instance.SetCameraContainer(combatCamera.GetSkillEffectCameraTarget());
				}

				delay = instance.Play(caster, target, effectContainer, ref nodeDelay);
			}

			return delay;
		}

		/// <summary>
		/// Schedules the unit's casting or channeling completion half a second before nodeDelay, so
		/// nodeDelay 2.0 fires it at 1.5 s. Other status effects schedule nothing.
		/// </summary>
		public void OnCompleteTween(float nodeDelay, int unitIndex, StatusEffectCode effectCode, IUnit owner)
		{
			Unit unit = GetUnit(unitIndex);

			if (effectCode == StatusEffectCode.Casting)
			{
				LeanTween.delayedCall(nodeDelay - 0.5f, unit.OnCompleteCasting).setOnCompleteParam(owner);
			}
			else if (effectCode == StatusEffectCode.Channeling)
			{
				LeanTween.delayedCall(nodeDelay - 0.5f, unit.OnCompleteChanneling).setOnCompleteParam(owner);
			}
		}

		/// <summary>
		/// Activates the combat log dialog and appends the text.
		/// </summary>
		public void AddLog(string logText)
		{

			CombatLogDialog logDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatLogDialog) as CombatLogDialog;

			if (logDialog != null)
			{
				logDialog.Active = true;
				logDialog.AddLog(logText);
			}
		}

		public void UpdateUnitHP(int targetIndex, DungeonLogType logType, int amount, float nodeDelay)
		{
		}

		/// <summary>
		/// For a raid join, shows the joining character's portrait, the nickname and the icon of
		/// the character's first guild buff skill. It queues the character's voice once per role
		/// and refreshes all unit status.
		/// </summary>
		public void OnGuildRaidActionLogEvent(DungeonLogType logType, long characterCode, string userId, string nickname, float nodeDelay)
		{
			if (logType == DungeonLogType.RaidJoin)
			{
				SpecCharacterInfo charInfo = Singleton<CorgiStaticData>.Instance.GetData("characterInfo", characterCode) as SpecCharacterInfo;

				if (charInfo != null)
				{
					if (charInfo.characterGuildBuff != null && charInfo.characterGuildBuff.Count > 0)
					{
						SpecSkillInfo specSkillInfo = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", charInfo.characterGuildBuff[0]) as SpecSkillInfo;

						if (specSkillInfo != null)
						{
							string skillIconName = specSkillInfo.iconName;

							if (guildRaidJoinManager != null)
							{
								guildRaidJoinManager.AddJoinEvent(charInfo.PortraitName, nickname, skillIconName);
							}
						}
					}

					//재생 리스트에 Add
					if (!guildRaidJoinActionCharacterVoicePlayList.ContainsKey(charInfo.type))
					{
						guildRaidJoinActionCharacterVoicePlayList.Add(charInfo.type, characterCode);
					}
				}

				UpdateUnitStatus(true);
			}

			return;
		}

		/// <summary>
		/// Plays the queued join voices one second apart (0, 1, 2 s and so on) in dictionary order,
		/// then empties the queue.
		/// </summary>
		private void PlayGuildRaidJoinCharacterVoice()
		{
			float voiceDelayTime = 0;
			foreach (KeyValuePair<CharRoleType, long> item in guildRaidJoinActionCharacterVoicePlayList)
			{
				SoundHelper.PlayCharacterVoice(item.Value, CharacterVoiceType.DUNGEON_SKILL, voiceDelayTime);
				voiceDelayTime += 1;
			}

			guildRaidJoinActionCharacterVoicePlayList.Clear();
		}

		public void OnUnitCombatLogEvent(int targetIndex, DungeonLogType logType, float nodeDelay)
		{
		}

		/// <summary>
		/// Creates a bare GameObject carrying an SCTObject for one floating text.
		/// </summary>
		public SCTObject CreateEmptySCT()
		{
			GameObject goSCT = new GameObject("SCTObject");

			if (goSCT == null)
			{
				return null;
			}

			SCTObject cSCT = goSCT.AddComponent<SCTObject>();

			return cSCT;
		}

		public void ShowSCT(List<SpecSkillEffectObjectInfo> effectObjectInfoList, int casterIndex, int targetIndex, TextUIMessage msg, DungeonLogType logType, ref float nodeDelay, int finalAmount)
		{
			Unit caster = GetUnit(casterIndex);
			Unit target = GetUnit(targetIndex);

			ShowSCT(effectObjectInfoList, caster, target, msg, logType, ref nodeDelay, finalAmount);

		}

		/// <summary>
		/// With effect info, one floating text is made for each SCT-type entry; without it, one
		/// default text is made. Each text that needs an HP update raises the target's HP update
		/// count.
		/// </summary>
		public void ShowSCT(List<SpecSkillEffectObjectInfo> effectObjectInfoList, Unit casterUnit, Unit targetUnit, TextUIMessage msg, DungeonLogType logType, ref float nodeDelay, int finalAmount)
		{
			if (effectObjectInfoList != null && effectObjectInfoList.Count > 0)
			{
				foreach (SpecSkillEffectObjectInfo info in effectObjectInfoList)
				{
					if (info.EffectType != EffectType.SCT)
						continue;

					SCTObject instance = CreateEmptySCT();
					if (instance != null)
					{
						instance.ShowSCT(info.Code, casterUnit, targetUnit, SCTContainer, msg, logType, ref nodeDelay, finalAmount);
						if (instance.NeedHPUpdate())
						{
							targetUnit.AddHpUpdateCount();
						}
					}
				}
			}
			else
			{
				SCTObject instance = CreateEmptySCT();
				if (instance != null)
				{
					instance.ShowSCT(casterUnit, targetUnit, SCTContainer, msg, logType, ref nodeDelay, finalAmount);
					if (instance.NeedHPUpdate())
					{
						targetUnit.AddHpUpdateCount();
					}
				}
			}
		}

		/// <summary>
		/// Places the drop effect at the center of the last monster's slot (LastMonsterIndex minus
		/// 4). Nothing happens for zero or negative counts or for a slot out of range.
		/// </summary>
		protected void ShowItemDropEffect(int dropItemCount)
		{
			if (itemDropEffect == null || dropItemCount <= 0)
			{
				return;
			}

			int monsterUnitIndex = DM.LastMonsterIndex - 4;
			if (monsterUnitIndex < 0 || monsterUnitIndex >= this.MonsterCombatComponentList.Length)
			{
				return;
			}

			MonsterCombatComponent monsterCombatComponent = this.MonsterCombatComponentList[monsterUnitIndex];
			if ((monsterCombatComponent != null) && (monsterCombatComponent.monsterUI != null))
			{
				Vector3 position = monsterCombatComponent.monsterUI.GetUnitCenterPosition();

				itemDropEffect.ShowEffect(dropItemCount, position);
			}
		}

		/// <summary>
		/// One-based turn within the stage: if the stage began at turn 5 and it is now turn 7, this
		/// returns 3.
		/// </summary>
		public int GetStageTurn()
		{
			if (DM == null)
				return -1;

			return DM.CurTurn - _stageTurn + 1;
		}

		/// <summary>
		/// True if any character or monster has the given continuous effect.
		/// </summary>
		public bool HaveUnitContinuous(long continousCode)
		{
			foreach (Corgi.GameLogic.Character chr in DM.CharList)
			{
				if (chr != null && chr.HaveContinuous(continousCode))
					return true;
			}

			foreach (Corgi.GameLogic.Monster mob in DM.MonsterList)
			{
				if (mob != null && mob.HaveContinuous(continousCode))
					return true;
			}

			return false;
		}

		public bool SkillUsed( long skillCode )
		{
			
			return false;
		}

		/// <summary>
		/// Sends a skill button click to the relic handler or the skill handler, depending on the
		/// mode.
		/// </summary>
		public void OnClickSkillButton(int skillButtonID)
		{
			if (isRelicMode)
			{
				ActivateRelic(skillButtonID);
			}
			else
			{
				ActivateSkill(skillButtonID);
			}
		}

		/// <summary>
		/// Relic button IDs are 1–4 and index _relicSkillList at ID - 1. When the popup exists,
		/// blank, cooling or used-up relics stop here. An untargeted relic is committed at once
		/// with action index 6. A targeted relic is selected for OnClickUnit, and a second click on
		/// it clears the selection.
		/// </summary>
		public void ActivateRelic(int skillButtonID)
		{
			if (skillSlots == null)
				return;

			if (DM.State != DungeonState.PlayerAction)
				return;

			ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
			if (itemTooltip != null && itemTooltip.IsOpen)
			{
				itemTooltip.Close();
			}

			int index = skillButtonID - 1;
			Skill skill = _relicSkillList[index];
			if (skill != null)
			{
				if (skillStateMessagePopup != null)
				{
					if (skill.IsBlank)
					{
						return;
					}
					else if (skill.IsCoolTime())
					{
						skillStateMessagePopup.ShowCoolDownMessage();
						SoundHelper.PlayCharacterVoice(skill.Owner.GetCode(), CharacterVoiceType.CoolDown);
						return;
					}
					else if (skill.CurRelicUseCount == 0)
					{
						skillStateMessagePopup.ShowLackOfRelicUseCount();
						return;
					}
				}

				if (skill.TargetType == TargetType.None && skill.TargetRelation == TargetRelationType.None)
				{
					activeSkill = skill;
					activeActionIndex = 6;
					activeRelicIndex = skillButtonID;
					isPlayerActionOver = true;
					HideTouchIndicator();
					SoundHelper.PlayUISound("sound_ui_skill_select");
				}
				else
				{
					Character charUI = GetCurrentUnit() as Character;

					if (activeSkill == skill)
					{
						HideTouchIndicator();
						activeSkill = null;
						activeActionIndex = -1;
						activeRelicIndex = -1;
						ClearOneLineExplanation();
						skillSlots.Toggle(skillButtonID);
					}
					else
					{
						activeSkill = skill;
						activeActionIndex = 6;
						activeRelicIndex = skillButtonID;
						ShowTouchIndicator(skill);
						SetOneLineExplanation(skill, -1, true);
						skillSlots.Toggle(skillButtonID);
					}
				}
			}
		}

		/// <summary>
		/// When the popup exists, the checks run in the order passive, blank, cooldown, power. Only
		/// Active, Toggle and Channeling skills go on. Untargeted skills are committed at once, and
		/// toggle slots show the flipped state. Targeted skills are selected for OnClickUnit, and
		/// the character's power is shown after cost: 10 power and a cost of 4 shows 6.
		/// </summary>
		public void ActivateSkill(int skillButtonID)
		{
			if (skillSlots == null)
				return;

			if (DM.State != DungeonState.PlayerAction)
				return;

			if (skillButtonID >= _skillList.Count)
				return;

			ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
			if (itemTooltip != null && itemTooltip.IsOpen)
			{
				itemTooltip.Close();
			}

			Skill skill = _skillList[skillButtonID];
			if (skill != null)
			{
				if (skillStateMessagePopup != null)
				{
					if (skill.ActivateType == ActionActivateType.Passive)
					{
						skillStateMessagePopup.ShowPassiveSkillMessage();
						return;
					}
					else if (skill.IsBlank)
					{
						if (skill.SkillBook != null)
						{
							Corgi.GameLogic.Character character = skill.Owner as Corgi.GameLogic.Character;
							int cLevel = (character == null)? 0 : character.Level;
							skillStateMessagePopup.ShowBlankSkillMessage(skill.ActivateType, skill.SkillBook.CheckLockCondtion(cLevel));
						}
						return;
					}
					else if (skill.IsCoolTime())
					{
						skillStateMessagePopup.ShowCoolDownMessage();
						SoundHelper.PlayCharacterVoice(skill.Owner.GetCode(), CharacterVoiceType.CoolDown);
						return;
					}
					else if (skill.IsLackOfPower())
					{
						skillStateMessagePopup.ShowLackOfPowerMessage();
						SoundHelper.PlayCharacterVoice(skill.Owner.GetCode(), CharacterVoiceType.NoPower);
						return;
					}
				}

				if (skill.ActivateType != ActionActivateType.Active
					&& skill.ActivateType != ActionActivateType.Toggle
					&& skill.ActivateType != ActionActivateType.Channeling)
					return;

				if (skill.TargetType == TargetType.None && skill.TargetRelation == TargetRelationType.None)
				{
					if (skill.ActivateType == ActionActivateType.Toggle)
					{
						SkillToggle skillToggle = skill as SkillToggle;
						if (skillToggle != null)
						{
							skillSlots.SetToggleSlot(skillButtonID, true, !skillToggle.ToggleState);
						}
					}

					activeSkill = skill;
					activeActionIndex = skillButtonID;
					isPlayerActionOver = true;
					HideTouchIndicator();
					SoundHelper.PlayUISound("sound_ui_skill_select");
				}
				else
				{
					Character charUI = GetCurrentUnit() as Character;

					// Clicking the selected targeted skill again returns to the base attack in
					// slot 1, unless that skill is the attack itself.
					if (activeSkill == skill)
					{
						if(!(skill is Attack))
						{
							ActivateSkill(1);
						}
					}
					else
					{
						activeSkill = skill;
						activeActionIndex = skillButtonID;
						ShowTouchIndicator(skill);
						SetOneLineExplanation(skill, -1, true);

						if (charUI != null)
						{
							IUnit unit = DM.GetCurUnit();
							if (unit != null)
							{
								charUI.SetPowerIndicator(unit.CurPower - skill.PowerCost, unit.MaxPower);
								charUI.SetPowerIndicatorVisible(true);
							}
						}

						skillSlots.Toggle(skillButtonID);
					}
				}
			}
		}

		/// <summary>
		/// Opens a tooltip for the pressed slot only when none is open. Non-blank skill books get a
		/// skill tooltip, relics get a relic tooltip, and other skills get a tooltip with the
		/// slot's icon.
		/// </summary>
		public void OnPressingSkillButton(int skillButtonID)
		{
			if (DM == null)
				return;
			if( DM.State != DungeonState.PlayerAction)
				return;
			if (skillButtonID >= _skillList.Count)
				return;

			ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();

			if (itemTooltip != null && itemTooltip.IsOpen == false)
			{
				itemTooltip.Clear();

				Skill skill = null;

				if (IsRelicMode)
				{
					int index = skillButtonID - 1;

					if (index < 0 || index >= _relicSkillList.Count)
						return;

					skill = _relicSkillList[index];
				}
				else
				{
					skill = _skillList[skillButtonID];
				}
				
				if (skill != null)
				{
					if (skill.SkillBook != null)
					{
						if (skill.SkillBook.IsBlank == false)
						{
							itemTooltip.Active = true;
							itemTooltip.SetTooltip(skill);

							itemTooltip.Open();
						}
					}
					else if (skill.Relic != null)
					{
						itemTooltip.Active = true;
						itemTooltip.SetTooltip(skill.Relic);

						itemTooltip.Open();
					}
					else
					{
						BaseSlot slot = skillSlots.GetSlot(skillButtonID);

						string iconName = (slot != null) ? slot.IconName : null;
						
						itemTooltip.Active = true;
						itemTooltip.SetTooltip(skill, iconName);

						itemTooltip.Open();
					}
				}
			}
		}

		public void OnMouseOverSkillButton(int skillButtonID)
		{
			OnPressingSkillButton(skillButtonID);
		}

		public void OnMouseOutSkillButton(int skillButtonID)
		{
			if (DM.State != DungeonState.PlayerAction)
				return;
		}

		/// <summary>
		/// Accepts a target for the selected skill during a player action. Whole-side skills take a
		/// click anywhere on an allowed side and send -1. Other skills accept a target from the
		/// available list. A group code that comes earlier in that list accepts the click with -1,
		/// or with a random alive character (12) or monster (22). The skill must still pass
		/// CanAction before the choice is committed.
		/// </summary>
		public void OnClickUnit(int unitIndex)
		{
			if (DM == null)
				return;

			if (DM.State != DungeonState.PlayerAction)
				return;

			if (activeSkill == null)
				return;

			if (activeSkill.TargetRelation == TargetRelationType.None)
				return;

			bool isCanTarget = false;

			if (activeSkill.TargetType == TargetType.All || activeSkill.TargetType == TargetType.WHOLE_UNIT_CHOOSE)
			{
				// The friendly side is unit indices 0–3 and codes 11 and 12; the enemy side is
				// 4–10 and codes 21 and 22.
				if (activeSkill.TargetRelation != TargetRelationType.Enemy 
					&& (unitIndex >= 0 && unitIndex <= 3 || unitIndex == 11 || unitIndex == 12))
				{
					isCanTarget = true;
					unitIndex = -1;
				}

				if (activeSkill.TargetRelation != TargetRelationType.Friend 
					&& (unitIndex >= 4 && unitIndex <= 10 || unitIndex == 21 || unitIndex == 22))
				{
					isCanTarget = true;
					unitIndex = -1;
				}
			}
			else
			{
				List<int> availableTargets = null;
				IUnit owner = activeSkill.Owner;
				owner.GetAvailableTargets(activeSkill.ActionIndex, ref availableTargets);
				
				if (availableTargets == null)
				{
					Debug.LogError("Invalid Available Target");
					return;
				}

				for (int i = 0; i < availableTargets.Count; i++)
				{
					if(unitIndex == availableTargets[i])
					{
						isCanTarget = true;
						break;
					}
					else if (availableTargets[i] == 11 
					         || availableTargets[i] == 12
					         || availableTargets[i] == 21 
					         || availableTargets[i] == 22)
					{
						unitIndex = -1;

						if (availableTargets[i] == 12)
						{
							List<int> aliveFriendTargets = new List<int>();
							foreach (Corgi.GameLogic.Character character in DM.CharList)
							{
								if (character.IsAlive())
								{
									aliveFriendTargets.Add(character.UnitIndex);
								}
							}

							if (aliveFriendTargets.Count > 0)
							{
								// Random.Range on integers excludes the upper bound, so the result
								// is a valid index into the alive list.
								int randomValue = UnityEngine.Random.Range(0, aliveFriendTargets.Count);
								unitIndex = aliveFriendTargets[randomValue];
							}
						}

						if (availableTargets[i] == 22)
						{
							List<int> aliveEnemyTargets = new List<int>();
							foreach (Corgi.GameLogic.Monster mon in DM.MonsterList)
							{
								if (mon.IsAlive())
								{
									aliveEnemyTargets.Add(mon.UnitIndex);
								}
							}

							if (aliveEnemyTargets.Count > 0)
							{
								int randomValue = UnityEngine.Random.Range(0, aliveEnemyTargets.Count);
								unitIndex = aliveEnemyTargets[randomValue];
							}
						}

						isCanTarget = true;
						break;
					}
				}
			}

			if (isCanTarget && activeSkill.CanAction())
			{
				activeTargetIndex = unitIndex;
				isPlayerActionOver = true;

				HideTouchIndicator();
			}
		}

		/// <summary>
		/// A long press on a live, bound unit opens its info dialog.
		/// </summary>
		public void OnPressingUnit(int unitIndex)
		{
			Unit unitUI = GetUnit(unitIndex);
			if (unitUI != null && unitUI.IsAlive() && unitUI.IsSet)
			{
				SetCombatUnitInfoDialog(unitIndex);
				ShowCombatUnitInfoDialog(true);
			}
		}

		public void OnClickBackButton()
		{
			BackToMainSceneFinally();
		}

		/// <summary>
		/// Clears the selection before each player turn.
		/// </summary>
		void InitPlayerAction()
		{
			isPlayerActionOver = false;
			activeSkill = null;
			activeActionIndex = -1;
			activeTargetIndex = -1;
		}

		/// <summary>
		/// Shows the turn banner with the current turn and waits until it reports finished.
		/// </summary>
		IEnumerator WaitForShowTurn()
		{
			if (turnBanner == null || DM == null)
				yield break;

			turnBanner.Finished = false;

			turnBanner.TurnLabel = DM.CurTurn;

			turnBanner.Show();

			while (turnBanner.Finished == false)
			{
				yield return 0;
			}
		}

		/// <summary>
		/// The final banner is used when CurStage + 1 reaches MaxStage (the third of three stages:
		/// 2 + 1 &gt;= 3). Only the normal banner gets the stage number.
		/// </summary>
		IEnumerator WaitForStageStartBanner()
		{
			if (DM == null)
				yield break;

			SetStageProgress();

			int curStage = DM.CurStage + 1;
			bool isFinalStage = curStage >= DM.MaxStage;

			StageBanner curStageBanner = !isFinalStage ? stageBanner : finalStageBanner;

			if (curStageBanner == null)
				yield break;

			if (!isFinalStage)
			{
				curStageBanner.StageNumber = DM.CurStage + 1;
			}

			curStageBanner.Finished = false;
			curStageBanner.Show();

			while (curStageBanner.Finished == false)
				yield return 0;
		}

		/// <summary>
		/// Preselects the base attack and hides the cover button while waiting. After a raid clear
		/// it picks a target by itself: the last alive monster, else the first non-null one, else
		/// unit 4. It then waits until a choice sets isPlayerActionOver.
		/// </summary>
		IEnumerator WaitForPlayerAction()
		{
			InitPlayerAction();
			ActivateSkill(BASE_ATTACK_INDEX);

			if (relicSwitchPanel)
				relicSwitchPanel.UpdateRelicState();

			if (CombatCoverButton != null)
			{
				CombatCoverButton.gameObject.SetActive(false);
			}

			if (_isRaid && _isRaidCleared)
			{
				int notNullMonsterIndex = -1;
				int aliveMonsterIndex = -1;
				foreach (Corgi.GameLogic.Monster monster in DM.MonsterList)
				{
					if (monster != null)
					{
						if (notNullMonsterIndex == -1)
						{
							notNullMonsterIndex = monster.UnitIndex;
						}

						if (monster.IsAlive())
						{
							aliveMonsterIndex = monster.UnitIndex;
						}
					}
				}

				if (aliveMonsterIndex != -1)
				{
					OnClickUnit(aliveMonsterIndex);
				}
				else if (notNullMonsterIndex != -1)
				{
					OnClickUnit(notNullMonsterIndex);
				}
				else
				{
					OnClickUnit(4);
				}
			}

			do
			{
				yield return 0;
			} while (isPlayerActionOver == false);

			if (CombatCoverButton != null)
			{
				CombatCoverButton.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Test dungeons only: shows the monster skills and waits for DoMonsterActionTest.
		/// </summary>
		IEnumerator WaitForMonsterAction()
		{
			if(DM != null && DM.IsTestDungeon && CombatTestTool != null && !combatTestTool.IsTestPlayMode)
			{
				CombatTestTool.OnEnterAction();
				CombatTestTool.ShowMonsterSkillList();

				isMonsterActionOver = false;

				do
				{
					yield return 0;
				} 
				while (isMonsterActionOver == false);

				CombatTestTool.HideMonsterSkillList();
			}
		}

		/// <summary>
		/// The label shows current/max, with current capped at max: CurStage 3 with 3 stages shows
		/// "3/3". In the abyss the infinite constant is shown as max.
		/// </summary>
		void SetStageProgress()
		{
			if (stageProgressLabel != null)
			{
				if (IsAbyss())
				{
					stageProgressLabel.text = DM == null ? null : CorgiString.Format("{0}/{1}", Math.Min(DM.CurStage + 1, DM.MaxStage), CorgiConst.INFINITE);
				}
				else
				{
					stageProgressLabel.text = DM == null ? null : CorgiString.Format("{0}/{1}", Math.Min(DM.CurStage + 1, DM.MaxStage), DM.MaxStage);
				}
			}
		}

		/// <summary>
		/// Relies on enum order: the drop dialog opens only for states from EnterStage through
		/// FinishTurn.
		/// </summary>
		public void OnClickDropInfoButton()
		{
			if (DM != null && (DM.State >= DungeonState.EnterStage && DM.State <= DungeonState.FinishTurn))
			{
				ShowDropInfoDialog(true);
				return;
			}
		}

		public void OnClickCombatLogToggleButton(int buttonID)
		{
			if (combatLogDialog == null)
			{
				combatLogDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatLogDialog) as CombatLogDialog;
			}

			if (combatLogDialog != null)
			{
				combatLogDialog.Toggle();
			}
		}

		/// <summary>
		/// Regular raids only. Opening the dialog resets the unread count.
		/// </summary>
		public void OnClickRaidTalkButton()
		{
			if (_isRaid)
			{
				if (raidTalkDialog == null)
				{
					raidTalkDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.RaidTalkDialog) as RaidTalkDialog;
				}

				if (raidTalkDialog != null)
				{
					raidTalkDialog.Active = true;
					raidTalkDialog.Open();
				}

				if (raidTalkButton != null)
				{
					raidTalkButton.MessageQuantity = 0;
				}
			}
		}

		/// <summary>
		/// Prepares the result view. The tooltip moves to the UI layer, the effect camera depth is
		/// set to 39, and outside the abyss the character panel moves to the UI layer. Each
		/// character with an item is shown alive with its effects cleared, and non-friend
		/// characters show experience. A character at max level uses the additional level and exp
		/// when that system is on.
		/// </summary>
		void DungeonFinishProcess()
		{

			ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();

			if (itemTooltip != null)
			{
				itemTooltip.gameObject.SetLayer(CorgiLayer.UILayer, true);
			}

			bool hasCameraDepth = CameraManager.Instance.SetCameraDepth("EffectCamera", 39.0f);

			if (characterUIGroupPanel != null && !IsAbyss())
			{
				characterUIGroupPanel.gameObject.SetLayer(CorgiLayer.UILayer, true);
			}

			foreach (Corgi.GameLogic.Character ch in DM.CharList)
			{
				if (ch != null)
				{
					Character chUI = GetCharacterUI(ch.UnitIndex);

					if (chUI != null)
					{
						if (ch.CharacterItem != null)
						{
							chUI.Alive();
							chUI.SetCurrentAction(false, false);

							chUI.ClearStatusEffect();
							chUI.SetCharacterDamageVisible(false);

							if (!ch.IsFriend)
							{
								chUI.SetExpVisible(true);

								bool isAbyssLevel = ch.CharacterItem.Level == ch.CharacterItem.MaxLevel
								                    && Singleton<CorgiStaticData>.Instance.UseAdditionalLevel();

								if (isAbyssLevel)
								{
									chUI.SetExp(ch.CharacterItem.AdditionalLevel, ch.CharacterItem.AdditionalExp, isAbyssLevel);
								}
								else
								{
									chUI.SetExp(ch.CharacterItem.Level, ch.CharacterItem.Exp, isAbyssLevel);
								}
							}
						}
					}
				}
			}
		}

		public void EnableDropInfoDialogEventTrigger(bool enable)
		{
			if (dropItemInfoDialog != null)
			{
				dropItemInfoDialog.EnableTriggerOpenEvent = enable;
			}
		}

		/// <summary>
		/// Opening also plays the result music for the current state and loads the drop info.
		/// </summary>
		public void ShowDropInfoDialog(bool visible)
		{
			if (dropItemInfoDialog == null)
				return;
			
			if (visible == true)
			{
				if (DM != null)
				{
					SoundHelper.PlayCombatResultBgm(DM.State);
					dropItemInfoDialog.Active = true;
					dropItemInfoDialog.SetDropInfo(DM.State, DM.GetCurDungeon(), DM.GetCurDrop());
				}

				dropItemInfoDialog.Open();
			}
			else
			{
				dropItemInfoDialog.Close();
			}
		}

		/// <summary>
		/// Raid results use SetForRaid. Test dungeons return to the main scene without opening the
		/// dialog. Finish and game over each pick the abyss layout or the dungeon layout.
		/// </summary>
		public void ShowCombatResultDialog(bool visible)
		{
			if (combatResultDialog == null)
				return;

			if (visible == true)
			{
				if (DM != null)
				{
					SoundHelper.PlayCombatResultBgm(DM.State);
					IDungeon dungeon = DM.GetCurDungeon();

					combatResultDialog.Active = true;

					if (dungeon is Raid || dungeon is GuildRaid)
					{
						combatResultDialog.SetForRaid(DM.State, DM.GetCurDungeon(), null);
					}
					else
					{
						if (dungeon is DungeonTest)
						{
							BackToMainScene();
							return;
						}
						else if (DM.State == DungeonState.Finish)
						{
							 if (dungeon is Abyss)
			{
						combatResultDialog.SetAbyssFinish(DM.State, DM.GetCurDungeon(), DM.GetCurDrop());
			}
			else
			{
						combatResultDialog.SetDungeonFinish(DM.State, DM.GetCurDungeon(), DM.GetCurDrop());
			}
		}
						else if(DM.State == DungeonState.GameOver)
						{
							 if (dungeon is Abyss)
					{
						combatResultDialog.SetAbyssFinish(DM.State, DM.GetCurDungeon(), DM.GetCurDrop());
					}
					else
					{
						combatResultDialog.SetDungeonGameOver(DM.State, DM.GetCurDungeon(), DM.GetCurDrop());
					}
		}
						else
						{
							Debug.LogWarning("error ShowCombatResultDialog");
						}
					}
				}

				combatResultDialog.Open();
			}
			else
			{
				combatResultDialog.Close();
			}
		}

		/// <summary>
		/// Characters are searched first. Monsters are searched only when no character has the
		/// index, and the last matching monster fills the dialog.
		/// </summary>
		public void SetCombatUnitInfoDialog(int unitIndex)
		{
			if (combatUnitInfoDialog == null)
				return;

			if (DM == null)
				return;

			bool isCharacter = false;

			foreach (Corgi.GameLogic.Character ch in DM.CharList)
			{
				if (ch != null)
				{
					if (unitIndex == ch.UnitIndex)
					{
						combatUnitInfoDialog.Active = true;
						combatUnitInfoDialog.Title = CorgiColor.BBC_COLOR_MUSTARD + "LV." + ch.Level + CorgiColor.BBC_COLOR_END + " " + ch.Name;
						combatUnitInfoDialog.SetInfo(ch);

						isCharacter = true;

						break;
					}
				}
			}

			if (!isCharacter)
			{
				foreach (Corgi.GameLogic.Monster mi in DM.MonsterList)
				{
					if (mi != null)
					{
						if (unitIndex == mi.UnitIndex)
						{
							combatUnitInfoDialog.Active = true;
							combatUnitInfoDialog.Title = CorgiColor.BBC_COLOR_SCARLET + mi.Name;
							combatUnitInfoDialog.SetInfo(mi);
						}
					}
				}
			}
		}

		public void ShowCombatUnitInfoDialog(bool visible)
		{
			if (combatUnitInfoDialog == null)
				return;

			if (visible == true)
			{
				combatUnitInfoDialog.Open();

				ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();

				if (itemTooltip != null && itemTooltip.IsOpen == true)
				{
					itemTooltip.Close();
				}
			}
			else
			{
				combatUnitInfoDialog.Close();
			}
		}

		/// <summary>
		/// Shows the targets of the base attack slot.
		/// </summary>
		void ShowBaseTouchIndicator()
		{
			Skill skill = _skillList[BASE_ATTACK_INDEX];

			ShowTouchIndicator(skill);
		}

		/// <summary>
		/// Plays the touch indicator on each available target. The cover over the characters fades
		/// in over 0.2 s when only friendly targets are shown, and fades out when any enemy target
		/// is shown.
		/// </summary>
		void ShowTouchIndicator(Skill skill)
		{
			HideTouchIndicator();

			List<int> availableTargets = null;
			IUnit owner = skill.Owner;
			owner.GetAvailableTargets(skill.ActionIndex, ref availableTargets);
			
			if (availableTargets == null)
			{
				Debug.LogError("Invalid Available Target");
				return;
			}

			bool emphasizing = true;
			foreach (int targetIndex in availableTargets)
			{
				if (targetIndex <= 3)
				{
					int index = GetSlotIndex(UnitType.Character, targetIndex);
					UnitTouchIndicator touchIndicator = GetCharacterTouchIndicator(index);
					if (touchIndicator != null)
					{
						touchIndicator.Play(0.5f);
					}
				}
				else if (targetIndex <= 10)
				{
					emphasizing = false;
					int index = GetSlotIndex(UnitType.Monster, targetIndex);
					UnitTouchIndicator touchIndicator = GetMonsterTouchIndicator(index);
					if (touchIndicator != null)
					{
						touchIndicator.Play(0.5f);
					}
				}
				else if (targetIndex == 11)
				{
					if (characterAllTouchIndicator != null)
					{
						characterAllTouchIndicator.SetSprite("ui_all");
						characterAllTouchIndicator.Play(0.5f);
					}
				}
				else if (targetIndex == 12)
				{
					if (characterAllTouchIndicator != null)
					{
						characterAllTouchIndicator.SetSprite("ui_random");
						characterAllTouchIndicator.Play(0.5f);
					}
				}
				else if (targetIndex == 21)
				{
					emphasizing = false;
					if (monsterAllTouchIndicator != null)
					{
						monsterAllTouchIndicator.Play(0.5f);
						monsterAllTouchIndicator.SetSprite("ui_all");
					}
				}
				else if (targetIndex == 22)
				{
					emphasizing = false;
					if (monsterAllTouchIndicator != null)
					{
						monsterAllTouchIndicator.Play(0.5f);
						monsterAllTouchIndicator.SetSprite("ui_random");
					}
				}
			}

			if (characterEmphasizingCover != null)
			{
				LeanTween.cancel(characterEmphasizingCover.gameObject);

				if (emphasizing && characterEmphasizingCover.alpha < 1)
				{
					LeanTween.value(characterEmphasizingCover.gameObject, SetAlphaCharacterEmphasizingCover, 
					                characterEmphasizingCover.alpha, 1.0f, 0.2f);
				}
				else if (!emphasizing && characterEmphasizingCover.alpha > 0)
				{
					LeanTween.value(characterEmphasizingCover.gameObject, SetAlphaCharacterEmphasizingCover,
					                characterEmphasizingCover.alpha, 0.0f, 0.2f);
				}
			}
		}

		/// <summary>
		/// Stops every indicator and fades the cover out.
		/// </summary>
		public void HideTouchIndicator()
		{
			if (monsterAllTouchIndicator != null)
			{
				monsterAllTouchIndicator.Stop();
			}

			if (characterAllTouchIndicator != null)
			{
				characterAllTouchIndicator.Stop();
			}

			for (int i = 0; i < CharacterCombatComponentList.Length; i++)
			{
				UnitTouchIndicator touchIndicator = GetCharacterTouchIndicator(i);
				if (touchIndicator != null)
				{
					touchIndicator.Stop();
				}
			}

			for (int i = 0; i < MonsterCombatComponentList.Length; i++)
			{
				UnitTouchIndicator touchIndicator = GetMonsterTouchIndicator(i);
				if (touchIndicator != null)
				{
					touchIndicator.Stop();
				}
			}

			if (characterEmphasizingCover != null)
			{
				if (characterEmphasizingCover.alpha > 0)
				{
					LeanTween.cancel(characterEmphasizingCover.gameObject);
					LeanTween.value(characterEmphasizingCover.gameObject, SetAlphaCharacterEmphasizingCover,
						characterEmphasizingCover.alpha, 0.0f, 0.2f);
				}
			}
		}

		void SetAlphaCharacterEmphasizingCover(float alpha)
		{
			if (characterEmphasizingCover != null)
			{
				characterEmphasizingCover.alpha = alpha;
			}
		}

		/// <summary>
		/// Ends the wait in the Reward step.
		/// </summary>
		public void OnFinishDungeonReward()
		{
			isRewardFinished = true;
		}

		/// <summary>
		/// Hides the character UI and experience and marks the scene change. It leaves at once
		/// unless the tutorial manager has paused scene changes.
		/// </summary>
		public void BackToMainScene()
		{
			HideCharacterUI(0);

			for (int i = 0; i < CharacterCombatComponentList.Length; i++)
			{
				if (CharacterCombatComponentList[i] != null
				    && CharacterCombatComponentList[i].characterUI != null)
				{
					CharacterCombatComponentList[i].characterUI.SetExpVisible(false);
				}
			}

			_isSceneChangedTriggered = true;

			if (Singleton<TutorialManager>.Instance.PauseSceneChange)
				return;

			BackToMainSceneFinally();
		}

		public void BackToMainSceneFinally()
		{
			StartCoroutine(OnCrtBackToMainSceneFinally());
		}

		/// <summary>
		/// Closes the loading door and waits until it is shut. It then clears the tutorial pause,
		/// saves options, releases the character models and switches to the main menu phase.
		/// </summary>
		IEnumerator OnCrtBackToMainSceneFinally()
		{
			if ((null != GlobalUI.instance)
				&& ( null != GlobalUI.instance.uiLoadingDoor))
			{
				GlobalUI.instance.uiLoadingDoor.CloseDoor();

				while (false == GlobalUI.instance.uiLoadingDoor.IsClose)
				{
					yield return 0;
				}
			}

			Singleton<TutorialManager>.Instance.PauseSceneChange = false;

			// 옵션 매니저에서 저장을 처리함.
			Singleton<OptionManager>.Instance.Save();

			// 캐릭터 모두 비우기.
			CharacterModelSet charModelSet = GamePhaseManager.Instance.GetCharacterModelSet();

			if ( charModelSet != null )
			{
				charModelSet.Release();
			}
			_gamePhaseManager.GamePhase = EGamePhase.MainMenu;
		}

		/// <summary>
		/// The editor index advances for every component, null ones included, and disabled
		/// components are skipped. Depth order is rebuilt from the new z values.
		/// </summary>
		public void ApplyFormationEditor(FormationDialog formationDialog)
		{
			if (formationDialog == null)
				return;

			int monsterUnitIndex = 0;

			List<float> zDepthList = new List<float>();

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if (monComponent != null)
				{
					MonsterPositionEditor editor = formationDialog.GetMonsterPositionEditor(monsterUnitIndex);

					if (!monComponent.IsEnabled || editor == null)
						continue;

					Vector3 newPosition = new Vector3(editor.PosXInput, editor.PosYInput, editor.PosZInput);
					monComponent.Position = newPosition;
					zDepthList.Add(newPosition.z); 

					Vector3 newTouchPosition = new Vector3(editor.TouchPosXInput, editor.TouchPosYInput, editor.TouchPosZInput);
					monComponent.TouchPosition = newTouchPosition;

					if (monComponent.monsterUI != null)
					{
						monComponent.monsterUI.FormationBrightness = editor.BrightnessInput;
						monComponent.monsterUI.FormationScale = editor.ScaleInput;
					}
				}

				++monsterUnitIndex;
			}

			SetMonsterDepthOrder(zDepthList);
		}

		public void ApplyEnvironmentColor(Color newColor)
		{
			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				if ((monComponent != null) && (monComponent.monsterUI != null))
				{
					monComponent.monsterUI.SetEnvironmentColor(HSBColor.FromColor(newColor));
					monComponent.monsterUI.ApplyEnvironmentColor();
				}
			}
		}

		/// <summary>
		/// Fills the formation editors with each monster model's position and its UI's brightness
		/// and scale, both as current values and as input values.
		/// </summary>
		public void SetFormationEditor(FormationDialog formationDialog)
		{
			if (formationDialog == null)
				return;

			if (DM != null)
			{
				// 몬스터 필드 색
				List<int> fieldColor = DM.GetCurDungeonStageEnvironmentColor();
				formationDialog.SetEnvironmentColor(fieldColor);

				// 몬스터 포메이션
				IDungeon curDungeon = DM.GetCurDungeon();
				if (curDungeon != null)
				{
					IDungeonStage curStage = curDungeon.GetCurStage();
					if (curStage != null)
					{
						formationDialog.Title = "FormationCode : " + curStage.FormationCode;
					}
				}
			}

			int monsterUnitIndex = 0;

			foreach (MonsterCombatComponent monComponent in MonsterCombatComponentList)
			{
				MonsterPositionEditor editor = formationDialog.GetMonsterPositionEditor(monsterUnitIndex);

				if (monComponent == null || monComponent.monsterModel == null || editor == null)
					continue;

				// Position
				editor.PosX = monComponent.monsterModel.transform.position.x;
				editor.PosY = monComponent.monsterModel.transform.position.y;
				editor.PosZ = monComponent.monsterModel.transform.position.z;
				editor.Brightness = monComponent.monsterUI.FormationBrightness;
				editor.Scale = monComponent.monsterUI.FormationScale;

				editor.PosXInput = monComponent.monsterModel.transform.position.x;
				editor.PosYInput = monComponent.monsterModel.transform.position.y;
				editor.PosZInput = monComponent.monsterModel.transform.position.z;
				editor.BrightnessInput = monComponent.monsterUI.FormationBrightness;
				editor.ScaleInput = monComponent.monsterUI.FormationScale;

				// Touch Position
				editor.TouchPosXInput = editor.TouchPosX = monComponent.TouchPosition.x;
				editor.TouchPosYInput = editor.TouchPosY = monComponent.TouchPosition.y;
				editor.TouchPosZInput = editor.TouchPosZ = monComponent.TouchPosition.z;

				++monsterUnitIndex;
			}
		}

		/// <summary>
		/// Marks the end of input, then sends the whole combat log with the turn and the state
		/// ("done" or "giveUp") at most once per run. Guild raids use RaidCombatLog with the guild
		/// raid ID. No callback is passed.
		/// </summary>
		public void RequestRaidCombatLog(string dungeonState)
		{
			if (_requestRaidCombatLog == true)
				return;

			if (_isRaid)
			{
				DM.MarkEndActionInput();

				Raid raidDungeon = DM.GetCurDungeon() as Raid;
				if (raidDungeon != null)
				{
					_requestRaidCombatLog = true;

					if (raidDungeon.IsBossRaid)
					{
						Singleton<CorgiClient>.Instance.Request(new BossRaidCombatLog(raidDungeon.RaidId,
							raidDungeon.Code,
							DM.CurTurn,
							dungeonState,
							DM.GetCombatLog(),
							null)
						);
					}
					else
					{
						Singleton<CorgiClient>.Instance.Request(new RaidCombatLog(raidDungeon.RaidId,
							raidDungeon.Code,
							DM.CurTurn,
							dungeonState,
							DM.GetCombatLog(),
							null)
						);
					}
				}
			}
			else if (_isGuildRaid)
			{
				DM.MarkEndActionInput();

				GuildRaid raidDungeon = DM.GetCurDungeon() as GuildRaid;
				if (raidDungeon != null)
				{
					_requestRaidCombatLog = true;
					
					Singleton<CorgiClient>.Instance.Request(new RaidCombatLog(raidDungeon.GuildRaidId,
						raidDungeon.Code,
						DM.CurTurn,
						dungeonState,
						DM.GetCombatLog(),
						null)
					);
				}
			}
		}

		/// <summary>
		/// Sends the dungeon result with the combat log; if fetching the log throws, null is sent.
		/// The guard is set only after the request has been handed off, and a failed reply clears
		/// it so the request can be retried.
		/// </summary>
		public void RequestDungeonDone()
		{
			if (null == DM)
				return;

			if (true == _requestDungeonDone)
			{
				Debug.LogError("DungeonDone() is already called.");
				return;
			}

			CorgiClient cClient = null;
			IDungeon cDungeon = null;
			int curTurn = 0;

			try
			{
				cClient = Singleton<CorgiClient>.Instance;
				cDungeon = DM.GetCurDungeon();
				curTurn = DM.CurTurn;
			}
			catch
			{
				Debug.LogError("Can't find a client instance or a dungeon instance.");
				return;
			}

			if ((null == cClient) || (null == cDungeon))
				return;

			JSONObject cJson = null;
			try
			{
				cJson = DM.GetCombatLog();
			}
			catch
			{
				Debug.LogWarning("combatLog is null by exception.");
			}

			try
			{
				cClient.Request(new DungeonDone(cDungeon.DungeonId, cDungeon.Code, curTurn, cJson, this.OnDungeonDoneCallback));
				_requestDungeonDone = true;
			}
			catch (Exception)
			{
				Debug.LogError("Can't send DungeonDone() request.");
				_requestDungeonDone = false;
				return;
			}
		}

		/// <summary>
		/// Sends the reached abyss floor (the current stage index) with the combat log, at most
		/// once. A failed reply clears the guard.
		/// </summary>
		public void RequestAbyssDone()
		{
			CorgiClient cClient = Singleton<CorgiClient>.Instance;
			IDungeon cDungeon = DM.GetCurDungeon();
			int curTurn = DM.CurTurn;

			if ((null != cDungeon) && (false == _requestAbyssDone))
			{
				_requestAbyssDone = true;

				IDungeon dungeon = Singleton<DungeonManager>.Instance.GetCurDungeon();
				int dungeonFloor = 0;
				if (dungeon != null)
				{
					dungeonFloor = dungeon.CurStage;
				}

				JSONObject cJson = null;
				try
				{
					cJson = DM.GetCombatLog();
				}
				catch
				{
					Debug.LogWarning("combatLog is null by exception.");
				}

				cClient.Request(new AbyssDone(dungeonFloor, cJson, OnAbyssDoneCallback));
			}
			else
			{
				Debug.LogError("The Dungeon Manager or a abyss instance is null.");
			}
		}

		/// <summary>
		/// Sends the current raid log as an action without waiting. OnRaidAction handles the reply.
		/// </summary>
		public void RequestRaidAction()
		{
			IDungeon curDungeon = DM.GetCurDungeon();

			if (_isRaid)
			{
				Raid raidDungeon = curDungeon as Raid;

				if (raidDungeon != null)
				{
					JSONObject raidResultObject = DM.GetCombatRaidLog();

					if (raidDungeon.IsBossRaid)
					{
						Singleton<CorgiClient>.Instance.Request(new BossRaidAction(raidDungeon.Shard, raidDungeon.RaidId, raidDungeon.LastTimestamp, raidDungeon.LastMessageTimestamp, raidResultObject,
							OnRaidAction)
						);
					}
					else
					{
						Singleton<CorgiClient>.Instance.Request(new RaidAction(raidDungeon.Shard, raidDungeon.RaidId, raidDungeon.LastTimestamp, raidDungeon.LastMessageTimestamp, raidResultObject,
							OnRaidAction)
						);
					}
				}
			}
		}

		/// <summary>
		/// Sends the raid-death report once per scene, even when neither raid branch sends
		/// anything. A friend or boss raid's shard is RaidManager's record of the raid, or the
		/// raid's own when the raid list does not hold it (a boss raid, a raid the player opened).
		/// </summary>
		public void RequestRaidDead()
		{
			if (_isRaidPlayerDead == true)
				return;

			_isRaidPlayerDead = true;

			IDungeon curDungeon = DM.GetCurDungeon();

			if (_isRaid)
			{
				Raid raidDungeon = curDungeon as Raid;

				if (raidDungeon != null)
				{


					RaidInfo raidInfo = RaidManager.Instance.FindRaidInfo(raidDungeon.RaidId) ?? raidDungeon.RaidInfo;

					if (raidInfo != null)
					{
						if (raidDungeon.IsBossRaid)
						{
							Singleton<CorgiClient>.Instance.Request(new BossRaidDead(raidInfo.RaidShard, raidDungeon.RaidId,
								this.OnRaidDead));
						}
						else
						{
							Singleton<CorgiClient>.Instance.Request(new RaidDead(raidInfo.RaidShard, raidDungeon.RaidId,
								this.OnRaidDead));
						}
					}
				}
			}
			else if (_isGuildRaid)
			{
				GuildRaid raidDungeon = curDungeon as GuildRaid;

				GuildRaidInfo raidInfo = GuildRaidManager.Instance.GetCurrrentGuildRaidInfo();

				if (raidInfo != null)
				{
					Singleton<CorgiClient>.Instance.Request(new GuildRaidDead(raidInfo.Shard, raidInfo.guildRaidId,
						null));
				}
			}
		}

		/// <summary>
		/// Stores the free flag for the callback and sends the continue request.
		/// </summary>
		public void RequestDungeonContinue(bool isFree)
		{
			if (DM != null)
			{
				IDungeon cDungeon = DM.GetCurDungeon();

				if (cDungeon != null)
				{
					_requestFreeResurrection = isFree;

					int gem = Singleton<CorgiStaticData>.Instance.GetContinueGem(DM.ContinueCount);

					Singleton<CorgiClient>.Instance.Request(new DungeonContinue(cDungeon.DungeonId, this.OnDungeonContinueCallback));
					return;
				}
			}

			Debug.LogError("The Dungeon Manager or a dungeon instance is null.");
		}

		/// <summary>
		/// On success, logs the continue count, gems and cost, continues the dungeon and runs the
		/// PGSHelper continue check. The free flag is cleared in every case.
		/// </summary>
		public void OnDungeonContinueCallback(CorgiRequest req)
		{
			if (req.IsOk)
			{
				if (DM != null)
				{
					int gem = Singleton<CorgiStaticData>.Instance.GetContinueGem(DM.ContinueCount);

					Debug.LogWarning(CorgiString.Format("RequestDungeonContinue() : {0} / {1}, {2}",
						DM.ContinueCount, Player.Instance.Gem, gem));

					ExecuteDungeonContinue();

					//PGS 던전 이어하기 체크
					PGSHelper.CheckPGS_DungeonContinue();
				}
			}
			else
			{
				Debug.LogError("Failed to call the 'DungeonContinue' protocol");
			}

			_requestFreeResurrection = false;
		}

		void RequestTutorialDungeonContinue()
		{
			Singleton<TutorialManager>.Instance.TutorialDungeonContinueStart();
		}

		/// <summary>
		/// Continue for the tutorial, valid only while a tutorial is being forced. The tutorial
		/// manager is told when it is done.
		/// </summary>
		public void ExecuteTutorialDungeonContinue()
		{
			if (Singleton<TutorialManager>.Instance.IsForceProgressing == false)
			{
				Debug.LogError("TutorialManager isn't in a force progressing.");
				return;
			}

			ExecuteDungeonContinue();
			Singleton<TutorialManager>.Instance.TutorialDungeonContinueFinished();
		}

		/// <summary>
		/// Records the continue in the replay before applying it. It then clears the turn list,
		/// hides the result dialog, revives through ContinueDungeon, refreshes status, plays the
		/// revive effect and restarts the stage music.
		/// </summary>
		void ExecuteDungeonContinue()
		{
			if (DM != null)
			{
				ActionInput actionInput = new ActionInput(null, DungeonReplay.DUNGEON_CONTINUE_INDEX, -1);
				DM.DungeonReplay.AddInput(actionInput);

				if (turnList != null)
				{
					turnList.Clear();
				}

				EnableDropInfoDialogEventTrigger(true);
				ShowCombatResultDialog(false);
				DM.ContinueDungeon(_requestFreeResurrection);
				UpdateUnitStatus(true);
				ShowDungeonContinueEffect();

				IDungeon cDungeon = DM.GetCurDungeon();
				if (cDungeon != null)
				{

					IDungeonStage curStage = cDungeon.GetCurStage();
					if (curStage != null)
					{
						SoundHelper.SetDungeonBgmPlay(curStage.Code);
					}
				}
			}
		}

		/// <summary>
		/// Plays one effect on each character with no caster; index -1 makes GetUnit return null.
		/// </summary>
		void ShowDungeonContinueEffect()
		{
			// 부활에 사용되는 연출이 현재로서는 피격시 사용하는 것과 동일하여 재활용함
			foreach (Corgi.GameLogic.Character ch in DM.CharList)
			{
				if (ch != null)
				{
					float delay = 0f;
					SpecSkillEffectObjectInfo effectInfo = Singleton<CorgiStaticData>.Instance.GetData("attackedEffectObjectInfo", 6717200L) as SpecSkillEffectObjectInfo;
					if (effectInfo != null)
						ShowSkillEffect(effectInfo, -1, ch.UnitIndex, ref delay, null);
				}
			}
		}

		/// <summary>
		/// On success, loads the guild missions. For each exp result it finds the character by item
		/// ID, animates the exp bar to the new level and exp, and on a level-up plays the effect,
		/// text and sound. The dialog shows gold, the exp delta of the last matched character, FP,
		/// item changes (delayed 1 s after any level-up) and elapsed time. A failed reply clears
		/// the done guard.
		/// </summary>
		public void OnDungeonDoneCallback(CorgiRequest req)
		{
			if (req != null && req.IsOk)
			{
				// Clear Dungeon때 Change The Devil의 Quest 갱신		
				Singleton<GuildManager>.Instance.guildContributeMissions.Load(req.Response["result"]);

				DungeonDone guildBattleReq = req as DungeonDone;
				if (guildBattleReq != null)
				{
					float delay = 0f;
					int anyExpDelta = 0;

					ItemChanges itemChanges = guildBattleReq.ItemChanges;
					List<CharacterExpResult> charRewards = guildBattleReq.CharRewards;
					foreach (CharacterExpResult expResult in charRewards)
					{

						if (expResult == null)
							continue;

						foreach (Corgi.GameLogic.Character ch in DM.CharList)
						{
							if (ch != null && ch.CharacterItem != null && ch.CharacterItem.Id == expResult.CharacterId)
							{
								Character chUI = GetCharacterUI(ch.UnitIndex);

								if (chUI != null)
								{
									anyExpDelta = expResult.ExpDelta;

									bool isAbyssLevel = ch.CharacterItem.Level == ch.CharacterItem.MaxLevel
									                    && Singleton<CorgiStaticData>.Instance.UseAdditionalLevel();

									// A level-up in this result shows the normal level even at max
									// level.
									if (expResult.LevelUp > 0)
									{
										isAbyssLevel = false;
									}

									if (isAbyssLevel)
									{
										chUI.SetExpTo(ch.CharacterItem.AdditionalLevel, ch.CharacterItem.AdditionalExp, isAbyssLevel);
									}
									else
									{
										chUI.SetExpTo(ch.CharacterItem.Level, ch.CharacterItem.Exp, isAbyssLevel);
									}

									if (expResult.LevelUp > 0 || expResult.LevelAddUp > 0)
									{
										delay = 1f;

										float localDelay = 0f;
										chUI.ShowLevelUpEffect(true);

										string levelUpString = isAbyssLevel ? "ALV UP!" : "LV UP!";
										TextUIMessage msg = new TextUIMessage(TextUIType.Info, levelUpString);

										ShowSCT(null, -1, ch.UnitIndex, msg, DungeonLogType.LEVEL_UP, ref localDelay, -1);
										
										SoundHelper.PlayUISound("sound_ui_character_levelup", 1.2f);
									}
								}

								break;
							}
						}
					}

					if (combatResultDialog != null)
					{
						combatResultDialog.Active = true;
						combatResultDialog.SetGold(guildBattleReq.ResourceResult.GoldDelta);
						combatResultDialog.SetExp(anyExpDelta);
						// "활동력"을 "FP"라고 표시하도록 변경됨.
						combatResultDialog.SetFp(guildBattleReq.ResourceResult.FpRet.Delta);
						combatResultDialog.SetItemChanges(itemChanges, delay);
						combatResultDialog.SetTimeElasped(guildBattleReq.TimeElasped);
					}

					//PGS 던전 클리어 체크
					PGSHelper.CheckPGS_DungeonClear(guildBattleReq.DungeonCode);
				}
			}
			else
			{
				_requestDungeonDone = false;

				Debug.LogError("Failed to call the 'DungeonDone' protocol");
			}
		}

		/// <summary>
		/// True when a level-up crosses level 5 or 10. Level 11 after 3 level-ups (from 8) crosses
		/// 10; level 7 after 1 (from 6) crosses neither.
		/// </summary>
		bool IsSkillSlotUnlocked(int characterLevel, int levelUp)
		{
			if (characterLevel <= 0 || levelUp <= 0)
			{
				return false;
			}

			int prevLevel = characterLevel - levelUp;

			if (prevLevel < 5 && characterLevel >= 5)
			{
				return true;
			}

			if (prevLevel < 10 && characterLevel >= 10)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Fills the result dialog with gold, FP and item changes. Exp is shown as 0, and there is
		/// no level handling.
		/// </summary>
		public void OnAbyssDoneCallback(CorgiRequest req)
		{
			if (req.IsOk)
			{
				AbyssDone cAbyssDone = req as AbyssDone;

				if (cAbyssDone != null)
				{
					float delay = 0f;
					int anyExpDelta = 0;

					ItemChanges itemChanges = cAbyssDone.ItemChanges;

					if (combatResultDialog != null)
					{
						combatResultDialog.Active = true;
						combatResultDialog.SetGold(cAbyssDone.ResourceResult.GoldDelta);
						combatResultDialog.SetExp(anyExpDelta);
						// "활동력"을 "FP"라고 표시하도록 변경됨.
						combatResultDialog.SetFp(cAbyssDone.ResourceResult.FpRet.Delta);
						combatResultDialog.SetItemChanges(itemChanges, delay);
					}
				}
			}
			else
			{
				_requestAbyssDone = false;
				Debug.LogError("Failed to call the 'DungeonDone' protocol");
			}
		}

		/// <summary>
		/// Raids report the death and the log, give up locally and leave without waiting for the
		/// server. Other dungeons send the give-up once with the one-based stage number and leave
		/// only when the callback succeeds.
		/// </summary>
		public void RequestDungeonGiveup()
		{
			Debug.LogWarning("RequestDungeonGiveup()");

			CorgiClient cClient = Singleton<CorgiClient>.Instance;
			if (DM != null)
			{
				IDungeon dungeon = DM.GetCurDungeon();
				if (dungeon != null)
				{
					if (_isRaid || _isGuildRaid)
					{
						RequestRaidDead();
						RequestRaidCombatLog("giveUp");

						Singleton<DungeonManager>.Instance.GiveupDungeon();
						BackToMainSceneFinally();
					}
					else if (_requestDungeonGiveup == false)
					{
						_requestDungeonGiveup = true;

						cClient.Request(new DungeonGiveup(dungeon.DungeonId, dungeon.CurStage + 1,
							this.OnDungeonGiveupCallback));
					}

					return;
				}
			}

			Debug.LogError("The Dungeon Manager or a dungeon instance is null.");
		}

		/// <summary>
		/// A successful give-up stops the combat loop before leaving. A failure clears the guard so
		/// the player can try again.
		/// </summary>
		public void OnDungeonGiveupCallback(CorgiRequest req)
		{
			if (req.IsOk)
			{
				isRunning = false;

				Singleton<DungeonManager>.Instance.GiveupDungeon();
				BackToMainSceneFinally();
			}
			else
			{
				_requestDungeonGiveup = false;
				Debug.LogError("Failed to call the 'DungeonGiveup' protocol");
			}
		}

		public void OnEnterDungeonAnimationStart()
		{
		}

		/// <summary>
		/// Sets the flag PrepareCombat waits on; later calls change nothing.
		/// </summary>
		public void OnEnterDungeonAnimationFinish()
		{
			if (!_isEnterDungeonAnimationFinished)
			{
				_isEnterDungeonAnimationFinished = true;
			}
		}

		/// <summary>
		/// Shakes the drop button by 10 degrees on Z over 0.15 s, repeated twice.
		/// </summary>
		public void OnAcquireItem()
		{
			if (dropInfoButton != null)
			{
				LeanTween.rotateZ(dropInfoButton.gameObject, 10f, 0.15f).setEase(LeanTweenType.easeShake).setRepeat(2);
			}
		}

		#region Combat_ExportTest
		public bool GMCommand_StageOver()
		{
			return false;
		}

		/// <summary>
		/// Test hooks: setting both over flags ends any pending action wait.
		/// </summary>
		public bool LoadDungeonTest()
		{
			Init();
			SetDungeonBG();
			isPlayerActionOver = true;
			isMonsterActionOver = true;
			return true;
		}

		public bool LoadStageTest()
		{
			Init();
			SetDungeonBG();
			isPlayerActionOver = true;
			isMonsterActionOver = true;
			return true;
		}

		public bool LoadSkillTest()
		{
			SetCharacterSkills();
			return true;
		}

		public bool LoadRelicTest()
		{
			SetRelicSkills(true);
			return true;
		}

		public bool LoadCharacterTest()
		{
			InitCombat();
			SetCharacterSkills();
			return true;
		}

		public bool LoadMonsterModelTest()
		{
			InitCombat();
			SetCharacterSkills();
			return true;
		}

		/// <summary>
		/// Test hook: the monster-action step uses this action index once WaitForMonsterAction
		/// ends.
		/// </summary>
		public bool DoMonsterActionTest(int actionIndex)
		{
			activeActionIndex = actionIndex;
			isMonsterActionOver = true;
			return true;
		}
		#endregion

		/// <summary>
		/// Opens the bless popup and fills its list.
		/// </summary>
		public void OnClickGuildBlessButton()
		{
			if( guildBlessPopup != null)
			{
				guildBlessPopup.Active = true;
				guildBlessPopup.Open();
				guildBlessPopup.SetBlessList();
			}
		}
	}
}
