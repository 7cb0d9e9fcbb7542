namespace Corgi.UI 
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Corgi.GameLogic;


	/// <summary>
	/// Guild info dialog for your own guild (SetInfo) or another guild (SetOtherInfo). Member rows
	/// are recycled through UIWrapContent, using at most maxSlot objects.
	/// </summary>
	public class GuildInfoDialog : DialogBase
	{
		/// <summary>
		/// statistics tab page
		/// </summary>
		public GuildStudyPopup guildStudyPopup;
		/// <summary>
		/// achievements tab page
		/// </summary>
		public GuildAchievePopup guildAchievePopup;
		/// <summary>
		/// Count of members passed to AddSlotItem. It may exceed maxSlot, and it bounds which wrap
		/// indices get filled.
		/// </summary>
		int _addedMemberNum = 0;
		/// <summary>
		/// Cached information of the other guild being shown
		/// </summary>
		Corgi.GameLogic.GuildInfo _cacheOtherdGuildInfo;
		Corgi.GameLogic.GuildMemberInfo _cachedOtherGuildMemberInfo;
		Corgi.GameLogic.GuildAchievement _cachedOtherGuildAchievement = null;
		bool IsSet = false;

		/// <summary>
		/// current tab index 0 : Home 1: Achievement tabs 2 : Statistics tabs
		/// </summary>
		int curTabIndex = 0;
		public GameObject[] GuildInfoTabList = new GameObject[3]; //tab page prefab
		public UIButton[] GuildInfoTabButton = new UIButton[3]; //tab page

		public GameObject GuildMemberPrefab;
		public UI_GuildInfo guildInfoObj;
		/// <summary>
		/// guild management functions by button
		/// </summary>
		public GameObject GuildSettingButton;
		/// <summary>
		/// guild withdraw button
		/// </summary>
		public GameObject GuildExitButton;

		public int maxSlot = 6;    //max number of displayable members
		public UIWrapContent _wrapContent; //wrap content
		private List<GuildMemberContents> _slotMemberList = new List<GuildMemberContents>();  //currently displayed members list
		private List<Corgi.GameLogic.GuildMember> _cachedMemberList = new List<Corgi.GameLogic.GuildMember>(); //member list
		public UIScrollView scrollview;    //scroll view

		/// <summary>
		/// OK button. Applies if the home tab user clicks in information
		/// </summary>
		public GameObject OKbutton;
		/// <summary>
		/// buttons by search. Applies if your search
		/// </summary>
		public GameObject ButtonsBySearch;
		/// <summary>
		/// button by other home.
		/// </summary>
		public GameObject ButtonsByOhterHome;
		/// <summary>
		/// button when you search search
		/// </summary>
		public UIButton _buttonBySearch;
		/// <summary>
		/// other button used.
		/// </summary>
		public UIButton _buttonByOtherHome;
		/// <summary>
		/// Button type setting
		/// </summary>
		public InfoButtonType ButtonType;

		private static int retA = -1;
		private static int retB = 1;

		
		
		/// <summary>
		/// Initialize the UI item.
		/// </summary>
		protected override void Awake ()
		{
			this.CorgiWidgetType = UIWidgetType.GuildInfoPopup;

			//Guild member initialization function
			if (_wrapContent != null)
			{
				_wrapContent.onInitializeItem = OnWrapContentInitializeItem;
			}

			CheckAuth ();

			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// Returns the dialog to the home tab and clears IsSet so the next opening rebuilds the
		/// member list. GuildInfoTabButton and GuildInfoTabList must have the same length.
		/// </summary>
		protected override void OnCloseComplete ()
		{
			Clear ();
			curTabIndex = 0;
			guildAchievePopup.Reset ();
			for (int i = 0; i < GuildInfoTabButton.Length; i++)
			{
				if (i == 0)
				{
					GuildInfoTabButton [i].GetComponent<UIToggle>().value = true;
					GuildInfoTabList [i].SetActive (true);
				}
				else
				{
					GuildInfoTabButton [i].GetComponent<UIToggle>().value = false;
					GuildInfoTabList [i].SetActive (false);
				}
			}
			IsSet = false;

			base.OnCloseComplete();
		}

		void OnDestroy()
		{
			this._cachedMemberList.Clear();
		}
		/// <summary>
		/// tab switching function
		/// </summary>
		/// <param name="tabIndex">Tab index. 0 : home, 1: Achievement tabs 2 : Statistics</param>
		public void SwitchTab (int tabIndex)
		{
			// tabIndex must be 0 to 2 to index GuildInfoTabList. Choosing the current tab does
			// nothing, so its page is not toggled.
			if(curTabIndex == tabIndex)
			{
				return;
			}

			GuildInfoTabList[curTabIndex].SetActive(false);
			
			curTabIndex = tabIndex;
			
			GuildInfoTabList[curTabIndex].SetActive(true);

			// Checked after the switch, so the statistics scroll is refreshed only while that page
			// is active.
			if(guildStudyPopup.gameObject.activeSelf == true)
			{
				guildStudyPopup.UpdateScroll();
			}

		}

		/// <summary>
		/// button by initialization
		/// </summary>
		public void SetInfoButton()
		{
			OKbutton.SetActive (false);
			ButtonsBySearch.SetActive (false);
			ButtonsByOhterHome.SetActive (false);
			switch(this.ButtonType)
			{
				case InfoButtonType.MYHOME :
				OKbutton.SetActive(true);
				// The statistics tab (index 2) is only enabled for your own guild.
				GuildInfoTabButton[2].isEnabled = true;
				break;
				case InfoButtonType.OTHERBYHOME :
				ButtonsByOhterHome.SetActive (true);
				// The action button is disabled while the player already belongs to a guild.
				_buttonByOtherHome.isEnabled = !GuildManager.Instance.HasGuild;
				GuildInfoTabButton[2].isEnabled = false;
				break;
				case InfoButtonType.OTHERBYSEARCH :
				ButtonsBySearch.SetActive (true);
				_buttonBySearch.isEnabled = !GuildManager.Instance.HasGuild;
				GuildInfoTabButton[2].isEnabled = false;
				break;
			}
		}

		private void CheckAuth()
		{
			//Guild settings check authority
			GuildSettingButton.SetActive (GuildManager.Instance.IsGuildAuth (GuildManager.Instance.MyAuth, GuildManager.eAuthType.eGuildManagement));
		}

		/// <summary>
		/// wrapcontent member generation function
		/// </summary>
		/// <param name="go">gameObject</param>
		/// <param name="wrapIndex">member wrap index</param>
		/// <param name="realIndex">member actual index</param>
		void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex )
		{

			GuildMemberContents memberContents = go.GetComponent<GuildMemberContents>();
			if(null == memberContents)
			{
				return;
			}

			if(null == _slotMemberList || _slotMemberList.Count <= wrapIndex)
			{
				return;
			}
			GuildMemberContents objSlot = _slotMemberList[wrapIndex];
			if (null == objSlot)
			{
				return;
			}

			// Wrap indices are zero or negative (see SetWrapMinMax), so the absolute value is the
			// position in _cachedMemberList. Indices at or beyond the added count are ignored.
			int actualIndex = System.Math.Abs(realIndex);
			if ( _addedMemberNum <= actualIndex )
			{
				return;
			}
			if (null == _cachedMemberList || _cachedMemberList.Count <= actualIndex) {
				return;
			}

			GuildMember slotMember = _cachedMemberList[actualIndex];
			if (null == slotMember)
			{
				return;
			}
			
			//sets guild member to show
			memberContents.gameObject.SetActive(true);
			memberContents.SetMember(slotMember);
		}

		public void Clear()
		{
			this._addedMemberNum = 0;
			this._cachedMemberList.Clear();

			foreach(GuildMemberContents content in _slotMemberList)
			{
				Destroy(content.gameObject);
			}
			_slotMemberList.Clear();
		}

		/// <summary>
		/// When you click the button : guild management function
		/// </summary>
		public void OnClickGuildSettingButton()
		{
			GuildSettingDialog dialog = GamePhaseManager.Instance.GetGuildSettingDialog();
			if (dialog == null) {
				return;
			}
			dialog.Active = true;
			dialog.Open ();
			// The coroutine runs on this dialog, so it stops if this dialog is disabled or
			// destroyed.
			StartCoroutine(dialog.InitSetting());
		}

		/// <summary>
		/// guild information settings
		/// </summary>
		public void SetInfo()
		{
			GuildManager.Instance.RequestGuildInfo(OnCallbackGuildInfo);
		}

		void OnCallbackGuildInfo(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement, BlessingInfo blessing)
		{
			// These buttons are shown first. SetDetailInfo then runs CheckAuth again, which hides
			// the settings button for members without management authority.
			GuildSettingButton.SetActive (true);
			GuildExitButton.SetActive (true);
			
			this.SetDetailInfo ();
			
			if(null != guildAchievePopup)
			{
				guildAchievePopup.InitAchieve (achievement, true);
			}

			if(null != guildStudyPopup)
			{

				guildStudyPopup.InitPage();
			}
		}

		/// <summary>
		/// guild information settings
		/// </summary>
		public void SetDetailInfo()
		{
			// Authority may have changed since Awake, so it is checked each time your own guild is
			// shown.
			CheckAuth ();
			this.SetInfoButton ();
			this.guildInfoObj.SetDetailInfo (GuildManager.Instance.MyGuildInfo, GuildManager.Instance.MyGuildMemberInfo);
			SetGuildMember ();
		}

		/// <summary>
		/// Set the other guild information.
		/// </summary>
		public void SetOtherInfo (Corgi.GameLogic.GuildInfo info, Corgi.GameLogic.GuildMemberInfo members, Corgi.GameLogic.GuildAchievement achievement)
		{

			// Cached for the join and guild home buttons, which read these values after the dialog
			// is shown.
			_cacheOtherdGuildInfo = info;
			_cachedOtherGuildMemberInfo = members;
			_cachedOtherGuildAchievement = achievement;

			GuildSettingButton.SetActive (false);
			GuildExitButton.SetActive (false);
			this.SetInfoButton ();
			this.guildInfoObj.SetDetailInfo (info, members);
			SetOtherGuldMember (members);

			if(null != guildAchievePopup)
			{
				guildAchievePopup.InitAchieve (achievement, false);
			}
		}

		/// <summary>
		/// other guild member setting function
		/// </summary>
		/// <param name="members">Members.</param>
		public void SetOtherGuldMember(Corgi.GameLogic.GuildMemberInfo members)
		{
			//If you are already set up do not set it.
			if(IsSet == true)
			{
				return;
			}
			// Stays true until OnCloseComplete. A later SetOtherInfo while the dialog is open
			// refreshes the header and achievements but keeps the first member list.
			IsSet = true;

			Clear();
			for( int i = 0; i < members.aGuildMember.Length; i++)
			{
				_cachedMemberList.Add(members.aGuildMember[i]);
			}

			SetList ();
		}

		/// <summary>
		/// my guild member setting function
		/// </summary>
		public void SetGuildMember()
		{
			GuildMemberInfo members = GuildManager.Instance.MyGuildMemberInfo;
			Clear();
			for( int i = 0; i < members.aGuildMember.Length; i++)
			{
				_cachedMemberList.Add(members.aGuildMember[i]);
			}

			SetList ();
		}

		private void SetList()
		{
			StopCoroutine (CrtSetGuildList ());
			// A coroutine cannot be started on an inactive object. While the object is inactive,
			// the members stay cached but no rows are built.
			if (gameObject.activeInHierarchy == true) {
				StartCoroutine (CrtSetGuildList ());
			}
		}

		IEnumerator CrtSetGuildList()
		{
			// Waits one frame because Unity destroys the rows removed in Clear only at the end of
			// the frame, so the old rows are gone before new ones are parented and sorted.
			yield return 0;
			foreach(GuildMember member in _cachedMemberList )
			{
				if(member != null)
				{
					AddSlotItem (member);
				}
			}
			//initial scrollview setting
			if (scrollview != null) {
				scrollview.ResetPosition();
			}
		}

		void AddSlotItem(GuildMember member )
		{
			this._addedMemberNum++;
			
			// At most maxSlot row objects are created. Later members only extend the wrap range,
			// and the existing rows are reused through WrapContent.
			if (_slotMemberList.Count < maxSlot )
			{
				GameObject memberSlot = GameObject.Instantiate(GuildMemberPrefab) as GameObject;
				// Rows are named "1" to "6" so SortAlphabetically keeps them in the order they
				// were added. With maxSlot at 10 or more, "10" would sort before "2".
				memberSlot.name = this._addedMemberNum.ToString();
				memberSlot.transform.parent = this._wrapContent.transform;
				memberSlot.transform.localPosition = Vector3.zero;
				memberSlot.transform.localScale = Vector3.one;
				memberSlot.SetActive(true);
				GuildMemberContents contents  = memberSlot.GetComponent<GuildMemberContents>();
				contents.SetMember(member);
				_slotMemberList.Add(contents);												
				
				// _addedMemberNum was already incremented, so minus one is the zero-based index of
				// the newest member.
				SetWrapMinMax( this._addedMemberNum - 1, 0 );
				this._wrapContent.SortAlphabetically();
			}
			else
			{
				
				SetWrapMinMax( this._addedMemberNum - 1, 0 );
				this._wrapContent.WrapContent();
			}
			
			// Deferred with Invoke so the reset runs after the current call, and each added member
			// queues one call. Turning the scroll view off and on makes it enable again with the
			// new content.
			this.Invoke("ScrollviewReposition", 0f);
		}
			
		/// <summary>
		/// Stores the range negated because list rows run from realIndex 0 down to negative values,
		/// and Abs() in OnWrapContentInitializeItem maps them back. With 8 members the last call
		/// gives minIndex -7 and maxIndex 0. When min is 0 the range is widened to -1..0 so it
		/// never collapses to one index; row -1 is then dropped because _addedMemberNum is 1.
		/// </summary>
		private void SetWrapMinMax (int min, int max)
		{
			this._wrapContent.maxIndex = max;
			this._wrapContent.minIndex = min;
			
			this._wrapContent.minIndex *= -1;
			
			if ( min == 0 )
			{
				this._wrapContent.minIndex = -1;
			}
		}

		private void ScrollviewReposition()
		{
			if (scrollview != null) {
				scrollview.ResetPosition();
				scrollview.gameObject.SetActive(false);
				scrollview.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// When you click Exit button
		/// </summary>
		public void OnClickExitGuild()
		{
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI () as Dialog;
			string message = CorgiStaticStringData.Instance.GetString (LangStringType.guildSystem, "guildConfirmationMessage1");
			
			if (dialog != null) {
				dialog.ShowDialog(message, DialogType.YesNo, ExitGuildCallback, true);
			}
		}

		private void ExitGuildCallback(DialogAnswerType dialogAnswer)
		{
			if(dialogAnswer == DialogAnswerType.Yes)
			{
				GuildManager.Instance.RequestGuildExit(OnCallbackGuildExit);
			}
		}

		void OnCallbackGuildExit(CodeType resultCode)
		{
			ChatingPopup chat = GamePhaseManager.Instance.GetChatingPopup ();
			if ((null != chat)) {
				chat.ClearChat();
				chat.Close();
			}
			Close ();
			//Close Guild Ranking
			GuildMainPanel.instance.CallBackExit ();
		}

		/// <summary>
		/// When you click Join button
		/// </summary>
		public void OnClickGuildJoinButton()
		{
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI () as Dialog;
			string message = CorgiStaticStringData.Instance.GetString (LangStringType.guildSystem, "SendGuildAssignConfirm");

			if (dialog != null) {
				dialog.ShowDialog(message, DialogType.YesNo, ConfrimGuildJoinHandler, true);
			}
		}

		private void ConfrimGuildJoinHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.Yes )
			{
				// Relies on SetOtherInfo having run first; otherwise _cacheOtherdGuildInfo is
				// null.
				GuildManager.Instance.RequestGuildRequest (_cacheOtherdGuildInfo.guildId, "hi", OnCallbackGuildRequest);
			}
		}

		void OnCallbackGuildRequest (CodeType resultCode)
		{
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI () as Dialog;
			string message = CorgiStaticStringData.Instance.GetString (LangStringType.guildSystem, "SendGuildAssignText");
			if (dialog != null) {
				dialog.ShowDialog(message, DialogType.OKOnly, null, true);
			}
		}

		/// <summary>
		/// When you click guild home quickview button
		/// </summary>
		public void OnClickGuildHomeButton()
		{
			GamePhaseManager.Instance.GetGNB ().GoToGuildHome (_cacheOtherdGuildInfo, _cachedOtherGuildMemberInfo, _cachedOtherGuildAchievement);
			//Removes guild ranking UI
			GuildRankDialog dialog = GamePhaseManager.Instance.GetGuildRankDialog();
			if (dialog == null) {
				return;
			}
			dialog.Close();
			Close();
		}
	}
}
