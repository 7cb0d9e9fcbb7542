/*
 * Extends the base icon with indicators for a continuous skill effect: a buff or debuff type
 * sprite, a stack count, the remaining duration and a dispel marker. Each setter checks its
 * optional child for null, so an icon that lacks some of these children still works. Clear sets
 * every part back to its empty state. SetAlpha fades the extra sprites together with the base
 * ones.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class ContinousIcon : Icon
    {
        public UISprite continousTypeSprite;
        public ContinousStackIndicator stackIndicator;
        public ContinousDurationIndicator durationIndicator;
        public UISprite continousDispelIndicator;

        /// <summary>
        /// Write-only. Debuff and Buff get their combat sprites, and any other value, such as None,
        /// blanks the sprite with the null sprite name.
        /// </summary>
        public SkillContinuousType ContinousType
        {
            set
            {
                if (continousTypeSprite != null)
                {
                    switch (value)
                    {
                        case SkillContinuousType.Debuff:
                            continousTypeSprite.spriteName = CorgiConst.COMBAT_DEBUFF;
                            break;
                        case SkillContinuousType.Buff:
                            continousTypeSprite.spriteName = CorgiConst.COMBAT_BUFF;
                            break;
                        default:
                            continousTypeSprite.spriteName = CorgiConst.NULL_SPRITE;
                            break;
                    }
                }
            }
        }

        public int Duration
        {
            set { if (durationIndicator != null) durationIndicator.Duration = value; }
        }               

        /// <summary>
        /// Calls the base first so the icon and background fade along with the type sprite and
        /// dispel marker; the stack and duration indicators are not touched here.
        /// </summary>
        public override void SetAlpha(float alpha)
        {
            base.SetAlpha(alpha);
            if (continousTypeSprite != null)
            {
                continousTypeSprite.alpha = alpha;
            }
            if (continousDispelIndicator != null)
            {
                continousDispelIndicator.alpha = alpha;
            }
        }

        public void SetStack(int stack)
        {
            if (stackIndicator != null)
                stackIndicator.Stack = stack;
        }

        /// <summary>
        /// The marker only shows when the effect cannot be dispelled. Buff picks the buff sprite,
        /// and every other type, including None, falls to the debuff sprite.
        /// </summary>
        public void SetCanDispel(SkillContinuousType continousType, bool canDispel)
        {
            if (continousDispelIndicator != null)
            {
                if (!canDispel)
                {
                    switch (continousType)
                    {
                        case SkillContinuousType.Buff:
                            continousDispelIndicator.spriteName = CorgiConst.BUFF_CAN_NOT_DISPEL;
                            break;
                        default:
                            continousDispelIndicator.spriteName = CorgiConst.DEBUFF_CAN_NOT_DISPEL;
                            break;
                    }
                }
                else
                {
                    continousDispelIndicator.spriteName = CorgiConst.NULL_SPRITE;
                }
            }
        }

        public void Clear()
        {
            SetIcon(null);
            ContinousType = SkillContinuousType.None;
            Duration = 0;
            SetStack(0);
            SetCanDispel(SkillContinuousType.None, true);
        }
    }
}
