/*
 * Shows another user's home page: their characters sorted by character score in a swipeable
 * three-model carousel with a slot strip, plus their title, status message, last activity, guild
 * and friend status. Buttons on the page request the user's friend list, feat list, a friend
 * request, a guild invite or a jump to their guild home. Set(User) fills the page and must run
 * before the open animation completes, because OnOpenComplete calls ChangeModel, which indexes the
 * cached character list. Carousel and slot-strip changes all go through ChangeModel, which sets
 * SelectedCharacter so the inherited delegate refreshes the stat viewer, the center model and the
 * base class's skill and equip panels. Several server callbacks re-check _user, _guildId or IsOpen
 * before acting, since a reply can arrive after the dialog's state has changed.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
	public class FriendHomeDialog : FriendInfoDialog
	{
		public CharacterClassMark		classMark;
		public FriendOfFriendDialog 	friendOfFriendDialog;
		public CharacterSelectSlotListPanel 	characterSelectPanel;
		public CharacterStatViewer		characterStatViewer;
		public UIPanel					characterStatEquipSkillPanel;
		public UILabel				userTitle;
		public UILabel				guildNameLabel;
		public UILabel				todayMessage;
		public UILabel				characterLevelLabel;
		public UILabel				lastDungeonClearLabel;

		public UIButton				addFriendButton;
		public UIButton				OkButton;

		public GameObject			CharacterPrefab;
		public UIPanel				scrollView;
		public UIGrid				grid;
		/// <summary>
		/// Recenters the scroll view on a model; ChangeModel turns it off while it snaps positions,
		/// and DisableCenterOnChild turns it back on.
		/// </summary>
		public UICenterOnChildEx		centerOnChild;
		/// <summary>
		/// The three carousel models sit width apart and carry UIDataString indices that
		/// OnSlideModelCallback reads: -1 steps back, 1 steps forward, 0 means no change.
		/// </summary>
		public GameObject			preModel;
		public GameObject			nextModel;
		public CharacterModelController centerModel;
		/// <summary>
		/// Index into cachedCharacterList of the character on the center model; swiping wraps it
		/// around at both ends.
		/// </summary>
		int							CurPageIndex = 0;

		private User _user = null;
		/// <summary>
		/// After Set this is the same list object as the shown user's CharList, sorted by
		/// descending character score.
		/// </summary>
		List<CharacterItem> 		cachedCharacterList = new List<CharacterItem>();
		/// <summary>
		/// Horizontal spacing between the three models in local units; RePosition offsets all of
		/// them by a multiple of it.
		/// </summary>
		float						width = 400f;
		/// <summary>
		/// True from ChangeModel until DisableCenterOnChild runs, so OnSlideModelCallback ignores
		/// any centering event that arrives while the models are being repositioned.
		/// </summary>
		private bool				isSet = false;

		public GameObject			GuildHomeButton;
		public GameObject			GuildInviteButton;

		public UISprite				GuildMarkSprite;

		/// <summary>
		/// Guild of the shown user, kept so OnCallbackGuildInfoOther can ignore a reply for a
		/// different guild.
		/// </summary>
		private string _guildId = null;
		/// <summary>
		/// Recipient name for the mail popup; both SetFriendInfo and Set overwrite it, so the later
		/// call wins.
		/// </summary>
		private string _cachedFriendName = null;

		protected override void Awake ()
		{
			CorgiWidgetType = UIWidgetType.FriendHomeDialog;

			base.Awake();
			
			if(characterSelectPanel != null)
			{
				characterSelectPanel.SetOwner(gameObject);
			}

			// Each SelectedCharacter assignment also refreshes the stat viewer and center model;
			// base.Awake has already subscribed the skill and equip panels.
			if(characterStatViewer != null)
			{
				OnUpdateCharacterInfo += characterStatViewer.Set;
			}
			
			// onCenter is what turns a swipe into a character change; see OnSlideModelCallback.
			if(centerOnChild != null)
			{
				centerOnChild.onChangePage = OnChangeCharacter;				
				centerOnChild.onCenter = OnSlideModelCallback;
				centerOnChild.onFinished = OnFinishedSlideModel;
			}
			
			if(centerModel != null)
			{
				OnUpdateCharacterInfo += centerModel.SetCharacterModel;
			}
		}
		
		protected override void Start()
		{
			base.Start();
		}

		public override void Open()
		{
			// The panels stay transparent during the open animation and are shown again in
			// OnOpenComplete.
			if(characterSelectPanel != null)
			{
				characterSelectPanel.Alpha = 0f;
			}

			if(characterStatEquipSkillPanel != null)
			{
				characterStatEquipSkillPanel.alpha = 0f;
			}

			base.Open();

			// Closes any friend-of-friend list left from a previous user, which also clears its
			// slots.
			if(friendOfFriendDialog != null)
			{
				friendOfFriendDialog.Close();
			}
		}
		
		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();
			
			if(characterSelectPanel != null)
			{
				characterSelectPanel.Alpha = 1f;
			}

			if(characterStatEquipSkillPanel != null)
			{
				characterStatEquipSkillPanel.alpha = 1f;
			}

			// Shows the character at CurPageIndex, which Set resets to 0 (the highest scorer),
			// with direction 0 so no slide offset is applied.
			ChangeModel(0);
		}
		
		public override void SetFriendInfo(string friendId, string friendName, CharacterItem charItem)
		{
			// A null character leaves the dialog and _cachedFriendName untouched.
			if(charItem == null)
			{
				return;
			}

			_cachedFriendName = friendName;

			base.SetFriendInfo(friendId, friendName, charItem);

			if(characterLevelLabel != null)
			{
				// Example: level 60 at max level, with additional levels enabled and 2 additional
				// levels, gives LV. 60, then a green ALV. 2 line in NGUI color markup, then the
				// localized score label and the score on a third line.
				string levelString = CorgiString.Format("LV. {0}", charItem.Level);
				if(charItem.Level == charItem.MaxLevel && Singleton<CorgiStaticData>.Instance.UseAdditionalLevel())
				{
					levelString = CorgiString.Format("{0}\n[80D02A]ALV. {1}[-]", levelString, charItem.AdditionalLevel);
				}
				levelString = CorgiString.Format("{0}\n{1} {2}", levelString, GameDataString.GetString("characterScore"), charItem.CharacterScore);
				characterLevelLabel.text = levelString;
			}
		}

		/// <summary>
		/// Orders characters by descending CharacterScore: scores 100, 300, 200 sort to 300, 200,
		/// 100. Ties return 0, and List.Sort does not keep their original order.
		/// </summary>
		static int CompareByCS(CharacterItem a, CharacterItem b)
		{
			if(a.CharacterScore > b.CharacterScore)
			{
				return -1;
			}
			
			if(a.CharacterScore < b.CharacterScore)
			{
				return 1;
			}

			return 0;
		}
		
		void Reset()
		{
		}
		
		public bool Set(User user)
		{
			// A null user returns false and changes nothing.
			if(user == null)
			{
				return false;
			}

			_user = user;
			_cachedFriendName = user.Nickname;
			// Sorts the user's own list in place; cachedCharacterList then refers to that same
			// list, so slot i and carousel page i name the same character.
			user.CharList.Sort(CompareByCS);

			CurPageIndex = 0;
			cachedCharacterList = user.CharList;
			// Re-enables and recenters the carousel on a later frame through Invoke rather than
			// immediately.
			Invoke("DisableCenterOnChild", 0f);
			
			if(characterSelectPanel != null)
			{
				characterSelectPanel.Reset();
				for(int i = 0; i < cachedCharacterList.Count; ++i)
				{
					characterSelectPanel.AddCharacterSlot(i, cachedCharacterList[i]);
				}
			}

			if(userTitle != null)
			{
				userTitle.text = CorgiLogicHelper.GetFeatTitle(user.TitleCode);
			}

			if(todayMessage != null)
			{
				todayMessage.text = user.StatusMessage;
			}

			if(lastDungeonClearLabel != null)
			{
				// A zero timestamp means there is no activity record. Otherwise the largest
				// nonzero unit is shown: 2 days 5 hours gives 2 days, 3 hours 20 minutes gives 3
				// hours, and 45 minutes gives 45 minutes.
				if(user.LastActiveTimestamp == 0)
				{
					lastDungeonClearLabel.text = "NO DATA";
				}
				else
				{
					System.DateTime lastActiveTime = CorgiTime.ConvertToDatetime(user.LastActiveTimestamp);
					System.TimeSpan timeDifference = System.DateTime.Now - lastActiveTime;

					if(timeDifference.Days > 0)
					{
						lastDungeonClearLabel.text = CorgiString.Format(GameDataString.GetString("RaidTalkDaysAgo"), (int)timeDifference.TotalDays);
					}
					else if(timeDifference.Hours > 0)
					{
						lastDungeonClearLabel.text = CorgiString.Format(GameDataString.GetString("RaidTalkHoursAgo"), (int)timeDifference.TotalHours);
					}
					else
					{
						lastDungeonClearLabel.text = CorgiString.Format(GameDataString.GetString("RaidTalkMinutesAgo"), (int)timeDifference.TotalMinutes);
					}
				}
			}

			// Friends and the local player get a centered OK button and no add-friend button;
			// anyone else gets OK at x 105 and add-friend at x -105, side by side.
			if(Singleton<FriendManager>.Instance.HasFriend(_user.Nickname) || _user.Nickname == Singleton<Player>.Instance.Nickname)
			{
				if(OkButton != null)
				{
					OkButton.transform.SetLocalPositionX(0f);
				}
				if(addFriendButton != null)
				{
					addFriendButton.gameObject.SetActive(false);
				}
			}
			else
			{
				if(OkButton != null)
				{
					OkButton.transform.SetLocalPositionX(105f);
				}
				if(addFriendButton != null)
				{
					if(!addFriendButton.gameObject.activeSelf)
					{
						addFriendButton.gameObject.SetActive(true);
					}
					addFriendButton.transform.SetLocalPositionX(-105f);
				}
			}

			// With no guild, only the invite button may show, and only if the local player has a
			// guild to invite into. With a guild, the home button shows and the guild id is kept
			// for the reply check.
			if(string.IsNullOrEmpty(_user.GuildId))
			{
				guildNameLabel.text = string.Empty;
				GuildHomeButton.SetActive(false);
				GuildInviteButton.SetActive(Singleton<GuildManager>.Instance.HasGuild);
			}
			else
			{
				guildNameLabel.text = _user.guildName;
				GuildHomeButton.SetActive(true);
				GuildInviteButton.SetActive(false);
				_guildId = _user.GuildId;

				if(GuildMarkSprite != null)
				{
					string iconSprite = Singleton<GuildManager>.Instance.GetGuildMarkIconName(user.guildIconCode);
					Singleton<UIAtlasManager>.Instance.SetUISprite(GuildMarkSprite, CorgiConst.UI_GUILD_MARK, iconSprite);
				}
			}
			return true;
		}
		
		void OnSelectCharacterSlot(GameObject sender)
		{
			// The slot index matches the character's position in cachedCharacterList because Set
			// added the slots in that order.
			CharacterSelectSlot slot = sender.GetComponent<CharacterSelectSlot>();
			if(slot != null)
			{
				SelectCharacterScroll(slot.slotIndex);
			}
		}
		
		/// <summary>
		/// Picks the side the new model enters from, then jumps to index. A move back of at most 4
		/// gives -1 and a near move forward gives 1; longer jumps flip the sign. Examples: from 6
		/// to 3 gives -1, from 6 to 1 gives 1, from 0 to 2 gives 1, from 0 to 5 gives -1; picking
		/// the current index gives 1.
		/// </summary>
		void SelectCharacterScroll(int index)
		{
			int direction = 0;

			if(index < CurPageIndex)
			{
				if(CurPageIndex - 4 > index)
				{
					direction = 1;
				}
				else
				{
					direction = -1;
				}
			}
			else if(index - 4 > CurPageIndex)
			{
				direction = -1;
			}
			else
			{
				direction = 1;
			}
			
			CurPageIndex = index;
			ChangeModel(direction);
		}

		public void OnClickFriendListButton()
		{
			Debug.LogWarning("OnClickFriendListButton()");
			if(_user == null)
			{
				return;
			}

			// When the reply arrives, OnGetUserFriendsCallback opens the friend-of-friend dialog.
			RequestGetUserFriends(_user.Nickname, _user.Id);
		}
		
		public void OnClickFeatListButton()
		{
			Debug.LogWarning("OnClickFeatListButton()");
			if(_user == null)
			{
				return;
			}
			
			RequestGetUserFeats(_user.Id);
		}
		
		private void RequestGetUserFeats(string userId)
		{
			Debug.LogWarning("RequestGetUserFeats : " + _user.Nickname + " / " + userId);
			Singleton<CorgiClient>.Instance.Request( new UserGetFeatList(userId, OnGetUserFeatsCallback) );
		}
		
		void OnGetUserFeatsCallback(CorgiRequest req)
		{
			if(!req.IsOk)
			{
				return;
			}
			
			UserGetFeatList request = req as UserGetFeatList;
			if(request != null)
			{
				ShowFeatDialog(request.featList);
			}
		}
		
		void ShowFeatDialog(List<FeatInfo> featInfoList)
		{
			// Reuses the registered achievement dialog on its feat tab in friend mode, titled with
			// this user's nickname and given their feats and title code.
			AchievementPopupManager dialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.AchievementDialog) as AchievementPopupManager;
			if(dialog != null && _user != null)
			{
				dialog.Active = true;
				dialog.Title = CorgiString.Format(GameDataString.GetString("FeatListOfFriend"), _user.Nickname);
				dialog.Open(AchievementPopupManager.AchievementTabMenu.Feat, AchievementPopupManager.PopupType.Friend);
				dialog.SetFeatList(featInfoList, AchievementPopupManager.PopupType.Friend, _user.TitleCode);
			}
		}
		
		private void RequestGetUserFriends(string userNickname, string userId)
		{
			Debug.LogWarning("RequestGetUserFriends : " + userNickname + " / " + userId);
			Singleton<CorgiClient>.Instance.Request( new UserFriends(userNickname, userId, OnGetUserFriendsCallback) );
		}
		
		void OnGetUserFriendsCallback(CorgiRequest req)
		{
			if(!req.IsOk || _user == null)
			{
				return;
			}
			
			UserFriends request = req as UserFriends;
			if(request != null && friendOfFriendDialog != null)
			{
				friendOfFriendDialog.Active = true;
				friendOfFriendDialog.Title = CorgiString.Format(GameDataString.GetString("FriendListOfFriend"), _user.Nickname);
				
				// The shown capacity is the user's base limit plus the VIP bonus for their VIP
				// points; for example 50 plus a bonus of 10 gives n/60. Missing bonus info means
				// no bonus.
				int friendSlotBonus = 0;
				SpecVipBonusInfo vipBonus = CorgiLogicHelper.GetVipBonusInfo(_user.VipPoint);
				if(vipBonus != null)
				{
					friendSlotBonus = vipBonus.friendSlotBonus;
				}
				
				friendOfFriendDialog.SetFriendList(request.friendList, _user.FriendMaxCount + friendSlotBonus);
				friendOfFriendDialog.Open();
			}
		}

		public void OnClickAddFriendButton()
		{
			if(_user == null)
			{
				return;
			}

			Debug.LogWarning("OnClickAddFriendButton() : " + _user.Nickname + " / " + _user.Id);
			// Sends a friend request by user id; on success the callback shows an OK dialog naming
			// the user.
			Singleton<CorgiClient>.Instance.Request( new FriendRequest(_user.Id, OnAddFriendCallback) );
		}

		void OnAddFriendCallback(CorgiRequest req)
		{
			if(!req.IsOk || _user == null)
			{
				return;
			}

			string message = CorgiString.Format(GameDataString.GetString("DialogTextAddFriendRequestOk"), _user.Nickname);
			Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(message, DialogType.OKOnly);
		}

		void OnFinishedSlideModel()
		{
		}
		
		public void OnClickInviteGuildButton()
		{
			Singleton<GuildManager>.Instance.RequestGuildInvite(_user.Id, "Hi!!", OnCallbackGuildInvite);
		}
		
		void OnCallbackGuildInvite(CodeType resultCode)
		{
			// If the reply comes after the dialog has closed, no confirmation is shown.
			if(!IsOpen)
				return;

			Debug.Log("CallBack GuildInvite");
			string text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "SendGuildInviteText");
			Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(text, DialogType.OKOnly);
		}
		
		public void OnClickGuildHomeButton()
		{
			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			
			string msg = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "goToGuildHomeQuestion");
			if(dialog != null)
			{
				// Asks for confirmation first; GoToGuildHome receives the answer.
				dialog.ShowDialog(msg, DialogType.YesNo, GoToGuildHome);
			}
		}
		
		void GoToGuildHome(DialogAnswerType dialogAnswer)
		{
			// Only a Yes answer, for a user who has a guild, requests that guild's info.
			if(string.IsNullOrEmpty(_user.GuildId))
			{
				return;
			}
			
			if(dialogAnswer == DialogAnswerType.Yes)
			{
				Singleton<GuildManager>.Instance.RequestGuildInfoOther(_user.GuildId, OnCallbackGuildInfoOther);
			}
		}
		
		void OnCallbackGuildInfoOther(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement)
		{
			// Drops a reply for any guild other than the one Set last stored.
			if(info.guildId != _guildId)
			{
				return;
			}

			// Switches to the guild home, then closes the social dialog and this dialog.
			Singleton<GamePhaseManager>.Instance.GetGNB().GoToGuildHome(info, members, achievement);
			
			SocialPopupManager socialDialog = Singleton<GamePhaseManager>.Instance.GetSocialDialog();
			if(socialDialog != null)
			{
				socialDialog.Close();
			}
			
			Close();
		}
		
		void OnSetIcon(int i_iconCode, UISprite sprite)
		{
			// Resolves a guild icon code to a sprite name and applies it from the guild mark
			// atlas, as Set does for GuildMarkSprite.
			string iconName = Singleton<GuildManager>.Instance.GetGuildMarkIconName(i_iconCode);
			Singleton<UIAtlasManager>.Instance.SetUISprite(sprite, CorgiConst.UI_GUILD_MARK, iconName);
		}

		public void OnClickSendMessageButton()
		{
			SendMailPopup sendMailPopup = Singleton<GamePhaseManager>.Instance.GetSendMailPopup();
			if(sendMailPopup == null)
			{
				return;
			}
			
			// Addresses the mail by the cached name rather than by user id.
			sendMailPopup.SetUserID(_cachedFriendName);
			sendMailPopup.Open();
		}
		
		/// <summary>
		/// Turns a swipe into a page change. Centering a side model moves one character back or
		/// forward with wrap-around: with 5 characters, back from 0 gives 4 and forward from 4
		/// gives 0. Centering index 0 does nothing.
		/// </summary>
		void OnSlideModelCallback(GameObject centeredObject)
		{
			if(isSet == true)
				return;
			
			if(centeredObject == null)
			{
				return;
			}
			
			int idx = centeredObject.GetComponent<UIDataString>().index;
			if(idx == -1)
			{
				CurPageIndex--;
				
				if(CurPageIndex < 0)
				{
					CurPageIndex = cachedCharacterList.Count - 1;
				}
			}
			else if(idx == 1)
			{
				CurPageIndex++;
				
				if(CurPageIndex >= cachedCharacterList.Count)
				{
					CurPageIndex = 0;
				}
			}
			else if(idx == 0)
			{
				return;
			}
			
			// Passing idx as the direction offsets the new center model by idx * width; for
			// example -1 puts it at -400, where ResetPosition places preModel, and
			// DisableCenterOnChild then slides it back to the middle.
			ChangeModel(idx);
		}

		/// <summary>
		/// Snaps all models home with centering off and selects the strip slot. It then sets
		/// SelectedCharacter, which fires OnUpdateCharacterInfo to every subscriber, and sets the
		/// model and class mark. Last, it offsets the models by direction and schedules
		/// DisableCenterOnChild to recenter them.
		/// </summary>
		void ChangeModel(int direction)
		{
			ResetPosition();

			if(centerOnChild != null)
			{
				centerOnChild.enabled = false;
			}

			characterSelectPanel.SelectSlot(CurPageIndex);
			
			SelectedCharacter = cachedCharacterList[CurPageIndex];

			SetModel();

			isSet = true;
			RePosition(direction);

			Invoke("DisableCenterOnChild", 0f);
		}
		
		/// <summary>
		/// Re-enables centerOnChild, centers on centerModel and clears isSet, ending the change
		/// started by ChangeModel or Set; isSet stays true if centerOnChild is missing.
		/// </summary>
		void DisableCenterOnChild()
		{
			if(centerOnChild != null)
			{
				centerOnChild.enabled = true;
				centerOnChild.CenterOn(centerModel.transform);	
				isSet = false;
			}
		}

		/// <summary>
		/// Takes the model name from the character's skin code and the class mark from its
		/// character code; if no model info exists, the previous ModelName stays.
		/// </summary>
		void SetModel()
		{
			if(centerModel != null)
			{
				long skinCode = cachedCharacterList[CurPageIndex].SkinCode;
				long charCode = cachedCharacterList[CurPageIndex].Code;
				var modelInfo = CorgiLogicHelper.GetCharacterModelInfoBySkinCode(skinCode);
				
				if(modelInfo != null)
				{
					
					centerModel.ModelName = modelInfo.model;
				}
				
				if(classMark != null)
				{
					classMark.SetClassMark(charCode);					
				}
			}
		}

		/// <summary>
		/// Shifts all three models by idx * width and keeps their spacing: with width 400 and idx
		/// 1, center goes to 400, previous to 0 and next to 800. The scroll view and its clip
		/// offset are zeroed as in ResetPosition.
		/// </summary>
		void RePosition(int idx)
		{
			float v = idx * width;
			
			centerModel.transform.localPosition = new Vector3(0 + v, 0, 0);
			preModel.transform.localPosition = new Vector3(-width + v, 0, 0);
			nextModel.transform.localPosition = new Vector3(width + v, 0, 0);
			
			scrollView.transform.localPosition = Vector3.zero;
			scrollView.clipOffset = Vector2.zero;
		}

		/// <summary>
		/// Home layout: center at 0, previous at -width, next at +width, and the scroll view
		/// unscrolled.
		/// </summary>
		void ResetPosition()
		{
			centerModel.transform.localPosition = Vector3.zero;
			preModel.transform.localPosition = new Vector3(-width, 0, 0);
			nextModel.transform.localPosition = new Vector3(width, 0, 0);
			
			scrollView.transform.localPosition = Vector3.zero;
			scrollView.clipOffset = Vector2.zero;
		}

		void OnChangeCharacter(GameObject centeredObject, Transform closet)
		{
			
		}
	}
}
