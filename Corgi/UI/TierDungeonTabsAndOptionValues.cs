/*
 * Holds the option data that the options dialog edits: a per-tier record of the last selected
 * dungeon grade tab, the combat option defaults and the main OptionValues struct.
 * TierDungeonTabList keeps one TierDungeonTab per tier dungeon code and moves to and from JSON
 * through Load and getJson. OptionValues.Init picks device-based defaults, including the graphics
 * level below which the dialog disables quality buttons.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{

	public class TierDungeonTabList
	{
		/// <summary>
		/// Keyed by tier dungeon code. Each value also stores the code itself so it can be written
		/// back out.
		/// </summary>
		protected Dictionary<long, TierDungeonTab> m_dicTierDungeonTab = new Dictionary<long, TierDungeonTab>();

		/// <summary>
		/// 던전의 tier에 해당하는 마지막 탭정보를 리턴한다.
		/// </summary>
		public DungeonGrade getDungeonGradeTab(long tierDungeonCode)
		{

			if (m_dicTierDungeonTab.ContainsKey(tierDungeonCode))
			{
				return m_dicTierDungeonTab[tierDungeonCode].dungeonGrade;
			}
			// A tier with no stored entry returns grade A.
			return DungeonGrade.A;
		}

		/// <summary>
		/// tier에 해당하는 던전그레이드 정보를 갱신한다.
		/// </summary>
		public void setDungeonGradeTab(long tierDungeonCode, DungeonGrade dungeonGrade)
		{
			if (m_dicTierDungeonTab == null) return;

			// Existing entries are updated in place, and new codes get a new tab object.
			if (m_dicTierDungeonTab.ContainsKey(tierDungeonCode))
			{
				m_dicTierDungeonTab[tierDungeonCode].tierDungeonCode = tierDungeonCode;
				m_dicTierDungeonTab[tierDungeonCode].dungeonGrade = dungeonGrade;
			}
			else
			{
				TierDungeonTab tierDungeonTab = new TierDungeonTab();
				tierDungeonTab.tierDungeonCode = tierDungeonCode;
				tierDungeonTab.dungeonGrade = dungeonGrade;

				m_dicTierDungeonTab.Add(tierDungeonCode, tierDungeonTab);
			}
		}


		public void Load(List<JSONObject> jsonArray)
		{
			// A null array leaves the current entries untouched; any other array replaces all of
			// them.
			if (jsonArray == null) return;

			m_dicTierDungeonTab.Clear();

			foreach (JSONObject json in jsonArray)
			{
				if (json != null)
				{
					TierDungeonTab tierDungeonTab = new TierDungeonTab();
					tierDungeonTab.Load(json);
					// Dictionary.Add throws if two JSON entries carry the same code.
					m_dicTierDungeonTab.Add(tierDungeonTab.tierDungeonCode, tierDungeonTab);
				}
			}
		}


		public JSONObject getJson()
		{

			// Each tab is added as one element of the returned JSON object, in dictionary
			// enumeration order.
			JSONObject json = new JSONObject();
			foreach (KeyValuePair<long, TierDungeonTab> arg in m_dicTierDungeonTab)
			{
				json.Add(arg.Value.getJson());
			}
			return json;
		}



	}

	public class TierDungeonTab
	{
		const string CODE = "code";
		const string TAB = "tab";

		public long tierDungeonCode;
		public DungeonGrade dungeonGrade;

		public TierDungeonTab()
		{
		}


		public void Load(JSONObject json)
		{
			// A field whose key is missing or invalid keeps its current value, so a fresh tab
			// keeps code 0 and the enum's zero value.
			if (CorgiJson.IsValidLong(json, CODE)) tierDungeonCode = CorgiJson.ParseLong(json, CODE);
			// The grade is stored as its enum name, which is parsed back and cast to DungeonGrade.
			if (CorgiJson.IsValidString(json, TAB)) dungeonGrade = (DungeonGrade)(int)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(DungeonGrade), CorgiJson.ParseString(json, TAB));

		}


		public JSONObject getJson()
		{
			JSONObject json = new JSONObject();
			json.AddField(CODE, tierDungeonCode);
			// Writes the grade by name, matching the parsing in Load.
			json.AddField(TAB, dungeonGrade.ToString());
			return json;
		}

	}


	public struct CombatOptionValues
	{
		  public float bgmVolume;
		  public float sfxVolume;

		  public int combatSpeed;

		  public bool displayMonsterName;
		  public bool displayPercent;

		  /// <summary>
		  /// Defaults are full volume for music and effects, speed 0, and both display flags off.
		  /// </summary>
		  public void Init()
		  {
		      bgmVolume = 1.0f;
		      sfxVolume = 1.0f;
		      combatSpeed = 0;

		      displayMonsterName	= false;
		      displayPercent = false;
		  }
	}
	
	/// <summary>
	/// A struct, so assignment copies every field. tierDungeonTabList is a reference, however, so
	/// all copies share one list.
	/// </summary>
	public struct OptionValues
	{
		public int graphicQuality;
		public int frameRate;
		public float bgmVolume;
		public float sfxVolume;
		public bool mute;
		public int combatSpeed;

        public string server;

	  public 	LangType languageText;
	  public LangType languageVoice;

        public bool displayMonsterName;
		public bool displayPercent;

        public bool alimVibration;		// 진동 푸시
		public bool alimGame;			// 탐색 종료
		public bool alimPushOn;			// 마스터 푸시
        public bool alimNotice;		// 우편 푸시
        public bool alimNightNotice;	// 몰래 보기
		public bool alwaysShowStory;	// 스토리 하상 시 스킵 표시 무시
		public bool displayChatingPreview;

		public bool enterSeason2;
		public SeasonType activeSeasonType;

        /// <summary>
        /// Chosen from device memory in Init. The options dialog disables quality buttons whose ID
        /// is below this value.
        /// </summary>
        public int defaultGraphicQuality;

		public SocialSortType partySortType;
		public SocialSortType partyFriendSortType;
		public SocialSortType friendSortType;
		public ItemSortType allSortType;
		public ItemSortType equipSortType;
		public ItemSortType scrollSortType;
		public ItemSortType etcSortType;
		public ItemSortType skillEnhanceSortType;


        //tokenShop에서 선택했던 페르소나.
        public CharacterType tokenShopCharacterType;
        //tokenShop에서 선택했던 Tier.
        public int tokenShopTier;

        //Tier던전에서 선택했던 탭들의 리스트.
        public TierDungeonTabList tierDungeonTabList;

        

		public void Init()
		{
			// Device details are written to the log before any defaults are chosen.
			Debug.Log(CorgiString.Format("System Memory : {0}mb", SystemInfo.systemMemorySize));
			Debug.Log(CorgiString.Format("System processorType : {0}", SystemInfo.processorType));
			Debug.Log(CorgiString.Format("System deviceModel : {0}", SystemInfo.deviceModel));
			Debug.Log(CorgiString.Format("System deviceType : {0}", SystemInfo.deviceType));
			Debug.Log(CorgiString.Format("System deviceName : {0}", SystemInfo.deviceName));

			// More than 1750 MB of memory picks level 0, otherwise level 2. A 2048 MB device gets
			// 0, and a 1024 MB device gets 2.
			if (SystemInfo.systemMemorySize > 1750)
				defaultGraphicQuality = 0;
			else
				defaultGraphicQuality = 2;

			graphicQuality = defaultGraphicQuality;
			frameRate = 1;
			bgmVolume = 1.0f;
			sfxVolume = 1.0f;
			mute = false;
			combatSpeed = 0;

			// The server starts as whatever address CorgiClient currently holds.
			server = Singleton<CorgiClient>.Instance.CurrServerAddress;

            // The text language comes from the device language, and the voice is derived from it,
            // so a text language of tw gives an en voice.
            languageText = OptionConst.GetDefaultLanguage(Application.systemLanguage);
            languageVoice = OptionConst.GetPossibleLangVoiceType(languageText);

            // Sets the global DefaultLanguage to the same choice.
            DefaultLanguage.Lang = languageText;

			displayMonsterName	= true;
			displayPercent		= true;
            alimVibration = false;        
            alimGame		= true;
			alimNotice		= true;
			alimNightNotice = false;
			alimPushOn		= true;
            alwaysShowStory = true;
			displayChatingPreview = true;
			
			enterSeason2 = false;
			activeSeasonType = SeasonType.Season1;

			partySortType = SocialSortType.LevelHighOrder;
			partyFriendSortType = SocialSortType.LevelHighOrder;
			friendSortType = SocialSortType.LevelHighOrder;

			allSortType = ItemSortType.Normal;
			equipSortType = ItemSortType.Normal;
			scrollSortType = ItemSortType.Normal;
			etcSortType = ItemSortType.Normal;
			skillEnhanceSortType = ItemSortType.BySkillEnhance;

			tokenShopCharacterType = CharacterType.QuestNewComer;
			tokenShopTier = 0;

			// Each Init creates a new empty tab list, replacing any earlier one.
			tierDungeonTabList = new TierDungeonTabList();
		}
	}
}
