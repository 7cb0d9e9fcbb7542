/*
 * Shows a modal message box with one to three answer buttons and reports the chosen answer back to
 * a caller. ShowDialog opens the box and stores the dialog type, handler and optional timeout. It
 * lays out and labels the buttons through SetDialogButtons and AlignDialogButtons, then starts
 * WaitDialogAnswer, which polls _answer every frame. Button clicks and the close or escape button
 * write a button index into _answer; the coroutine then optionally hides the box and passes the
 * mapped DialogAnswerType to the handler. Sub-pages in subPageList are indexed by DialogSubType
 * and switched by SetSubPage, which Open and OnCloseComplete use to return to the default page.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class Dialog : DialogBase
	{
		private const int MAX_NUM_BUTTONS = 3;
		
		/// <summary>
		/// Callback that receives the answer mapped from the pressed button's index through
		/// _dialogAnswers.
		/// </summary>
		public delegate void DialogHandler(DialogAnswerType dialogAnswer);
		
		public UILabel MessageLabel;
		public UIButton closeButton;
		public UIAnchor anchorButton;
		public UIButtonIDEx Button00;
		public UIButtonIDEx Button01;
		public UIButtonIDEx Button02;
		public GameObject opEventObject;
		public UILabel opEventLabel;
		
		/// <summary>
		/// Indexed by (int)DialogSubType, so the list order must match the enum; out-of-range types
		/// are ignored by SetSubPage and give null from CurDialogSubPage.
		/// </summary>
		public List<DialogSubPageSet> subPageList = new List<DialogSubPageSet>();

		private string _message = null;
		/// <summary>
		/// Holds the index of the chosen button, and -1 while ShowDialog is waiting. Example:
		/// pressing No on a YesNo dialog stores 1, which _dialogAnswers maps to No.
		/// </summary>
		private int _answer;
		private float _duration;
		private bool _hideAfterAnswer;
		private DialogType _dialogType;
		DialogHandler _dialogListener;
		/// <summary>
		/// Set by the first Open that finds a non-default sub-page selected; a later Open that
		/// still finds it selected switches back to Default. Cleared whenever Default is selected.
		/// </summary>
		private bool activeDefaultSubPageOnNextOpen;
		
		public CorgiLayer Layer 
		{ 
			get { return (CorgiLayer)(this.gameObject.layer); }
			set { Corgi.CorgiArtTools.SetLayer(this.gameObject, (int)value, true); }
		}
		
		public string Message
		{
			get { return _message; }
			// Writes to MessageLabel when it is assigned; otherwise the text goes to the selected
			// sub-page, if that index exists and the entry is not null.
			set
			{
				_message = value;
				if(MessageLabel != null)
				{
					MessageLabel.text = _message;
				}
				else if(subPageList.Count > (int)selectSubType && subPageList[(int)selectSubType] != null)
				{
					subPageList[(int)selectSubType].SetMessage(_message);
				}
			}
		}
		
		/// <summary>
		/// Maps button index to answer; rebuilt by SetDialogButtons on every ShowDialog, and unused
		/// slots stay None.
		/// </summary>
		private DialogAnswerType[] _dialogAnswers = new DialogAnswerType[MAX_NUM_BUTTONS];
		
		private DialogSubType selectSubType = DialogSubType.Default;
		public DialogSubPageSet CurDialogSubPage
		{
			get
			{
				if(subPageList.Count > (int)selectSubType)
				{
					return subPageList[(int)selectSubType];
				}
				return null;
			}
		}
		
		protected override void Awake()
		{
			// Drops any widget already registered as the Dialog type before this instance's own
			// base setup runs.
			var invisibleWidget = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.Dialog);
			if(invisibleWidget != null) Singleton<GamePhaseManager>.Instance.UnregisterWidget(invisibleWidget);
			
			CorgiWidgetType = UIWidgetType.Dialog;
			base.Awake();
			
			// Set a Dialog 2 initial alpha value to 0, so the Dialog will be invisible.
			// and it gonna show fade in animation when Open() function called.
			Alpha = 0;
		}
		
		protected override void Start()
		{
			base.Start();
			
			SetSubPage(DialogSubType.Default);
		}
		
		public override void Open()
		{
			// A non-default sub-page therefore survives one Open and is replaced by Default on the
			// next.
			if(selectSubType != DialogSubType.Default)
			{
				if(activeDefaultSubPageOnNextOpen)
				{
					SetSubPage(DialogSubType.Default);
				}
				else
				{
					activeDefaultSubPageOnNextOpen = true;
				}
			}
			
			base.Open();
		}
		
		protected override void OnCloseComplete()
		{
			base.OnCloseComplete();
			
			// Resetting _answer to 0 also ends a WaitDialogAnswer loop that is still waiting, for
			// example after the ShowDialog timeout closes the box; the handler then receives the
			// answer in slot 0.
			_answer = 0;
			Layer = CorgiLayer.UILayer;
			
			// we have to revert Dialog instance1 default state
			// for SubPages of Dialog instance1, because they dont act like SubPage component
			// so we should set defualt state manually.
			SetSubPage(DialogSubType.Default);
			
			SetDustBoostEvent(false, 0f);
		}
		
		/// <summary>
		/// Does nothing if no badge object is assigned; when shown, the label is the localized
		/// "eventEquipFuseBoost" format filled with eventAmount.
		/// </summary>
		public void SetDustBoostEvent(bool isOn, float eventAmount)
		{
			if(opEventObject == null)
				return;
			
			opEventObject.SetActive(isOn);
			
			if(opEventObject.activeSelf)
			{
				opEventLabel.text = CorgiString.Format(GameDataString.GetString("eventEquipFuseBoost"), eventAmount);
			}
		}
		
		public override void OnClickCloseButton()
		{
			// Stores the index of the dismissing button instead of calling Close. That is 0 for
			// OK-only, 1 for the Cancel or No of two-button types, and 2 for the Cancel or Ignore
			// of three-button types. WaitDialogAnswer then reports the answer and hides the box if
			// asked to. Retry and Reconnect fall through to the error log.
			switch(_dialogType)
			{
			case DialogType.OKOnly:
				_answer = 0;
				break;
			case DialogType.OKCancel:
			case DialogType.YesNo:
			case DialogType.RetryCancel:
			case DialogType.DisabledOKCancel:
				_answer = 1;
				break;
			case DialogType.AbortRetryIgnore:
			case DialogType.YesNoCancel:
				_answer = 2;
				break;
			default:
				Debug.LogError("OnClickCloseButton don't do any action. : " + _dialogType);
				break;
			}
		}

		public void ShowDialog(string messageText, DialogType dialogType = DialogType.OKOnly, DialogHandler dialogHandler = null, bool hideAfterAnswer = true, float duration = 0)
		{
			// 이전 대화상자 지연 시간이 남아서, 이전 대화상자의 답 기다리기가 해제되지 않은 경우..
			if(_answer == -1)
			{
				return;
			}
			
			// Title should be null if we want to open with previous title.
			Title = null;
			
			// In case of message box behind modal popup, depth should be downed from 500.
			// This behavior is same to overall game order.
			if(ownUIPanel != null)
			{
				CorgiLayer prevLayer = Corgi.CorgiArtTools.GetLayer(this.gameObject);
				if(prevLayer == CorgiLayer.UILayer)
				{
					ownUIPanel.depth = 500;
				}
				else
				{
					ownUIPanel.depth = 200;
				}
			}

			// Open runs first because it may switch back to the default sub-page; the message,
			// event tag and buttons are then applied to the page that will actually show.
			this.Open();
			
			_answer = -1;
			_dialogType = dialogType;
			_duration = duration;
			this.Message = messageText;
			
			// After duration seconds HideDialog closes the box without an answer; a duration of 0
			// or less means no timeout.
			if(_duration > 0)
			{
				this.Invoke("HideDialog", _duration);
			}
			
			// Retry and Reconnect offer no way to dismiss: the close button is hidden, and
			// OnClickCloseButton has no case for them.
			switch(dialogType)
			{
			case DialogType.Retry:
			case DialogType.Reconnect:
				if(closeButton != null) closeButton.gameObject.SetActive(false);
				break;
			default:
				if(closeButton != null) closeButton.gameObject.SetActive(true);
				break;
			}

			_dialogListener = dialogHandler;
			_hideAfterAnswer = hideAfterAnswer;
			
			this.SetDialogButtons(dialogType);
			
			SetEventTag(CorgiConst.NULL_SPRITE);
			
			StartCoroutine("WaitDialogAnswer");
		}
		
		public void HideDialog()
		{
			Close();
		}

		public void SetEventTag(string tagSpriteName)
		{
			if(CurDialogSubPage != null)
			{
				CurDialogSubPage.SetEventTag(tagSpriteName);
			}
		}

		private IEnumerator WaitDialogAnswer()
		{
			// Polls once per frame until a button click, the close button or a completed close
			// sets _answer.
			while(_answer == -1)
			{
				yield return 0;
			}

			// Cancels the pending timeout so that it cannot hide the box later.
			if(_duration > 0 && IsInvoking("HideDialog"))
			{
				this.CancelInvoke("HideDialog");
			}

			if(this._hideAfterAnswer)
			{
				this.HideDialog();				
			}

			// _answer indexes _dialogAnswers here, so it must be 0 to 2; a slot that
			// SetDialogButtons left unset yields None.
			if(_dialogListener != null)
			{
				_dialogListener(_dialogAnswers[_answer]);
			}
		}
		
		public void OnClickButton(int buttonID)
		{
			// buttonID is the button's slot, 0 to 2, which WaitDialogAnswer uses as an index into
			// _dialogAnswers.
			_answer = buttonID;
		}
		
		private string GetButtonLabelText(string answerTextKey)
		{
			// Falls back to English text when the localized lookup is null or empty;
			// "DialogAnswerOK" and any unknown key both give "OK".
			string ret = GameDataString.GetString(answerTextKey);
			if(string.IsNullOrEmpty(ret))
			{
				switch(answerTextKey)
				{
				case "DialogAnswerCancel":	ret = "Cancel";		break;
				case "DialogAnswerYes":		ret = "Yes";		break;
				case "DialogAnswerNo":		ret = "No";			break;
				case "DialogAnswerAbort":	ret = "Abort";		break;
				case "DialogAnswerRetry":	ret = "Retry";		break;
				case "DialogAnswerIgnore":	ret = "Ignore";		break;
				case "DialogAnswerReconnect":	ret = "Reconnect";		break;
				case "DialogAnswerOK":	
				default: ret = "OK";			break;
				}
			}
			
			return ret;
		}
		
		private void SetDialogButtons(DialogType dialogType)
		{
			if(Button00 == null || Button01 == null || Button02 == null)
			{
				return;
			}
			
			// Clears all slots so answers from the previous dialog type do not remain; a type with
			// no case below leaves all three slots None and the buttons as they were.
			_dialogAnswers[0] = _dialogAnswers[1] = _dialogAnswers[2] = DialogAnswerType.None;
			
			switch(dialogType)
			{
			case DialogType.OKOnly:
				this.AlignDialogButtons(1);
				Button00.Label = GetButtonLabelText("DialogAnswerOK");
				Button00.IsEnabled = true;

				_dialogAnswers[0] = DialogAnswerType.OK;
				break;
			case DialogType.OKCancel:
				this.AlignDialogButtons(2);
				Button00.Label = GetButtonLabelText("DialogAnswerOK");
				Button01.Label = GetButtonLabelText("DialogAnswerCancel");
				Button00.IsEnabled = true;
				Button01.IsEnabled = true;

				_dialogAnswers[0] = DialogAnswerType.OK;
				_dialogAnswers[1] = DialogAnswerType.Cancel;
				break;
			case DialogType.YesNo:
				this.AlignDialogButtons(2);
				Button00.Label = GetButtonLabelText("DialogAnswerYes");
				Button01.Label = GetButtonLabelText("DialogAnswerNo");
				Button00.IsEnabled = true;
				Button01.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.Yes;
				_dialogAnswers[1] = DialogAnswerType.No;
				break;
			case DialogType.RetryCancel:
				this.AlignDialogButtons(2);
				Button00.Label = GetButtonLabelText("DialogAnswerRetry");
				Button01.Label = GetButtonLabelText("DialogAnswerCancel");
				Button00.IsEnabled = true;
				Button01.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.Retry;
				_dialogAnswers[1] = DialogAnswerType.Cancel;
				break;
			case DialogType.YesNoCancel:
				this.AlignDialogButtons(3);
				Button00.Label = GetButtonLabelText("DialogAnswerYes");
				Button01.Label = GetButtonLabelText("DialogAnswerNo");
				Button02.Label = GetButtonLabelText("DialogAnswerCancel");
				Button00.IsEnabled = true;
				Button01.IsEnabled = true;
				Button02.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.Yes;
				_dialogAnswers[1] = DialogAnswerType.No;
				_dialogAnswers[2] = DialogAnswerType.Cancel;
				break;
			case DialogType.AbortRetryIgnore:
				this.AlignDialogButtons(3);
				Button00.Label = GetButtonLabelText("DialogAnswerAbort");
				Button01.Label = GetButtonLabelText("DialogAnswerRetry");
				Button02.Label = GetButtonLabelText("DialogAnswerIgnore");
				Button00.IsEnabled = true;
				Button01.IsEnabled = true;
				Button02.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.Abort;
				_dialogAnswers[1] = DialogAnswerType.Retry;
				_dialogAnswers[2] = DialogAnswerType.Ignore;
				break;
			case DialogType.Retry:
				this.AlignDialogButtons(1);
				Button00.Label = GetButtonLabelText("DialogAnswerRetry");
				Button00.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.Retry;
				break;
			case DialogType.Reconnect:
				this.AlignDialogButtons(1);
				Button00.Label = GetButtonLabelText("DialogAnswerReconnect");
				Button00.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.Reconnect;
				break;
			// OK is shown but disabled, so only Cancel in slot 1 can be pressed, or the close
			// button, which also maps to 1.
			case DialogType.DisabledOKCancel:
				this.AlignDialogButtons(2);
				Button00.Label = GetButtonLabelText("DialogAnswerOK");
				Button01.Label = GetButtonLabelText("DialogAnswerCancel");
				Button00.IsEnabled = false;
				Button01.IsEnabled = true;
				
				_dialogAnswers[0] = DialogAnswerType.OK;
				_dialogAnswers[1] = DialogAnswerType.Cancel;
				break;
			}
		}
		
		private void AlignDialogButtons(int numButtons)
		{
			if(Button00 == null || Button01 == null || Button02 == null)
			{
				return;
			}
			
			// Keeps Button00's current height for all buttons and only spreads them horizontally
			// around x 0: one at 0, two at -125 and 125, three at -170, 0 and 170. Other counts
			// change nothing.
			float buttonPosY = Button00.transform.localPosition.y;
			
			switch(numButtons)
			{
			case 1:
				// Show one button in the middle.
				Button00.gameObject.SetActive(true);
				Button01.gameObject.SetActive(false);
				Button02.gameObject.SetActive(false);
				
				Button00.transform.localPosition = new Vector3(0, buttonPosY, 0);
				break;
			case 2:
				// Show two buttons to the left and the right position.
				Button00.gameObject.SetActive(true);
				Button01.gameObject.SetActive(true);
				Button02.gameObject.SetActive(false);
				
				Button00.transform.localPosition = new Vector3(-125, buttonPosY, 0);
				Button01.transform.localPosition = new Vector3(125, buttonPosY, 0);
				break;
			case 3:
				// Show three buttons.
				Button00.gameObject.SetActive(true);
				Button01.gameObject.SetActive(true);
				Button02.gameObject.SetActive(true);
				
				Button00.transform.localPosition = new Vector3(-170, buttonPosY, 0);
				Button01.transform.localPosition = new Vector3(0, buttonPosY, 0);
				Button02.transform.localPosition = new Vector3(170, buttonPosY, 0);
				break;
			default:
				break;
			}
		}

		public void SetSubPage(DialogSubType subType)
		{
			// Types beyond the end of the list are ignored, and the current page stays selected.
			if(subPageList.Count <= (int)subType)
				return;
			
			selectSubType = subType;
			
			// Re-enables the component, which DialogBase.OnCloseComplete disables.
			if(!this.enabled)
			{
				this.enabled = true;
			}
			
			// Deactivates every page before activating the target, so only the target page stays
			// visible.
			foreach(DialogSubPageSet subPageSet in subPageList)
			{
				if(subPageSet != null)
				{
					subPageSet.SetActive(false);
				}
			}
			
			// If we going to show SubPageType.None, we should set activeDefaultSubPageOnNextOpen false
			// to prevent default opening animation.
			if(subType == DialogSubType.Default)
			{
				activeDefaultSubPageOnNextOpen = false;
			}
			
			DialogSubPageSet targetSubPage = subPageList[(int)subType];
			targetSubPage.SetActive(true);
			
			// Re-anchors the button group to the selected page's background.
			anchorButton.container = targetSubPage.mainBG.gameObject;
		}
	}
}
