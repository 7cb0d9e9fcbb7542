/*
 * Hides a background sprite and a count label when the component wakes, so neither shows until
 * other code turns them on.
 */
using UnityEngine;

using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class AchievementPushIcon : MonoBehaviour
    {
        public UISprite spriteIconBg;
        public UILabel labelPushCount;

        void Awake()
        {
            spriteIconBg.enabled = false;
            labelPushCount.enabled = false;
        }

        public void UpdatePushIcon()
        {
        }
    }
} // namespace
