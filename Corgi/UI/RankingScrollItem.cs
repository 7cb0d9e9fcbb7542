/*
 * Fills one row of a ranking list and opens the full list for that row. One of four setters fills
 * the row: weekly, dungeon, tier group or abyss. Each records _rankType and the codes and state
 * that identify the ranking, then writes the row's labels and portrait. The first click on the
 * list button sends the server request that matches _rankType and _rankingState. Its callback
 * keeps the "result" JSON and opens AchievementRankListDialog. Later clicks reuse that JSON until
 * a request fails. Pressing the portrait asks for the stored ranker's user info.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi;
using Corgi.UI;

namespace Corgi.UI
{
public class RankingScrollItem : MonoBehaviour
{
	/// <summary>
	/// Optional. Every setter skips the portrait block when this is null.
	/// </summary>
	[SerializeField]
	protected CharacterPortraitWidget characterPortrait = null;

	public UISprite		dungeonNameBG;
	public UISprite		itemBG;

	public UILabel		dungeonNameLabel;

	public UILabel		rankingTypeLabel;
	public UILabel		firstRankerNameLabel;
	public UILabel		userRankLabel;
	public UILabel		rankingStateLabel;

	public UISprite		selectBG;

	/// <summary>
	/// Written only by the weekly Set. It is cast to WeeklyRankType there and sent as the ranking
	/// id in weekly list requests.
	/// </summary>
	long				_rankingCode;
	long				_dungeonCode;
	/// <summary>
	/// Used for tier-group name lookups, for the group list request, and as the code given to the
	/// dialog for DungeonGroup rows.
	/// </summary>
	long				_dungeonGroupCode;

	DungeonType			_dungeonType;
	DungeonRankingType	_dungeonRankingType;
	/// <summary>
	/// Decides between the current and the previous list request. For DungeonGroup rows it also
	/// decides which description the dialog shows.
	/// </summary>
	DungeonRankingState	_rankingState;

	/// <summary>
	/// Filled by SetWeeklyTitle, SetDungeonInfo or SetTierGroup. When a spec lookup returns null,
	/// the earlier value stays. SetDungeonRankingState reads it, and so does the dialog.
	/// </summary>
	string 				_dungeonName;
	string 				_rankerId;
	string				_rankerNickName;

	/// <summary>
	/// Set on the first click to the list button and cleared if that request fails. While set,
	/// clicks reopen the dialog with the stored _rankListJson instead of requesting again.
	/// </summary>
	bool				_sendRequest;

	RankType			_rankType;

	/// <summary>
	/// Stays None unless the weekly Set runs.
	/// </summary>
	WeeklyRankType		_weekRankType = WeeklyRankType.None;

	/// <summary>
	/// Holds only the "result" node of the last successful response. ShowRankListDialog hands it to
	/// the dialog each time it opens.
	/// </summary>
	JSONObject			_rankListJson;


	public string		DungeonNameLabelText
	{
		set	{	if ( dungeonNameLabel != null )		dungeonNameLabel.text		= value;	}
	}

	/// <summary>
	/// Stores the full formatted string, colour tags included, not the bare nickname.
	/// </summary>
	public string		RankerNickName
	{
		set {
			_rankerNickName = value;

			if (firstRankerNameLabel != null)
				firstRankerNameLabel.text = _rankerNickName;
		}
	}

	public string		UserRankText
	{
		set	{	if ( userRankLabel != null )	userRankLabel.text			= value;	}
	}

	/// <summary>
	/// Shows selectBG only for ranks of 1 or more, then builds the rank text. For example, rank 3
	/// gives "3" followed by the "rankRanking" string, while 0 or a negative rank gives "- "
	/// followed by the same string.
	/// </summary>
	string SetUserRank(int userRank)
	{
		if (null != selectBG)
		{
			bool bValue = (userRank >= 1);
			selectBG.gameObject.SetActive(bValue);
		}

		return CorgiString.Format("{0}{1}", (userRank > 0) ? userRank.ToString() : "- ", GameDataString.GetString("rankRanking"));
	}


	/// <summary>
	/// Uses the blue title sprite and looks up the title by the enum's integer value. A type whose
	/// value is 2 reads key "rankingInfo_name_2".
	/// </summary>
	void SetWeeklyTitle(WeeklyRankType type)
	{
		dungeonNameBG.spriteName = "sub_title_lable_blue";
		_dungeonName = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.dungeonInfo, "rankingInfo_name_"+(int)type );

		// Only these four types write rankingTypeLabel. Any other type leaves its previous text.
		if ( type == WeeklyRankType.Guerilla || type == WeeklyRankType.Raid )
        {
            rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeTotalPoint"));
        }
		else if ( type == WeeklyRankType.Helper)
		{
            rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeHelper"));
		}
		else if ( type == WeeklyRankType.Gold )
		{
            rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeTotal"));
		}
	}


	/// <summary>
	/// Types outside the four cases leave both the name and the colour empty, and the label is set
	/// from those empty strings.
	/// </summary>
	public void	SetWeeklyRankTypeLabel(WeeklyRankType type)
	{
		if (rankingStateLabel == null)
		{
			Debug.Log("stateLabel is null");
			return;
		}

		string name = string.Empty;
		string colorForRankingState = string.Empty;

		switch (type)
		{
			case WeeklyRankType.Guerilla:
				name = GameDataString.GetString("rankSortGuerilla");
				colorForRankingState = CorgiColor.BBC_COLOR_GREEN;
				break;

			case WeeklyRankType.Raid:
				name = GameDataString.GetString("rankSortRaid");
				colorForRankingState = CorgiColor.BBC_COLOR_GREEN;
				break;

			case WeeklyRankType.Helper:
				name = GameDataString.GetString("rankSortHelper");
				colorForRankingState = CorgiColor.BBC_COLOR_YELLOW;
				break;

			case WeeklyRankType.Gold:
				name = GameDataString.GetString("rankSortGold");
				colorForRankingState = CorgiColor.BBC_COLOR_YELLOW;
				break;
		}

		rankingStateLabel.text = CorgiColor.GetColoredText(colorForRankingState, name);
	}


	/// <summary>
	/// Weekly rows take their state from the caller, not from the info object.
	/// </summary>
	public void	Set(WeeklyRankInfo weeklyRankInfo, DungeonRankingState state)
	{
		if(weeklyRankInfo == null)
			return;

		_rankType		= RankType.Weekly;
		_rankingCode	= weeklyRankInfo._rankingCode;
		_rankerId		= weeklyRankInfo._rankerId;

		// The ranking code is used directly as the enum value, so both helpers below key off the
		// server's code.
		_weekRankType	= (WeeklyRankType)_rankingCode;

		SetWeeklyTitle(_weekRankType);
		SetWeeklyRankTypeLabel(_weekRankType);	

		// When the top ranker is the local player, the "FirstRank" text, the nickname and the rank
		// text are all yellow. Otherwise only "FirstRank" is light grey, the nickname keeps the
		// label's default colour, and the rank text is plain.
		if ( weeklyRankInfo._rankerId == Singleton<Corgi.GameLogic.Player>.Instance.Id )
		{
		    RankerNickName = CorgiString.Format("{0}{1} {2}[-]", CorgiColor.BBC_COLOR_YELLOW, GameDataString.GetString("FirstRank"), weeklyRankInfo._rankerNickName);
            UserRankText = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_YELLOW, SetUserRank(weeklyRankInfo._userRank));
		}
		else
		{
		    RankerNickName = CorgiString.Format("{0}{1}[-] {2}", CorgiColor.BBC_COLOR_LIGHT_GREY, GameDataString.GetString("FirstRank"), weeklyRankInfo._rankerNickName);
			UserRankText = SetUserRank(weeklyRankInfo._userRank);
		}

		// Character Info
		if(characterPortrait != null)
		{
			SpecCharacterInfo tCharacterInfo		= CorgiStaticData.Instance.GetData("characterInfo", weeklyRankInfo._rankerCharacterCode) as SpecCharacterInfo;
			characterPortrait.SetCharacterInfo(tCharacterInfo, weeklyRankInfo._rankerCharacterLevel, weeklyRankInfo._rankerCharacterGrade, weeklyRankInfo.SkinCode);
		}

		// Runs last because it colours _dungeonName, which SetWeeklyTitle has just filled.
		SetDungeonRankingState(state);
	}


	/// <summary>
	/// Fills a tier-group row. It sets _rankingState directly instead of going through
	/// SetDungeonRankingState, so the dungeon name label and the background sprites are not changed
	/// here.
	/// </summary>
	public void SetTierGroup(DungeonRankInfo dungeonRankInfo)
	{
		if(dungeonRankInfo == null)
			return;

		_rankType						= RankType.DungeonGroup;
		_dungeonCode					= dungeonRankInfo.DungeonCode;
		_rankerId						= dungeonRankInfo.RankerId;
		_dungeonGroupCode				= dungeonRankInfo.DungeonGroupCode;
		_rankingState					= dungeonRankInfo.DungeonRankingState;
		// Tier groups are always ranked by score, and this value is sent in list requests and to
		// the dialog.
		_dungeonRankingType = DungeonRankingType.Score;

		SpecDungeonGroupInfo group = (SpecDungeonGroupInfo)CorgiStaticData.Instance.GetData("tierDungeonGroupInfo", _dungeonGroupCode);
		if (group != null)
			_dungeonName			= group.name;

		// Produces a grey "FirstRank - nickname" followed by the guild name in yellow. All of it
		// closes with one [-].
		RankerNickName = CorgiString.Format("{0}{1} - {2} {3}{4}[-]", CorgiColor.BBC_COLOR_LIGHT_GREY, GameDataString.GetString("FirstRank"), dungeonRankInfo.RankerNickName, CorgiColor.BBC_COLOR_YELLOW, dungeonRankInfo.guildName);
        if (rankingTypeLabel != null)
			rankingTypeLabel.text		= CorgiString.Format("{0} - {1}", GameDataString.GetString("rankTypeScore"), dungeonRankInfo.RankerScore);

		// Character Info
		if(characterPortrait != null)
		{
			SpecCharacterInfo tCharacterInfo = CorgiStaticData.Instance.GetData("characterInfo", dungeonRankInfo.CharacterCode) as SpecCharacterInfo;
			characterPortrait.SetCharacterInfo(tCharacterInfo, dungeonRankInfo.CharacterLevel, dungeonRankInfo.CharacterGrade, dungeonRankInfo.SkinCode);

			// The honour frame shows only when the group's ranking has finished.
			characterPortrait.SetHonorFrame(dungeonRankInfo.DungeonRankingState == DungeonRankingState.Finished? true : false);
		}

		// Called here for its selectBG toggle. userRankLabel is not written on this path.
		SetUserRank(dungeonRankInfo.UserRank);
	}


	/// <summary>
	/// Fills a single-dungeon row from the state carried in the info object.
	/// </summary>
	public void	Set(DungeonRankInfo dungeonRankInfo)
	{
		if(dungeonRankInfo == null)
			return;

		_rankType						= RankType.Dungeon;
		_dungeonGroupCode				= dungeonRankInfo.DungeonGroupCode;
		_dungeonCode					= dungeonRankInfo.DungeonCode;
		_rankerId						= dungeonRankInfo.RankerId;

		// The codes above must be set first, because SetDungeonInfo looks up spec data by
		// _dungeonCode and _dungeonGroupCode.
		SetDungeonInfo(dungeonRankInfo.DungeonType, dungeonRankInfo.RankType);

		if ( dungeonRankInfo.RankerId == Singleton<Corgi.GameLogic.Player>.Instance.Id )
		{
		    RankerNickName = CorgiString.Format("{0}{1} {2}[-]", CorgiColor.BBC_COLOR_YELLOW, GameDataString.GetString("FirstRank"), dungeonRankInfo.RankerNickName);
			UserRankText = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_YELLOW, SetUserRank(dungeonRankInfo.UserRank));
		}
		else
		{
		    RankerNickName = CorgiString.Format("{0}{1}[-] {2}", CorgiColor.BBC_COLOR_LIGHT_GREY, GameDataString.GetString("FirstRank"), dungeonRankInfo.RankerNickName);
			UserRankText = SetUserRank(dungeonRankInfo.UserRank);
			}

		// Character Info
		if(characterPortrait != null)
		{
			SpecCharacterInfo tCharacterInfo		= CorgiStaticData.Instance.GetData("characterInfo", dungeonRankInfo.CharacterCode) as SpecCharacterInfo;
			characterPortrait.SetCharacterInfo(tCharacterInfo, dungeonRankInfo.CharacterLevel, dungeonRankInfo.CharacterGrade, dungeonRankInfo.SkinCode);
		}

		SetDungeonRankingState(dungeonRankInfo.DungeonRankingState);
	}


	/// <summary>
	/// Fills an abyss row. The Abyss branch of SetDungeonInfo looks up no dungeon data, so
	/// _dungeonName is not set by this call.
	/// </summary>
	public void Set(AbyssRankInfo abyssRankInfo, DungeonRankingState state)
	{
		if (abyssRankInfo == null)
			return;

		_rankType			= RankType.Abyss;
		SetDungeonInfo(DungeonType.Abyss, DungeonRankingType.Floor);
		_dungeonCode		= 0;
		_rankerId			= abyssRankInfo.rankerID;

		if (abyssRankInfo.rankerID == Singleton<Corgi.GameLogic.Player>.Instance.Id)
		{
		    RankerNickName = CorgiString.Format("{0}{1} {2}[-]", CorgiColor.BBC_COLOR_YELLOW, GameDataString.GetString("FirstRank"), abyssRankInfo.rankerNickName);
			UserRankText = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_YELLOW, SetUserRank(abyssRankInfo.userRank));
		}
		else
		{
		    RankerNickName = CorgiString.Format("{0}{1}[-] {2}", CorgiColor.BBC_COLOR_LIGHT_GREY, GameDataString.GetString("FirstRank"), abyssRankInfo.rankerNickName);
			UserRankText = SetUserRank(abyssRankInfo.userRank);
		}

		// Character Info
		if(characterPortrait != null)
		{
			SpecCharacterInfo tCharacterInfo		= CorgiStaticData.Instance.GetData("characterInfo", abyssRankInfo.rankerCharacterCode) as SpecCharacterInfo;
			characterPortrait.SetCharacterInfo(tCharacterInfo, abyssRankInfo.rankerCharacterLevel, abyssRankInfo.rankerCharacterGrade, abyssRankInfo.SkinCode);
		}

		SetDungeonRankingState(state);
	}


	/// <summary>
	/// Writes the ranking-type label, then resolves the dungeon name, title sprite and coloured
	/// category label for the given dungeon type. It reads the codes already stored on the row.
	/// </summary>
	void SetDungeonInfo(DungeonType dungeonType, DungeonRankingType rankingType)
	{
		_dungeonRankingType = rankingType;

        if (rankingTypeLabel != null)
        {
		    // Types outside these four cases leave rankingTypeLabel unchanged.
		    switch(_dungeonRankingType)
		    {
                case DungeonRankingType.Turn:
                    rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeTurn"));
                    break;

                case DungeonRankingType.Time:
                    rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeTime"));
                    break;

                case DungeonRankingType.Floor:
                    rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeFloor"));
                    break;

                case DungeonRankingType.Score:
                    rankingTypeLabel.text = CorgiString.Format("<{0}>", GameDataString.GetString("rankTypeScore"));
                    break;
            }
        }

		string			name				= string.Empty;
		string			colorForRankingState = string.Empty;
		_dungeonType						= dungeonType;

		switch(_dungeonType)
		{
			case DungeonType.Heroic:
			{
				SpecDungeonInfo dungeon = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("heroicDungeonInfo", _dungeonCode);
				if (dungeon != null)
					_dungeonName = dungeon.name;

				if (dungeonNameBG != null)
					dungeonNameBG.spriteName			= "sub_title_lable_purple";

				name = GameDataString.GetString("rankSortHeroic");
				colorForRankingState = CorgiColor.BBC_COLOR_LIGHT_PURPLE;
				break;
			}

			case DungeonType.Term:
			{
				SpecDungeonInfo dungeon = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("termDungeonInfo", _dungeonCode);
				if (dungeon != null)
				{
					// When the dungeon's group is found, the name becomes "GroupName
					// (DungeonName)". Otherwise it is just the dungeon name.
					SpecDungeonGroupInfo specGroup = Corgi.GameLogic.CorgiLogicHelper.FindSpecDungeonGroupInfoByDungeonCode("termDungeonGroupInfo", dungeon.Code);
						if (specGroup != null)
						{
						_dungeonName = CorgiString.Format("{0} ({1})", specGroup.name, dungeon.name);
						}
						else
						{
						_dungeonName = dungeon.name;
						}
				}

				if (dungeonNameBG != null)
					dungeonNameBG.spriteName			= "sub_title_lable_blue";

				name = GameDataString.GetString("rankSortTerm");
				colorForRankingState = CorgiColor.BBC_COLOR_GREEN;
				break;
			}

			case DungeonType.Abyss:
			{
				name = GameDataString.GetString("rankSortAbyss");
				colorForRankingState = CorgiColor.BBC_COLOR_ORANGE;
				break;
			}

			case DungeonType.Tier:
			{
				SpecDungeonInfo dungeon = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("tierDungeonInfo", _dungeonCode);
				if (dungeon != null)
					_dungeonName = dungeon.name;

				if (dungeonNameBG != null)
					dungeonNameBG.spriteName			= "deco_flag_tier_Individual";

				name = GameDataString.GetString("rankSortTier");
				colorForRankingState = CorgiColor.BBC_COLOR_ORANGE;
				break;
			}

			case DungeonType.TierGroup:
			{
				SpecDungeonGroupInfo group = (SpecDungeonGroupInfo)CorgiStaticData.Instance.GetData("tierDungeonGroupInfo", _dungeonGroupCode);
				if (group != null)
					_dungeonName = group.name;

				if (dungeonNameBG != null)
					dungeonNameBG.spriteName			= "deco_flag_tier_all";

				name = GameDataString.GetString("rankSortTierGroup");
				colorForRankingState = CorgiColor.BBC_COLOR_ORANGE;
				// Switches the row to the group path, so OnClickRankListButton sends the group
				// request and the dialog receives _dungeonGroupCode.
				_rankType	= RankType.DungeonGroup;
				break;
			}

			default:
			{
				// For an unsupported type, name and colour stay empty, and the state label below
				// is set from them.
				Debug.LogError("no ranking is supported for such a type of dungeon : " + _dungeonType);
				break;
			}
		}

		rankingStateLabel.text			= CorgiColor.GetColoredText(colorForRankingState, name);
	}


	/// <summary>
	/// Current shows the row at full strength with a white name. Finished fades the title
	/// background to 0.45 alpha and greys the name. Any other state is stored without changing the
	/// visuals.
	/// </summary>
	void SetDungeonRankingState(DungeonRankingState rankingState)
	{
		_rankingState						= rankingState;

		switch (rankingState)
		{
			case DungeonRankingState.Current:
				if (dungeonNameBG != null)
					dungeonNameBG.alpha				= 1.0f;

				if (itemBG != null)
					itemBG.spriteName				= SpriteNameStringHelper.GetRankBGSprite(true);

				DungeonNameLabelText			= CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_WHITE, _dungeonName);
				break;

			case DungeonRankingState.Finished:
				if (dungeonNameBG != null)
					dungeonNameBG.alpha				= 0.45f;

				if (itemBG != null)
					itemBG.spriteName				= SpriteNameStringHelper.GetRankBGSprite(false);

				DungeonNameLabelText			= CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_LIGHT_GREY, _dungeonName);
				break;

			default:
				break;
		}
	}


	/// <summary>
	/// Configures the shared dialog from this row's stored fields and _rankListJson, then opens it.
	/// Nothing happens if GamePhaseManager returns no dialog.
	/// </summary>
	void ShowRankListDialog()
	{
		AchievementRankListDialog rankListDlg = Singleton<GamePhaseManager>.Instance.GetAchievementRankListDialog();

		if (rankListDlg != null)
		{
			rankListDlg.Active		= true;
			string desc = string.Empty;

			if (_rankType == RankType.Abyss)
			{
				rankListDlg.SetAbyssRankList(_rankListJson, _rankingState);
			}
			else if (_rankType == RankType.Dungeon)
			{
				rankListDlg.SetDungeonInfo(_dungeonCode, _dungeonType, _dungeonName);
				rankListDlg.SetRankList(_rankType, _rankListJson, _dungeonRankingType);
			}
			else if (_rankType == RankType.Weekly)
			{
				rankListDlg.SetWeeklyRankList(_rankListJson, _weekRankType, _rankingState);
			}
			else if (_rankType == RankType.DungeonGroup)
			{
				rankListDlg.SetDungeonInfo(_dungeonGroupCode, _dungeonType, _dungeonName);
				rankListDlg.SetRankList(_rankType, _rankListJson, _dungeonRankingType);

				// For a current group, the description is the tier ranking guide. For a finished
				// group, the name SetDungeonInfo just gave the dialog goes into the description,
				// and the title becomes the finished-ranking title.
				if (_rankingState == DungeonRankingState.Current)
				{
					desc = GameDataString.GetLabelString("labelString_TierRankingGuide");
				}
				else if (_rankingState == DungeonRankingState.Finished)
				{
					string name		= rankListDlg.DungeonName;
					desc			= CorgiString.Format(GameDataString.GetLabelString("labelString_FinishedDungeonRankingStateDesc"), name);
					rankListDlg.DungeonName = GameDataString.GetLabelString("labelString_FinishedDungeonRankingStateTitle");
				}
			}

			// The description area is shown only for DungeonGroup rows. For other rows desc stays
			// empty.
			rankListDlg.ShowDesc(_rankType == RankType.DungeonGroup, desc);
			rankListDlg.Open();
		}
	}


	/// <summary>
	/// Every branch passes the same 1, 20 pair and the same callback.
	/// </summary>
	public void OnClickRankListButton()
	{
        Debug.LogWarning(_dungeonCode + " / " + _dungeonType + " / " + _dungeonRankingType);

        if (!_sendRequest)
        {
            _sendRequest = true;

		    if (_rankType == RankType.Abyss)
		    {
			    if (_rankingState == DungeonRankingState.Current)
			    {
                    Singleton<CorgiClient>.Instance.Request(new RankGetAbyssRankList(1, 20, OnOnRankGetRankListCallback));
			    }
			    else
			    {
                    Singleton<CorgiClient>.Instance.Request(new RankGetAbyssPreviousRankList(1, 20, OnOnRankGetRankListCallback));
			    }
		    }
		    else if (_rankType == RankType.Dungeon)
		    {
                // Enum names are lowercased for the request. For example, DungeonRankingType.Time
                // becomes "time" and DungeonRankingState.Current becomes "current".
                Singleton<CorgiClient>.Instance.Request(new RankGetRankList(Singleton<Corgi.GameLogic.Player>.Instance.Nickname, _dungeonCode.ToString(), _dungeonRankingType.ToString().ToLower(), 1, 20, _rankingState.ToString().ToLower(), OnOnRankGetRankListCallback));
            }
            else if (_rankType == RankType.Weekly)
            {
                if (_rankingState == DungeonRankingState.Current)
                {
                    Singleton<CorgiClient>.Instance.Request(new RankGetWeeklyRankList(_rankingCode, 1, 20, OnOnRankGetRankListCallback));
                }
                else
                {
                    Singleton<CorgiClient>.Instance.Request(new RankGetWeeklyPreviousRankList(_rankingCode, 1, 20, OnOnRankGetRankListCallback));
                }
            }
            else if (_rankType == RankType.DungeonGroup)
            {
                Singleton<CorgiClient>.Instance.Request(new RankGetRankTotalGroupList(_dungeonGroupCode,  _rankingState.ToString().ToLower(), 1, 20, OnOnRankGetRankListCallback));
            }
        }
        else
        {
            ShowRankListDialog();
        }
	}


	/// <summary>
	/// Skips the _sendRequest check, so every click sends a new group request. Its response still
	/// goes through the shared callback.
	/// </summary>
	public void OnClickCurrentTopRankButton()
	{
        Singleton<CorgiClient>.Instance.Request(new RankGetRankTotalGroupList(_dungeonGroupCode, _rankingState.ToString().ToLower(), 1, 20, OnOnRankGetRankListCallback));
	}


	/// <summary>
	/// A missing request, a failed request or an empty response clears the flag, so the next list
	/// click sends again.
	/// </summary>
	void OnOnRankGetRankListCallback(CorgiRequest req)
	{
		if (req == null || !req.IsOk || req.Response == null)
			_sendRequest = false;

		if (req != null && req.IsOk)
		{
			JSONObject json = req.Response;
			if (json != null)
			{
			    // The dialog opens only after a successful response.
			    _rankListJson = req.Response["result"];
				ShowRankListDialog();
			}
		}
	}


	/// <summary>
	/// Uses the ranker id from whichever setter ran last, and passes null as the second argument.
	/// </summary>
	void OnPressingCharacterCallback()
	{
		Debug.LogWarning("OnPressingCharacterCallback()");
		Singleton<GamePhaseManager>.Instance.RequestUserInfo(_rankerId, null);
	}
}

}	// namespace Corgi.UI
