/*
 * Fills one page of six GuildStudySubject slots. Benefits the guild already owns are listed first,
 * followed by the rest, each group keeping the order of the full code list. The page shows the six
 * entries that start at startIndex times six.
 */
using UnityEngine;

using System.Collections.Generic;

using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class GuildStudySubjectPage : MonoBehaviour
    {
        public GuildStudySubject[] subjectList = new GuildStudySubject[6];

        #region Event handler
        public void SetGuildStudyList(int startIndex)
        {
            long[] guildBenefitCodeList = GuildManager.Instance.GetSpecGuildBenefitCodes();
            long[] myBenefitCodeList = GuildManager.Instance.GetMySpecGuildBenefitCodes();

            //길드스터디를 정렬하자.
            List<long> sortList = new List<long>();
            // First pass collects the codes that appear in both lists, which are the benefits
            // already owned.
            for (int i = 0; i < guildBenefitCodeList.Length; i++)
            {
                for (int j = 0; j < myBenefitCodeList.Length; j++)
                {
                    if (guildBenefitCodeList[i] == myBenefitCodeList[j])
                    {
                        sortList.Add(guildBenefitCodeList[i]);
                    }
                }
            }

            bool isSkip = false;

            // Second pass appends every code that has no match in the owned list.
            for (int i = 0; i < guildBenefitCodeList.Length; i++)
            {
                isSkip = false;
                for (int j = 0; j < myBenefitCodeList.Length; j++)
                {
                    if (guildBenefitCodeList[i] == myBenefitCodeList[j])
                    {
                        isSkip = true;
                    }
                }
                if (!isSkip)
                    sortList.Add(guildBenefitCodeList[i]);
            }

            SpecGuildBenefit benefitInfo = null;
            // Slot i shows entry startIndex*6+i of the sorted list, so page 1, slot 2 shows entry
            // 8. Slots past the end of the list are hidden.
            for (int i = 0; i < subjectList.Length; i++)
            {
                if (startIndex*6 + i >= guildBenefitCodeList.Length)
                {
                    subjectList[i].gameObject.SetActive(false);
                }
                else
                {
                    benefitInfo = GuildManager.Instance.GetSpecGuildBenefit(sortList[startIndex * 6 + i]);
                    subjectList[i].Init(benefitInfo);
                }
            }//end for
        }
#endregion
    }
}
