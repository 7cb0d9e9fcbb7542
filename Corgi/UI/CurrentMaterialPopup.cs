/*
 * Shows the materials the player holds for scroll synthesis, split over tabs. SetMaterial matches
 * each synthesis entry to the stone item with the same skill type and refreshes every dust item.
 * SwitchTab shows one tab object and hides the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class CurrentMaterialPopup : DialogBase
    {
        public GameObject[] materialList;
        public int curTabIndex = 0;
        private List<Corgi.Spec.SpecScrollSynthesisInfo> specScrollList = new List<Corgi.Spec.SpecScrollSynthesisInfo>();
        public MaterialStoneItem[] Materials;
        public MaterialDustItem[] Dusts;

        protected override void Awake()
        {
            CorgiWidgetType = global::Corgi.UIWidgetType.MaterialPopup;
            base.Awake();
        }

        public void SetMaterial()
        {
            specScrollList = Corgi.GameLogic.CorgiLogicHelper.GetScrollSynthesisList(4);

            for (int i = 0; i < specScrollList.Count; i++)
            {
                // Only the first four Materials entries are compared, so the array needs at least
                // four; an entry whose type matches no skill type name is skipped.
                for (int j = 0; j < 4; j++)
                {
                    if (Materials[j].SkillType.ToString() == specScrollList[i].type)
                    {
                        Materials[j].SetItem(specScrollList[i].synthesisList);
                    }
                }
            }

            for (int i = 0; i < Dusts.Length; i++)
            {
                Dusts[i].SetDustItem();
            }
        }

        public void SwitchTab(int tabIndex)
        {
            // The same tab is already shown, so there is nothing to toggle.
            if (curTabIndex == tabIndex)
            {
                return;
            }

            materialList[curTabIndex].gameObject.SetActive(false);
            curTabIndex = tabIndex;
            materialList[curTabIndex].gameObject.SetActive(true);
        }
    }

}
