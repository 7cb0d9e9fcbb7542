/*
 * Runs the guild settings dialog. It edits the guild's notice, language and mark, shows pending
 * join requests and lets permitted members manage current members. InitSetting loads the guild's
 * language, mark and info into the labels, applies permission gating through CheckAuth and
 * requests the join-request list. Notice, language and mark edits stay local until OnClickCirfirm
 * sends them in one edit request, whose callback refreshes the display and closes the dialog.
 * Member rows flow from _memberInfo through SetMemberList, which sorts them, and then through
 * CrtSetGuildMember, which filters them by BannedAuthList and builds at most maxSlot slots that
 * the wrap contents recycle by index.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Corgi.UI
{
	public partial class GuildSettingDialog : DialogBase
	{
		/// <summary>
		/// Serves two roles: the single on-screen preview of the first join request, and the
		/// template cloned by AddSlotItem for every list slot.
		/// </summary>
		public GameObject NewMemberPrefab;

		public GameObject MoreButton;
		public UILabel 		policyLabel;
		public UILabel 		guildMaster;
		public UILabel 		guildOfficer;
		public UILabel 		guildMember;
		public UISprite 		markSprite;
		public UIInput 		Notify;
		public UIButton 		markChangeButton;
		public UIButton 		guildMemberSetButton;
		public GameObject 		JoinMemberPopup;
		public GameObject 		MemberManagePopup;
		public UILabel OfficerNumLabel;
		public UIPopupList guildSortingTypePopupList;

		/// <summary>
		/// langIndex indexes languageCodes for the language currently shown, and tempLangIndex
		/// keeps the value from load so OnClickCirfirm can detect a language change.
		/// </summary>
		private int langIndex;
		private int tempLangIndex;
		/// <summary>
		/// Set from the guild's iconCode in InitSetting and sent by OnClickCirfirm; ChangeMark only
		/// updates the sprite and leaves this value untouched.
		/// </summary>
		private int markIndex;
		private long[] languageCodes;
		
		/// <summary>
		/// Both arrays are indexed by management tab, and CheckAuth enables button 0, 1 and 2 from
		/// the exile-officer, appointment and delegate permissions respectively.
		/// </summary>
		public GameObject[]  ManageLabel = new GameObject[3];
		public UIButton[]	 ManageToggleButton = new UIButton[3];

		public UIWrapContent _NewMemberWrapContent;
		public UIWrapContent _MemberWrapContent;

		public UIScrollView NewMemberScrollview;
		public UIScrollView ManageScrollview;

		/// <summary>
		/// Counts members accepted into the current list pass, which can exceed the number of slots
		/// actually created.
		/// </summary>
		private int _addedMemberNum;
		public int maxSlot = 8;
		/// <summary>
		/// _slotMemberList holds the instantiated slots (at most maxSlot), while resultMemberList
		/// holds the filtered members in display order and is indexed by the wrap content's real
		/// index.
		/// </summary>
		private List<SlotItemGuildMember> _slotMemberList = new List<SlotItemGuildMember>();
		private List<GuildMember> _cachedMemberList= new List<GuildMember>();
		private List<GuildMember> resultMemberList = new List<GuildMember>();
		/// <summary>
		/// Ranks the viewer may not act on, filled by CheckAuth and checked per member in
		/// CrtSetGuildMember.
		/// </summary>
		private List<GuildMember.eAuth> BannedAuthList = new List<GuildMember.eAuth>();

		private GuildMemberInfo _memberInfo;

		private bool IsNewMemberList;
		private bool IsMemberManage;
		/// <summary>
		/// Current management tab; it persists so reopening the management popup restores the last
		/// tab.
		/// </summary>
		private int _tempIndex;

		/// <summary>
		/// Marks unsaved edits. SetInfo resets it, and NotifyChange or a language change sets it.
		/// </summary>
		private bool IsChange;

		private bool IsDelegate;
		
		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GuildSettingPopup;
			
			// Both wrap contents share one initializer, which reads resultMemberList whichever
			// list is currently visible.
			if(_NewMemberWrapContent != null)
			{
				this._NewMemberWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnWrapContentInitializeItem);
			}
			if(_MemberWrapContent != null)
			{
				this._MemberWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnWrapContentInitializeItem);
			}
			CheckAuth();
			
			base.Awake();
		}
		
		void OnDestroy()
		{
			_cachedMemberList.Clear();
			resultMemberList.Clear();
		}
		
		void Close()
		{
			NewMemberPrefab.SetActive(false);
			MoreButton.SetActive(false);
			base.Close();
		}
		
		/// <summary>
		/// Returns early when guildMemberSetButton is unassigned, which leaves BannedAuthList as it
		/// was. Otherwise it disables all tabs, re-enables each one by permission, and bans the
		/// viewer's own rank and above: a Captain bans Captain, an Officer bans Captain and
		/// Officer, and a Member bans nothing.
		/// </summary>
		private void CheckAuth()
		{
			if(guildMemberSetButton ==null)
				return;
			
			BannedAuthList.Clear();

			for (int i=0; i<ManageToggleButton.Length; i++) 
			{
				ManageToggleButton[i].isEnabled = false;
			}

			guildMemberSetButton.isEnabled = GuildManager.Instance.IsGuildAuth(GuildManager.Instance.MyAuth, GuildManager.eAuthType.eGuildManagement);
			ManageToggleButton[0].isEnabled = GuildManager.Instance.IsGuildAuth(GuildManager.Instance.MyAuth, GuildManager.eAuthType.eExileOfficer);
			ManageToggleButton[1].isEnabled = GuildManager.Instance.IsGuildAuth(GuildManager.Instance.MyAuth, GuildManager.eAuthType.eAppointment);
			ManageToggleButton[2].isEnabled = GuildManager.Instance.IsGuildAuth(GuildManager.Instance.MyAuth, GuildManager.eAuthType.eDelegate);

			switch (GuildManager.Instance.MyAuth) 
			{
			case GuildMember.eAuth.Captain:
				BannedAuthList.Add(GuildMember.eAuth.Captain);
				break;
			case GuildMember.eAuth.Officer:
				BannedAuthList.Add(GuildMember.eAuth.Captain);
				BannedAuthList.Add(GuildMember.eAuth.Officer);
				break;
			case GuildMember.eAuth.Member:
				break;
			}
		}

		/// <summary>
		/// Waits one frame, then resolves langIndex by country code. When the guild has no language
		/// it uses the default for the system language, otherwise the guild's own code. If several
		/// entries match the last one wins; if none match, langIndex keeps its prior value and the
		/// label is not set.
		/// </summary>
		public IEnumerator InitSetting()
		{
			yield return null;
			GuildInfo info = GuildManager.Instance.MyGuildInfo;
			
			languageCodes = GuildManager.Instance.GetSpecGuildLanguageCodes();
			if(info.lang == null)
			{
				LangType orgLang = OptionConst.GetDefaultLanguage(Application.systemLanguage);
				SpecGuildLanguage langSpec = GuildManager.Instance.GetSpecGuildLanguage(orgLang.ToString());
				
				if(langSpec != null)
				{
					SetLanguageLabel(langSpec.name);
					for(int i = 0; i < languageCodes.Length; i++)
					{
						SpecGuildLanguage specLang = GuildManager.Instance.GetSpecGuildLanguage(languageCodes[i]);
						if(specLang == null)
							continue;
						if(specLang.contryCode == langSpec.contryCode)
							langIndex = i;
					}
				}
			}
			else
			{
				for(int i = 0; i < languageCodes.Length; i++)
				{
					SpecGuildLanguage langSpec = GuildManager.Instance.GetSpecGuildLanguage(languageCodes[i]);
					if(langSpec == null)
						continue;
					if(langSpec.contryCode == info.lang)
					{
						SetLanguageLabel(langSpec.name);
						langIndex = i;
					}
				}
			}
			// Snapshot taken after resolving, so any later NextPolicy or PrePolicy call makes the
			// two indices differ and triggers a save.
			tempLangIndex = langIndex;
			markIndex = (int)info.iconCode;
			CheckAuth();
			SetInfo(info);
			IsNewMemberList = false;

			RequestJoinList();
			JoinMemberPopup.SetActive(false);
			MemberManagePopup.SetActive(false);
		}

		/// <summary>
		/// Refreshes the captain, officer and member-count labels along with the mark and notice,
		/// and clears IsChange. It also pushes the refresh to the guild info dialog and the main
		/// panel.
		/// </summary>
		public void SetInfo(GuildInfo Info)
		{
			string masterString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "Captain");
			string memberString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "Member");
			string officerString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "Officer");

			int maxLevel = GuildManager.Instance.MyGuildInfo.level;

			int maximumMemberCount = (int)GuildManager.Instance.GetMaxGuildMemberCount(maxLevel);
			int maximumOfficerCount = (int)GuildManager.Instance.GetMaxGuildOfficerCount(maxLevel);
			
			GuildMemberInfo membInfo = GuildManager.Instance.MyGuildMemberInfo;
			int memberCount = membInfo.count;
			int captainIndex = GuildManager.Instance.GetGuildCaptainIndex();
			int[] officerIndex = GuildManager.Instance.GetGuildOfficerIndex();
			// Requires GetGuildCaptainIndex to return a valid index into aGuildMember.
			string guildCaptainName = GuildManager.Instance.MyGuildMemberInfo.aGuildMember[captainIndex].Name;
			
			if(markSprite != null)
				OnSetIcon(Info.iconCode);
			if(guildMaster != null)
				guildMaster.text = CorgiString.Format("{0} - {1}",masterString,guildCaptainName);
			if(guildOfficer != null)
				guildOfficer.text = CorgiString.Format("{0} - {1}/{2}",officerString,officerIndex.Length,maximumOfficerCount);
			if(guildMember != null)
				guildMember.text = CorgiString.Format("{0} - {1}/{2}",memberString,memberCount,maximumMemberCount);
			if(Notify != null)
			{
				string dcStr = string.Empty;
				// The stored description is expected to be Base64; if decoding throws, the raw
				// text is shown instead.
				try 
				{
					dcStr = global::Crypt.DecodeBase64(Info.desc);
					Notify.value = dcStr;
				}
				catch 
				{
					Notify.value = Info.desc;
				}
			}
			IsChange = false;

			GuildInfoDialog gDialog = GamePhaseManager.Instance.GetGuildInfoDialog();
			if(gDialog != null)
				gDialog.SetDetailInfo();

			GuildMainPanel.instance.SetMyGuild();
		}

		public void ChangeMark(long markcode)
		{
			OnSetIcon(markcode);
		}
		
		private void OnSetIcon(long i_iconCode)
		{
			string iconName = GuildManager.Instance.GetGuildMarkIconName(i_iconCode);
			UIAtlasManager.Instance.SetUISprite( markSprite, CorgiConst.UI_GUILD_MARK, iconName, false, 1f);
		}

		public void SetLanguageLabel(string name)
		{
			policyLabel.text = name;
		}
		
		/// <summary>
		/// Cycles forward with wraparound: with three codes, index 2 moves to 0.
		/// </summary>
		public void NextPolicy()
		{
			langIndex += 1;
			if(langIndex >= languageCodes.Length)
				langIndex = 0;
			SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(languageCodes[langIndex]).name);
		}
		
		public void PrePolicy()
		{
			// Cycles backward with wraparound: with three codes, index 0 moves to 2.
			langIndex -= 1;
			if(langIndex < 0)
				langIndex = languageCodes.Length-1;
			SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(languageCodes[langIndex]).name);
		}
		
		public void RequestJoinList()
		{
			GuildManager.Instance.RequestGuildRequestList(OnCallbackGuildRequestList);
		}

		/// <summary>
		/// On Ok it stores the requests, rebuilds the list and shows the first request in the
		/// preview slot; the More button appears only when there are at least two requests. Any
		/// other result code leaves the dialog unchanged.
		/// </summary>
		private void OnCallbackGuildRequestList(CodeType resultCode, GuildMemberInfo info)
		{
			if(resultCode == CodeType.Ok)
			{
				_memberInfo = info;
				SetMemberList();
				NewMemberPrefab.SetActive(false);
				if(_memberInfo.count >= 1)
				{
					MoreButton.SetActive(false);
					if(_memberInfo.count>1)MoreButton.SetActive(true);
					
					if(_memberInfo.aGuildMember[0] != null)
					{
						SlotItemGuildMember newMember = NewMemberPrefab.GetComponent<SlotItemGuildMember>();
						newMember.gameObject.SetActive(true);
						newMember.SetGuildMember(_memberInfo.aGuildMember[0], false);
					}
				}
			}
		}

		public void NotifyChange()
		{
			IsChange = true;
		}

		/// <summary>
		/// Sends the notice Base64-encoded, together with markIndex and the selected language's
		/// country code, only when something changed; otherwise it just closes.
		/// </summary>
		public void OnClickCirfirm()
		{
			if(tempLangIndex != langIndex)
			{
				IsChange = true;
			}
			
			if(IsChange)
			{
				string info = global::Crypt.EncodeBase64(Notify.value);
				string lang = GuildManager.Instance.GetSpecGuildLanguage(languageCodes[langIndex]).contryCode;
				GuildManager.Instance.RequestGuildEditInfo("11", markIndex.ToString(), info, lang, OnCallbackGuildEditInfo);
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Ignores resultCode and always redisplays MyGuildInfo, then closes.
		/// </summary>
		private void OnCallbackGuildEditInfo(CodeType resultCode)
		{
			SetInfo(GuildManager.Instance.MyGuildInfo);
			Close();
		}

		public void OnClickMarkChangeButton()
		{
			GuildMarkChangePopup markDialog = GamePhaseManager.Instance.GetGuildMarkDialog();
			if(markDialog != null)
			{
				markDialog.Open();
				markDialog.SetMarkList();
			}
		}
		
		public void AuthChangeCallBack()
		{
			_memberInfo = GuildManager.Instance.MyGuildMemberInfo;
			SetMemberList();
		}

		/// <summary>
		/// Switches the list source to current members and sets IsMemberManage, so slots get manage
		/// buttons and go into _MemberWrapContent.
		/// </summary>
		public void OnClickGuildMemberSetButton()
		{
			IsMemberManage = true;
			_memberInfo = GuildManager.Instance.MyGuildMemberInfo;
			MemberManagePopup.SetActive(true);
			if(IsMemberManage)
				SetTab(_tempIndex);
			SetGuildMemberSocialSortingTypeList();
		}

		public void OnClickGuildMemberSetClose()
		{
			IsMemberManage = false;
			MemberManagePopup.SetActive(false);
		}
		
		public void OnClickMoreButton()
		{
			IsNewMemberList = true;
			JoinMemberPopup.SetActive(true);
			RequestJoinList();
		}
		
		/// <summary>
		/// Destroys the request slots; the preview and More button are hidden only when no requests
		/// remain.
		/// </summary>
		public void OnClickMemberListClose()
		{
			Clear();
			IsNewMemberList = false;
			if(_memberInfo.count < 1)
			{
				NewMemberPrefab.SetActive(false);
				if(_memberInfo.count == 0)
				{
					MoreButton.SetActive(false);
				}
			}
			JoinMemberPopup.SetActive(false);
		}
		
		/// <summary>
		/// Refetches the whole request list instead of removing a single entry locally.
		/// </summary>
		public void DeleteMember(string id)
		{
			RequestJoinList();
		}

		/// <summary>
		/// Changing tabs rebuilds the list because the filter in CrtSetGuildMember depends on
		/// _tempIndex.
		/// </summary>
		void SelectTab(int index)
		{
			_tempIndex = index;
			SetTab(_tempIndex);
			SetMemberList();
			SetOfficerNumLabel();
		}
		
		public void SetOfficerNumLabel()
		{
			if(OfficerNumLabel != null)
			{
				int maxLevel = GuildManager.Instance.MyGuildInfo.level;
				int maximumOfficerCount = (int)GuildManager.Instance.GetMaxGuildOfficerCount(maxLevel);
				int[] officerIndex = GuildManager.Instance.GetGuildOfficerIndex();
				OfficerNumLabel.text = CorgiString.Format("{0} {1}/{2}",CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "Officer"),officerIndex.Length,maximumOfficerCount);
			}
		}

		private void SetTab(int index)
		{
			for (int i=0; i<ManageLabel.Length; i++) {
				ManageLabel[i].SetActive(false);
			}
			ManageLabel[index].SetActive (true);
		}

		/// <summary>
		/// Copies the members, sorts them by the chosen social sorting type and restarts the build
		/// coroutine. An inactive dialog is cleared but not rebuilt.
		/// </summary>
		public void SetMemberList()
		{
			Clear();
			
			List<GuildMember> temp = new List<GuildMember>();

			for (int i=0; i<_memberInfo.aGuildMember.Length; i++) 
			{
				temp.Add(_memberInfo.aGuildMember[i]);
			}
			
			_cachedMemberList = SocialSortingManager.Instance.SortGuildMember(GetGuildMemberSocialSortingType(), temp);

			// Stops any earlier pass so two builds cannot append to the same lists at once.
			StopCoroutine("CrtSetGuildMember");
			if(gameObject.activeInHierarchy)
				StartCoroutine("CrtSetGuildMember");
		}

		/// <summary>
		/// Skips a member whose rank is in BannedAuthList, and also skips plain Members when MyAuth
		/// equals zero on tab 2. Both checks run inside the loop over BannedAuthList, so neither
		/// applies when that list is empty.
		/// </summary>
		private System.Collections.IEnumerator CrtSetGuildMember()
		{
			yield return 0;
			
			bool isBanned = false;
			foreach(GuildMember member in _cachedMemberList)
			{
				isBanned = false;
				for(int i=0; i<BannedAuthList.Count; i++)
				{
					if(BannedAuthList[i] == member.Auth)
					{
						isBanned = true;
					}
					if(GuildManager.Instance.MyAuth == 0 && _tempIndex == 2 && member.Auth == GuildMember.eAuth.Member)
					{
						isBanned = true;
					}
				}
				if(!isBanned)
				{
					AddSlotItem(member);
					resultMemberList.Add(member);
				}
			}
			
			// SetInfo overwrites the notice and clears IsChange, so unsaved notice text is
			// captured first and restored afterwards.
			SetOfficerNumLabel();
			bool noticeEdited = IsChange && Notify != null;
			string editedNotice = noticeEdited ? Notify.value : null;
			SetInfo(GuildManager.Instance.MyGuildInfo);
			if(noticeEdited)
			{
				Notify.value = editedNotice;
				IsChange = true;
			}
			ScrollviewReposition();
		}

		/// <summary>
		/// Resets the counter and both lists and destroys every created slot, so the next pass
		/// starts from an empty view.
		/// </summary>
		public void Clear()
		{
			_addedMemberNum = 0;
			_cachedMemberList.Clear();
			resultMemberList.Clear();
			foreach(SlotItemGuildMember slot in _slotMemberList)
				GameObject.Destroy(slot.gameObject);
			_slotMemberList.Clear();
		}

		/// <summary>
		/// Real indices are negative (see SetWrapMinMax), so the absolute value is used: realIndex
		/// -5 maps to resultMemberList[5]. The method returns early when the slot, member or index
		/// is out of range.
		/// </summary>
		private void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			SlotItemGuildMember slot = go.GetComponent<SlotItemGuildMember>();
			if(null == slot)
				return;
			
			if(null == _slotMemberList || _slotMemberList.Count <= wrapIndex)
				return;
			
			SlotItemGuildMember prefabSlot = _slotMemberList[wrapIndex];
			if(null == prefabSlot)
				return;
			
			int absIndex = Math.Abs(realIndex);
			if(_addedMemberNum <= absIndex)
				return;
			
			if(null == resultMemberList || resultMemberList.Count <= absIndex)
				return;
			
			GuildMember member = resultMemberList[absIndex];
			if(null == member)
				return;
			
			slot.gameObject.SetActive(true);
			slot.SetGuildMember(member, IsMemberManage);
		}
		
		/// <summary>
		/// The first maxSlot members each get a new slot. Later ones only widen the wrap range and
		/// re-wrap, so existing slots are reused.
		/// </summary>
		private void AddSlotItem(GuildMember member)
		{
			_addedMemberNum++;

			UIWrapContent wrapContents = null;
			if(IsMemberManage)
				wrapContents = _MemberWrapContent;
			else 
				wrapContents = _NewMemberWrapContent;

			if(_slotMemberList.Count < maxSlot)
			{
				GameObject slotObj = Instantiate(NewMemberPrefab) as GameObject;
				slotObj.name = _addedMemberNum.ToString();
				slotObj.transform.parent = wrapContents.transform;
				slotObj.transform.localPosition = Vector3.zero;
				slotObj.transform.localScale = Vector3.one;
				
				slotObj.SetActive(true);
				
				SlotItemGuildMember slot = slotObj.GetComponent<SlotItemGuildMember>();
				slot.SetGuildMember(member, IsMemberManage);

				if(IsMemberManage)
					slot.SetManageButton((ManageType)_tempIndex);

				_slotMemberList.Add(slot);
				
				// For the third member, _addedMemberNum is 3, so the range becomes minIndex -2 and
				// maxIndex 0, mapping real indices -2..0 to members 2..0.
				SetWrapMinMax(_addedMemberNum - 1, 0, wrapContents);
				wrapContents.SortAlphabetically();
			}
			else
			{
				SetWrapMinMax(_addedMemberNum - 1, 0, wrapContents);
				wrapContents.WrapContent();
			}
			// A zero-delay Invoke defers the scroll reset rather than running it during this call.
			Invoke("ScrollviewReposition", 0);
		}

		/// <summary>
		/// Sets the index range of the wrap contents.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		/// <param name="wrapContents">Wrap contents.</param>
		private void SetWrapMinMax(int min, int max, UIWrapContent wrapContents)
		{
			wrapContents.maxIndex = max;
			wrapContents.minIndex = min;
			wrapContents.minIndex *= -1;

			// For the first member min is 0, which gives the range -1..0 instead of 0..0.
			if(min==0)wrapContents.minIndex = -1;
		}


		private static int retA = -1,retB = 1;
		/// <summary>
		/// Resets only the scroll view of the list that is currently open.
		/// </summary>
		private void ScrollviewReposition()
		{
			if(NewMemberScrollview != null && IsNewMemberList)
			{
				NewMemberScrollview.ResetPosition();
			}
			if( ManageScrollview != null && IsMemberManage)
			{
				ManageScrollview.ResetPosition();
			}
		}

		/// <summary>
		/// Acts only when the sorting popup has items, and then reloads the current members rather
		/// than the join requests.
		/// </summary>
		public void ApplyGuildMemberSocialSortingType()
		{
			if (guildSortingTypePopupList != null && guildSortingTypePopupList.items != null && guildSortingTypePopupList.items.Count > 0)
			{
				_memberInfo = GuildManager.Instance.MyGuildMemberInfo;
				SetMemberList();
			}
		}
	}
}
