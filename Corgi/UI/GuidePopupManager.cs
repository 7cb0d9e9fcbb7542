/*
 * Shows queued guide messages one at a time in a popup and waits for a tap on a cover box before
 * showing the next one. RegisterGuideInfo either starts an instant tutorial at once or adds the
 * command to _guideInfoList, or to _guideInfoListWaitingQueue while the display coroutine runs.
 * Execute starts the coroutine ExeucuteGuideInfo, which opens the popup, shows each message and
 * loops until both lists are empty. Tapping the cover box calls ExeucuteNextGuideInfo through an
 * NGUI UIEventTrigger bound by method name, which releases the coroutine's wait. At the end the
 * popup closes, the cover box handler is removed and user data is saved.
 */
using Corgi.GameLogic;

namespace Corgi.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Debug = UnityEngine.Debug;

    public class GuidePopupManager : PopupBase
    {
        public UIPanel guideAbovePanel;
        public Transform TutorialMessageGroup;
        public GameObject coverBox;
        public UISprite helperCharacter;
        public UISprite messageBG;
        public UILabel messageText;

        /// <summary>
        /// These are the local positions of TutorialMessageGroup for each vertical slot that
        /// SetPosition chooses.
        /// </summary>
        protected Vector3 TOP_POSITION = new Vector3(0f, 680.0f, 0f);
        protected Vector3 MIDDLE_POSITION = new Vector3(0f, 410f, 0f);
        protected Vector3 BOTTOM_POSITION = new Vector3(0f, 0f, 0f);

        protected Vector3 TOP_GNB_POSITION = new Vector3(0f, 680.0f, 0f);
        protected Vector3 BOTTOM_GNB_POSITION = new Vector3(0f, 150f, 0f);

        /// <summary>
        /// These are the helper character and message text offsets inside the group for left and
        /// right placements.
        /// </summary>
        protected Vector3 HELPER_LEFT_POSITION = new Vector3(-196, -54, 0);
        protected Vector3 HELPER_RIGHT_POSITION = new Vector3(109, -54, 0);

        protected Vector3 TEXT_LEFT_POSITION = new Vector3(-295, -492, 0);
        protected Vector3 TEXT_RIGHT_POSITION = new Vector3(-295, -492, 0);

        /// <summary>
        /// Set while a message waits for its tap; ExeucuteNextGuideInfo clears it so the coroutine
        /// can continue.
        /// </summary>
        private bool waitingClick;
        /// <summary>
        /// True while the display coroutine runs; it sends new commands to the waiting list and
        /// makes Execute ignore repeat calls.
        /// </summary>
        private bool isExecutingGuideInfo;

        private List<GuideCommand> _guideInfoList = new List<GuideCommand>();
        /// <summary>
        /// Collects commands registered during display, because the coroutine iterates
        /// _guideInfoList with foreach and adding to it then would throw InvalidOperationException.
        /// </summary>
        private List<GuideCommand> _guideInfoListWaitingQueue = new List<GuideCommand>();

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The click handler is removed before closing, so the cover box stops calling
        /// ExeucuteNextGuideInfo once the popup is closed.
        /// </summary>
        public override void Close()
        {
            EnableCoverBoxClickEvent(false);

            base.Close();
        }

        public void SetMessage(string text)
        {
            if (messageText != null)
            {
                messageText.text = text;
            }
        }

        /// <summary>
        /// The vertical slot sets the group position and the left or right side sets the helper and
        /// text offsets. Middle positions change only the group and keep the earlier helper and
        /// text offsets, and other values change nothing.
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
                    default:
                        break;
                }
            }

            if (helperCharacter != null && messageText != null)
            {
                switch (position)
                {
                    case TutorialMessagePosition.TopLeft:
                    case TutorialMessagePosition.BottomLeft:
                        helperCharacter.transform.localPosition = HELPER_LEFT_POSITION;
                        messageText.transform.localPosition = TEXT_LEFT_POSITION;
                        break;
                    case TutorialMessagePosition.TopRight:
                    case TutorialMessagePosition.BottomRight:
                        helperCharacter.transform.localPosition = HELPER_RIGHT_POSITION;
                        messageText.transform.localPosition = TEXT_RIGHT_POSITION;
                        break;
                    default:
                        break;
                }
            }
        }

        public GameObject ShowMessage(string text, TutorialMessagePosition position)
        {
            SetPosition(position);
            SetMessage(text);
            // Clearing the cover box clicks before EnableCoverBoxClickEvent adds them again keeps
            // exactly one next-message handler, however many messages are shown.
            RemoveTutorialEvent(coverBox, TutorialEventType.OnClick);

            if (TutorialMessageGroup != null)
            {
                TutorialMessageGroup.gameObject.SetActive(true);
            }

            EnableCoverBoxClickEvent(true);
            return coverBox;
        }

        /// <summary>
        /// Attaches a handler on this component to srcObject's UIEventTrigger, adding the trigger
        /// if it is missing; returns true only for OnClick or OnPressingShort with a non-empty
        /// method name.
        /// </summary>
        public bool AddTutorialEvent(GameObject srcObject, TutorialEventType eventType, string methodName)
        {
            bool ret = false;

            if (srcObject != null && eventType != TutorialEventType.None && string.IsNullOrEmpty(methodName) == false)
            {
                UIEventTrigger et = srcObject.GetComponent<UIEventTrigger>();
                if (et == null)
                {
                    et = srcObject.AddComponent<UIEventTrigger>();
                }

                if (et != null)
                {
                    var buttonEvent = srcObject.GetComponent<UIButtonIDEx>();
                    if (buttonEvent != null)
                    {
                        // Every UIButtonIDEx event is switched off first and only the one matching
                        // the tutorial event is turned back on, so the object responds only to
                        // that gesture.
                        buttonEvent.EnableAllButtonEvents(false);
                    }

                    switch (eventType)
                    {
                        case TutorialEventType.OnClick:
                        {
                            // EventDelegate finds methodName on this object by name, so the target
                            // must be a method of this class with exactly that name.
                            EventDelegate ed = new EventDelegate(this, methodName);
                            et.onClick.Add(ed);

                            if (buttonEvent != null)
                            {
                                buttonEvent.EnableButtonEvent(ButtonEvent.ButtonEventType.OnClick, true);
                            }

                            ret = true;
                            break;
                        }
                        case TutorialEventType.OnPressingShort:
                        {
                            // OnPressingShort ignores methodName and always binds the fixed press
                            // and release handler names.
                            EventDelegate ed = new EventDelegate(this, "TriggerTutorialEventOnPressing");
                            et.onPress.Add(ed);
                            ed = new EventDelegate(this, "CancelTutorialEventOnPressing");
                            et.onRelease.Add(ed);

                            if (buttonEvent != null)
                            {
                                buttonEvent.EnableButtonEvent(ButtonEvent.ButtonEventType.OnPressing, true);
                            }

                            ret = true;
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Supports only OnClick and clears every click delegate on the trigger, not just the ones
        /// this class added; any other type returns false.
        /// </summary>
        private bool RemoveTutorialEvent(GameObject srcObject, TutorialEventType eventType)
        {
            if (srcObject != null)
            {
                UIEventTrigger et = srcObject.GetComponent<UIEventTrigger>();
                if (et != null)
                {
                    switch (eventType)
                    {
                        case TutorialEventType.OnClick:
                        {
                            et.onClick.Clear();
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        // 실행 가능한 event가 있는지 조회
        public bool HasExecutableEvent()
        {
            // Counts only _guideInfoList, so commands in the waiting list do not count.
            return _guideInfoList.Count > 0 ? true : false;
        }

        // 실행 할 이벤트를 가이드 매니저에 등록
        public bool RegisterGuideInfo(GuideCommand guide)
        {
            // Returns false for a null command, during a forced tutorial, or for an instant
            // tutorial whose Message is not an integer; every other command is accepted.
            if (guide == null || TutorialManager.Instance.IsForceProgressing)
                return false;

            if (guide.GuideCommandType == GuideCommandType.ExecuteInstantTutorial)
            {
                int tutCode = -1;
                try
                {
                    tutCode = int.Parse(guide.Message);
                }
                catch
                {
                    Debug.LogError("A Wrong instant tutorial code is found. : " + guide.Message);
                    return false;
                }

                // Instant tutorials skip the message queue and start at once, and the result of
                // ExecuteInstantTutorial is not checked.
                TutorialManager.Instance.ExecuteInstantTutorial(tutCode, false);
            }
            else
            {
                if (isExecutingGuideInfo == false)
                    _guideInfoList.Add(guide);
                else
                    _guideInfoListWaitingQueue.Add(guide);
            }

            return true;
        }

        // 이벤트 실행
        public void Execute()
        {
            if (isExecutingGuideInfo == true)
                return;

            // The coroutine is started by its name string, so renaming ExeucuteGuideInfo means
            // changing this literal as well.
            StartCoroutine("ExeucuteGuideInfo");
        }

        // 다음에 보여줄 메세지 보여주기
        private void ExeucuteNextGuideInfo()
        {
            waitingClick = false;
        }

        private IEnumerator ExeucuteGuideInfo()
        {
            isExecutingGuideInfo = true;
            // Waiting one frame lets commands registered in the same frame join through the
            // waiting list before display starts.
            yield return 0;

            while (_guideInfoList.Count + _guideInfoListWaitingQueue.Count > 0)
            {
                // 큐에 쌓아둔 정보 바로 실행
                if (_guideInfoListWaitingQueue.Count > 0)
                {
                    // Waiting commands are merged here, before the foreach begins, the only point
                    // where the main list can change without breaking the iteration.
                    _guideInfoList.AddRange(_guideInfoListWaitingQueue);
                    _guideInfoListWaitingQueue.Clear();
                }

                foreach (GuideCommand guide in _guideInfoList)
                {
                    if (guide == null)
                    {
                        continue;
                    }

                    // 메세지를 보여주고 대기
                    Open();

                    ShowMessage(guide.Message, TutorialMessagePosition.BottomRight);

                    waitingClick = true;

                    // Yields every frame until a cover box tap clears waitingClick; there is no
                    // timeout.
                    while (waitingClick)
                    {
                        yield return 0;
                    }
                }

                // The list is cleared after each pass, and the while condition repeats only if new
                // commands arrived during that pass.
                _guideInfoList.Clear();
            }

            isExecutingGuideInfo = false;
            Close();

            UserDataManager.Instance.Save(false);
        }

        /// <summary>
        /// Turns the cover box's next-message click handler on or off; turning it off also clears
        /// any other click delegates on the cover box.
        /// </summary>
        public void EnableCoverBoxClickEvent(bool enable)
        {
            if (enable)
            {
                AddTutorialEvent(coverBox, TutorialEventType.OnClick, "ExeucuteNextGuideInfo");
            }
            else
            {
                RemoveTutorialEvent(coverBox, TutorialEventType.OnClick);
            }
        }
    }
}
