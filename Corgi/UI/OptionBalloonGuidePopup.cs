/*
 * Popup that tags itself as OptionBalloonGuidePopup before running the base balloon-guide setup.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class OptionBalloonGuidePopup : BalloonGuidePopup
    {
        protected override void Awake ()
        {
            CorgiWidgetType = global::Corgi.UIWidgetType.OptionBalloonGuidePopup;
            base.Awake();
        }
    }
}
