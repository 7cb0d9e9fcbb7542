/*
 * Popup that only holds an Inspector-assigned notice label and adds no behavior.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class ChatingNoticePopup : PopupBase
    {
        [SerializeField]
        private UILabel m_lbNotice = null;
    }
}
