/*
 * Shows a paged comment board for one subject, whose type and code SetBoard stores for Open to use
 * in the title and the requests. Open, a sort toggle, the more button and a successful post all go
 * through Clear, which stops the loading coroutine and destroys the created items, and then
 * restart CrtGetCommentItem. That coroutine sends one BulletinBoardGet request and waits on
 * _isGetProcess until OnBulletinBoardGetCallback loads the reply into _commentBoard. It then
 * creates one item per frame, best comments first. _sort, _skip and _limit are the request
 * parameters, and guild raid boards also send the player's guild id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CommentBoardDialog : DialogBase
	{
		public UIScrollView scrollview;
		public UITable table;
		public CommentBoardItem baseCommentItem;
		public UIInput commentInput;
		public UIToggle toggleLastest;
		public UIToggle toggleScore;
		public UIButtonIDEx moreButton;
		public UILabel EmptyLabel;

		/// <summary>
		/// Requests start at this limit, and the more button's label shows this number.
		/// </summary>
		private int _defaultLimit = 10;

		private string _subjectType;
		private long _subjectCode;
		private string _sort;
		private int _skip;
		private int _limit;
		private CommentBoard _commentBoard = new CommentBoard();
		private List<CommentBoardItem> _managedCommentItemList = new List<CommentBoardItem>();

		/// <summary>
		/// _isGetProcess is true while a request is outstanding. _isProcessLoadList is true while
		/// the coroutine runs, so a second start of the coroutine returns at once.
		/// </summary>
		private bool _isGetProcess;
		private bool _isProcessLoadList;
		private bool _isStarted;

		/// <summary>
		/// Captured in Start so that each reload can restore the scroll view to its starting place.
		/// </summary>
		private Vector3 _scrollviewPos;
		private Vector2 _scrollviewOffset;

		public bool IsSortLastest {
			get {
				if (_sort == "latest")
					return true;

				return false;
			}
		}

		/// <summary>
		/// Setting true shows the empty-board label, and setting false hides it by setting its
		/// alpha to zero.
		/// </summary>
		public bool EmptyCommentList {
			set {
				if (EmptyLabel != null) {
					EmptyLabel.text = GameDataString.GetString("CommentBoardEmpty");
					EmptyLabel.alpha = (! value) ? 0f : 1f;
				}
			}
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.CommentBoardDialog;
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();

			if (baseCommentItem != null)
				baseCommentItem.gameObject.SetActive(false);

			_sort = "latest";
			_skip = 0;
			_limit = _defaultLimit;

			if (scrollview != null) {
				_scrollviewPos = scrollview.transform.localPosition;
				_scrollviewOffset = scrollview.panel.clipOffset;
			}

			if (moreButton != null) {
				moreButton.Label = CorgiString.Format(GameDataString.GetString("GetNextComments"), _defaultLimit);
				moreButton.gameObject.SetActive(false);
			}

			EmptyCommentList = true;
			_isStarted = true;
		}

		private void Clear()
		{
			// StopCoroutine by name matches only coroutines started by name, as every
			// StartCoroutine here is. The flag is reset by hand because a stopped coroutine never
			// reaches its own reset. Only created items are destroyed, because the template and
			// the more button are not in this list.
			StopCoroutine("CrtGetCommentItem");
			_isProcessLoadList = false;

			foreach (var comment in _managedCommentItemList) {
				GameObject.Destroy(comment.gameObject);
			}

			_managedCommentItemList.Clear();

			ResetCommentInput();
		}

		public void SetBoard(string type, long code)
		{
			_subjectType = type;
			_subjectCode = code;
		}

		public override void Open()
		{
			base.Open();

			Clear();

			ResetScrollViewPosition();

			// The sort choice is kept across openings, and only the limit returns to the default.
			_limit = _defaultLimit;
			SetTitle();

			UpdateToggleTextColor();

			StartCoroutine("CrtGetCommentItem");
		}

		/// <summary>
		/// When shown, the button moves under the table so that Reposition lays it out after the
		/// comments. When hidden, it moves back under the dialog so the table ignores it.
		/// </summary>
		private void ShowMoreReadButton(bool isShow)
		{
			if (moreButton == null)
				return;

			if (isShow) {
				moreButton.transform.parent = table.transform;
				moreButton.gameObject.SetActive(true);
			}
			else {
				moreButton.transform.parent = this.transform;
				moreButton.gameObject.SetActive(false);
			}
		}

		private void ResetCommentInput()
		{
			if (commentInput != null) {
				commentInput.defaultText = GameDataString.GetString("CommentBoardDefaultInputMsg");
				commentInput.value = string.Empty;
			}
		}

		private void ResetScrollViewPosition()
		{
			if (scrollview != null)
			{
				scrollview.transform.localPosition = _scrollviewPos;
				scrollview.panel.clipOffset = _scrollviewOffset;
			}
		}

		/// <summary>
		/// The selected toggle's label is wrapped in an NGUI color tag, and the other label shows
		/// plain text.
		/// </summary>
		private void UpdateToggleTextColor()
		{
			UILabel lblLastest = toggleLastest.GetComponentInChildren<UILabel>();
			if (lblLastest != null) {
				if (toggleLastest.value) {
					lblLastest.text = CorgiString.Format("[f0d35b]{0}[-]", GameDataString.GetString("CommentBoardSortLastest"));
				}
				else {
					lblLastest.text = CorgiString.Format("{0}", GameDataString.GetString("CommentBoardSortLastest"));
				}
			}

			UILabel lblScore = toggleScore.GetComponentInChildren<UILabel>();
			if (lblScore != null) {
				if (toggleScore.value) {
					lblScore.text = CorgiString.Format("[f0d35b]{0}[-]", GameDataString.GetString("CommentBoardSortScore"));
				}
				else {
					lblScore.text = CorgiString.Format("{0}", GameDataString.GetString("CommentBoardSortScore"));
				}
			}
		}

		/// <summary>
		/// The title lookup depends on the subject type. A "dungeon" code with no dungeon spec
		/// falls back to a raid dungeon spec, and an unknown type or a missing spec leaves the
		/// title empty.
		/// </summary>
		private void SetTitle()
		{
			string title = string.Empty;
			if (_subjectType == "skill") {
				SpecSkillInfo spec = CorgiLogicHelper.GetSpecSkillInfo(_subjectCode);
				if (spec != null) {
					title = CorgiString.Format(GameDataString.GetString("CommentBoardTitleBySkill"), spec.name);
				}
			}
			else if (_subjectType == "dungeon") {
				SpecDungeonInfo spec = CorgiLogicHelper.GetSpecDungeonInfo(_subjectCode);
				if (spec != null) {
					title = CorgiString.Format(GameDataString.GetString("CommentBoardTitleByDungeon"), spec.name);
				}

				if (spec == null) {
					SpecRaidDungeonInfo specRad = CorgiLogicHelper.GetRaidDungeonInfo(_subjectCode);
					if (specRad != null) {
						title = CorgiString.Format(GameDataString.GetString("CommentBoardTitleByDungeon"), specRad.Name);
					}
				}
			}
			else if (_subjectType == "guildRaid")
			{
				var spec = GuildRaidManager.Instance.GetSpecGuildRaidDungeon(_subjectCode);
				if (spec != null) {
					title = CorgiString.Format(GameDataString.GetString("CommentBoardTitleByDungeon"), spec.name);
				}
			}
			else if (_subjectType == "raid")
			{
				SpecRaidDungeonInfo specRad = CorgiLogicHelper.GetRaidDungeonInfo(_subjectCode);
				if (specRad != null) {
					title = CorgiString.Format(GameDataString.GetString("CommentBoardTitleByDungeon"), specRad.Name);
				}
			}
			else if (_subjectType == "abyss") {
				title = GameDataString.GetLabelString("labelString_Abyss");
			}
			else if (_subjectType == "relic") {
				SpecSkillInfo spec = CorgiLogicHelper.GetSpecSkillInfo(_subjectCode);
				if (spec != null) {
					title = CorgiString.Format(GameDataString.GetString("CommentBoardTitleByRelic"), spec.name);
				}
			}

			Title = title;
		}

		/// <summary>
		/// Clones the hidden template under the table and marks the item as a best comment when its
		/// threadId is in the board's best list.
		/// </summary>
		private void CreateCommentItem(UserCommentItem comment)
		{
			GameObject gameObj = Instantiate(baseCommentItem.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
			gameObj.transform.parent = table.transform;
			gameObj.transform.localScale = Vector3.one;
			gameObj.transform.localPosition = Vector3.zero;
			gameObj.SetActive(true);

			CommentBoardItem item = gameObj.GetComponent<CommentBoardItem>();
			if (item != null) {
				if (_commentBoard.IsBestComment(comment.threadId)) {
					item.SetComment(comment, true);
				}
				else {
					item.SetComment(comment, false);
				}
			}

			_managedCommentItemList.Add(item);
			table.Reposition();
		}

		private IEnumerator CrtGetCommentItem()
		{
			if (_isProcessLoadList)
				yield break;

			_isProcessLoadList = true;

			if (moreButton != null) {
				moreButton.gameObject.SetActive(false);
			}

			// A request left by a stopped load is answered first, so its result is not taken for
			// this one.
			while (_isGetProcess) {
				yield return 0;
			}

			_isGetProcess = true;
			if ("guildRaid" == _subjectType)
			{
				CorgiClient.Instance.Request(new BulletinBoardGet(_subjectType, _subjectCode, GuildManager.Instance.MyGuildID, _sort, _skip, _limit, OnBulletinBoardGetCallback));
			}
			else
			{
				CorgiClient.Instance.Request(new BulletinBoardGet(_subjectType, _subjectCode, _sort, _skip, _limit, OnBulletinBoardGetCallback));
			}

			while (_isGetProcess) {
				yield return 0;
			}

			if (_commentBoard.CommentList.Count > 0) {
				EmptyCommentList = false;
			}
			else {
				EmptyCommentList = true;
			}

			// Best comments come first and are skipped in the full list, so each appears once.
			// Creating one item per frame spreads the work over several frames.
			foreach (UserCommentItem comment in _commentBoard.BestCommentList)
			{
				CreateCommentItem(comment);
				yield return 0;
			}

			foreach (UserCommentItem comment in _commentBoard.CommentList)
			{
				if (_commentBoard.IsBestComment(comment.threadId)) {
					continue;
				}
				CreateCommentItem(comment);
				yield return 0;
			}

			// A full page suggests that more comments remain. With a limit of 10, 10 returned
			// comments show the button and 7 hide it.
			if (_commentBoard.CommentList.Count >= _limit) {
				ShowMoreReadButton(true);
			}
			else {
				ShowMoreReadButton(false);
			}

			table.Reposition();
			_isProcessLoadList = false;
			yield return 0;
		}

		private void OnBulletinBoardGetCallback(CorgiRequest req)
		{
			if (req.IsOk)
			{
				JSONObject res = req.Response;
				_commentBoard.Load(res["result"]);

			}

			// The flag is cleared even when the request fails, so the coroutine continues and
			// draws whatever _commentBoard holds.
			_isGetProcess = false;
		}

		/// <summary>
		/// Empty input sends nothing. On success the callback reloads the board, and Clear then
		/// empties the input.
		/// </summary>
		public void OnClickSummitCommentButton()
		{
			if (commentInput.value.Length > 0) {
				string post = commentInput.value;
				if ("guildRaid" == _subjectType)
				{
					CorgiClient.Instance.Request(new BulletinBoardNewThread(_subjectType, _subjectCode, GuildManager.Instance.MyGuildID, post, OnBulletinBoardNewThreadCallback));
				}
				else
				{
					CorgiClient.Instance.Request(new BulletinBoardNewThread(_subjectType, _subjectCode, post, OnBulletinBoardNewThreadCallback));
				}
			}
		}

		private void OnBulletinBoardNewThreadCallback(CorgiRequest req)
		{
			if (!req.IsOk) {
				return;
			}

			UpdateCommentItemList();
		}

		public void OnClickMoreGetButton()
		{
			// _skip stays 0, so this reloads the whole list with a larger limit: 10, then 20, then
			// 30 comments.
			_limit += 10;
			UpdateCommentItemList();
		}

		public void OnToggleSortLastest()
		{
			// Ignores toggle events before Start has set up the fields or while the dialog is
			// closed. Returning on a false value means only a toggle that turns on triggers a
			// reload.
			if (!IsOpen || !_isStarted)
				return;

			if ( ! toggleLastest.value)
				return;

			_sort = "latest";
			_skip = 0;
			_limit = _defaultLimit;

			UpdateToggleTextColor();

			Clear();
			ResetScrollViewPosition();

			StartCoroutine("CrtGetCommentItem");
		}

		public void OnToggleSortScore()
		{
			if (!IsOpen || !_isStarted)
				return;

			if ( ! toggleScore.value)
				return;

			_sort = "score";
			_skip = 0;
			_limit = _defaultLimit;

			UpdateToggleTextColor();

			Clear();
			ResetScrollViewPosition();

			StartCoroutine("CrtGetCommentItem");
		}

		public void UpdateCommentItemList()
		{
			Clear();

			StartCoroutine("CrtGetCommentItem");
		}
	}
}//namespace UI
