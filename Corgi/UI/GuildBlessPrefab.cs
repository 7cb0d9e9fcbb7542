namespace Corgi.UI
{
    using Corgi.GameLogic;
    using Corgi.Spec;
    using System;
    using UnityEngine;

    /// <summary>
    /// One blessing row with icon, description and remaining time.
    /// </summary>
    public class GuildBlessPrefab : MonoBehaviour
    {
        public UISprite BlessIcon;
        public UILabel Time;
        public UILabel Explain;

        public void SetBlessInfo(Blessing blessInfo, bool isGuildBless)
        {
            SpecGuildBlessingInfo specBlessingInfo = null;
            SpecBlessingInfo specEventBlessingInfo = null;
            DateTime blessDate = CorgiTime.ConvertToDatetime(blessInfo.timestamp);
            DateTime nowDate = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());

            // timestamp is taken as the end time and compared with now. When the hour part is
            // above zero only hours show, otherwise minutes: 2h 40m left reads "2h", 40m left
            // reads "40m".
            TimeSpan timeSpan = blessDate - nowDate;

            if (isGuildBless)
            {
                specBlessingInfo = GuildManager.Instance.GetSpecGuildBlessingInfo(blessInfo.code);
                UIAtlasManager.Instance.SetIconSprite(BlessIcon, specBlessingInfo.icon);
                Explain.text = specBlessingInfo.desc;

                if (timeSpan.Hours > 0)
                {
                    Time.text = timeSpan.Hours + "h";
                }
                else
                {
                    Time.text = timeSpan.Minutes + "m";
                }
            }
            else
            {
                // Event blessings read SpecBlessingInfo and put the yellow BBCode prefix on both
                // labels.
                specEventBlessingInfo = GuildManager.Instance.GetSpecBlessingInfo(blessInfo.code);
                UIAtlasManager.Instance.SetIconSprite(BlessIcon, specEventBlessingInfo.icon);
                Explain.text = CorgiColor.BBC_COLOR_YELLOW + specEventBlessingInfo.desc;

                if (timeSpan.Hours > 0)
                {
                    Time.text = CorgiString.Format("{0}{1}h", CorgiColor.BBC_COLOR_YELLOW, timeSpan.Hours);
                }
                else
                {
                    Time.text = CorgiString.Format("{0}{1}m", CorgiColor.BBC_COLOR_YELLOW, timeSpan.Minutes);
                }
            }
        }
    }
}
