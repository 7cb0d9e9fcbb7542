/*
 * Fills one row of a raid damage ranking. Ranks below 4 get a rank icon, and the player name is
 * shown with the join count, greyed for every player but the local one. The damage bar fills by
 * damage over the monster's total HP. When that share exceeds rewardDamagePercent, the bar turns
 * green and the percent text white. The percent label is computed separately, with zero guards and
 * a clamp.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GuildRaidMemberHistory : MonoBehaviour
    {
        public UISprite spriteRankIcon;
        
        public UISprite spriteDamageBar;
        public UISprite spriteDamageBar2;

        public UILabel labelPlayerName;
        public UILabel labelDamage;
        public UILabel labelDamagePercent;

        // =======================================================================
        // function                                                     
        // =======================================================================

        public void SetRaidMemeberInfo(int rank, int maxDamage, int totalMonsterHP, int rewardDamagePercent, Corgi.GameLogic.RaidMember raidMember)
        {
            if (raidMember == null) { return; }

            if (rank < 4)
            {
                spriteRankIcon.enabled = true;
                // For example, rank 2 gives the sprite name "ui_raid_rank2".
                spriteRankIcon.spriteName = CorgiString.Format("ui_raid_rank{0}", rank);
            }
            else
            {
                spriteRankIcon.enabled = false;
            }

            if(raidMember.userId == Singleton<CorgiUserInfo>.Instance.userId)
            {
                labelPlayerName.text = CorgiString.Format("{0} ({1})", raidMember.nickname, raidMember.joinCount);
            }
            else
            {
                // Other players' names are wrapped in NGUI color tags, so they are greyed.
                labelPlayerName.text = CorgiString.Format("[999999]{0} ({1})[-]", raidMember.nickname, raidMember.joinCount);
            }


            if (raidMember.damage > 0)
            {
                // Damage is shown as a negative number, and zero or less as "0".
                labelDamage.text = "-" + raidMember.damage.ToString();
            }
            else
            {
                labelDamage.text = "0";
            }


            float percent = (raidMember.damage / (float)totalMonsterHP);

            spriteDamageBar.fillAmount = percent;

            string colorCode = null;

            // The comparison is strict. For example, damage 1500 against 10000 HP gives 15, which
            // beats a threshold of 10, but exactly 10 percent against a threshold of 10 earns no
            // reward color.
            bool isGetRewardByDamange = (percent * 100 > rewardDamagePercent) ? true : false;
            if(isGetRewardByDamange)
            {
                spriteDamageBar.color = new Color(158.0f/255.0f, 1.0f, 46.0f/255.0f);
                colorCode = CorgiColor.BBC_COLOR_WHITE;
            }
            else
            {
                spriteDamageBar.color = new Color(1.0f, 1.0f, 1.0f);
                colorCode = CorgiColor.BBC_COLOR_SEMI_LIGHT_GREY;
            }

            if (labelDamagePercent != null)
            {
                string percentText = GetDamagePercentText(raidMember.damage, totalMonsterHP);
                labelDamagePercent.text = CorgiColor.GetColoredText(colorCode, percentText);
            }
        }

        /// <summary>
        /// Returns 0 when either value is zero and clamps the ratio to 0..1, so damage 1500 against
        /// 10000 HP shows as 15.0 percent with one decimal place.
        /// </summary>
        string GetDamagePercentText(int damage, int totalHP)
        {
            float ratio = 0;
            if (totalHP != 0 && damage != 0)
            {
                ratio = (damage / (float)totalHP);
                Debug.LogWarning("damagePercent : "+ (100f * damage / totalHP));
            }

            ratio = Mathf.Min(Mathf.Max(ratio, 0.0f), 1.0f);

            return string.Format("{0:p1}", ratio);
        }
    }
}
