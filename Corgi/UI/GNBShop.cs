/*
 * Animated widget that only sets its widget type to GNBShop before the base Awake; all behaviour
 * is inherited.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GNBShop : GNBAnimationWidget
    {
        public GNBShop()
        {
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GNBShop;
            base.Awake();
        }
    }
}
