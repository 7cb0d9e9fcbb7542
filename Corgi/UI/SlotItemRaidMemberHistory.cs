/*
 * Fills one row of a raid's member damage ranking. It shows a rank icon for the top ranks and the
 * name with join count, greyed for anyone but the local user. It also shows the damage and a bar
 * filled by damage over total boss HP. When that share beats the reward threshold, the bar turns
 * green and the percent text white.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
	public class SlotItemRaidMemberHistory : MonoBehaviour 
	{
		public UISprite spriteRankIcon;
		public UISprite spriteDamageBar;
		
		public UILabel labelPlayerName;
		public UILabel labelDamage;
		public UILabel labelDamagePercent;
		
		public void SetRaidMemeberInfo(int rank, int maxDamage, int totalMonsterHP, int rewardDamagePercent, RaidMember raidMember)
		{
			if (raidMember == null)
				return;
			
			// Ranks below 4 use sprite "ui_raid_rank{rank}", e.g. rank 2 gives ui_raid_rank2;
			// other ranks hide the icon.
			if (rank < 4)
			{
				spriteRankIcon.enabled = true;
				spriteRankIcon.spriteName = CorgiString.Format("ui_raid_rank{0}", rank);
			}
			else
			{
				spriteRankIcon.enabled = false;
			}
			
			if (raidMember.userId == CorgiUserInfo.Instance.userId)
			{
				labelPlayerName.text = CorgiString.Format("{0} ({1})", raidMember.nickname, raidMember.joinCount);
			}
			else
			{
				// Other players' names are wrapped in a grey color tag.
				labelPlayerName.text = CorgiString.Format("[999999]{0} ({1})[-]", raidMember.nickname, raidMember.joinCount);
			}
			
			if (raidMember.damage > 0)
			{
				labelDamage.text = "-" + raidMember.damage;
			}
			else
			{
				labelDamage.text = "0";
			}
			
			float fillAmount = (float)raidMember.damage / (float)totalMonsterHP;
			spriteDamageBar.fillAmount = fillAmount;
			
			string color = null;
			
			// The threshold is a percent and the test is strict: 300 damage of 1000 HP with a
			// threshold of 30 gets no highlight.
			bool apply_awards = ((fillAmount * 100) > rewardDamagePercent);
			if (apply_awards)
			{
				spriteDamageBar.color = new Color(0.62f, 1.0f, 0.18f);
				color = CorgiColor.BBC_COLOR_WHITE;
			}
			else
			{
				spriteDamageBar.color = new Color(1.0f, 1.0f, 1.0f);
				color = CorgiColor.BBC_COLOR_SEMI_LIGHT_GREY;
			}
			
			if (labelDamagePercent != null)
			{
				string value = GetDamagePercentText(raidMember.damage, totalMonsterHP);
				labelDamagePercent.text = CorgiColor.GetColoredText(color, value);
			}
		}

		private string GetDamagePercentText(int damage, int totalHP)
		{
			float damagePercent = 0.0f;
			// Zero damage or zero total HP gives 0.
			if (totalHP != 0 && damage != 0)
			{
				damagePercent = ((float)damage / (float)totalHP);
				Debug.LogWarning("damagePercent : " + (100f * damage / totalHP));
			}
			
			//- 방어적으로...
			damagePercent = Mathf.Min(Mathf.Max(damagePercent, 0.0f), 1.0f); 
			
			// After the clamp to 0–1, damage above total HP shows 100%; the p1 format scales by
			// 100 with one decimal, so 0.1234 shows about 12.3%.
			return string.Format("{0:p1}", damagePercent);
		}
	}
}
