/*
 * Shows an FP reward message built from an FP amount and a count, and runs the callback given to
 * Set after OK closes the dialog.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class FPRewardDialog : DialogBase
    {
        public delegate void OnDelegateOK();

        [SerializeField]
        private UILabel                             m_uiDesc                = null;

        private event OnDelegateOK                  OnEventOK               = null;
        
        public void Set(int i_nFP, int i_nCount, OnDelegateOK i_callback)
        {
            Title = GameDataString.GetString("UserFPReward");
            if (null != m_uiDesc)
            {
                m_uiDesc.text = CorgiString.Format(GameDataString.GetString("DialogTextUserFPReward"), i_nFP, i_nCount);
            }
            // Plain assignment, so each Set call replaces any earlier callback instead of adding
            // to it.
            OnEventOK = i_callback;
        }

        protected override void Awake()
        {
            // Any widget already registered under this type is unregistered before this instance
            // sets its type and runs base.Awake.
            ICorgiRegistableWidget oWidget = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.RewardFP);
            if (oWidget != null)
            {
                GamePhaseManager.Instance.UnregisterWidget(oWidget);
            }
            CorgiWidgetType = UIWidgetType.RewardFP;
            base.Awake();
        }

        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Closes first, then calls the callback if one was given.
        /// </summary>
        public void OnOK()
        {
            Close();
            if (OnEventOK != null)
            {
                OnEventOK();
            }
        }
    }
}
