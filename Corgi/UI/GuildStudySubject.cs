/*
 * Shows one guild benefit row: Init colours the level, name and effect labels by whether the
 * guild's level meets the benefit's requirement, then recolours and marks the row when
 * IsClearBenefit finds the benefit's code among the owned codes GuildManager returns.
 */
using UnityEngine;

using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class GuildStudySubject : MonoBehaviour
    {
        public GameObject applyObj;
        public UILabel level;
        public UILabel name;
        public UILabel effect;

        #region Event handler
        /// <summary>
        /// White when the guild level reaches requestGuildLevel, grey otherwise. Light blue, with
        /// applyObj shown, marks an owned benefit and overrides both. That override happens only
        /// when applyObj is assigned.
        /// </summary>
        public void Init(SpecGuildBenefit benefitInfo)
        {
            // The same guildLv format, filled with requestGuildLevel, is used in every branch.
            // Only the colour tag put in front of it changes.
            string text = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildLv");

            // Equal levels count as met, so a level 5 guild sees a level 5 benefit in white.
            if (GuildManager.Instance.MyGuildInfo.level >= benefitInfo.requestGuildLevel)
            {
                string levelString = CorgiString.Format(text, benefitInfo.requestGuildLevel);
                level.text = CorgiColor.BBC_COLOR_WHITE + levelString;
                name.text = CorgiColor.BBC_COLOR_WHITE + benefitInfo.name;
                effect.text = CorgiColor.BBC_COLOR_WHITE + benefitInfo.desc;
            }
            else
            {
                string levelString = CorgiString.Format(text, benefitInfo.requestGuildLevel);
                level.text = CorgiColor.BBC_COLOR_GREY + levelString;
                name.text = CorgiColor.BBC_COLOR_GREY + benefitInfo.name;
                effect.text = CorgiColor.BBC_COLOR_GREY + benefitInfo.desc;
            }


            if (applyObj != null)
            {
                // Hidden before the check so the marker shows only when this benefit's code is
                // owned, even if the object was active before.
                applyObj.SetActive(false);
                if (IsClearBenefit(benefitInfo.code))
                {
                    string levelString = CorgiString.Format(text, benefitInfo.requestGuildLevel);
                    level.text = CorgiColor.BBC_COLOR_LIGHT_BLUE + levelString;
                    name.text = CorgiColor.BBC_COLOR_LIGHT_BLUE + benefitInfo.name;
                    effect.text = CorgiColor.BBC_COLOR_LIGHT_BLUE + benefitInfo.desc;
                    applyObj.SetActive(true);
                }
            }

        }

        /// <summary>
        /// Linear search of the owned codes, which are fetched again on every call.
        /// </summary>
        bool IsClearBenefit(long code)
        {
            long[] benefitCodeList = GuildManager.Instance.GetMySpecGuildBenefitCodes();
            foreach (long benefitCode in benefitCodeList)
            {
                // Only an exact code match counts, and an empty list returns false.
                if (benefitCode == code)
                    return true;
            }
            return false;
        }
        #endregion

    }
}
