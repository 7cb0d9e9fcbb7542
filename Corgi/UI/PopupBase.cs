/*
 * Base behaviour for NGUI popups whose visibility is the alpha of their own UIPanel: alpha 1
 * counts as open and alpha 0 as closed. Open and Close set that alpha, enable or disable the
 * component, send the guide event, run any reserved follow-up popup or callback once, and notify
 * attached observers. Popups flagged through SetCloseBasePopup also join a static list of open
 * popups, which GetTopDepthPopupBase sorts by camera and panel depth to find the one on top.
 * Camera and panel are looked up in Awake and again when needed, and Start brings the popup in
 * line with showOnStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class PopupBase : MonoBehaviour, ICorgiRegistableWidget
    {
        #region ICorgiRegistableWidget
        [SerializeField]
        protected UIWidgetType _uiWidgetType = UIWidgetType.Undefined;
        /// <summary>
        /// Write-once: a value is stored only while the type is still Undefined, so later different
        /// values are ignored. Subclasses set it before base.Awake so registration sees it.
        /// </summary>
        public UIWidgetType CorgiWidgetType
        {
            get { return _uiWidgetType; }
            set
            {
                if (_uiWidgetType == UIWidgetType.Undefined)
                {
                    _uiWidgetType = value;
                }
                else if (_uiWidgetType != value)
                {
                }
            }
        }
        #endregion ICorgiRegistableWidget

        [SerializeField]
        protected bool showOnStart = false;

        protected UIPanel ownUIPanel;

        // 닫는 중에 서로 연락해서 열어주는 기능.
        protected PopupBase _reservedPopup;
        protected OnCloseCallback _reservedCloseCallback;

        public delegate void OnCloseCallback();


        public virtual bool IsOpen
        {
            get
            {
                // Open means the panel alpha has reached 1 within float epsilon; a popup with no
                // panel always reads as closed.
                return null != ownUIPanel && ownUIPanel.alpha + float.Epsilon >= 1 ? true : false;
            }
            set
            {
                if (value)
                {
                    Open();
                }
                else
                {
                    Close();
                }
            }
        }

        public float Alpha
        {
            get
            {
                // -1 signals that no UIPanel was found.
                return null != ownUIPanel ? ownUIPanel.alpha : -1f;
            }
            set
            {
                if (null != ownUIPanel)
                {
                    ownUIPanel.alpha = value;
                }
            }
        }

        /// <summary>
        /// When false, Open skips the guide UIOpen event.
        /// </summary>
        protected bool _enabletriggerOpenEvent = true;
        public bool EnableTriggerOpenEvent
        {
            get { return _enabletriggerOpenEvent; }
            set { _enabletriggerOpenEvent = value; }
        }

        // 나중에 닫겨지는 PopupWidget 에서 특정 팝업을 열어줘야되는 경우 사용(Notice, System All Use ..)
        public PopupBase ReservedPopup
        {
            set { _reservedPopup = value; }
        }

        // 나중에 닫겨지는 PopupWidget 에서 실행 시켜줘야되는 콜백.(Notice List, Detail)
        public OnCloseCallback ReservedCloseCallback
        {
            set { _reservedCloseCallback = value; }
        }

        public virtual void OnPreLoadComplete()
        {
        }

        /// <summary>
        /// Only popups with a widget type are registered with GamePhaseManager.
        /// </summary>
        protected virtual void Awake()
        {

            GetOwnUICamera();
            GetOwnUIPanel();

            if (_uiWidgetType != UIWidgetType.Undefined)
            {
                Singleton<GamePhaseManager>.Instance.RegisterWidget(this);
            }
        }

        /// <summary>
        /// Keeps the static open list from holding destroyed popups.
        /// </summary>
        void OnDestroy()
        {
            ms_listOpenedPopupBase.Remove(this);
        }

        public virtual void OnClickEscape()
        {
            Close();
        }

        /// <summary>
        /// Only popups with this flag take part in the static open list. The sort flag marks that
        /// list as needing a re-sort.
        /// </summary>
        private bool m_closeBasePopup = false;
        private static List<PopupBase> ms_listOpenedPopupBase = new List<PopupBase>();
        private static bool m_isOpenedPopupBaseSort = false;

        protected void SetCloseBasePopup(bool i_bFlag)
        {
            m_closeBasePopup = i_bFlag;
        }

        private Camera m_ownerCamara;

        protected List<IPopupOpenObserver> _popupOpenObserverList = new List<IPopupOpenObserver>();
        /// <summary>
        /// Duplicates are ignored, so an observer is notified once per change.
        /// </summary>
        public void Attach(IPopupOpenObserver observer)
        {
            if (_popupOpenObserverList.IndexOf(observer) == -1)
            {
                _popupOpenObserverList.Add(observer);
            }
        }

        public void Detach(IPopupOpenObserver observer)
        {
            if (_popupOpenObserverList.IndexOf(observer) != -1)
            {
                _popupOpenObserverList.Remove(observer);
            }
        }

        protected void GetOwnUICamera()
        {
            // Finds the camera that renders this object's layer; its depth is used when sorting
            // open popups.
            m_ownerCamara = NGUITools.FindCameraForLayer(this.gameObject.layer);
            if (null == m_ownerCamara)
            {
                Debug.LogWarning("PopupBase class should be used with an Camera. : " + this,
                    this);
            }
        }

        protected void GetOwnUIPanel()
        {
            if (ownUIPanel != null)
            {
                return;
            }

            ownUIPanel = transform.GetComponent<UIPanel>();
            if (ownUIPanel == null)
            {
                Debug.LogError("PopupBase class should be used with an UIPanel component. : " + this,
                    this);
            }
        }

        /// <summary>
        /// Open and Close also rewrite showOnStart, so it tracks the last requested state.
        /// </summary>
        protected virtual void Start()
        {
            if (showOnStart != IsOpen)
            {
                IsOpen = showOnStart;
            }
        }

        public virtual void Toggle()
        {
            GetOwnUIPanel();

            // IsOpen is read from alpha, so toggling a half-faded popup opens it.
            IsOpen = !IsOpen;
        }

        public virtual void Open()
        {
            this.enabled = true;
            GetOwnUICamera();

            if (ownUIPanel == null)
            {
                GetOwnUIPanel();
            }

            if (ownUIPanel != null)
            {
                showOnStart = true;
                Alpha = 1f;

                // The guide event is sent only when triggering is enabled and the popup has a
                // widget type.
                if (_enabletriggerOpenEvent)
                {
                    if (CorgiWidgetType != UIWidgetType.Undefined)
                    {
                        Singleton<GuideManager>.Instance.DispatchGuideEvent(GuideEventType.UIOpen, CorgiWidgetType.ToString());
                    }
                }
            }

            // A newly added popup marks the list unsorted. Removals in Close keep the existing
            // order, so they need no re-sort.
            if (m_closeBasePopup)
            {
                if (!ms_listOpenedPopupBase.Contains(this))
                {
                    ms_listOpenedPopupBase.Add(this);
                    m_isOpenedPopupBaseSort = true;
                }
            }

            Notify(true);
        }

        public virtual void Close()
        {
            if (m_closeBasePopup)
            {
                ms_listOpenedPopupBase.Remove(this);
            }

            if (ownUIPanel == null)
            {
                GetOwnUIPanel();
            }

            if (ownUIPanel != null)
            {
                showOnStart = false;
                Alpha = 0;
            }

            // The reserved popup opens and the callback runs after this popup's alpha drops to 0.
            // Each is cleared, so it fires only on this one close.
            if (_reservedPopup != null)
            {
                _reservedPopup.Open();
                _reservedPopup = null;
            }

            if (_reservedCloseCallback != null)
            {
                _reservedCloseCallback();
                _reservedCloseCallback = null;
            }

            Notify(false);

            // Disabled last, after observers have been told.
            this.enabled = false;
        }

        protected void Notify(bool isOpened)
        {
            if (_popupOpenObserverList == null) { return; }

            foreach (IPopupOpenObserver popupObserver in _popupOpenObserverList)
            {
                if(popupObserver != null)
                    popupObserver.OnUpdatePopupOpen(isOpened);
            }
        }

        #region Alpha Control

        /// <summary>
        /// Cancels any running tween on this object, then fades from the current alpha to 1 and
        /// calls Open at the end, so the open events fire once the fade completes.
        /// </summary>
        public void OpenAlpha(float duration)
        {
            if (null == ownUIPanel) { return; }

            LeanTween.cancel(gameObject);
            LeanTween.value(gameObject, SetAlpha, Alpha, 1, duration).setOnComplete(Open);
        }

        /// <summary>
        /// Same as OpenAlpha, fading to 0 and calling Close when done.
        /// </summary>
        public void CloseAlpha(float duration)
        {
            if (null == ownUIPanel) { return; }

            LeanTween.cancel(gameObject);
            LeanTween.value(gameObject, SetAlpha, Alpha, 0, duration).setOnComplete(Close);
        }

        public void SetAlpha(float alpha)
        {
            Alpha = alpha;
        }

        #endregion Alpha Control

        /// <summary>
        /// Open PopupWidget after delay
        /// </summary>
        public void DelayedOpen(float delay)
        {
            // Cancelling a pending Close keeps an earlier DelayedClose from hiding the popup after
            // it opens.
            Invoke("Open", delay);
            CancelInvoke("Close");
        }

        /// <summary>
        /// Close PopupWidget after delay
        /// </summary>
        public void DelayedClose(float delay)
        {
            Invoke("Close", delay);
        }

        /// <summary>
        /// Orders higher camera depth first, then, on a tie or a missing camera, higher panel depth
        /// first; 0 means no order. Example: camera depths 2 and 1 give -1, so a sorts before b.
        /// </summary>
        public static int OnComparisonByDepth(PopupBase a, PopupBase b)
        {
            if (null != a.m_ownerCamara && null != b.m_ownerCamara)
            {
                if (a.m_ownerCamara.depth > b.m_ownerCamara.depth)
                {
                    return -1;
                }
                else if (a.m_ownerCamara.depth < b.m_ownerCamara.depth)
                {
                    return 1;
                }
            }

            if (null != a.ownUIPanel && null != b.ownUIPanel)
            {
                if (a.ownUIPanel.depth > b.ownUIPanel.depth)
                {
                    return -1;
                }
                else if (a.ownUIPanel.depth < b.ownUIPanel.depth)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Depth 계산 후 가장 위에 열려있는 PopupWidget 을 리턴.
        /// </summary>
        public static PopupBase GetTopDepthPopupBase()
        {
            if (ms_listOpenedPopupBase.Count <= 0)
            {
                return null;
            }

            // Sorting happens only when more than one popup is listed and one was added since the
            // last sort.
            if (ms_listOpenedPopupBase.Count > 1 && m_isOpenedPopupBaseSort)
            {
                ms_listOpenedPopupBase.Sort(OnComparisonByDepth);
                m_isOpenedPopupBaseSort = false;
            }

            // The first non-null entry is the top one.
            foreach (PopupBase popupBase in ms_listOpenedPopupBase)
            {
                if (null != popupBase)
                {
                    return popupBase;
                }
            }

            return null;
        }

        /// <summary>
        /// 열고 있는 PopupBase를 제거함.
        /// </summary>
        public static void ClearOpenedPopupBase()
        {
            ms_listOpenedPopupBase.Clear();
        }
    }
}
