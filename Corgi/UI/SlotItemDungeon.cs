/*
 * Drives one entry in the world-map dungeon list: it fills labels, icons and stamina text for a
 * normal, heroic, term, periodic, tier, explore, abyss or sub-story entry. It then puts the slot
 * into an eDungeonState that shows or hides the lock, complete, playing and coming-soon
 * indicators. Callers pick one Set...Info method per slot. That method caches the spec data and
 * codes, tags any running operation events, and decides the state, usually from the player's
 * dungeon progress and a prerequisite dungeon. OnClickDungeonButton later reads those cached
 * fields and currentState to choose which world-map manager handler to call. Explore slots in
 * season-two mode also run a once-per-second timer that rebuilds the slot when its run ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class SlotItemDungeon : MonoBehaviour
	{
		/// <summary>
		/// Visual and click-routing mode of the slot. SetDungeonState only changes widgets for
		/// eLock, ePlaying, eComplete, eSubStoryComingSoon and eSpecial; the other values only
		/// reset the indicators and steer OnClickDungeonButton.
		/// </summary>
		public enum eDungeonState
		{
			eLock,
			ePlaying,
			eComplete,
			eExplore,
			eExploreGroup,
			eExploreS2,
			eSpecial,
			eSpecialGroup,
			eAbyss,
			eSubStory,
			eSubStoryDungeon,
			eSubStoryComingSoon,
			eTierDungeon
		}

		[HideInInspector]
		public NewWorldmapSceneManager worldSceneManager;

		public UILabel labelDungeonName;

		public UILabel labelUseStamina;

		public UILabel labelStageCount;

		public UILabel labelLock;

		public UILabel labelComplete;

		public UILabel labelRecommendLevel;

		public UILabel labelRemindTime;

		public UILabel labelComingSoon;

		public UIButton slotBgButton;

		public UISprite spriteBG;

		public UISprite spriteLock;

		public UISprite spriteBack;

		public UISprite spriteIcon;

		public UISprite spriteRank;

		public UITexture textureImage;

		public UIButton buttonEnterDungeon;

		public UISprite spriteNewIcon;

		/// <summary>
		/// Tag widgets shown for operation events; SetOperationEventTag fills them in list order,
		/// pairing tag i with event i.
		/// </summary>
		public List<OperationEventTag> opEventTagList = new List<OperationEventTag>();

		public GameObject PeriodicBG;

		public GameObject goIcon;

		public GameObject tween;

		public GameObject goPlaying;

		public GameObject goDone;

		/// <summary>
		/// Set only by the sub-story SetDungeonInfo overload and read by the eSubStoryDungeon click
		/// branch.
		/// </summary>
		private Spec.SpecSubStoryDungeonInfo cachedSubDungeonInfo;

		/// <summary>
		/// Once set, any click goes to worldSceneManager.OnClickDungeonButton, unless the enter
		/// button is disabled. Within this class it is only cleared in OnDestroy.
		/// </summary>
		private Spec.SpecDungeonInfo cachedDugeonInfo;

		private Spec.SpecDungeonGroupInfo cachedDungeonGroupInfo;

		/// <summary>
		/// Kept, together with cachedDungeonGroupInfo, so ProcessExploreTime can call
		/// SetExploreInfoS2 again when the run ends.
		/// </summary>
		private Spec.SpecExploreInfo cachedExploreInfo;

		/// <summary>
		/// Millisecond timestamps of the running explore, on the same clock as
		/// CorgiTime.GetUtcNowMillisOffset, which ProcessExploreTime subtracts them from.
		/// </summary>
		private long cachedStartTimestamp;

		private long cachedEndTimestamp;

		/// <summary>
		/// Code of the dungeon or dungeon group shown; OnClickDungeonButton's special-group branch
		/// treats a value above zero as a term group.
		/// </summary>
		private long cachedDungeonCode;

		private long cachedExploreCode;

		/// <summary>
		/// Periodic dungeon id used by HideNew; every setter other than the periodic one writes -1
		/// here.
		/// </summary>
		private int cachedPeriodicDungeonId;

		/// <summary>
		/// Read by OnClickDungeonButton to pick the handler; the sub-story dungeon setter assigns
		/// it directly, without calling SetDungeonState.
		/// </summary>
		private eDungeonState currentState;

		/// <summary>
		/// Outline colours applied to the name label by SetDungeonInfoLabel: the first for normal
		/// and term entries, the second for heroic entries, where it also outlines the
		/// recommended-level label.
		/// </summary>
		private Color _normalOutlineColor = new Color(0f, 0f, 0f, 0.31372549f);

		private Color _heroicOutlineColor = new Color(0.9411765f, 0.827451f, 0.35686275f, 0.75f);

		public long DungeonCode
		{
			get
			{
				return cachedDungeonCode;
			}
		}

		public int Index { get; set; }

		/// <summary>
		/// Drops the texture reference and the cached spec objects when the slot is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			if (!(textureImage == null))
			{
				textureImage.mainTexture = null;
			}
			cachedDugeonInfo = null;
			cachedDungeonGroupInfo = null;
		}

		private void Awake()
		{
			// Overwrites any inspector assignment with the UIButton on this same GameObject, so
			// lock states act on the slot's own button.
			buttonEnterDungeon = GetComponent<UIButton>();
			if (tween != null)
			{
				// Starts the slot fully transparent; it only becomes visible once TweenPlay runs
				// the alpha tween, or when InitTutorialObject forces alpha to 1.
				tween.GetComponent<UIWidget>().alpha = 0f;
			}
			if (labelRemindTime != null)
			{
				labelRemindTime.enabled = false;
			}
			if (spriteNewIcon != null)
			{
				spriteNewIcon.alpha = 0f;
			}
			if (PeriodicBG != null)
			{
				PeriodicBG.SetActive(false);
			}
		}

		/// <summary>
		/// Sets the same delay on both the alpha and position tweens, so they move together;
		/// callers can give each slot a different delay to stagger a list.
		/// </summary>
		public void SetTweenStartDelay(float startDelay)
		{
			if (tween == null)
			{
				return;
			}
			TweenAlpha component = tween.GetComponent<TweenAlpha>();
			if (component != null)
			{
				component.delay = startDelay;
			}
			TweenPosition component2 = tween.GetComponent<TweenPosition>();
			if (component2 != null)
			{
				component2.delay = startDelay;
			}
		}

		public void TweenPlay()
		{
			if (tween == null)
			{
				return;
			}
			TweenAlpha component = tween.GetComponent<TweenAlpha>();
			if (component != null)
			{
				// ResetToBeginning comes before Play so a replay always starts from the tween's
				// start values rather than from where the last run stopped.
				component.ResetToBeginning();
				component.Play();
			}
			TweenPosition component2 = tween.GetComponent<TweenPosition>();
			if (component2 != null)
			{
				component2.ResetToBeginning();
				component2.Play();
			}
		}

		public void OnFinishedTween()
		{
		}

		/// <summary>
		/// Builds a fixed playing-state slot for the tutorial. The spec is looked up with a direct
		/// cast, so a missing entry gives null and SetDungeonInfo then returns early.
		/// </summary>
		public void InitTutorialObject()
		{
			long dungeonCode = 2L;
			Spec.SpecDungeonInfo data = (Spec.SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", dungeonCode);
			SetDungeonInfo(dungeonCode, data);
			SetDungeonState(eDungeonState.ePlaying);
			if (tween != null)
			{
				// Forces the slot visible without waiting for TweenPlay.
				tween.GetComponent<UIWidget>().alpha = 1f;
			}
		}

		/// <summary>
		/// Season-one explore entry. It needs a non-null group (otherwise it does nothing) and
		/// shows level and stamina only when an explore spec is mapped to the group code.
		/// </summary>
		public void SetExploreInfo(long dungeonGroupCode, Spec.SpecDungeonGroupInfo dungeonGroupInfo)
		{
			if (dungeonGroupInfo == null)
			{
				return;
			}
			cachedDungeonCode = dungeonGroupCode;
			cachedDungeonGroupInfo = dungeonGroupInfo;
			// -1 marks that no periodic dungeon belongs to this slot, so HideNew's periodic lookup
			// uses that id.
			cachedPeriodicDungeonId = -1;
			ClearOperationEventTag();
			labelDungeonName.text = dungeonGroupInfo.ExploreName;
			Spec.SpecExploreInfo exploreInfoBySeason1DungeonGroupCode = CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(dungeonGroupInfo.code);
			if (exploreInfoBySeason1DungeonGroupCode != null)
			{
				labelRecommendLevel.text = CorgiString.Format(GameDataString.GetString("ExploreRecommendLebel"), exploreInfoBySeason1DungeonGroupCode.exploreLevel);
				labelUseStamina.text = exploreInfoBySeason1DungeonGroupCode.exploreStamina.ToString();
			}
			SetDungeonState(eDungeonState.eExplore);
		}

		public void SetExploreGroupInfo(Spec.SpecDungeonGroupInfo dungeonGroupInfo)
		{
			Debug.Log("SetExploreGroupInfo");
			cachedDungeonCode = dungeonGroupInfo.code;
			cachedDungeonGroupInfo = dungeonGroupInfo;
			cachedPeriodicDungeonId = -1;
			if (null != labelDungeonName)
			{
				// The suffix label depends on whether the active world map type is zero.
				string labelString = ((Singleton<GamePhaseManager>.Instance.ActiveWorldmapType != 0) ? Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog10") : Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog09"));
				// Three name formats: a completed group gets a green suffix; a group with runs in
				// progress shows the count; otherwise it shows the plain name and suffix.
				if (Singleton<GamePhaseManager>.Instance.HasExploreComplteS2(cachedDungeonCode))
				{
					labelDungeonName.text = CorgiString.Format("{0}({1}) - {2}{3}[-]", dungeonGroupInfo.ExploreGroupName, labelString, CorgiColor.BBC_COLOR_LIGHT_GREEN, Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog06"));
				}
				else
				{
					int num = Singleton<GamePhaseManager>.Instance.ExploringCountS2(cachedDungeonCode);
					if (num > 0)
					{
						labelDungeonName.text = CorgiString.Format(Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog02"), dungeonGroupInfo.ExploreGroupName, labelString, num);
					}
					else
					{
						labelDungeonName.text = CorgiString.Format("{0}({1})", dungeonGroupInfo.ExploreGroupName, labelString);
					}
				}
			}
			if (null != spriteIcon)
			{
				spriteIcon.spriteName = dungeonGroupInfo.exploreIcon;
			}
			SetDungeonState(eDungeonState.eExploreGroup);
		}

		/// <summary>
		/// Season-two explore entry. It first sets the state (which also hides goPlaying), then
		/// decides between a running countdown, a finished marker or the plain duration text.
		/// </summary>
		public void SetExploreInfoS2(Spec.SpecExploreInfo exploreInfo, Spec.SpecDungeonGroupInfo dungeonGroupInfo)
		{
			Debug.Log("SetExploreInfoS2");
			SetDungeonState(eDungeonState.eExploreS2);
			cachedExploreInfo = exploreInfo;
			cachedDungeonGroupInfo = dungeonGroupInfo;
			cachedDungeonCode = dungeonGroupInfo.code;
			cachedExploreCode = exploreInfo.code;
			if (null != labelDungeonName)
			{
				labelDungeonName.text = exploreInfo.name;
			}
			if (null != spriteIcon)
			{
				spriteIcon.spriteName = exploreInfo.exploreIcon;
			}
			if (null != goDone)
			{
				goDone.SetActive(false);
			}
			if (null != goPlaying)
			{
				goPlaying.SetActive(false);
			}
			// While an explore runs, the end time comes from the characters sent on it. Only
			// characters whose group type string equals this explore code count, and the last one
			// in CharList wins.
			if (Singleton<GamePhaseManager>.Instance.IsExploringS2(cachedExploreCode))
			{
				if (null != goPlaying)
				{
					goPlaying.SetActive(true);
				}
				// Cancelled before the check, so at most one ProcessExploreTime repeat is ever
				// active, even when this method is called from the timer itself.
				CancelInvoke("ProcessExploreTime");
				long num = 0L;
				long num2 = 0L;
				int num3 = 0;
				List<CharacterItem> charList = Singleton<Player>.Instance.CharList;
				foreach (CharacterItem item in charList)
				{
					if (item.ExploreId != null && item.ExploreDungeonGroupType == cachedExploreCode.ToString())
					{
						num = item.ExploreStartStamp;
						num2 = item.ExploreEndStamp;
						num3++;
					}
				}
				long utcNowMillisOffset = CorgiTime.GetUtcNowMillisOffset();
				bool flag = false;
				// Past the end, or no matching character (end stays 0, so any current time is
				// later), shows the done marker; otherwise the timestamps are cached and the
				// countdown starts at once and repeats every second.
				if (utcNowMillisOffset > num2)
				{
					flag = true;
				}
				else
				{
					flag = false;
					cachedStartTimestamp = num;
					cachedEndTimestamp = num2;
					InvokeRepeating("ProcessExploreTime", 0f, 1f);
				}
				if (flag)
				{
					labelRemindTime.enabled = true;
					labelRemindTime.text = Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog06");
					if (null != goPlaying)
					{
						goPlaying.gameObject.SetActive(false);
					}
					if (null != goDone)
					{
						goDone.SetActive(true);
					}
				}
				return;
			}
			CancelInvoke("ProcessExploreTime");
			labelRemindTime.enabled = true;
			// Not exploring: the timer is stopped and the label shows the duration from
			// CalcExploreTime divided by 60 with integer division. For example, 5400 gives 90.
			labelRemindTime.text = CorgiString.Format(Singleton<CorgiStaticStringData>.Instance.GetLabelString("ExploreSelectDialog04"), CorgiLogicHelper.CalcExploreTime(exploreInfo.exploreTime) / 60);
		}

		/// <summary>
		/// Called once a second through InvokeRepeating. It does nothing while the slot is inactive
		/// in the hierarchy, and at or after the end it rebuilds the slot through SetExploreInfoS2,
		/// which then takes the finished branch and cancels this repeat.
		/// </summary>
		private void ProcessExploreTime()
		{
			if (!base.gameObject.activeInHierarchy)
			{
				return;
			}
			long num = cachedEndTimestamp - CorgiTime.GetUtcNowMillisOffset();
			if (num <= 0)
			{
				SetExploreInfoS2(cachedExploreInfo, cachedDungeonGroupInfo);
				return;
			}
			DateTime dateTime = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
			DateTime dateTime2 = CorgiTime.ConvertToDatetime(cachedEndTimestamp);
			TimeSpan timeSpan = dateTime2 - dateTime;
			labelRemindTime.enabled = true;
			// Shows the hour, minute and second components only. For example, 1h 5m 9s left gives
			// "01:05:09".
			labelRemindTime.text = CorgiString.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}

		/// <summary>
		/// Title row for the special dungeon group. The back sprite shows only for codes of zero or
		/// below, matching the click branch that opens the special dungeon screen for those codes.
		/// </summary>
		public void SetSpecialDungeonGroupInfo_Title(int dungeonGroupCode, Spec.SpecDungeonGroupInfo dungeonGroupInfo)
		{
			cachedDungeonCode = dungeonGroupCode;
			cachedDungeonGroupInfo = dungeonGroupInfo;
			cachedPeriodicDungeonId = -1;
			ClearOperationEventTag();
			labelDungeonName.text = dungeonGroupInfo.name;
			if (null != spriteBack)
			{
				spriteBack.enabled = dungeonGroupCode <= 0;
			}
			if (null != goIcon)
			{
				goIcon.SetActive(false);
			}
			SetDungeonState(eDungeonState.eSpecialGroup);
		}

		public void SetSpecialDungeonGroupInfo_Term(long dungeonGroupCode, Spec.SpecDungeonGroupInfo dungeonGroupInfo)
		{
			// The texture load starts first. It only uses the spec argument, so it does not depend
			// on the fields set below.
			StartCoroutine(OnCrtTestTermDungeonTexture(dungeonGroupInfo));
			cachedDungeonCode = dungeonGroupCode;
			cachedDungeonGroupInfo = dungeonGroupInfo;
			cachedPeriodicDungeonId = -1;
			ClearOperationEventTag();
			labelDungeonName.text = dungeonGroupInfo.name;
			TermDungeonInfo termDungeonInfo = Singleton<Player>.Instance.GetTermDungeonInfo(dungeonGroupCode);
			if (termDungeonInfo != null)
			{
				DateTime dateTime = CorgiTime.ConvertToDatetime(termDungeonInfo.endTimestamp);
				DateTime dateTime2 = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
				TimeSpan timeSpan = dateTime - dateTime2;
				// Remaining time picks the largest non-zero unit. For example, 2d 3h gives the
				// day/hour/minute format, 90s gives one minute, and 30s is also shown as one
				// minute. If nothing is left, the label keeps its old text but is still enabled.
				if (timeSpan.Days > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatDayHourMin"), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
				}
				else if (timeSpan.Hours > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatHourMin"), timeSpan.Hours, timeSpan.Minutes);
				}
				else if (timeSpan.Minutes > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatMin"), timeSpan.Minutes);
				}
				else if (timeSpan.Seconds > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatMin"), 1);
				}
				labelRemindTime.enabled = true;
			}
			// Back sprite shown only when the code is zero or below, matching the Title setter.
			if (dungeonGroupCode > 0)
			{
				spriteBack.enabled = false;
			}
			else
			{
				spriteBack.enabled = true;
			}
			if (spriteNewIcon != null && termDungeonInfo != null)
			{
				spriteNewIcon.alpha = ((!termDungeonInfo.isNew) ? 0f : 1f);
			}
			SetDungeonState(eDungeonState.eSpecialGroup);
		}

		/// <summary>
		/// Loads the group's representative texture through the resource pool and waits one frame
		/// at a time until the stack reports done. The material is cleared before the texture is
		/// assigned.
		/// </summary>
		private IEnumerator OnCrtTestTermDungeonTexture(Spec.SpecDungeonGroupInfo spec)
		{
			if (null != textureImage)
			{
				string path = CorgiString.Format("Texture/{0}.png", spec.fileRepresentTexture);
				IResourcesStack cStack = ResourcePool.instance.GetResourcesStack(path);
				while (!cStack.IsDone)
				{
					yield return 0;
				}
				textureImage.material = null;
				textureImage.mainTexture = cStack.GetResource<Texture2D>();
			}
			yield return 0;
		}

		/// <summary>
		/// Periodic entry. Unlike the other group setters it takes the code from the spec and keeps
		/// dungeonId, so HideNew can clear this periodic dungeon's new flag after a click.
		/// </summary>
		public void SetSpecialDungeonGroupInfo_Periodic(int dungeonId, Spec.SpecDungeonGroupInfo dungeonGroupInfo)
		{
			cachedDungeonCode = dungeonGroupInfo.Code;
			cachedDungeonGroupInfo = dungeonGroupInfo;
			cachedPeriodicDungeonId = dungeonId;
			ClearOperationEventTag();
			labelDungeonName.text = dungeonGroupInfo.name;
			PeriodicDungeonInfo periodicDungeonInfo = Singleton<Player>.Instance.GetPeriodicDungeonInfo(dungeonId);
			if (periodicDungeonInfo != null)
			{
				// Uses CorgiTime.serverTimestamp as "now", while the term setter uses
				// GetUtcNowMillisOffset. Only the hour, minute and second parts of the difference
				// are checked here.
				long serverTimestamp = CorgiTime.serverTimestamp;
				DateTime dateTime = CorgiTime.ConvertToDatetime(periodicDungeonInfo.endTimestamp);
				DateTime dateTime2 = CorgiTime.ConvertToDatetime(serverTimestamp);
				TimeSpan timeSpan = dateTime - dateTime2;
				if (timeSpan.Hours > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatHourMin"), timeSpan.Hours, timeSpan.Minutes);
				}
				else if (timeSpan.Minutes > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatMin"), timeSpan.Minutes);
				}
				else if (timeSpan.Seconds > 0)
				{
					labelRemindTime.text = CorgiString.Format(GameDataString.GetString("TimeFormatMin"), 1);
				}
				labelRemindTime.enabled = true;
			}
			// The periodic background is only ever turned on here; Awake turns it off, and no
			// other setter resets it.
			if (PeriodicBG != null && dungeonGroupInfo.guerillaType != 0)
			{
				PeriodicBG.SetActive(true);
			}
			if (null != spriteBack)
			{
				if (cachedDungeonCode > 0)
				{
					spriteBack.enabled = false;
				}
				else
				{
					spriteBack.enabled = true;
				}
			}
			if (spriteNewIcon != null && periodicDungeonInfo != null)
			{
				spriteNewIcon.alpha = ((!periodicDungeonInfo.isNew) ? 0f : 1f);
			}
			if (null != spriteIcon)
			{
				spriteIcon.spriteName = dungeonGroupInfo.fileIcon;
				// Icons whose name contains "skill_type" are drawn at 30x30 and all others at
				// 46x46.
				if (spriteIcon.spriteName.Contains("skill_type"))
				{
					spriteIcon.width = 30;
					spriteIcon.height = 30;
				}
				else
				{
					spriteIcon.width = 46;
					spriteIcon.height = 46;
				}
			}
			if (null != goIcon)
			{
				goIcon.SetActive(true);
			}
			SetDungeonState(eDungeonState.eSpecialGroup);
		}

		/// <summary>
		/// The name is a literal and no spec is cached. A click is routed only by the eAbyss state
		/// and the config entry check in OnClickDungeonButton.
		/// </summary>
		public void SetAbyssDungeonInfo()
		{
			labelDungeonName.text = "Abyss";
			SetDungeonState(eDungeonState.eAbyss);
		}

		/// <summary>
		/// Only swaps the button's normal sprite between the open and locked look; it does not
		/// change the button's enabled flag.
		/// </summary>
		public void SetAbyssEnable(bool IsEnable)
		{
			if (!(buttonEnterDungeon == null))
			{
				if (IsEnable)
				{
					buttonEnterDungeon.normalSprite = "abyss_dn_list_btn";
				}
				else
				{
					buttonEnterDungeon.normalSprite = "abyss_dn_list_btn_lock";
				}
			}
		}

		public void SetSubStoryEnable(bool IsEnable)
		{
			if (!(buttonEnterDungeon == null))
			{
				if (IsEnable)
				{
					buttonEnterDungeon.normalSprite = "story_dn_list_btn";
					// The new badge is refreshed only when the entry is enabled; when disabled,
					// the badge keeps its last alpha.
					SetNewIcon(CheckSubStoryNewIcon());
				}
				else
				{
					buttonEnterDungeon.normalSprite = "story_dn_list_btn_lock";
				}
			}
		}

		/// <summary>
		/// True as soon as any dungeon in a sub-story group marked openedContents passes
		/// CheckSubStoryDungeonProcessInfo. Groups not opened are skipped, and an empty table gives
		/// false.
		/// </summary>
		private bool CheckSubStoryNewIcon()
		{
			List<Spec.SpecSubStoryDungeonGroupInfo> list = new List<Spec.SpecSubStoryDungeonGroupInfo>();
			List<Spec.StaticSpecData> data = Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonGroupInfo");
			foreach (Spec.StaticSpecData item in data)
			{
				Spec.SpecSubStoryDungeonGroupInfo specSubStoryDungeonGroupInfo = item as Spec.SpecSubStoryDungeonGroupInfo;
				list.Add(specSubStoryDungeonGroupInfo);
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (!list[i].openedContents)
				{
					continue;
				}
				for (int j = 0; j < list[i].dungeonCodeList.Count; j++)
				{
					if (CorgiLogicHelper.CheckSubStoryDungeonProcessInfo(list[i].dungeonCodeList[j]))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Term dungeon row. It shows event tags and stamina, stage count and the term-styled
		/// label, then sets eSpecial, which enables the rank sprite before the reward check below
		/// picks its image or disables it.
		/// </summary>
		public void SetTermDungeonInfo(long dungeonCode, Spec.SpecDungeonInfo dungeonInfo)
		{
			cachedDugeonInfo = dungeonInfo;
			cachedDungeonCode = dungeonCode;
			ClearOperationEventTag();
			// Tags are hidden first, so slots reused from a previous dungeon do not keep stale
			// event tags; the returned stamina modifier feeds SetUseStamina.
			int staminaModifier = SetOperationEventTag(dungeonCode);
			SetUseStamina(dungeonInfo.stamina, staminaModifier);
			if (labelStageCount != null)
			{
				string @string = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "stageText");
				labelStageCount.text = CorgiString.Format("{0} {1}", @string, dungeonInfo.stages.Count);
			}
			SetDungeonInfoLabel(DungeonType.Term, dungeonInfo.name, dungeonInfo.recommendedLevel, dungeonInfo.recommendedCS);
			SetDungeonState(eDungeonState.eSpecial);
			if (!(spriteRank != null))
			{
				return;
			}
			// A rank limit of 0 hides the rank sprite. Otherwise the reward image shows when the
			// player's rank limit is 1 or less, or when it equals the dungeon's limit or is one
			// above it. For example, with a player limit of 5, limit 4 or 5 shows the reward and
			// limit 3 does not.
			if (dungeonInfo.rankLimit == 0)
			{
				spriteRank.enabled = false;
				return;
			}
			spriteRank.spriteName = "icon_rank_reward_none";
			if (Singleton<Player>.Instance.MyRankLimit > 1)
			{
				if (Singleton<Player>.Instance.MyRankLimit == dungeonInfo.rankLimit || Singleton<Player>.Instance.MyRankLimit - 1 == dungeonInfo.rankLimit)
				{
					spriteRank.spriteName = "icon_rank_reward";
				}
			}
			else
			{
				spriteRank.spriteName = "icon_rank_reward";
			}
		}

		/// <summary>
		/// Progress rules: an existing process decides playing or complete. Otherwise the dungeon
		/// is open when its spec sequence is 0 or below, open when the process at the sequence code
		/// is clear, and locked when that process is missing or not clear. An unknown dungeon code,
		/// or a clearState other than the two strings, leaves the state unchanged.
		/// </summary>
		public void SetDungeonProcessInfo(long dungeonCode)
		{
			DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetDungeonProcess(dungeonCode);
			if (dungeonProcess != null)
			{
				if (dungeonProcess.clearState == "notClear")
				{
					SetDungeonState(eDungeonState.ePlaying);
				}
				else if (dungeonProcess.clearState == "clear")
				{
					SetDungeonState(eDungeonState.eComplete);
				}
				return;
			}
			Spec.SpecDungeonInfo specDungeonInfo = Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", dungeonCode) as Spec.SpecDungeonInfo;
			// Falls back to the heroic table, so heroic codes also get the sequence check.
			if (specDungeonInfo == null)
			{
				specDungeonInfo = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonInfo", dungeonCode) as Spec.SpecDungeonInfo;
			}
			if (specDungeonInfo == null)
			{
				return;
			}
			long sequence = specDungeonInfo.sequence;
			if (sequence > 0)
			{
				DungeonProcess dungeonProcess2 = Singleton<Player>.Instance.GetDungeonProcess(sequence);
				if (dungeonProcess2 != null)
				{
					if (dungeonProcess2.clearState == "clear")
					{
						SetDungeonState(eDungeonState.ePlaying);
					}
					else if (dungeonProcess2.clearState == "notClear")
					{
						SetDungeonState(eDungeonState.eLock);
					}
				}
				else
				{
					SetDungeonState(eDungeonState.eLock);
				}
			}
			else
			{
				SetDungeonState(eDungeonState.ePlaying);
			}
		}

		/// <summary>
		/// The prerequisite is the entry just before this code in the make-dungeon code list, not a
		/// spec sequence. For example, with [101, 102, 103], code 103 depends on 102. The first
		/// entry, or a code not in the list, leaves num at -1 and is open.
		/// </summary>
		public void SetNormalDungeonProcessInfo(long dungeonCode)
		{
			DungeonProcess normalDungeonProcess = Singleton<Player>.Instance.GetNormalDungeonProcess(dungeonCode);
			if (normalDungeonProcess != null)
			{
				if (normalDungeonProcess.clearState == "notClear")
				{
					SetDungeonState(eDungeonState.ePlaying);
				}
				else if (normalDungeonProcess.clearState == "clear")
				{
					SetDungeonState(eDungeonState.eComplete);
				}
				return;
			}
			Spec.SpecDungeonGroupInfo specDungeonGroupInfo = CorgiLogicHelper.FindSpecDungeonGroupInfoByDungeonCode(dungeonCode);
			if (specDungeonGroupInfo == null)
			{
				return;
			}
			long num = -1L;
			List<long> makeDungeonCodeList = CorgiLogicHelper.GetMakeDungeonCodeList();
			int num2 = 0;
			foreach (long item in makeDungeonCodeList)
			{
				if (dungeonCode == item && num2 != 0)
				{
					num = makeDungeonCodeList[num2 - 1];
					break;
				}
				num2++;
			}
			if (num > 0)
			{
				DungeonProcess normalDungeonProcess2 = Singleton<Player>.Instance.GetNormalDungeonProcess(num);
				if (normalDungeonProcess2 != null)
				{
					if (normalDungeonProcess2.clearState == "clear")
					{
						SetDungeonState(eDungeonState.ePlaying);
					}
					else if (normalDungeonProcess2.clearState == "notClear")
					{
						SetDungeonState(eDungeonState.eLock);
					}
				}
				else
				{
					SetDungeonState(eDungeonState.eLock);
				}
			}
			else
			{
				SetDungeonState(eDungeonState.ePlaying);
			}
		}

		public void SetDungeonProcessInfoS2(long dungeonCode, Spec.SpecDungeonInfo dungeonInfo)
		{
			DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetDungeonProcess(dungeonCode);
			if (dungeonProcess != null)
			{
				if (dungeonProcess.clearState == "notClear")
				{
					SetDungeonState(eDungeonState.ePlaying);
				}
				else if (dungeonProcess.clearState == "clear")
				{
					SetDungeonState(eDungeonState.eComplete);
				}
				return;
			}
			// The group lookup only gates the rest: a code with no group leaves the state as it
			// was. The prerequisite itself is the passed spec's sequence.
			Spec.SpecDungeonGroupInfo specDungeonGroupInfo = CorgiLogicHelper.FindSpecDungeonGroupInfoByDungeonCode(dungeonCode);
			if (specDungeonGroupInfo == null)
			{
				return;
			}
			long sequence = dungeonInfo.sequence;
			if (sequence > 0)
			{
				DungeonProcess dungeonProcess2 = Singleton<Player>.Instance.GetDungeonProcess(sequence);
				if (dungeonProcess2 != null)
				{
					if (dungeonProcess2.clearState == "clear")
					{
						SetDungeonState(eDungeonState.ePlaying);
					}
					else if (dungeonProcess2.clearState == "notClear")
					{
						SetDungeonState(eDungeonState.eLock);
					}
				}
				else
				{
					SetDungeonState(eDungeonState.eLock);
				}
			}
			else
			{
				SetDungeonState(eDungeonState.ePlaying);
			}
		}

		public void SetSubStoryDungeonProcessInfo(long dungeonCode)
		{
			DungeonProcess subStoryDungeonProcess = Singleton<Player>.Instance.GetSubStoryDungeonProcess(dungeonCode);
			if (subStoryDungeonProcess != null)
			{
				if (subStoryDungeonProcess.clearState == "notClear")
				{
					SetDungeonState(eDungeonState.ePlaying);
				}
				else if (subStoryDungeonProcess.clearState == "clear")
				{
					SetDungeonState(eDungeonState.eComplete);
				}
				return;
			}
			// The direct cast means a missing spec gives null here; episodes not yet opened show
			// coming soon before any prerequisite is checked.
			Spec.SpecSubStoryDungeonInfo specSubStoryDungeonInfo = (Spec.SpecSubStoryDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonInfo", dungeonCode);
			if (!specSubStoryDungeonInfo.openedEpisode)
			{
				SetDungeonState(eDungeonState.eSubStoryComingSoon);
				return;
			}
			Spec.SpecSubStoryDungeonGroupInfo specSubStoryDungeonGroupInfo = CorgiLogicHelper.FindSpecSubStoryDungeonGroupInfoByDungeonCode(dungeonCode);
			if (specSubStoryDungeonGroupInfo == null)
			{
				return;
			}
			// Same previous-entry rule as the normal list, but within the sub-story group's own
			// dungeon code list; the first dungeon of a group is always open.
			long num = -1L;
			int num2 = 0;
			using (List<long>.Enumerator enumerator = specSubStoryDungeonGroupInfo.dungeonCodeList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					long current = enumerator.Current;
					if (dungeonCode == current && num2 != 0)
					{
						num = specSubStoryDungeonGroupInfo.dungeonCodeList[num2 - 1];
						break;
					}
					num2++;
				}
			}
			if (num > 0)
			{
				DungeonProcess subStoryDungeonProcess2 = Singleton<Player>.Instance.GetSubStoryDungeonProcess(num);
				if (subStoryDungeonProcess2 != null)
				{
					if (subStoryDungeonProcess2.clearState == "clear")
					{
						SetDungeonState(eDungeonState.ePlaying);
					}
					else if (subStoryDungeonProcess2.clearState == "notClear")
					{
						SetDungeonState(eDungeonState.eLock);
					}
				}
				else
				{
					SetDungeonState(eDungeonState.eLock);
				}
			}
			else
			{
				SetDungeonState(eDungeonState.ePlaying);
			}
		}

		/// <summary>
		/// Heroic entries only reflect their own process. With no process, the state stays as the
		/// caller left it, which for SetDungeonInfo is ePlaying.
		/// </summary>
		public void SetHeroicDungeonProcessInfo(long dungeonCode)
		{
			DungeonProcess heroicDungeonProcess = Singleton<Player>.Instance.GetHeroicDungeonProcess(dungeonCode);
			if (heroicDungeonProcess != null)
			{
				if (heroicDungeonProcess.clearState == "notClear")
				{
					SetDungeonState(eDungeonState.ePlaying);
				}
				else if (heroicDungeonProcess.clearState == "clear")
				{
					SetDungeonState(eDungeonState.eComplete);
				}
			}
		}

		/// <summary>
		/// Sub-story dungeon row. The name comes from a string id built from the spec code. The
		/// recommendation shows character score when it is above zero and level otherwise, and
		/// stamina and stage labels are blanked.
		/// </summary>
		public void SetDungeonInfo(long dungeonCode, Spec.SpecSubStoryDungeonInfo dungeonInfo)
		{
			ClearOperationEventTag();
			if (dungeonInfo != null)
			{
				string id = CorgiString.Format("{0}_name_{1}", "subStoryDungeonInfo", dungeonInfo.code);
				labelDungeonName.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.dungeonInfo, id);
				string text = null;
				if (dungeonInfo.recommendedCS > 0)
				{
					text = CorgiString.Format("{0} {1}", GameDataString.GetString("characterScore"), dungeonInfo.recommendedCS);
				}
				else
				{
					text = CorgiString.Format(GameDataString.GetString("ExploreRecommendLebel"), dungeonInfo.recommendedLevel);
				}
				// The process call sets the visual state first; currentState is then overwritten
				// with eSubStoryDungeon so clicks go to the sub-story handler while the lock or
				// complete indicators stay as set.
				SetSubStoryDungeonProcessInfo(dungeonCode);
				labelRecommendLevel.text = text;
				labelUseStamina.text = string.Empty;
				labelStageCount.text = string.Empty;
				cachedSubDungeonInfo = dungeonInfo;
				currentState = eDungeonState.eSubStoryDungeon;
			}
		}

		/// <summary>
		/// Main dungeon row, shared by the S2 and tier setters. It starts as ePlaying, then lets
		/// whichever table holds the code (normal first, then heroic) set the label style and the
		/// progress state. A code in neither table keeps ePlaying and the name label is not set
		/// here.
		/// </summary>
		public void SetDungeonInfo(long dungeonCode, Spec.SpecDungeonInfo dungeonInfo)
		{
			if (dungeonInfo == null)
			{
				return;
			}
			cachedDugeonInfo = dungeonInfo;
			cachedDungeonCode = dungeonCode;
			ClearOperationEventTag();
			int staminaModifier = SetOperationEventTag(dungeonCode);
			SetUseStamina(dungeonInfo.stamina, staminaModifier);
			if (labelStageCount != null && dungeonInfo.stages != null)
			{
				string @string = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "stageText");
				labelStageCount.text = CorgiString.Format("{0} {1}", @string, dungeonInfo.stages.Count);
			}
			SetDungeonState(eDungeonState.ePlaying);
			Spec.SpecDungeonInfo specDungeonInfo = (Spec.SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", dungeonCode);
			if (specDungeonInfo != null)
			{
				SetDungeonInfoLabel(DungeonType.Normal, dungeonInfo.name, dungeonInfo.recommendedLevel, dungeonInfo.recommendedCS);
				SetDungeonProcessInfo(dungeonCode);
				return;
			}
			specDungeonInfo = (Spec.SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonInfo", dungeonCode);
			if (specDungeonInfo != null)
			{
				SetDungeonInfoLabel(DungeonType.Heroic, dungeonInfo.name, dungeonInfo.recommendedLevel, dungeonInfo.recommendedCS);
				SetHeroicDungeonProcessInfo(dungeonCode);
			}
		}

		public void SetDungeonInfoS2(long dungeonCode, Spec.SpecDungeonInfo dungeonInfo)
		{
			if (dungeonInfo == null)
			{
				return;
			}
			SetDungeonInfo(dungeonCode, dungeonInfo);
			if (null != labelDungeonName)
			{
				// Overwrites the name set by SetDungeonInfo with a stamina prefix and turns off
				// the outline effect applied there.
				labelDungeonName.text = CorgiString.Format("{0}(ST {1}) {2}{3}", CorgiColor.BBC_COLOR_YELLOW, dungeonInfo.stamina, CorgiColor.BBC_COLOR_WHITE, dungeonInfo.name);
				labelDungeonName.effectStyle = UILabel.Effect.None;
			}
			if (null != labelRecommendLevel)
			{
				labelRecommendLevel.text = CorgiString.Format(GameDataString.GetString("ExploreRecommendLebel"), dungeonInfo.recommendedLevel);
				labelRecommendLevel.effectStyle = UILabel.Effect.None;
			}
			// Re-evaluates the state with the S2 rule, which uses the passed spec's sequence,
			// replacing the result of SetDungeonProcessInfo.
			SetDungeonProcessInfoS2(dungeonCode, dungeonInfo);
		}

		/// <summary>
		/// Tier row. mustOpen skips the prerequisite and uses only the dungeon's own process.
		/// Otherwise the process at the spec sequence must be clear or the slot locks. In either
		/// path, a missing own process keeps the state from SetDungeonInfo.
		/// </summary>
		public void SetTierDungeonInfo(long dungeonCode, Spec.SpecDungeonInfo dungeonInfo, bool mustOpen)
		{
			if (dungeonInfo == null)
			{
				return;
			}
			SetDungeonInfo(dungeonCode, dungeonInfo);
			if (null != labelDungeonName)
			{
				labelDungeonName.text = dungeonInfo.name;
				labelDungeonName.effectStyle = UILabel.Effect.None;
			}
			if (null != labelUseStamina)
			{
				labelUseStamina.text = CorgiString.Format("{0}CS {1} {2}(ST {3}){4}", CorgiColor.BBC_COLOR_LIGHT_RED, dungeonInfo.recommendedCS, CorgiColor.BBC_COLOR_YELLOW, dungeonInfo.stamina, CorgiColor.BBC_COLOR_END);
				labelUseStamina.effectStyle = UILabel.Effect.None;
			}
			if (null != spriteIcon)
			{
				spriteIcon.spriteName = dungeonInfo.titleIcon;
			}
			if (mustOpen)
			{
				DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetDungeonProcess(dungeonInfo.code);
				if (dungeonProcess != null)
				{
					if (dungeonProcess.clearState == "notClear")
					{
						SetDungeonState(eDungeonState.ePlaying);
					}
					else if (dungeonProcess.clearState == "clear")
					{
						SetDungeonState(eDungeonState.eComplete);
					}
				}
			}
			else
			{
				DungeonProcess dungeonProcess2 = Singleton<Player>.Instance.GetDungeonProcess(dungeonInfo.sequence);
				if (dungeonProcess2 != null && dungeonProcess2.clearState == "clear")
				{
					DungeonProcess dungeonProcess3 = Singleton<Player>.Instance.GetDungeonProcess(dungeonInfo.code);
					if (dungeonProcess3 != null)
					{
						if (dungeonProcess3.clearState == "notClear")
						{
							SetDungeonState(eDungeonState.ePlaying);
						}
						else if (dungeonProcess3.clearState == "clear")
						{
							SetDungeonState(eDungeonState.eComplete);
						}
					}
				}
				else
				{
					SetDungeonState(eDungeonState.eLock);
				}
			}
		}

		private void SetDungeonInfoLabel(DungeonType dungeonType, string dungeonName, int recommendedLevel, int recommendedCS)
		{
			if (labelDungeonName == null || labelRecommendLevel == null)
			{
				return;
			}
			string text = null;
			// A recommended character score above zero takes priority over recommended level for
			// the second label.
			if (recommendedCS > 0)
			{
				text = CorgiString.Format("{0} {1}", GameDataString.GetString("characterScore"), recommendedCS);
			}
			else
			{
				text = CorgiString.Format(GameDataString.GetString("ExploreRecommendLebel"), recommendedLevel);
			}
			// The bracketed hex codes are colour markup for the label; heroic rows also outline
			// the recommendation label, while normal and term rows turn that outline off.
			switch (dungeonType)
			{
			case DungeonType.Normal:
				dungeonName = CorgiString.Format("[FFFFFF]{0}[-]", dungeonName);
				text = CorgiString.Format("[383426]{0}[-]", text);
				labelDungeonName.effectColor = _normalOutlineColor;
				labelRecommendLevel.effectStyle = UILabel.Effect.None;
				break;
			case DungeonType.Heroic:
				dungeonName = CorgiString.Format("[a31b00]{0}[-]", dungeonName);
				text = CorgiString.Format("[2d2919]{0}[-]", text);
				labelDungeonName.effectColor = _heroicOutlineColor;
				labelRecommendLevel.effectStyle = UILabel.Effect.Outline;
				labelRecommendLevel.effectColor = _heroicOutlineColor;
				break;
			case DungeonType.Term:
				dungeonName = CorgiString.Format("[FFFFFF]{0}[-]", dungeonName);
				text = CorgiString.Format("[383426]{0}[-]", text);
				labelDungeonName.effectColor = _normalOutlineColor;
				labelRecommendLevel.effectStyle = UILabel.Effect.None;
				break;
			default:
				Debug.LogError("unsupported dungeonType in SetDungeonInfoLabel() : " + dungeonType);
				break;
			}
			labelDungeonName.text = dungeonName;
			labelRecommendLevel.text = text;
		}

		/// <summary>
		/// Only hides tag objects. Their event data stays until SetOperationEventTag assigns a new
		/// one.
		/// </summary>
		private void ClearOperationEventTag()
		{
			for (int i = 0; i < opEventTagList.Count; i++)
			{
				OperationEventTag operationEventTag = opEventTagList[i];
				if (operationEventTag != null)
				{
					operationEventTag.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Shows one tag per available event, up to the number of tag widgets. Extra events are
		/// ignored, and extra tags stay hidden from the preceding clear. It returns the modifier of
		/// the last shown DungeonStamina event, or 0 if none.
		/// </summary>
		private int SetOperationEventTag(long dungeonCode)
		{
			int result = 0;
			List<IOperationEvent> availableDungeonEvent = Singleton<OperationEventManager>.Instance.GetAvailableDungeonEvent(dungeonCode);
			for (int i = 0; i < opEventTagList.Count; i++)
			{
				OperationEventTag operationEventTag = opEventTagList[i];
				if (!(operationEventTag != null))
				{
					continue;
				}
				IOperationEvent operationEvent = null;
				if (i < availableDungeonEvent.Count)
				{
					IOperationEvent operationEvent2 = availableDungeonEvent[i];
					operationEvent = operationEvent2;
				}
				else
				{
					operationEvent = null;
				}
				if (operationEvent != null)
				{
					operationEventTag.SetEventTag(operationEvent);
					operationEventTag.gameObject.SetActive(true);
					if (operationEvent.EventType == OperationEventType.DungeonStamina)
					{
						result = operationEvent.Modifier;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// A zero modifier shows the base stamina in yellow. Otherwise the cost is reduced by the
		/// modifier as a percent and shown in orange. For example, 10 with 20 gives 8, and 15 with
		/// 30 gives 10.5, which Math.Round's default to-even rounding turns into 10.
		/// </summary>
		private void SetUseStamina(int origStamina, int staminaModifier)
		{
			if (!(labelUseStamina != null))
			{
				return;
			}
			if (staminaModifier == 0)
			{
				labelUseStamina.text = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_YELLOW, origStamina);
				return;
			}
			double num = Math.Round(origStamina * (100 - staminaModifier) / 100f);
			labelUseStamina.text = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_ORANGE, num);
		}

		public void SetNewIcon(bool IsActive)
		{
			if (spriteNewIcon != null)
			{
				spriteNewIcon.alpha = ((!IsActive) ? 0f : 1f);
			}
		}

		public void setSubSroty()
		{
			SetDungeonState(eDungeonState.eSubStory);
		}

		/// <summary>
		/// Every call first resets all indicators and re-enables the button, so a reused slot never
		/// keeps a lock or complete mark from its previous state; the switch then turns on only
		/// what the new state needs.
		/// </summary>
		private void SetDungeonState(eDungeonState state)
		{
			currentState = state;
			if (labelLock != null)
			{
				labelLock.enabled = false;
			}
			if (labelComplete != null)
			{
				labelComplete.enabled = false;
			}
			if (labelComingSoon != null)
			{
				labelComingSoon.gameObject.SetActive(false);
			}
			if (spriteLock != null)
			{
				spriteLock.enabled = false;
			}
			if (buttonEnterDungeon != null)
			{
				buttonEnterDungeon.isEnabled = true;
			}
			if (spriteRank != null)
			{
				spriteRank.enabled = false;
			}
			if (null != goPlaying)
			{
				goPlaying.SetActive(false);
			}
			switch (state)
			{
			case eDungeonState.eLock:
				if (labelLock != null)
				{
					labelLock.enabled = true;
				}
				if (spriteLock != null)
				{
					spriteLock.enabled = true;
				}
				if (buttonEnterDungeon != null)
				{
					buttonEnterDungeon.isEnabled = false;
				}
				if (null != goPlaying)
				{
					goPlaying.SetActive(false);
				}
				slotBgButton.normalSprite = "ui_dungeon_list_new";
				break;
			case eDungeonState.ePlaying:
				if (null != goPlaying)
				{
					goPlaying.SetActive(true);
				}
				slotBgButton.normalSprite = "ui_dungeon_list_new";
				break;
			case eDungeonState.eComplete:
				if (labelComplete != null)
				{
					labelComplete.enabled = true;
				}
				slotBgButton.normalSprite = "ui_dungeon_list_new";
				break;
			case eDungeonState.eSubStoryComingSoon:
				if (labelComingSoon != null)
				{
					labelComingSoon.gameObject.SetActive(true);
				}
				if (spriteLock != null)
				{
					spriteLock.enabled = true;
				}
				if (buttonEnterDungeon != null)
				{
					buttonEnterDungeon.isEnabled = false;
				}
				slotBgButton.normalSprite = "ui_dungeon_list_new";
				break;
			case eDungeonState.eSpecial:
				if (spriteRank != null)
				{
					spriteRank.enabled = true;
				}
				break;
			}
		}

		/// <summary>
		/// The branches are independent checks, not an else chain, so routing depends on both
		/// currentState and which cached fields are non-null. A disabled enter button stops only
		/// the cached-dungeon branch from running.
		/// </summary>
		public void OnClickDungeonButton()
		{
			if (worldSceneManager == null)
			{
				return;
			}
			if (cachedDugeonInfo != null)
			{
				if (buttonEnterDungeon != null && !buttonEnterDungeon.isEnabled)
				{
					return;
				}
				worldSceneManager.OnClickDungeonButton(cachedDugeonInfo.code);
			}
			if (cachedDungeonGroupInfo != null && currentState == eDungeonState.eExplore)
			{
				worldSceneManager.OnClickExploreDungeonButton(cachedDungeonGroupInfo.code);
			}
			if (currentState == eDungeonState.eExploreGroup)
			{
				worldSceneManager.OnClickExploreGroupButton();
			}
			if (currentState == eDungeonState.eExploreS2)
			{
				worldSceneManager.OnClickExploreS2Button(cachedExploreCode, cachedDungeonCode);
			}
			if (cachedDungeonGroupInfo != null && currentState == eDungeonState.eSpecialGroup)
			{
				// Codes above zero are term groups: the new flags are cleared before opening the
				// group. Zero or below opens the special dungeon screen.
				if (cachedDungeonCode > 0)
				{
					HideNew();
					worldSceneManager.OnClickTermDungeonGroupButton(cachedDungeonGroupInfo.code);
				}
				else
				{
					worldSceneManager.OnClickSpecialDungeonButton();
				}
			}
			if (currentState == eDungeonState.eAbyss)
			{
				// Entry needs a positive configured dungeon code that the player has cleared in
				// normal mode. Otherwise a dialog names that dungeon when its spec exists, and the
				// click returns.
				long config = Singleton<CorgiStaticData>.Instance.GetConfig("AbyssEntryConditionDungeonCode");
				bool flag = config > 0 && Singleton<Player>.Instance.IsClearNormalDungeon(config);
				if (!flag)
				{
					Spec.SpecDungeonInfo specDungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(config);
					if (specDungeonInfo != null)
					{
						string message = CorgiString.Format(GameDataString.GetSystemString("CannotEnterUntilDungeonClear"), specDungeonInfo.name);
						ShowHelpDialog(message);
						return;
					}
				}
				else
				{
					worldSceneManager.OnClickAbyssStartPopupButton();
				}
			}
			if (currentState == eDungeonState.eSubStory)
			{
				long config2 = Singleton<CorgiStaticData>.Instance.GetConfig("SubStoryEntryConditionDungeonCode");
				bool flag2 = config2 > 0 && Singleton<Player>.Instance.IsClearNormalDungeon(config2);
				if (!flag2)
				{
					Spec.SpecDungeonInfo specDungeonInfo2 = CorgiLogicHelper.GetSpecDungeonInfo(config2);
					if (specDungeonInfo2 != null)
					{
						string message2 = CorgiString.Format(GameDataString.GetSystemString("CannotEnterUntilDungeonClear"), specDungeonInfo2.name);
						ShowHelpDialog(message2);
						return;
					}
				}
				else
				{
					worldSceneManager.OnClickSubStoryButton();
				}
			}
			if (currentState == eDungeonState.eSubStoryDungeon && cachedSubDungeonInfo != null)
			{
				worldSceneManager.OnClickSubStoryDungeonButton(cachedSubDungeonInfo);
			}
		}

		private void ShowHelpDialog(string msg)
		{
			// Shows an OK-only dialog when the phase manager provides a dialog UI; otherwise the
			// message is dropped.
			Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (dialogUI != null)
			{
				dialogUI.ShowDialog(msg, DialogType.OKOnly, null, true, 0f);
			}
		}

		/// <summary>
		/// Clears the new flag on both the term info for the cached code and the periodic info for
		/// the cached periodic id, so the badge stays off when the slot is next built.
		/// </summary>
		private void HideNew()
		{
			TermDungeonInfo termDungeonInfo = Singleton<Player>.Instance.GetTermDungeonInfo(cachedDungeonCode);
			if (termDungeonInfo != null)
			{
				termDungeonInfo.isNew = false;
			}
			PeriodicDungeonInfo periodicDungeonInfo = Singleton<Player>.Instance.GetPeriodicDungeonInfo(cachedPeriodicDungeonId);
			if (periodicDungeonInfo != null)
			{
				periodicDungeonInfo.isNew = false;
			}
		}

		/// <summary>
		/// Opens the drop-item dialog for cachedDungeonCode, which, depending on the last setter,
		/// may be a dungeon code or a group code.
		/// </summary>
		public void OpenDungeonRewardInfo()
		{
			Debug.Log("OpenDungeonRewardInfo : " + cachedDungeonCode);
			DropItemInfoDialog dropItemInfoDialog = Singleton<GamePhaseManager>.Instance.GetDropItemInfoDialog();
			if (!(null == dropItemInfoDialog))
			{
				dropItemInfoDialog.SetSpecDungeonInfo(cachedDungeonCode);
				dropItemInfoDialog.Open();
			}
		}
	}
}
