/*
 * Fills one ranking row from a RankInfo: rank text and banner, character portrait, nickname,
 * background, date, score text and guild block. The write-only properties each check that their
 * widget is assigned before writing, so a row prefab may omit widgets. SetRankInfo also stores the
 * ranker's id, which the press callback later uses to ask for that user's profile.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class RankInfoScrollItem : MonoBehaviour 
	{
		public CharacterPortraitWidget            CharacterPortrait;
        public UILabel                            RankLabel;
		public UILabel                            NickNameLabel;
		public UILabel                            DateLabel;
		public UILabel                            ScoreLabel;
		public UISprite                           BannerSprite;
		public UISprite                           BGSprite;
        public FriendGuildObject                  GuildObj;

		private string _rankerNickName;
		private string _rankerId;

		/// <summary>
		/// The value is passed to the banner sprite helper as a rank number: legend rows use 1,
		/// other rows their own rank.
		/// </summary>
		public int RankBG
		{
			set
			{
				if(BannerSprite != null)
				{
					BannerSprite.spriteName = SpriteNameStringHelper.GetRankBannerSprite(value); 
				}
			}
		}

        public string RankText
        {
            set
            {
                if (RankLabel != null)
                {
                    RankLabel.text = value;
                }
            }
        }

		public string NickName
		{
			set
			{
				_rankerNickName = value;
				if(NickNameLabel != null)
				{
					NickNameLabel.text = value;	
				}
			}
		}

		public float NickNameLocalPosY
		{
			set
			{
				if(NickNameLabel != null)
				{
					NickNameLabel.transform.SetLocalPositionY(value);
				}
			}
		}

		public string Date
		{
			set
			{
				if(DateLabel != null)
				{
					DateLabel.text = value;	
				}
			}
		}

		public string Score
		{
			set
			{
				if(ScoreLabel != null)
				{
					ScoreLabel.text = value;	
				}
			}
		}

        public void SetRankInfo(RankInfo rankInfo, DungeonRankingType dungeonRankingType)
        {
			if(rankInfo == null)
				return;

            // Legend rows show a localized label instead of a number and share rank 1's banner.
            if (rankInfo.IsLegend)
            {
				RankText = GameDataString.GetString("rankFirstConquest");
                RankBG = 1;  // sprite배경이 bannerRank1 이니까
            }
            else
            {
                RankText = rankInfo.Rank.ToString();
                RankBG = rankInfo.Rank;
            }


			if(CharacterPortrait != null)
				CharacterPortrait.SetCharacterInfo(Singleton<CorgiStaticData>.Instance.GetData("characterInfo"
                    , rankInfo.CharacterCode) as SpecCharacterInfo, rankInfo.CharacterLevel, rankInfo.CharacterGrade, rankInfo.SkinCode);

			_rankerId = rankInfo.UserId;
			
			// The own row wraps the nickname in a yellow color tag closed by "[-]".
			if(Singleton<Player>.Instance.Id != _rankerId)
			{
				NickName = rankInfo.NickName;
			}
			else
			{
				NickName = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_YELLOW, rankInfo.NickName);
			}

			// 자신은 노랑
			if(BGSprite != null)
			{
				// Both the player's own entry and legend entries get the highlighted background.
				BGSprite.spriteName = SpriteNameStringHelper.GetRankBGSprite(rankInfo.IsMyRank || rankInfo.IsLegend);
			}
			
			/// 랭킹 기록 시간
			if(rankInfo.DateTime != null)
			{
				Date = rankInfo.DateTime;
			}
			else
			{
				Date = null;
			}

			// 어비스 순위 데이터를 위해 층 정보를 확인
			if(rankInfo is AbyssRankInfo2)
			{
                AbyssRankInfo2 ari = rankInfo as AbyssRankInfo2;
                string abyssRankFloor = GameDataString.GetString("rankFloor");
                Score = CorgiString.Format(abyssRankFloor, ari._floor);
			}
			else
			{
				// A score of 0 or below clears the label; a positive score with a type not listed
				// keeps this plain number, and listed types replace it with their localized
				// template, such as Turn with the score 120 filled into rankTurn.
				Score = CorgiString.Format("{0}", rankInfo.Score);

				if (rankInfo.Score <= 0)
				{
					Score = null;
				}
				else
				{
					switch (dungeonRankingType)
					{
					case DungeonRankingType.Turn:
						Score = CorgiString.Format(GameDataString.GetString("rankTurn"), rankInfo.Score);
						break;
					case DungeonRankingType.Time:
						Score = CorgiString.Format(GameDataString.GetString("rankTime"), rankInfo.Score);
						break;
					case DungeonRankingType.Point1:
						Score = CorgiString.Format(GameDataString.GetString("rankPoint"), rankInfo.Score);
						break;
					case DungeonRankingType.Point2:
						Score = CorgiString.Format(GameDataString.GetString("rankPoint"), rankInfo.Score);
						break;
					case DungeonRankingType.Combo:
						Score = CorgiString.Format(GameDataString.GetString("rankNumber"), rankInfo.Score);
						break;
					case DungeonRankingType.Gold:
						Score = CorgiString.Format(GameDataString.GetString("rankGold"), rankInfo.Score);
						break;
					case DungeonRankingType.Floor:
						Score = CorgiString.Format(GameDataString.GetString("rankScore"), rankInfo.Score);
						break;
					default:
						break;
					}
				}
			}

            // NickNameLabel is used here without its own null check.
            if (GuildObj != null)
            {
                // 일반 유저
                if (string.IsNullOrEmpty(rankInfo.GuildId) == true)
                {
                    NickNameLabel.gameObject.SetActive(true);
                    GuildObj.gameObject.SetActive(false);
                }
                // 길드 유저
                else
                {
                    // Guild members show their nickname through the guild block, so the plain
                    // nickname label is hidden.
                    NickNameLabel.gameObject.SetActive(false);

                    if (GuildObj.Guild_GuildMarkSprite != null)
                    {
                        GuildObj.OnSetIcon(rankInfo.guildIconCode, GuildObj.Guild_GuildMarkSprite);
                    }

                    GuildObj.Set(rankInfo.NickName, rankInfo.StatusMessage, rankInfo.guildName, string.Empty);
                    GuildObj.SetTopMark(rankInfo.guildRank);
                }
            }
        }

        /// <summary>
        /// Resolves the guild mark sprite name from the icon code and applies it from the guild
        /// mark atlas.
        /// </summary>
        void OnSetIcon(int i_iconCode, UISprite sprite)
        {
            string spriteName = Singleton<GuildManager>.Instance.GetGuildMarkIconName(i_iconCode);
            Singleton<UIAtlasManager>.Instance.SetUISprite(sprite, CorgiConst.UI_GUILD_MARK, spriteName);
        }

        /// <summary>
        /// Uses the id stored by SetRankInfo; before that call the id is null.
        /// </summary>
        void OnPressingCharacterCallback()
        {
            Debug.LogWarning("OnPressingCharacterCallback()");

			Singleton<GamePhaseManager>.Instance.RequestUserInfo(_rankerId, null);
        }
    }
}
