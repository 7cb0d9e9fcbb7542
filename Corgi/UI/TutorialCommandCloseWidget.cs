/*
 * Reads a widget type from the command's spec row at load time. When the tutorial runs the
 * command, it asks the game phase manager to close that widget.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// param0 must name a UIWidgetType. A parse failure or UI_NONE fails the load.
    /// </summary>
    public class TutorialCommandCloseWidget : TutorialCommand
    {
        #region Fields

        protected UIWidgetType _widgetType;
        #endregion


        public override bool Load(long code)
        {
            bool result = base.Load(code);

            // base.Load must succeed and set _spec before param0 can be read.
            if (result == false || _spec == null)
                return false;


            try
            {
                // Any exception thrown while parsing becomes a failed load instead of propagating
                // to the caller.
                _widgetType = (UIWidgetType)CorgiSpecHelper.ParseEnum(typeof(UIWidgetType), _spec.param0);
            }
            catch
            {
                return false;
            }

            // A parsed value of Undefined also fails the load, just like a parse error.
            return (_widgetType != UIWidgetType.Undefined);
        }


        public override void Execute(TutorialPopupType popupType)
        {
            Singleton<GamePhaseManager>.Instance.CloseWidget(_widgetType);
        }
    }
}
