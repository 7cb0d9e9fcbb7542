/*
 * Shows progress inside the current additional level as a bar fill and a whole-number percent
 * label. Exp is cumulative, and each level's grinding info holds the threshold for that level.
 * Progress is exp minus the previous level's threshold, divided by this level's threshold minus
 * the previous one. Set stores the level and exp it is given, and GetCurrentEarningEssenceCount
 * later reads the stored level.
 */
using System;
using UnityEngine;

namespace Corgi.UI
{
    public class AdditionalLevelExpBar : MonoBehaviour
    {
        [SerializeField] protected UILabel titleLabel;
        [SerializeField] protected UISprite expBarSprite;
        [SerializeField] protected UILabel expLabel;

        protected int _additionalLevel;
        protected int _additionalExp;

        public static float GetPartialExp(int additionalLevel, int additionalExp)
        {
            // The result stays 0 when the previous level's info is missing.
            float partialExp = 0;

            var alInfo = Corgi.GameLogic.CorgiLogicHelper.GetAdditionalGrindingInfo(additionalLevel);
            if (alInfo == null)
            {
                return 0.0f;
            }

            int prevAdditionalLevel = additionalLevel - 1;
            if (prevAdditionalLevel < 0)
            {
                // Level 0 has no previous threshold, so the whole cumulative exp counts as
                // progress.
                partialExp = additionalExp;
            }
            else
            {
                var prevAlInfo = Corgi.GameLogic.CorgiLogicHelper.GetAdditionalGrindingInfo(prevAdditionalLevel);
                if (prevAlInfo != null)
                {
                    // Example: previous threshold 200 and exp 350 give 150. Exp below the previous
                    // threshold goes negative and is clamped to 0 below.
                    partialExp = (float)additionalExp - (float)prevAlInfo.exp;
                }
            }

            return Math.Max(partialExp, 0);
        }

        public static float GetPartialMaxExp(int additionalLevel)
        {
            float partialExp = 0;

            var alInfo = Corgi.GameLogic.CorgiLogicHelper.GetAdditionalGrindingInfo(additionalLevel);
            if (alInfo == null)
            {
                // Returning 1 instead of 0 keeps GetExpPercent from dividing by zero when the
                // level is unknown.
                return 1.0f;
            }

            int prevAdditionalLevel = additionalLevel - 1;
            if (prevAdditionalLevel < 0)
            {
                partialExp = alInfo.exp;
            }
            else
            {
                var prevAlInfo = Corgi.GameLogic.CorgiLogicHelper.GetAdditionalGrindingInfo(prevAdditionalLevel);
                if (prevAlInfo != null)
                {
                    partialExp = (float)alInfo.exp - (float)prevAlInfo.exp;
                }
            }

            // Clamped to at least 1, so equal or inverted thresholds still give a usable divisor.
            return Math.Max(partialExp, 1);
        }

        public static float GetExpPercent(int additionalLevel, int additionalExp)
        {
            float partialExp = GetPartialExp(additionalLevel, additionalExp);
            float maxPartialExp = GetPartialMaxExp(additionalLevel);

            // Example: thresholds 200 and 500 with exp 350 give 150 / 300 = 0.5. The result is not
            // capped at 1 when exp passes this level's threshold.
            return partialExp / maxPartialExp;
        }

        public void Set(int additionalLevel, int additionalExp)
        {
            _additionalLevel = additionalLevel;
            _additionalExp = additionalExp;

            // A negative level is stored but leaves the title, bar and label showing their
            // previous values.
            if (additionalLevel < 0)
            {
                return;
            }

            SetTitleLabel(additionalLevel);

            float percent = GetExpPercent(additionalLevel, additionalExp);

            if (expBarSprite != null)
            {
                expBarSprite.fillAmount = percent;
            }

            if (expLabel != null)
            {
                // The p0 format shows the fraction as a percent with no decimals, so 0.5 shows as
                // 50 percent.
                expLabel.text = CorgiString.Format("{0:p0}", percent);
            }
        }

        public void SetVisible(bool visible)
        {
            this.gameObject.SetActive(visible);
        }

        /// <summary>
        /// Uses the level from the last Set call and returns 0 when that level has no grinding
        /// info.
        /// </summary>
        public int GetCurrentEarningEssenceCount()
        {
            var alInfo = Corgi.GameLogic.CorgiLogicHelper.GetAdditionalGrindingInfo(_additionalLevel);
            if (alInfo != null)
            {
                return alInfo.earningEssence;
            }

            return 0;
        }

        void SetTitleLabel(int alevel)
        {
            if (titleLabel != null)
            {
                string prefix = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "alvText");
                titleLabel.text = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_LIGHT_GREEN,
                                                            CorgiString.Format("{0}. {1}", prefix, alevel));
            }
        }
    }
}
