/*
 * Runs a tutorial overlay popup for one tutorial track, chosen by _tutorialPopupType.
 * TutorialProgress fetches the current TutorialStep from TutorialManager and starts a coroutine.
 * The coroutine waits until the step's condition holds and input pauses end, then opens the popup,
 * shows the cover and executes the step. Its Execute* command handlers highlight tagged objects
 * (reparenting or relayering them and adding click triggers and bouncing arrows), show speech
 * messages with sliding characters, load or unload tutorial prefabs, toggle cameras and switch
 * game phases. NextTutorial rolls back the current step, asks the manager for the next one and
 * starts the cycle again, or stops and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Art;

namespace Corgi.UI
{
	///<summary>
	/// 튜토리얼 처리가 필요한 팝업에 적용될 system class
	///</summary>
	public class TutorialPopupManager : PopupBase
	{
        /// <summary>
        /// Milliseconds, compared against CorgiTime differences. The highlight searches never give
        /// up: each time 5000 ms pass without a match they log an error, reset their start time and
        /// keep polling.
        /// </summary>
        private const long TUTORIAL_HIGHLIGHT_TIMEOUT = 5000;

        /// <summary>
        /// SetPosition moves this group, and both characters copy its local y. ShowMessageUI and
        /// HideMessageUI toggle it together with its background.
        /// </summary>
        public Transform TutorialMessageGroup;
        public Transform TutorialMessageGroupBG;

        /// <summary>
        /// Parent and layer source for COVER_MOVED highlight targets and for UI-type tutorial
        /// assets, which puts them in this panel instead of their original hierarchy.
        /// </summary>
        public UIPanel tutorialTopUIPanel;
        /// <summary>
        /// Parent of the arrow clones. ShowTutorialArrow copies this panel's layer onto each clone.
        /// </summary>
        public UIPanel tutorialArrowPanel;
        public GameObject tutorialMonsterContainer;
        public UIPanel tutorialCharacterContainer;

        /// <summary>
        /// Template that ShowTutorialArrow clones once per highlight command code. The clones, not
        /// this sprite, are positioned, tinted and animated.
        /// </summary>
        public UISprite tutorialArrow;

		public UIButton	tutorialSkipButton;
        /// <summary>
        /// Shown by ShowBG and Open, hidden by HideBG, Close and each frame a step waits on its
        /// condition. ShowMessage returns it as the click target for message events, and
        /// HideMessage, ShowMessage and ClearPreviousTutorial clear the triggers on it.
        /// </summary>
        public GameObject coverBox;

        // 캐릭터 숨김.
        public UISprite characterSprite;

        // 캐릭터 추가.
        public TutorialCharacter leftCharacter;
        public TutorialCharacter rightCharacter;

        // 캐릭터 이름
        public UILabel characterNameLabel;

        // 말풍선
        public UISprite messageBG;
      	public UISprite messageArrow;
      	public UILabel messageText;

        /// <summary>
        /// Set to the voice of the last message that carries an event. SetMessage resets it to
        /// empty on every text change, and ExecuteShowMessage writes the voice only after that
        /// reset.
        /// </summary>
        public string messageSoundVoiceName;

		/// <summary>
		/// Passed to every TutorialManager call, to step Execute and Rollback, and to
		/// TutorialAsset.Init. The Sequencial type also gets the non-story text layout and updates
		/// StartChapterWhenInterrupted.
		/// </summary>
		[SerializeField]
		protected TutorialPopupType _tutorialPopupType;

		/// <summary>
		/// Local positions of TutorialMessageGroup for each vertical message position. The Left and
		/// Right variants of a position share one value.
		/// </summary>
		protected Vector3 TOP_POSITION              = new Vector3(0, 680, 0);
		protected Vector3 MIDDLE_POSITION           = new Vector3(0, 410, 0);
		protected Vector3 BOTTOM_POSITION           = new Vector3(0,   0, 0);
		                                            
		protected Vector3 TOP_GNB_POSITION          = new Vector3(0, 680, 0);
		protected Vector3 BOTTOM_GNB_POSITION       = new Vector3(0, 150, 0);

		protected Vector3 HELPER_LEFT_POSITION = new Vector3(-196, -54, 0);
		protected Vector3 HELPER_RIGHT_POSITION = new Vector3(109, -54, 0);

		protected Vector3 TEXT_LEFT_POSITION = new Vector3(-295, -492, 0);
		protected Vector3 TEXT_RIGHT_POSITION = new Vector3(-295, -492, 0);

		/// <summary>
		/// Set only by TutorialProgress when a valid step starts, and nulled by
		/// ClearPreviousTutorial. The progress coroutine rechecks it for null because it can be
		/// cleared while the coroutine waits.
		/// </summary>
		protected TutorialStep _currentTutorialStep;
		/// <summary>
		/// Stop means no step is running, and it is the only state from which TutorialProgress
		/// starts one. Waiting means the step's condition is still unmet, and NextTutorial refuses
		/// to advance during it. Playing covers everything else.
		/// </summary>
		protected TutorialState _tutorialState = TutorialState.Stop;
		public TutorialState State
		{
			get { return _tutorialState; }
			set { _tutorialState = value; }
		}

        /// <summary>
        /// Arrow clones keyed by highlight command Code. While a code is present, ShowTutorialArrow
        /// ignores further requests for it; HideTutorialArrow frees the code.
        /// </summary>
        protected Dictionary<long, UISprite> _tutorialArrowContainer = new Dictionary<long, UISprite>();
        public List<Camera> tutorialCameraList = new List<Camera>();
        /// <summary>
        /// Allocated tutorial asset instances keyed by folder prefix plus asset name, for example
        /// "TutorialAsset/" + name. It blocks a second allocation under the same name and supplies
        /// the instance to release on unload.
        /// </summary>
        protected Dictionary<string, GameObject> _tutorialAssetDict = new Dictionary<string, GameObject>();

        /// <summary>
        /// Reset together with the step in ClearPreviousTutorial.
        /// </summary>
        protected string _onPressingDelegateName;
        protected float _onPressingDelay;

        /// <summary>
        /// Set by the skip button. While true, TutorialProgress passes straight through each step
        /// whose CanSkip is true, without running it. The flag is cleared at the first step that
        /// can't be skipped, and that step then runs normally.
        /// </summary>
        protected bool _isSkipping = false;

        #region unity update & destructor
		protected override void Awake()
		{
			base.Awake();
		}

		/// <summary>
		/// The single characterSprite is hidden and the left and right TutorialCharacter objects
		/// are activated; ShowMessage blanks characterSprite and drives the two characters.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			// 임시로 숨기기.
			if (characterSprite != null)
			{
				characterSprite.gameObject.SetActive(false);
			}

            if (leftCharacter != null)
            {
                leftCharacter.gameObject.SetActive(true);
            }

            if (rightCharacter != null)
            {
                rightCharacter.gameObject.SetActive(true);
            }
        }
        #endregion

        #region open & close
        /// <summary>
        /// Opening shows the cover box after the base open, and Close hides it after the base
        /// close, so the cover follows the popup's visibility.
        /// </summary>
        public override void Open()
        {
            base.Open();

            ShowBG();
        }

        public override void Close()
        {
            base.Close();

            HideBG();
        }
        #endregion

        #region stop
        /// <summary>
        /// Ends highlight searches, asset loads and phase jumps still running on this component.
        /// The S2 prologue runs on StaticCoroutine and is not stopped here.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Passing false changes the layout only for Sequencial popups: the name label is hidden
        /// and the text becomes five lines, left-pivoted at y -516. Passing true restores the name
        /// label and a three-line, top-left layout at y -492 for any popup type. Calling it with
        /// false on another type leaves the current layout unchanged.
        /// </summary>
        public void SetStoryMode(bool isStoryMode)
        {
            if (!isStoryMode)
            {
                if (_tutorialPopupType == TutorialPopupType.Sequencial)
                {
                    if (characterNameLabel != null)
                    {
                        characterNameLabel.gameObject.SetActive(false);
                    }

                    if (messageText != null)
                    {
                        messageText.height = 140;
                        messageText.maxLineCount = 5;
                        messageText.pivot = UIWidget.Pivot.Left;
                        messageText.transform.SetLocalPositionY(-516);
                    }
                }
            }
            else
            {
                if (characterNameLabel != null)
                {
                    characterNameLabel.gameObject.SetActive(true);
                }

                if (messageText != null)
                {
                    messageText.height = 90;
                    messageText.maxLineCount = 3;
                    messageText.pivot = UIWidget.Pivot.TopLeft;
                    messageText.transform.SetLocalPositionY(-492);
                }
            }
        }
        #endregion

        #region tutorial progress
        /**
        * @brief 튜토리얼을 진행한다
        */
        public bool TutorialStart()
		{
			// Returns TutorialProgress's result: true when a valid step was started, skipped or
			// scheduled for retry.
			return TutorialProgress();
		}

		/**
         * @brief 튜토리얼을 설정된 단계에서부터 진행한다.
         * @details 진행 가능한 다음 튜토리얼을 확인하여 튜토리얼 String List 에 포함된 튜토리얼 단계라면 그 단계부터 진행한다.
         */
		protected bool TutorialProgress()
		{
			// 현재 진행중인 튜토리얼 단계가 있다면 패스.
			if (_tutorialState != TutorialState.Stop)
			{
				// A call while a step is Playing or Waiting returns false, so one popup never runs
				// two steps at once.
				return false;
			}

            // Null means TutorialManager has no current step for this track. The method returns
            // false without stopping or closing anything.
            TutorialStep updateTutorialInfo = Singleton<TutorialManager>.Instance.GetCurrentTutorialStep(_tutorialPopupType);
			if (updateTutorialInfo == null)
			{
				return false;
			}

            bool isValidTutorial = updateTutorialInfo.IsValid() && updateTutorialInfo.IsValidScene();
            
            if (tutorialSkipButton != null)
            {
                // Skip button visibility follows the fetched step before validity is checked, so
                // an invalid step also sets it before the tutorial stops.
                tutorialSkipButton.gameObject.SetActive(updateTutorialInfo.ShowSkipButton);
            }

            if (isValidTutorial)
			{
                if (Singleton<TutorialManager>.Instance.PauseEnabledTutorial)
                {
                    // While tutorials are paused, the method retries itself by name every 0.1 s
                    // and reports success. _tutorialState is still Stop, so the retry passes the
                    // first guard.
                    Invoke("TutorialProgress", 0.1f);
                    return true;
                }

                // 현재 단계가 설정된다.
                _currentTutorialStep = updateTutorialInfo;

                // 튜토리얼 진행 상태를 설정한다.
                _tutorialState = TutorialState.Playing;

                // The skip path calls NextTutorial, which calls TutorialProgress again. A run of
                // consecutive skippable steps is therefore passed in one recursive chain within
                // the same frame.
                if (_isSkipping && _currentTutorialStep.CanSkip())
                {
                    NextTutorial();
                }
                else
                {
                    _isSkipping = false;
                    // Started by name. The coroutine waits one frame before doing anything, so the
                    // step runs at the earliest on the next frame.
                    StartCoroutine("TutorialProgressCoroutine");
                }
			}
			else
			{
				// An invalid step or scene ends the whole tutorial, closes the popup and returns
				// false.
				TutorialStop();
			}

            return isValidTutorial;
		}

        /// <summary>
        /// The state is set to Stop first so that a later TutorialProgress can start again. The
        /// step is not rolled back here; callers that need that call ClearPreviousTutorial first.
        /// The message and cover are hidden before TutorialManager is told to stop, and the feats
        /// check runs last.
        /// </summary>
        public void TutorialStop()
        {
            _tutorialState = TutorialState.Stop;

            HideMessage();

            Close();
			Singleton<TutorialManager>.Instance.StopTutorial(_tutorialPopupType);
   
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
		}

        /// <summary>
        /// Stops the tutorial and then shows an OK-only dialog, but only if GamePhaseManager
        /// returns one.
        /// </summary>
        private void InterruptTutorial()
        {
            UnityEngine.Debug.LogError("InterruptTutorial()");
            TutorialStop();

            var dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (dialog != null)
            {
                dialog.ShowDialog("tutorial is interrupted.", DialogType.OKOnly, null, true, 0f);
            }
        }
        #endregion

        #region manage tutorial step
        protected void ClearPreviousTutorial()
        {
            // 이전 튜토리얼 스텝의 Rollback.
            if (_currentTutorialStep != null)
            {
                // Lets the outgoing step undo its effects for this track before it is dropped.
                _currentTutorialStep.Rollback(_tutorialPopupType);
            }

            // Removes any message click handler left on the cover, so a click meant for the old
            // step can't advance the new one.
            ClearTutorialEvent(coverBox, TutorialEventType.OnClick);

            _currentTutorialStep = null;
            _onPressingDelegateName = null;
            _onPressingDelay = 0;
        }

		public void NextTutorial()
		{
            // A step that is waiting on its condition can't be advanced. The call is logged and
            // ignored, and the current step stays.
            if (_tutorialState == TutorialState.Waiting)
            {
                UnityEngine.Debug.LogError("NextTutorial is called during the waiting state.");
                return;
            }
            ClearPreviousTutorial();
			// Set to Stop before NextStep so that the following TutorialProgress passes its guard.
			_tutorialState = TutorialState.Stop;
			// A false return means the track has no further step, so the tutorial stops instead.
			if (Singleton<TutorialManager>.Instance.NextStep(_tutorialPopupType))
			{
				TutorialProgress();
			}
			else
			{
				TutorialStop();
			}
		}

		/// <summary>
		/// Moves TutorialManager past this step without running the next one, then stops.
		/// EnterDungeon and ResumeSceneChange use it before they leave the scene.
		/// </summary>
		public void NextTutorialAndStop()
		{
            ClearPreviousTutorial();
			_tutorialState = TutorialState.Stop;
		    Singleton<TutorialManager>.Instance.NextStep(_tutorialPopupType);
			TutorialStop();
		}

		/// <summary>
		/// Rolls back and stops without calling NextStep.
		/// </summary>
		public void StopInstantTutorial()
		{
            ClearPreviousTutorial();
			TutorialStop();			
		}

		/// <summary>
		/// NextTutorial ignores the call while a step is Waiting. In that case _isSkipping stays
		/// set and takes effect in the next TutorialProgress.
		/// </summary>
		public void OnClickSkipButton()
		{
			if (_currentTutorialStep != null)
			{
				if (tutorialSkipButton != null)
				{
					tutorialSkipButton.gameObject.SetActive(false);
				}

                _isSkipping = true;
                NextTutorial();
			}
			else
			{
				UnityEngine.Debug.LogWarning("A current tutorial step can't skip!!");
			}
		}

        protected IEnumerator TutorialProgressCoroutine()
        {
            // One-frame delay, so the caller of TutorialProgress finishes before the step's
            // condition is first checked.
            yield return 0;

            if (_currentTutorialStep == null)
            {
                yield break;
            }

            if (_currentTutorialStep.IsValid() && _currentTutorialStep.IsValidScene())
            {
                // While the condition is unmet, the state is Waiting and the message and cover
                // stay hidden, rechecked every frame. The loop also ends if the step is cleared
                // meanwhile.
                while (_currentTutorialStep != null && _currentTutorialStep.IsConditionSatisfied() == false)
                {
                    _tutorialState = TutorialState.Waiting;
                    HideMessage();

                    HideBG();
                    yield return 0;
                }

				// The step may have been cleared while waiting, for example by
				// StopInstantTutorial, so nothing is executed.
				if (_currentTutorialStep == null)
				{
					yield break;
				}

                // Keeps waiting while tutorials are paused, or while UICamera input is stopping
                // and the step contains a STOP_INPUT command.
                while (Singleton<TutorialManager>.Instance.PauseEnabledTutorial
                    || (UICamera.InputStopping && _currentTutorialStep.HaveCommandType(TutorialCommandType.STOP_INPUT)))
                {
                    yield return 0;
                }
                // Playing again before the popup opens, so NextTutorial is accepted from here on.
                _tutorialState = TutorialState.Playing;

                if (IsOpen == false)
                {
                    Open();
                }

                // A message left from the previous step is hidden unless this step shows its own.
                if (!_currentTutorialStep.HaveCommandType(TutorialCommandType.ShowMessage))
                {
                    HideMessage();
                }

                ShowBG();
                // For the Sequencial track, the step's StartChapter is written to TutorialManager,
                // but only when it differs from the stored value.
                if (_tutorialPopupType == TutorialPopupType.Sequencial 
					&& Singleton<TutorialManager>.Instance.StartChapterWhenInterrupted != _currentTutorialStep.StartChapter)
                {					
					Singleton<TutorialManager>.Instance.StartChapterWhenInterrupted = _currentTutorialStep.StartChapter;
                }

                // Runs the step's commands for this track. It is the last action, after the popup
                // and cover are visible.
                _currentTutorialStep.Execute(_tutorialPopupType);
            }
        }
        #endregion

        #region tutorial event & command

        #region tutorial arrow
        /// <summary>
        /// Places one bouncing arrow above a target's box collider, keyed by command code. Nothing
        /// is shown when the template or target is missing or the target's collider isn't a
        /// BoxCollider.
        /// </summary>
        private void ShowTutorialArrow(long code, GameObject colliderObject, TutorialEventType tutorialEventType)
        {
            if (_tutorialArrowContainer.ContainsKey(code))
            {
                return;
            }

            if (tutorialArrow != null && colliderObject != null)
            {
                // The as-cast yields null for any other collider type, so only box colliders get
                // an arrow.
                BoxCollider collider = colliderObject.GetComponent<Collider>() as BoxCollider;
                if (collider != null)
                {
                    GameObject newTutorialArrow = UnityEngine.Object.Instantiate(tutorialArrow.gameObject) as GameObject;
                    if (newTutorialArrow != null)
                    {
                        UISprite tutorialArrow = newTutorialArrow.GetComponent<UISprite>();
                        if (tutorialArrow != null)
                        {
                            // The code is registered before positioning, so it stays reserved even
                            // when tutorialArrowPanel is null and the clone isn't reparented.
                            _tutorialArrowContainer.Add(code, tutorialArrow);
							CorgiLayer panelLayer;

                            if (tutorialArrowPanel != null)
                            {
								panelLayer = CorgiArtTools.GetLayer(tutorialArrowPanel.gameObject);
								CorgiArtTools.SetLayer(newTutorialArrow, panelLayer, true);
								newTutorialArrow.transform.parent = tutorialArrowPanel.transform;
								newTutorialArrow.transform.localScale = Vector3.one;
								// Toggling active after the reparent makes the widget run its
								// disable and enable logic again under its new parent.
								newTutorialArrow.SetActive(false);
								newTutorialArrow.SetActive(true);
							}
							
                            tutorialArrow.transform.position = colliderObject.transform.position;
                            // Offset is collider centre plus half the box height plus half the
                            // arrow height. Example: centre y 10, size y 80 and arrow height 40
                            // give 10 + 40 + 20 = 70, added to the arrow's local y.
                            Vector3 newPosition = collider.center;
                            newPosition.y += ((collider.size.y / 2) + (tutorialArrow.height / 2));
                            tutorialArrow.transform.localPosition += newPosition;
                            tutorialArrow.alpha = 1;

							// Green marks a highlight with no event and white one with an event.
							// Both bob 20 units down and back every 0.5 s in an endless ping-pong
							// loop.
							if (tutorialEventType == TutorialEventType.None)
							{
                                tutorialArrow.color = CorgiColorInst.COLOR_GREEN;
                                LeanTween.moveLocalY(tutorialArrow.gameObject, tutorialArrow.transform.localPosition.y - 20, 0.5f).setEase(LeanTweenType.pingPong).setLoopPingPong();
                            }
							else
							{
                                tutorialArrow.color = CorgiColorInst.COLOR_WHITE;
                                LeanTween.moveLocalY(tutorialArrow.gameObject, tutorialArrow.transform.localPosition.y - 20, 0.5f).setEase(LeanTweenType.pingPong).setLoopPingPong();
                            }
						}
                    }
                }
            }
        }

        /// <summary>
        /// Removes the arrow shown for a highlight command code.
        /// </summary>
        private void HideTutorialArrow(long code)
        {
            if (_tutorialArrowContainer.ContainsKey(code))
            {
                UISprite a_tutorialArrow = _tutorialArrowContainer[code];
                if (a_tutorialArrow != null)
                {
                    LeanTween.cancel(a_tutorialArrow.gameObject);
                    UnityEngine.Object.DestroyObject(a_tutorialArrow.gameObject);
                }

                // The key is removed even when the sprite was already destroyed, so the code can
                // get an arrow again.
                _tutorialArrowContainer.Remove(code);
            }
        }

		/// <summary>
		/// Shows or hides the arrow that appears on messages waiting for a click.
		/// </summary>
		private void ShowMessageArrow(bool show)
		{
			if (messageArrow != null)
			{
				if(show)
				{
					messageArrow.alpha = 1;
					// The x is reset to 260 only when no tween runs, so repeated shows don't
					// restart the 260 to 270 bounce. Hiding cancels the tween and leaves x
					// wherever it stopped.
					if(!LeanTween.isTweening(messageArrow.gameObject))
					{
						Vector3 arrowPos = messageArrow.transform.localPosition;
						arrowPos.x = 260;
						messageArrow.transform.localPosition = arrowPos;

                        LeanTween.moveLocalX(messageArrow.gameObject, 270, 0.5f).setEase(LeanTweenType.pingPong).setLoopPingPong();
                    }
				}
				else
				{
                    // Stops the bounce and makes the arrow invisible.
                    LeanTween.cancel(messageArrow.gameObject);
                    messageArrow.alpha = 0;
				}
			}
		}
		#endregion

		#region tutorial event
		/// <summary>
		/// Attaches a handler that calls a method of this popup, named by methodName, to
		/// srcObject's TutorialEventTrigger. A trigger is added when none exists. Returns true only
		/// on the OnClick path, and false for a null object, event type None or an empty name.
		/// </summary>
		public bool AddTutorialEvent(GameObject srcObject, TutorialEventType eventType, string methodName)
		{
			bool isOk = false;
			if (srcObject != null
				&& eventType != TutorialEventType.None
				&& string.IsNullOrEmpty(methodName) == false)
			{
				// Delegates accumulate on this trigger across calls until ClearAll runs.
				TutorialEventTrigger tutorialEventTrigger = srcObject.GetComponent<TutorialEventTrigger>();
				if (tutorialEventTrigger == null)
				{
					tutorialEventTrigger = srcObject.AddComponent<TutorialEventTrigger>();
				}
	
				if (tutorialEventTrigger != null)
				{
                    UIButtonIDEx buttonEx = srcObject.GetComponent<UIButtonIDEx>();
                    if (buttonEx != null)
                    {
                        // Every UIButtonIDEx event is disabled before only OnClick is turned back
                        // on, with the long-press effect off. The button's own handlers are then
                        // limited to the click the tutorial expects.
                        buttonEx.EnableAllButtonEvents(false);
                    }

                    switch (eventType)
                    {
                        case TutorialEventType.OnClick:
                            {
                                // EventDelegate resolves the named method on this popup, so the
                                // name must match a method here.
                                EventDelegate newDelegate = new EventDelegate(this, methodName);
                                tutorialEventTrigger.onClick.Add(newDelegate);

                                if (buttonEx != null)
                                {
                                    buttonEx.EnableButtonEvent(ButtonEvent.ButtonEventType.OnClick, true);
                                    buttonEx.enableLongKeyEffect = false;
                                }

                                isOk = true;
                            }
                            break;

                        // OnClick is the only supported type.
                        default:
                            UnityEngine.Debug.LogError("An unsupported TutorialEventType : " + eventType);
                            break;
                    }
                }
			}
			return isOk;
		}

        /// <summary>
        /// Clears every delegate on the trigger regardless of eventType. Unlike
        /// RemoveTutorialEvent, it leaves UIButtonIDEx settings as they are. Callers ignore the
        /// result.
        /// </summary>
        private bool ClearTutorialEvent(GameObject srcObject, TutorialEventType eventType)
        {
			if (srcObject != null)
			{
				TutorialEventTrigger tutorialEventTrigger = srcObject.GetComponent<TutorialEventTrigger>();
				if (tutorialEventTrigger != null)
				{
                    tutorialEventTrigger.ClearAll();
				}
			}
			return false;
		}

        /// <summary>
        /// Reverses AddTutorialEvent. It re-enables all button events and clears every trigger
        /// delegate, returning true only when a trigger existed.
        /// </summary>
        private bool RemoveTutorialEvent(GameObject srcObject, TutorialEventType eventType, string methodName)
		{
			if (srcObject != null)
			{
                UIButtonIDEx buttonEx = srcObject.GetComponent<UIButtonIDEx>();
                if (buttonEx != null)
                {
                    buttonEx.EnableAllButtonEvents(true);
                    // The long-press effect comes back only for buttons with a positive
                    // pressingDuration.
                    buttonEx.enableLongKeyEffect = (buttonEx.pressingDuration > 0) ? true : false;
                }

                TutorialEventTrigger tutorialEventTrigger = srcObject.GetComponent<TutorialEventTrigger>();
				if (tutorialEventTrigger != null)
				{
                    tutorialEventTrigger.ClearAll();
                    return true;
				}
            }
			return false;
		}
		#endregion

		#region tutorial command - highlight
        /// <summary>
        /// The search runs in a coroutine, so the highlight may take effect several frames after
        /// the command.
        /// </summary>
        public void ExecuteHighlight(TutorialHighlight command)
        {
            if (command == null)
            {
                return;
            }
            StartCoroutine(CrtExecuteHighlight(command));
        }

        /// <summary>
        /// Looks up the tag by name every second frame until it exists, then applies the highlight.
        /// </summary>
        private IEnumerator CrtExecuteHighlight(TutorialHighlight command)
        {
            if (command == null)
            {
                yield break;
            }

            long startTime = CorgiTime.GetUtcNowMillisOffset();
            long currentTime = startTime;

            int findCount = 0;
            TutorialObjectTag highlightObjectTag = TutorialObjectTag.GetTutorialObject(command.ObjectTagName);
            // No exit but success. A tag that never appears keeps this loop running, with an error
            // logged about every 5000 ms, until the component's coroutines stop.
            while (highlightObjectTag == null)
            {
                yield return 0;
                yield return 0;

                findCount++;
                if (command != null)
                {
                    highlightObjectTag = TutorialObjectTag.GetTutorialObject(command.ObjectTagName);
                    if (highlightObjectTag == null)
                    {
                        currentTime = CorgiTime.GetUtcNowMillisOffset();
                        // Example: start 0 and current 5200 give 5200 >= 5000, so an error is
                        // logged and start becomes 5200.
                        if ((currentTime - startTime) >= TUTORIAL_HIGHLIGHT_TIMEOUT)
                        {
                            startTime = currentTime;
                            UnityEngine.Debug.LogError("Can't find a TutorialObjectTag : " + command.ObjectTagName);
                        }
                    }
                }
            }

            currentTime = CorgiTime.GetUtcNowMillisOffset();
            HighlightTagObject(highlightObjectTag, command);
        }

        /// <summary>
        /// Applies a highlight command to a found tag: records it, attaches the click event, shows
        /// an arrow and moves the object to the highlight layer.
        /// </summary>
        private void HighlightTagObject(TutorialObjectTag highlightObjectTag, TutorialHighlight command)
        {
            if (highlightObjectTag == null || command == null)
            {
                return;
            }

            // A tag already highlighted is left alone, so two commands for one tag don't reparent
            // it twice.
            if (highlightObjectTag.IsHighlighted)
            {
                return;
            }
            highlightObjectTag.IsHighlighted = true;

            // The weak reference keeps the list from holding a destroyed tag alive. Rollback finds
            // the entry again by tag name.
            _highlightedObjectList.Add(new System.WeakReference(highlightObjectTag));

            GameObject eventOwnerObject = highlightObjectTag.gameObject;
            GameObject eventObject = eventOwnerObject;
            bool hasCollider = false;
            // With EventOwner set, the event goes to the object tagged with that name found from
            // the highlighted object. When none is found, it goes to the highlighted object
            // itself.
            if (!string.IsNullOrEmpty(command.EventOwner))
            {
                TutorialObjectTag ownerTag = TutorialObjectTag.GetTutorialObject(eventOwnerObject, command.EventOwner);
                if (ownerTag != null)
                {
                    eventObject = ownerTag.gameObject;
                }
            }
            if (command.EventType != TutorialEventType.None)
            {
                AddTutorialEvent(eventObject, command.EventType, command.EventMethodName);
            }
            // An arrow is requested only when the event object has a collider, and hasCollider
            // feeds the COVER_MOVED decision in HighlightLayer.
            if (eventObject != null && eventObject.GetComponent<Collider>() != null)
            {
                hasCollider = true;
                ShowTutorialArrow(command.Code, eventObject, command.EventType);
            }
            
            // The layer change comes last, after the event and arrow are in place.
            HighlightLayer(highlightObjectTag, command.HighlightTargetType, command.EventType, hasCollider);
        }

        private List<System.WeakReference> _highlightedObjectList = new List<System.WeakReference>();
        /// <summary>
        /// Returns the most recently added live tag with the given name and removes it from the
        /// list, so each highlight is rolled back through here at most once. Returns null when
        /// nothing matches.
        /// </summary>
        TutorialObjectTag FindInHighlightedObjectList(string tagName)
        {
            // Walking backwards means the newest entries are checked first, and RemoveAt never
            // shifts an index still to be visited.
            for (int index = _highlightedObjectList.Count - 1; index >= 0; --index)
            {
                System.WeakReference wr = _highlightedObjectList[index];
                // Entries whose target is gone, or whose ToString gives "null", are pruned as the
                // loop passes them.
                if (wr.Target == null || wr.Target.ToString() == "null")
                {
                    _highlightedObjectList.RemoveAt(index);
                    continue;
                }

                TutorialObjectTag tag = wr.Target as TutorialObjectTag;
                if (tag == null)
                {
                    _highlightedObjectList.RemoveAt(index);
                }
                else if (tag.HasTutorialTag(tagName))
                {
                    // The matched entry leaves the list even if RollbackHighlight then finds the
                    // tag no longer highlighted.
                    _highlightedObjectList.RemoveAt(index);
                    return tag;
                }
            }

            return null;
        }

        /// <summary>
        /// Rolls back a highlight found by tag name. It does nothing when no live highlighted tag
        /// matches.
        /// </summary>
        public void RollbackHighlight(TutorialHighlight command)
        {
            if (command == null)
            {
                return;
            }

            TutorialObjectTag highlightObjectTag = FindInHighlightedObjectList(command.ObjectTagName);

            RollbackHighlight(highlightObjectTag, command);
        }

        /// <summary>
        /// The early returns also skip HideTutorialArrow, so the arrow for the command code is
        /// removed only when a highlighted tag is passed.
        /// </summary>
        public void RollbackHighlight(TutorialObjectTag highlightObjectTag, TutorialHighlight command)
        {
            if (command == null)
            {
                return;
            }
            if (highlightObjectTag == null)
            {
                return;
            }

            if (highlightObjectTag.IsHighlighted == false)
            {
                return;
            }

            // Clears IsHighlighted and returns the tag's own object, where AddTutorialEvent may
            // have attached the event.
            GameObject owner = RemoveHighlightLayer(highlightObjectTag, command.HighlightTargetType);

            if (command.EventType != TutorialEventType.None)
            {
                RemoveTutorialEvent(owner, command.EventType, command.EventMethodName);
                // Events are also removed from the EventOwner-tagged object, covering both places
                // HighlightTagObject may have attached them.
                if (!string.IsNullOrEmpty(command.EventOwner) && (owner != null))
                {
                    TutorialObjectTag ownerTag = TutorialObjectTag.GetTutorialObject(owner, command.EventOwner);
                    if (ownerTag != null)
                    {
                        RemoveTutorialEvent(ownerTag.gameObject, command.EventType, command.EventMethodName);
                    }
                }
            }
            // Arrows are keyed by command Code, so the rollback command must carry the same code
            // as the highlight.
            HideTutorialArrow(command.Code);
        }
        #endregion

        #region tutorial command - highlight slot
        /// <summary>
        /// Highlights the first tagged slot that holds the command's item code, searching in a
        /// coroutine like ExecuteHighlight.
        /// </summary>
        public void ExecuteHighlightInventorySlot(TutorialHighlightInventorySlot command)
        {
            if (command == null)
            {
                return;
            }
            StartCoroutine(CrtExecuteHighlightInventorySlot(command));
        }

        private IEnumerator CrtExecuteHighlightInventorySlot(TutorialHighlightInventorySlot command)
        {
            if (command == null)
            {
                yield break;
            }

            int findCount = 0;
            long startTime = CorgiTime.GetUtcNowMillisOffset();
            long currentTime = startTime;

            // The candidate list is fetched once, and each retry rescans only this list for the
            // item code.
            var highlightObjectTagList = TutorialObjectTag.GetTutorialObjectList(command.ObjectTagName);
            TutorialObjectTag findTag = GetTutorialObjectTagWithSlotItemCode(command.SlotItemCode, highlightObjectTagList);
            while (findTag == null)
            {
                yield return 0;
                yield return 0;

                findCount++;
                if (command != null)
                {
                    findTag = GetTutorialObjectTagWithSlotItemCode(command.SlotItemCode, highlightObjectTagList);
                    if (findTag == null)
                    {
                        currentTime = CorgiTime.GetUtcNowMillisOffset();
                        if ((currentTime - startTime) >= TUTORIAL_HIGHLIGHT_TIMEOUT)
                        {
                            UnityEngine.Debug.LogError("Can't find a TutorialObjectTag : " + command.ObjectTagName);
                            startTime = currentTime;
                        }
                    }
                }
            }

            currentTime = CorgiTime.GetUtcNowMillisOffset();
            // The reported time runs from the last timeout reset, not from the first search.
            UnityEngine.Debug.LogWarning(string.Format("Find to highlightSlot!! : {0} / count : {1} / {2} ms", command.ObjectTagName, findCount, (currentTime - startTime)));

            HighlightTagObject(findTag, command);
        }

        /// <summary>
        /// Matches by tag name only, not by item code, so it takes the newest highlighted tag with
        /// that name.
        /// </summary>
        public void RollbackHighlightInventorySlot(TutorialHighlightInventorySlot command)
        {
            if (command == null)
            {
                return;
            }

            TutorialObjectTag highlightObjectTag = FindInHighlightedObjectList(command.ObjectTagName);

            RollbackHighlight(highlightObjectTag, command);
        }

        /// <summary>
        /// Returns the first tag in list order whose InventorySlot item or SkillBookSlot book has
        /// the given code, or null. The list must not be null, since foreach over null throws.
        /// </summary>
        public TutorialObjectTag GetTutorialObjectTagWithSlotItemCode(int itemCode, List<TutorialObjectTag> highlightObjectTagList)
        {
            foreach (TutorialObjectTag tag in highlightObjectTagList)
            {
                if (tag != null)
                {
                    InventorySlot slot = tag.transform.GetComponent<InventorySlot>();
                    if (slot != null && slot.InventoryItem != null)
                    {
                        if (slot.InventoryItem.Code == itemCode)
                        {
                            return tag;
                        }
                    }
                    else
                    {
                        // SkillBookSlot is checked only when there is no InventorySlot or it holds
                        // no item. A slot holding a different item is never checked as a skill
                        // book.
                        var skillSlot = tag.transform.GetComponent<SkillBookSlot>();
                        if (skillSlot != null && skillSlot.SkillBook != null && skillSlot.SkillBook.Code == itemCode)
                        {
                            return tag;
                        }
                    }
                }
            }

            return null;
        }
        #endregion

        #region tutorial command - SetCharacter
        /// <summary>
        /// Drives the left or right character. Positions other than Left and Right leave
        /// currentCharacter null and do nothing.
        /// </summary>
        public void ExecuteSetCharacter(TutorialSetCharacter command)
        {
            if (command == null)
            {
                return;
            }

			TutorialCharacter currentCharacter = null;

			switch (command.CharacterPosition)
			{
				case TutorialCharacterPosition.Left:
					{
						currentCharacter = leftCharacter;

						// The other character slides out unless this command is itself a SlideOut,
						// or that character is already cleared or sliding out. Only one side stays
						// on screen.
						if(rightCharacter != null 
                            && command.CharacterCommand != TutorialCharacterCommand.SlideOut
                            && rightCharacter.IsCleared == false && rightCharacter.IsSlidingOut == false)
						{
							rightCharacter.SlideOut(TutorialCharacterPosition.Right);
						}
                        break;
                    }

				case TutorialCharacterPosition.Right:
					{
						currentCharacter = rightCharacter;
			
						if(leftCharacter != null 
                            && command.CharacterCommand != TutorialCharacterCommand.SlideOut
                            && leftCharacter.IsCleared == false && leftCharacter.IsSlidingOut == false)
						{
							leftCharacter.SlideOut(TutorialCharacterPosition.Left);
						}
                        break;
                    }
			}

            // A character slot not assigned in the scene makes the command a no-op.
            if (currentCharacter == null)
            {
                return;
            }

 			currentCharacter.Execute(command.CharacterCommand, command.CharacterPosition, command.CharacterType, command.FaceSpriteName);
        }
        #endregion

        #region tutorial command - ShowMessage
        /// <summary>
        /// Shows a message. When the command has an event, a click on the cover calls the named
        /// method and the message arrow bounces.
        /// </summary>
        public void ExecuteShowMessage(TutorialShowMessage command)
        {
            if (command == null)
            {
                return;
            }

            // ShowMessage clears the cover's earlier handlers first, so only this message's
            // handler is attached below.
            var clearObject = ShowMessage(command.CharacterName, command.CharacterSpriteName, command.Message, command.MessagePosition);

			if (command.EventType != TutorialEventType.None)
			{
				ShowMessageArrow(true);
				AddTutorialEvent(clearObject, command.EventType, command.EventMethodName);
				
				// Only when a current dungeon exists and has reached Finish does the combat result
				// music switch to the last dungeon music.
				var dungeonMgr = Singleton<DungeonManager>.Instance;
				if(dungeonMgr != null && dungeonMgr.GetCurDungeon() != null && dungeonMgr.State == DungeonState.Finish)
				{
					SoundHelper.StopCombatResultBgm();
					SoundHelper.LastDunngeonBgmPlay();
				}

                // The voice plays only on messages with an event, and is remembered after
                // SetMessage cleared the old name.
                if (command.Voice != null)
                {
                    messageSoundVoiceName = command.Voice;
                    SoundHelper.PlayCharacterStoryVoice(command.Voice);
                }
            }
            else
            {
                // Messages without an event hide the arrow, and their voice isn't played.
                ShowMessageArrow(false);
			}
        }

        public void ExecuteHideMessage(TutorialHideMessage command)
        {
            if (command == null)
            {
                return;
            }

            HideMessage();
        }
        #endregion

        #region tutorial command - SelectDungeonGroup
        /// <summary>
        /// Selects a dungeon group. On the world map it presses the group button. In any other
        /// scene it writes map code 99 and the group id to GamePhaseManager.
        /// </summary>
        public void ExecuteSelectDungeonGroup(TutorialSelectDungeonGroup command)
        {
            if (command == null)
            {
                return;
            }

            NewWorldmapSceneManager newWorldmapManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
            if (newWorldmapManager != null)
            {
                newWorldmapManager.OnClickDungeonGroupButton(command.DungeonGroupId);
            }
            else
            {
                // Written when no NewWorldmapSceneManager is the current scene manager.
                Singleton<GamePhaseManager>.Instance.ActiveMapCode = 99;
                Singleton<GamePhaseManager>.Instance.ActiveDungeonGroupCode = command.DungeonGroupId;
            }
        }
        #endregion

        #region tutorial command - AddEvent
        public void ExecuteAddEvent(TutorialAddEvent command)
        {
        }
        #endregion

        #region tutorial command - EnterDungeon
        /// <summary>
        /// Enters a dungeon with the listed characters after advancing and stopping the tutorial,
        /// so the tutorial is already past this step when the scene changes.
        /// </summary>
        public void ExecuteEnterDungeon(TutorialEnterDungeon command)
        {
            if (command == null)
            {
                return;
            }

            // Must come first: it rolls back this step and closes the popup before the dungeon
            // request.
            NextTutorialAndStop();
            UnityEngine.Debug.LogWarning("TutorialEnterDungeon : " + command.DungeonId);
            var codeList = new List<string>();
            // Codes of -1 are skipped. Each remaining code maps to the Id of the first owned
            // character with that code, and codes without a match are dropped silently. Example:
            // [101, -1, 205], with only 101 owned, yields one Id.
            foreach (long code in command.CharacterCodeList)
            {
                if (code == -1)
                {
                    continue;
                }

                foreach (var character in Singleton<Player>.Instance.CharList)
                {
                    if (character == null)
                    {
                        continue;
                    }
                    if (character.Code == code)
                    {
                        codeList.Add(character.Id);
                        break;
                    }
                }
            }

            // The server request is sent only after the local EnterDungeon accepts. On refusal the
            // cover is hidden and nothing is sent.
            if (Singleton<DungeonManager>.Instance.EnterDungeon(command.DungeonId, codeList) == false)
            {
                DebugUtils.Assert(false);
                Singleton<GamePhaseManager>.Instance.ShowCover(false);
            }
            else
            {
                Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.DungeonEnter(command.DungeonId, codeList, OnTutorialEnterDungeon));
            }
        }
        #endregion

        #region tutorial command - execute resume scene change
        /// <summary>
        /// Advances and stops the tutorial. For the Combat scene type it also returns to the main
        /// scene when a combat manager is current; other scene types only advance.
        /// </summary>
        public void ExecuteResumeSceneChange(TutorialResumeSceneChange command)
        {
            if (command == null)
            {
                return;
            }

            NextTutorialAndStop();

			// Without a CombatSceneManager as the current manager, the scene is left as is.
			if(command.SceneType == TutorialSceneType.Combat)
			{
				CombatSceneManager combatMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
				if(combatMgr != null)
				{
					combatMgr.BackToMainScene();
				}
			}	
		}
        #endregion

        #region tutorial command - EnterDungeon<-Response
        /// <summary>
        /// Handles the DungeonEnter response. It doesn't restart the tutorial, which
        /// ExecuteEnterDungeon already stopped.
        /// </summary>
        public void OnTutorialEnterDungeon(CorgiRequest req)
        {
            UnityEngine.Debug.LogWarning("OnTutorialEnterDungeon");
			if (req.IsOk)
			{
				Singleton<DungeonManager>.Instance.OnEnterDungeon(req.Response["result"], null);
				Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Combat;
			}
			else
			{
				Singleton<GamePhaseManager>.Instance.ShowCover(false);
			}
        }
        #endregion

        #region tutorial command - CallMethod
        /// <summary>
        /// Invokes a method of this popup by name. A name that doesn't resolve to a valid delegate
        /// is silently ignored.
        /// </summary>
        public void ExecuteCallMethod(TutorialCallMethod command)
        {
            if (command == null)
            {
                return;
            }

            EventDelegate newDelegate = new EventDelegate(this, command.MethodName);
            // EventDelegate marks the delegate invalid when it can't bind the name, so only
            // resolvable names run.
            if (newDelegate.isValid)
            {
                newDelegate.Execute();
            }
        }

        /// <summary>
        /// Advances after a delay in seconds. A zero delay still defers the advance to a later
        /// frame instead of running it inside the caller.
        /// </summary>
        public void ExecuteNextTutorial(float delay)
        {
            StartCoroutine(CoroutineExecuteNextTutorial(delay));
        }

		IEnumerator CoroutineExecuteNextTutorial(float delay)
		{
            // WaitForSeconds follows Time.timeScale, so a paused time scale also delays the
            // advance.
            yield return new WaitForSeconds(delay);

            NextTutorial();
		}
		#endregion

		#region tutorial command - HideGroup
		/// <summary>
		/// Disables the camera that renders a layer group. When no camera renders that layer, the
		/// command does nothing.
		/// </summary>
		public void ExecuteHideGroup(TutorialHideGroup command)
		{
			if (command == null)
			{
				return;
			}

			Camera camera = null;

			switch (command.CommandType)
			{
				case TutorialCommandType.HideUI:
					{
						camera = CorgiTools.FindCameraForLayer(CorgiLayer.UILayer);
						if (camera != null)
						{
							Singleton<CameraManager>.Instance.DisableCamera(camera.name);
						}

						break;
					}

				case TutorialCommandType.HideMonster:
					{
						camera = CorgiTools.FindCameraForLayer(CorgiLayer.AboveUICharacterLayer);
						if (camera != null)
						{
							// HideMonster passes a one-layer list, which CameraManager receives
							// together with the camera name.
							List<CorgiLayer> layerList = new List<CorgiLayer>();
							layerList.Add(CorgiLayer.AboveUICharacterLayer);

							Singleton<CameraManager>.Instance.DisableCamera(camera.name, layerList);
						}

						break;
					}

				// HideCharacter disables two cameras: the one for CharacterLayer and the one for
				// AboveEffectUILayer.
				case TutorialCommandType.HideCharacter:
					{
						camera = CorgiTools.FindCameraForLayer(CorgiLayer.CharacterLayer);
						if (camera != null)
						{
							Singleton<CameraManager>.Instance.DisableCamera(camera.name);
						}

						camera = CorgiTools.FindCameraForLayer(CorgiLayer.AboveEffectUILayer);
						if (camera != null)
						{
							Singleton<CameraManager>.Instance.DisableCamera(camera.name);
						}

						break;
					}

				case TutorialCommandType.HideEffect:
					{
						camera = CorgiTools.FindCameraForLayer(CorgiLayer.UILayer);
						if (camera != null)
						{
							Singleton<CameraManager>.Instance.DisableCamera(camera.name);
						}

						break;
					}

				default:
					UnityEngine.Debug.LogError("A Wrong tutorial command type for ExecuteHideGroup() : " + command.CommandType);
					break;
			}
		}

        /// <summary>
        /// Enables cameras by fixed names rather than by layer lookup. In the combat phase it then
        /// calls ShowMonsterUI(0) for every command type, including the error case.
        /// </summary>
        public void ExecuteShowGroup(TutorialShowGroup command)
        {
            if (command == null)
            {
                return;
            }

            switch (command.CommandType)
            {
                case TutorialCommandType.ShowUI:
                    {
                        Singleton<CameraManager>.Instance.EnableCamera("UICamera");
                        // The UI root fades in from transparent over 0.8 s instead of appearing at
                        // once.
                        FadeInUI(0.8f);
                        break;
                    }

                case TutorialCommandType.ShowCharacter:
                    {
                        Singleton<CameraManager>.Instance.EnableCamera("MainCamera");
                        break;
                    }

                case TutorialCommandType.ShowMonster:
                    {
                        Singleton<CameraManager>.Instance.EnableCamera("CharacterCamera");
                        Singleton<CameraManager>.Instance.EnableCamera("AboveUICharacterCamera");
                        break;
                    }

                case TutorialCommandType.ShowEffect:
                    {
                        Singleton<CameraManager>.Instance.EnableCamera("EffectCamera");
                        break;
                    }

                default:
                    UnityEngine.Debug.LogError("A Wrong tutorial command type for ExecuteShowGroup() : " + command.CommandType);
                    break;
            }

            // Runs after the switch, so the monster UI is shown even when an unsupported type was
            // logged.
            if (Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
            {
                CombatSceneManager combatManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
                if (combatManager != null)
                {
                    combatManager.ShowMonsterUI(0);
                }
            }
        }
		#endregion

		#region tutorial command - LoadAsset
		/// <summary>
		/// Folder prefix for an asset type. SOUND_UI gets an empty prefix, so the asset name
		/// doubles as the sound name. Unknown types give null, and callers return on null.
		/// </summary>
		private string GetTutorialAssetFolder(TutorialAssetType assetType)
		{
			switch (assetType)
			{
				case TutorialAssetType.Story: return "Story/";
				case TutorialAssetType.UI: return "TutorialAsset/";
				case TutorialAssetType.SOUND_UI: return string.Empty;
			}
			return null;
		}

        /// <summary>
        /// True only when the name is recorded with a non-null instance. Unity's overloaded !=
        /// makes a destroyed instance count as not in use.
        /// </summary>
        private bool IsTutorialAssetUsing(string strAssetName)
        {
            if (_tutorialAssetDict.ContainsKey(strAssetName))
            {
                // The ternary just forwards the comparison result.
                return (_tutorialAssetDict[strAssetName] != null) ? true : false;
            }

            return false;
        }

        public void ExecuteLoadAsset(TutorialLoadAsset command)
        {
            if (command == null)
            {
                return;
            }

            StartCoroutine(OnCrtExecuteLoadAsset(command));
        }

        /// <summary>
        /// Loads, allocates and places one tutorial asset, then records it by name. Story assets go
        /// under the story container; UI assets go under the top panel or an anchor tag.
        /// </summary>
        private IEnumerator OnCrtExecuteLoadAsset(TutorialLoadAsset command)
        {
            if (command == null)
            {
                yield break;
            }

            // A null prefix means an unknown asset type, so nothing loads.
            string assetPath = GetTutorialAssetFolder(command.AssetType);
            if (assetPath == null)
            {
                yield break;
            }

            string strAssetName = CorgiString.Format("{0}{1}", assetPath, command.AssetName);

            IResourcesStack cStack = null;
            // Story stacks use the default load type and UI stacks E_SYNC_LOAD. Unload must
            // request stacks the same way.
            switch (command.AssetType)
            {
                case TutorialAssetType.Story:
                    cStack = ResourcePool.instance.GetResourcesStack (strAssetName);
                    break;

                case TutorialAssetType.UI:
                    cStack = ResourcePool.instance.GetResourcesStack (strAssetName, ResourcePool.eLoadType.E_SYNC_LOAD);
                    break;

				case TutorialAssetType.SOUND_UI:
					{
                        // Sounds are played, not loaded, and never enter the asset dictionary.
                        SoundHelper.PlayUISound(strAssetName);
                        yield break;
                    }

				default: yield break;					
            }

            if (cStack == null)
            {
                yield break;
            }

            // Polls once per frame until the resource stack finishes loading.
            while (!cStack.IsDone)
            {
                yield return 0;
            }

            // wait yielding.
            if (IsTutorialAssetUsing(strAssetName))
            {
                yield break;
            }

            // Reached only when no live instance under this name exists, checked after the load
            // wait.
            GameObject tutorialAssetGO = cStack.Alloc();

            if (tutorialAssetGO != null)
            {
                switch (command.AssetType)
                {
                    case TutorialAssetType.Story:
                        {
                            // When the story container is missing, the instance stays unparented
                            // but is still initialised and recorded below.
                            var storyAssetContainer = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.StoryAssetContainer) as StoryAssetContainer;
                            if (storyAssetContainer != null)
                            {
                                CorgiLayer panelLayer = CorgiArtTools.GetLayer(storyAssetContainer.gameObject);
                                CorgiArtTools.SetLayer(tutorialAssetGO, panelLayer, true);
                                tutorialAssetGO.transform.parent = storyAssetContainer.transform;
                                tutorialAssetGO.transform.localScale = Vector3.one;
                                tutorialAssetGO.transform.localPosition = Vector3.zero;
                                tutorialAssetGO.SetActive(false);
                                tutorialAssetGO.SetActive(true);

                                SoundHelper.PlayUISound("sound_ui_story_cut_scene", 1.2f);
                            }
                        }
                        break;

                    case TutorialAssetType.UI:
                        {
                            if (tutorialTopUIPanel != null)
                            {
                                Transform parentTrans = tutorialTopUIPanel.transform;
                                // An anchor tag, when named and found, replaces the top panel as
                                // parent. The layer still comes from the top panel and is applied
                                // after activation.
                                if(!string.IsNullOrEmpty(command.AnchorTagName))
                                {
                                    TutorialObjectTag tag = TutorialObjectTag.GetTutorialObject(command.AnchorTagName);
                                    if(tag != null)
                                    {
                                        parentTrans = tag.transform;
                                    }
                                }
                                tutorialAssetGO.transform.parent = parentTrans;
                                tutorialAssetGO.transform.localScale = Vector3.one;
                                tutorialAssetGO.transform.localPosition = Vector3.zero;
                                tutorialAssetGO.SetActive(false);
                                tutorialAssetGO.SetActive(true);

                                // The layer is set on the whole hierarchy only once the instance
                                // is already active under its new parent.
                                CorgiLayer panelLayer = CorgiArtTools.GetLayer(tutorialTopUIPanel.gameObject);
                                CorgiArtTools.SetLayer(tutorialAssetGO, panelLayer, true);
                            }
                        }
                        break;
                }

                // A TutorialAsset anywhere in the instance is told which track loaded it.
                var asset = tutorialAssetGO.GetComponentInChildren<TutorialAsset>();
                if (asset != null)
                {
                    asset.Init(_tutorialPopupType);
                }

                // Only the first instance per name is recorded. IsTutorialAssetUsing and
                // ExecuteUnloadAsset rely on this entry.
                if (!_tutorialAssetDict.ContainsKey(strAssetName))
                {
                    _tutorialAssetDict.Add(strAssetName, tutorialAssetGO);
                }
            }
        }
        #endregion

		#region tutorial command - UnloadAsset
		/// <summary>
		/// Releases the recorded instance for the rebuilt name and disposes its resource stack.
		/// Types other than Story and UI return without doing anything.
		/// </summary>
		public void ExecuteUnloadAsset(TutorialUnloadAsset command)
        {
            if (command == null)
            {
                return;
            }

            string assetPath = GetTutorialAssetFolder(command.AssetType);
            if (assetPath == null)
            {
                return;
            }

            string strAssetName = CorgiString.Format("{0}{1}", assetPath, command.AssetName);
            IResourcesStack cStack = null;
            switch (command.AssetType)
            {
                case TutorialAssetType.Story:
                    cStack = ResourcePool.instance.GetResourcesStack(strAssetName);
                    break;

                case TutorialAssetType.UI:
                    cStack = ResourcePool.instance.GetResourcesStack(strAssetName, ResourcePool.eLoadType.E_SYNC_LOAD);
                    break;

                default:
                    return;
            }

            // A name with no recorded instance is logged, but the stack is still disposed below.
            if (_tutorialAssetDict.ContainsKey(strAssetName))
            {
                GameObject go = _tutorialAssetDict[strAssetName];
                ResourcePool.instance.Release(go);
				_tutorialAssetDict.Remove(strAssetName);
            }
            else
            {
                UnityEngine.Debug.LogError("Can't find a asset in dictionary : " + strAssetName);
            }

            // Disposed after the instance release, so the instance goes back to ResourcePool
            // before its stack is discarded.
            if (cStack != null)
            {
                cStack.Dispose();
            }
		}
		#endregion

		#region tutorial command - JumpToCharacterSkillBook
		/// <summary>
		/// Switches to the character phase if needed, opens the skill book dialog for a character,
		/// then advances the tutorial.
		/// </summary>
		public void ExecuteJumpToCharacterSkillBook(int characterCode)
		{
			StartCoroutine(CrtJumpToCharacterSkillBook(characterCode));
		}

		private IEnumerator CrtJumpToCharacterSkillBook(int characterCode)
		{
			if (Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.Character)
			{
				// After a phase change, the method waits one frame and then polls every frame
				// until the scene manager and the dialog exist.
				Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Character;
				yield return 0;
			}

			var characterSceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager<CharacterSceneManager>();
			while (characterSceneMgr == null)
			{
				yield return 0;
				characterSceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager<CharacterSceneManager>();
			}

			var skillDialog = Singleton<GamePhaseManager>.Instance.GetSkillbookDialog();
			while (skillDialog == null)
			{
				yield return 0;
				skillDialog = Singleton<GamePhaseManager>.Instance.GetSkillbookDialog();
			}
			// The dialog is activated one frame before Open, and the character is set after
			// opening.
			skillDialog.Active = true;
			yield return 0;
			skillDialog.Open();
			skillDialog.SetCharacterSkillBook(characterCode);
			yield return 0;

			// The tutorial advances only after the dialog shows the character, one more frame
			// later.
			ExecuteNextTutorial(0);
		}
		#endregion

		#region tutorial command - JumpToCharacterEquip
		public void ExecuteJumpToCharacterEquip(int characterCode)
		{
			StartCoroutine(CrtJumpToCharacterEquip(characterCode));
		}

		/// <summary>
		/// Same flow as the skill book jump, but the equip dialog gets the character before Open
		/// and isn't activated separately.
		/// </summary>
		private IEnumerator CrtJumpToCharacterEquip(int characterCode)
		{
			if (Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.Character)
			{
				Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Character;
				yield return 0;
			}

			var characterSceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CharacterSceneManager;
			while (characterSceneMgr == null)
			{
				yield return 0;
				characterSceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CharacterSceneManager;
			}

			var equipDialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();
			while (equipDialog == null)
			{
				yield return 0;
				equipDialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();
			}
			// The character is set before opening, the reverse of the skill book order.
			equipDialog.SetCharacterInfo(characterCode);
			equipDialog.Open();
			yield return 0;

			ExecuteNextTutorial(0);
		}
		#endregion
		
		#region screen effect
        /// <summary>
        /// Sets the panel on the object tagged UIRoot to alpha 0 and tweens it to 1 over duration
        /// seconds. Without that object or panel, nothing happens.
        /// </summary>
        public void FadeInUI(float duration)
        {
            var uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
            if (uiRoot != null)
            {
                var panel = uiRoot.GetComponent<UIPanel>();
                if (panel != null)
                {
                    panel.alpha = 0;
                    TweenAlpha.Begin(uiRoot, duration, 1);					
                }
            }
        }
		#endregion
		#endregion

		#region message
        /// <summary>
        /// Turns the cover box on, when one is assigned.
        /// </summary>
        public void ShowBG()
        {
            if (coverBox != null)
            {
                coverBox.SetActive(true);
            }
        }

        public void HideBG()
        {
            if (coverBox != null)
            {
                coverBox.SetActive(false);
            }
        }

        /// <summary>
        /// The voice name is cleared only when the label exists; without a label, the text and
        /// voice are left untouched.
        /// </summary>
        public void SetMessage(string text)
        {
            if (messageText != null)
            {
                messageText.text = text;
                messageSoundVoiceName = string.Empty;
            }
        }

        /// <summary>
        /// Lays out and shows a message, then returns the cover box as the object to attach the
        /// message's click event to. Character art slides in only when both characters are assigned
        /// and a sprite name is given.
        /// </summary>
        public GameObject ShowMessage(string characterName, string characterSpriteName, string text, TutorialMessagePosition position)
        {
            if (characterNameLabel != null)
            {
                characterNameLabel.text = characterName;
            }

            if (characterSprite != null)
            {
				// The single character sprite is blanked every time; the sliding characters below
				// show the speaker instead.
				characterSprite.spriteName = CorgiConst.NULL_SPRITE;
			}

			SetPosition(position);

            SetMessage(text);
            ClearTutorialEvent(coverBox, TutorialEventType.OnClick);

            ShowMessageUI();

			if(!string.IsNullOrEmpty(characterSpriteName))
			{
				string strFaceName = null;

                // The two fairy dialog names map to the "fairy" character. The first keeps the
                // default face (null); the second uses "face0".
                if(characterSpriteName == "dialog_fairy_01")
				{
					characterSpriteName = "fairy";
				}
				else if(characterSpriteName == "dialog_fairy_02")
				{
					characterSpriteName = "fairy";
					strFaceName = "face0";					
				}

				if (rightCharacter != null && leftCharacter != null)
				{
					// All Right positions bring in the right character and hide the left. Every
					// other position brings in the left character and hides the right.
					switch (position)
					{
						case TutorialMessagePosition.TopRight:
						case TutorialMessagePosition.MiddleRight:
						case TutorialMessagePosition.BottomRight:
						case TutorialMessagePosition.TopGNBRight:
						case TutorialMessagePosition.BottomGNBRight:
							rightCharacter.Execute(TutorialCharacterCommand.SlideIn, TutorialCharacterPosition.Right, characterSpriteName, strFaceName);
							leftCharacter.Hide();
							break;

						default:
							leftCharacter.Execute(TutorialCharacterCommand.SlideIn, TutorialCharacterPosition.Left, characterSpriteName, strFaceName);
							rightCharacter.Hide();
							break;
					}
				}
			}

            return coverBox;
        }

        /// <summary>
        /// Clears the cover's click handlers, then hides the message group, its background and both
        /// characters.
        /// </summary>
        public void HideMessage()
        {
			// clear message event!!
			ClearTutorialEvent(coverBox, TutorialEventType.OnClick);

			HideMessageUI();
		}
        
        public void ShowMessageUI()
        {
            if (TutorialMessageGroup != null)
            {
                TutorialMessageGroup.gameObject.SetActive(true);
            }

            if (TutorialMessageGroupBG != null)
            {
                TutorialMessageGroupBG.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Also hides both characters, so any message hide clears the speakers too.
        /// </summary>
        public void HideMessageUI()
        {
            if (TutorialMessageGroup != null)
            {
                TutorialMessageGroup.gameObject.SetActive(false);
            }

            if (TutorialMessageGroupBG != null)
            {
                TutorialMessageGroupBG.gameObject.SetActive(false);
            }

            if (leftCharacter != null)
            {
                leftCharacter.Hide();
            }

            if (rightCharacter != null)
            {
                rightCharacter.Hide();
            }
        }
        #endregion

        /// <summary>
        /// Moves a highlight target where it draws above the cover, by type, and returns its
        /// object; returns null for a missing or destroyed tag. COVER_MOVED saves the original
        /// parent and layers on the tag for RemoveHighlightLayer. The character types only change
        /// layer.
        /// </summary>
        public GameObject HighlightLayer(TutorialObjectTag highlightObjectTag, 
            TutorialHighlightTargetType highlightTargetType, 
            TutorialEventType eventType, bool hasCollider)
        {
            if ((highlightObjectTag != null) && highlightObjectTag.gameObject)
            {
                // set layer, parent and modify draw order.
                switch (highlightTargetType)
                {
                    case TutorialHighlightTargetType.COVER_MOVED: // clone.
                        {
                            if (highlightObjectTag.transform == null || highlightObjectTag.transform.parent == null)
                            {
                                UnityEngine.Debug.LogError("highlightObjectTag.transform.parent is null. : " + highlightObjectTag.TagName, highlightObjectTag);
                            }
                            // Parent and layers are saved even when the object isn't moved below,
                            // so a later removal reparents it to the same parent.
                            highlightObjectTag.ParentTrans = highlightObjectTag.transform.parent;
                            highlightObjectTag.GameObjectLayer = CorgiArtTools.GetLayer(highlightObjectTag.gameObject);

                            UISprite usprite = highlightObjectTag.gameObject.GetComponentInChildren<UISprite>();
                            if ((usprite != null) && (usprite.panel != null))
                            {
                                highlightObjectTag.PanelLayer = CorgiArtTools.GetLayer(usprite.panel.gameObject);
                                if (highlightObjectTag.GameObjectLayer != highlightObjectTag.PanelLayer)
                                {
                                    UnityEngine.Debug.LogError("It can cause a problem when removeHighlight : " + highlightObjectTag.TagName, highlightObjectTag);
                                }
                            }
                            // An object with a collider and no event stays in place and gets only
                            // an arrow. Otherwise it is deactivated, relayered, moved under the
                            // top panel and reactivated.
                            if (eventType != TutorialEventType.None || hasCollider == false)
                            {
                                highlightObjectTag.gameObject.SetActive(false);

                                if (tutorialTopUIPanel != null)
                                {
                                    CorgiLayer panelLayer = CorgiArtTools.GetLayer(tutorialTopUIPanel.gameObject);
                                    CorgiArtTools.SetLayer(highlightObjectTag.gameObject, panelLayer, true);
                                    highlightObjectTag.transform.parent = tutorialTopUIPanel.transform;
                                }
                                highlightObjectTag.gameObject.SetActive(true);
                            }
                        }
                        break;

                    // Character highlight types swap the whole hierarchy to a fixed layer, and
                    // RemoveHighlightLayer sets fixed layers back.
                    case TutorialHighlightTargetType.COVER_TUTORIAL_UI_CHARACTER: // temporary character.
                        {
                            CorgiArtTools.SetLayer(highlightObjectTag.gameObject, CorgiLayer.TutorialCharacterLayer, true);
                        }
                        break;

                    case TutorialHighlightTargetType.COVER_TUTORIAL_ABOVEUI_CHARACTER: // temporary character.
                        {
                            CorgiArtTools.SetLayer(highlightObjectTag.gameObject, CorgiLayer.AboveUICharacterLayer, true);
                        }
                        break;
                }
                return highlightObjectTag.gameObject;
            }
            else
            {
                UnityEngine.Debug.LogError("can't Highlight.");
            }
            return null;
        }

        /// <summary>
        /// Undoes HighlightLayer and returns the object, which RollbackHighlight uses to remove
        /// events. IsHighlighted is cleared first, whatever branch follows.
        /// </summary>
        public GameObject RemoveHighlightLayer(TutorialObjectTag highlightObjectTag, TutorialHighlightTargetType highlightTargetType)
        {
            if (highlightObjectTag == null)
            {
                return null;
            }
            // Cleared before any check, so even a failed restore lets the tag be highlighted
            // again.
            highlightObjectTag.IsHighlighted = false;

            switch (highlightTargetType)
            {
                case TutorialHighlightTargetType.COVER_MOVED: // clone.
                    {
                        if (highlightObjectTag.ParentTrans == null)
                        {
                            UnityEngine.Debug.LogError("ParentTrans is null : " + highlightObjectTag);
                            return highlightObjectTag.gameObject;
                        }

                        // The saved panel layer is preferred, falling back to the object's own
                        // layer when it is NullLayer.
                        CorgiLayer panelLayer = (highlightObjectTag.PanelLayer == CorgiLayer.NullLayer) ? highlightObjectTag.GameObjectLayer : highlightObjectTag.PanelLayer;

                        // The activation toggle below forces the object active. The saved state
                        // puts it back to inactive if it was hidden.
                        bool activeState = highlightObjectTag.gameObject.activeSelf;

                        highlightObjectTag.gameObject.SetActive(false);
                        CorgiArtTools.SetLayer(highlightObjectTag.gameObject, panelLayer, true);

                        highlightObjectTag.transform.parent = highlightObjectTag.ParentTrans;
                        highlightObjectTag.ParentTrans = null;

                        highlightObjectTag.gameObject.SetActive(true);
                        if (activeState == false)
                        {
                            highlightObjectTag.gameObject.SetActive(false);
                        }
                    }
                    break;

                // Character types restore fixed layers: UI_CHARACTER goes to AboveUICharacterLayer
                // and ABOVEUI_CHARACTER to CharacterLayer, not to the layer saved before
                // highlighting.
                case TutorialHighlightTargetType.COVER_TUTORIAL_UI_CHARACTER: // temporary character.
                    CorgiArtTools.SetLayer(highlightObjectTag.gameObject, CorgiLayer.AboveUICharacterLayer, true);
                    break;

                case TutorialHighlightTargetType.COVER_TUTORIAL_ABOVEUI_CHARACTER: // temporary character.
                    CorgiArtTools.SetLayer(highlightObjectTag.gameObject, CorgiLayer.CharacterLayer, true);
                    break;
            }
            return highlightObjectTag.gameObject;
        }

		/// <summary>
		/// Forwards the page index only when the current scene manager is a ShopSceneManager.
		/// </summary>
		public void SetCharacterShopPage(int pageIndex)
		{
			var shopMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager() as ShopSceneManager;

			if (shopMgr != null)
			{
				shopMgr.SetCharacterShopPage(pageIndex);
			}
		}

        /// <summary>
        /// Moves the message group to the position's preset and aligns both characters' local y
        /// with it. Example: BottomGNBRight sets y 150, and both characters get y 150.
        /// </summary>
        public void SetPosition(TutorialMessagePosition position)
        {
            if (TutorialMessageGroup != null)
            {
                switch (position)
                {
                    case TutorialMessagePosition.TopLeft:
                    case TutorialMessagePosition.TopRight:
                        TutorialMessageGroup.localPosition = TOP_POSITION;
                        break;

                    case TutorialMessagePosition.MiddleLeft:
                    case TutorialMessagePosition.MiddleRight:
                        TutorialMessageGroup.localPosition = MIDDLE_POSITION;
                        break;

                    case TutorialMessagePosition.BottomLeft:
                    case TutorialMessagePosition.BottomRight:
                        TutorialMessageGroup.localPosition = BOTTOM_POSITION;
                        break;

                    case TutorialMessagePosition.TopGNBLeft:
                    case TutorialMessagePosition.TopGNBRight:
                        TutorialMessageGroup.localPosition = TOP_GNB_POSITION;
                        break;

                    case TutorialMessagePosition.BottomGNBLeft:
                    case TutorialMessagePosition.BottomGNBRight:
                        TutorialMessageGroup.localPosition = BOTTOM_GNB_POSITION;
                        break;
                }

                // Runs for every position, so a position not in the switch leaves the group in
                // place but still realigns the characters.
                if (leftCharacter != null)
                {
                    leftCharacter.transform.SetLocalPositionY(TutorialMessageGroup.transform.localPosition.y);
                }

                if (rightCharacter != null)
                {
                    rightCharacter.transform.SetLocalPositionY(TutorialMessageGroup.transform.localPosition.y);
                }
            }
        }

        #region tutorial command - MoveToNextDungeon
        /// <summary>
        /// Moves the world map to a dungeon group, then advances the tutorial.
        /// </summary>
        public void ExecuteMoveToNextDungeon(int dungeonGroupCode)
        {
			// Started by name with its single argument.
			StartCoroutine("CoroutineMoveToNextDungeon", dungeonGroupCode);
        }

        IEnumerator CoroutineMoveToNextDungeon(int dungeonGroupCode)
        {
			if(Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.WorldMap)
			{
				Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.WorldMap;
				yield return 0;
			}

			NewWorldmapSceneManager worldmapSceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
			while (worldmapSceneMgr == null)
			{
				yield return 0;
				worldmapSceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
			}

			// Season1 pans the dungeon list and waits until its camera stops. Season2 waits a
			// fixed 2 s. Any other season goes straight to advancing.
			if (Singleton<GamePhaseManager>.Instance.ActiveSeasonType == SeasonType.Season1)
			{
	            worldmapSceneMgr.dugeonListPanel.MoveNextDungeonGroup(dungeonGroupCode);
		
	            while (worldmapSceneMgr.dugeonListPanel.IsCameraMoving)
	            {
	                yield return 0;
	            }
			}
			else if (Singleton<GamePhaseManager>.Instance.ActiveSeasonType == SeasonType.Season2)
			{
				worldmapSceneMgr.MoveDungeonGroupS2(dungeonGroupCode);
                yield return new WaitForSeconds(2.0f);
			}
            // One frame before advancing lets the final position settle.
            yield return 0;
            ExecuteNextTutorial(0);
            yield return 0;
        }
        #endregion

		/// <summary>
		/// Runs on StaticCoroutine rather than this component, so StopAllCoroutines in OnDestroy
		/// doesn't cut it off.
		/// </summary>
		public void StartPrologueS2()
		{
			StaticCoroutine.DoCoroutine(OnCrtPrologueS2());
		}

		/// <summary>
		/// Switches to landscape, plays the prologue movie full screen with hidden controls, then
		/// restores the orientation saved at the start.
		/// </summary>
		private IEnumerator OnCrtPrologueS2()
		{
			UnityEngine.Debug.Log("START");
			// Saved so the orientation from before the movie is restored afterwards.
			var oldOrientation = Screen.orientation;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForEndOfFrame();
			UnityEngine.Debug.Log("PLAY");
			Handheld.PlayFullScreenMovie("movie/PrologueS2.mp4", Color.black, FullScreenMovieControlMode.Hidden);
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForEndOfFrame();
			UnityEngine.Debug.Log("END");
			Screen.orientation = oldOrientation;
		}
    }
}
