/*
 * Fills a soul stone tooltip: the level label, the title, and one description label built as
 * colored text. The description starts with the main skill text at the current level. It then adds
 * a dash line for each sub-skill whose unlock level the stone has reached. Position setters let a
 * caller lay out the parts, and GetTotalHeight sums the name and description heights.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class SoulStoneToolTip : MonoBehaviour
    {
        public UILabel SoulStoneLevel;

        public GameObject SoulStoneBG;

        public UILabel SoulStoneName;

        public UILabel SoulStoneDesc;

        public void SetSoulStoneTooltip(SoulStoneItem soulStone)
        {
            if (SoulStoneLevel != null)
            {
                SoulStoneLevel.text = soulStone.CurLevel.ToString();
            }

            if (SoulStoneName != null)
            {
                SoulStoneName.text = soulStone.GetTooltipTitle();
            }

            SetSoulStoneSkills(soulStone);
        }

        private void SetSoulStoneSkills(SoulStoneItem item)
        {
            List<int> levelList = item.RequireLevelList;
            List<long> skillList = item.RequireSkillList;

            string text = string.Empty;

            text += CorgiColor.BBC_COLOR_YELLOW;
            text += item.GetTooltipDesc(0, item.CurLevel);
            text += "\n";

            // first skill is for main skill
            for (int i = 1; i < skillList.Count; i++)
            {
                if (item.CurLevel >= levelList[i])
                {
                    long skillCode = skillList[i];

                    SpecSkillInfo skillInfo = CorgiLogicHelper.GetSpecSkillInfo(skillCode);
                    if (null == skillInfo)
                    {
                        continue;
                    }

                    text += CorgiColor.BBC_COLOR_YELLOW;
                    text += " -  ";
                    text += skillInfo.desc;
                    text += "\n";
                }
            }

            SoulStoneDesc.text = text;
        }

        public void SetLevelPosition(Vector3 pos)
        {
            // The background and the level label always receive the same position, so they move
            // together.
            SoulStoneBG.transform.localPosition = pos;
            SoulStoneLevel.transform.localPosition = pos;
        }

        public void SetNamePosition(Vector3 pos)
        {
            SoulStoneName.transform.localPosition = pos;
        }

        public void SetDescPosition(Vector3 pos)
        {
            SoulStoneDesc.transform.localPosition = pos;
        }

        public int GetTotalHeight()
        {
            return SoulStoneName.height + SoulStoneDesc.height;
        }
    }
}
