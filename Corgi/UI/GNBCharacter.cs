/*
 * Animated widget that only sets its widget type to GNBCharacter before the base Awake; all other
 * behaviour is inherited.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GNBCharacter : GNBAnimationWidget
    {
        public GNBCharacter()
        {
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GNBCharacter;
            base.Awake();
        }
    }
}
