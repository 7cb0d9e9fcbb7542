/*
 * One material panel per skill type on the combine screen. It lists the items a recipe needs,
 * compares them with the player's inventory stacks and tells SkillCombineStep1 whether the Next
 * button may be enabled. Init must run before the other members, because Reset, SetMaterialCount
 * and OnClick all call into the stored Step1. Clicking a panel whose materials are all on hand
 * marks it as the selected type.
 */
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Spec;


namespace Corgi.UI
{
        public class SkillCombineMaterial : MonoBehaviour
        {
                [SerializeField] public UILabel[] ItemValue;
                [SerializeField] public UISprite[] ItemSprite;
                [SerializeField] public GameObject SelectSprite;
                [SerializeField] public SkillType SkillType;

                /// <summary>
                /// True only when every listed material has enough stack; clicks are ignored while
                /// it is false.
                /// </summary>
                private bool IsPossible = false;

                private SkillCombineStep1 Step1 = null;
                private List<SysParam> ParamList = new List<SysParam>();

                private void OnDestroy()
                {
                        Step1 = null;
                }

                public void Init(SkillCombineStep1 step1)
                {
                        Step1 = step1;
                        Reset();
                }

                /// <summary>
                /// Each synthesisList entry is read as [item code, stack]. Only the code is used
                /// here, to pick the icon, and entries beyond the sprite array are skipped.
                /// </summary>
                public void InitItemSprite(NestedList<long> synthesisList)
                {
                        for (int i = 0; i < synthesisList.Count; i++)
                        {
                                List<long> template = synthesisList[i];
                                long code = template[0];
                                SpecItemInfo itemSpec = CorgiStaticData.Instance.GetData("itemInfo", code) as SpecItemInfo;
                                if (itemSpec != null && i < ItemSprite.Length)
                                        UIAtlasManager.Instance.SetIconSprite(ItemSprite[i], itemSpec.iconName);
                        }
                }

                /// <summary>
                /// Returns the panel to the no-grade state: no requirements, a hidden marker, '?'
                /// counts and the Next button disabled.
                /// </summary>
                public void Reset()
                {
                        ParamList.Clear();
                        Step1.ActiveNextButton(false);
                        SelectSprite.SetActive(false);

                        for (int i = 0; i < ItemValue.Length; ++i)
                        {
                                if (ItemValue[i] != null)
                                        ItemValue[i].text = "?";
                        }
                }

                /// <summary>
                /// Rebuilds the requirement list from [code, stack] pairs, truncating the stack to
                /// int, and immediately refreshes the counts.
                /// </summary>
                public void Set(NestedList<long> synthesisList)
                {
                        ParamList.Clear();

                        for (int i = 0; i < synthesisList.Count; i++)
                        {
                                List<long> template = synthesisList[i];
                                SysParam param = new SysParam();
                                param.itemCode = template[0];
                                param.itemStack = (int)template[1];
                                ParamList.Add(param);
                        }

                        SetMaterialCount();
                }

                public void ResetMaterial()
                {
                        // Unlike Reset, this loop has no null check, so every ItemValue entry must
                        // be assigned.
                        for (int i = 0; i < ItemValue.Length; ++i)
                        {
                                ItemValue[i].text = "0/0";
                        }
                }

                public void SetMaterialCount()
                {
                        ResetMaterial();

                        int haveValue;
                        int needValue;
                        string strValue = CorgiColor.BBC_COLOR_WHITE;

                        // An empty requirement list leaves this true.
                        IsPossible = true;
                        for (int i = 0; i < ParamList.Count; ++i)
                        {
                                if (ParamList[i] != null)
                                {
                                        long code = ParamList[i].itemCode;
                                        int count = ParamList[i].itemStack;

                                        haveValue = Player.Instance.GetInventoryItemStack(code);

                                        needValue = ParamList[i].itemStack;
                                        strValue = CorgiColor.BBC_COLOR_WHITE;
                                        // Example: 3 owned against 5 needed shows a light-red 3,
                                        // then a white /5, and blocks the combine.
                                        if (haveValue < needValue)
                                        {
                                                strValue = CorgiColor.BBC_COLOR_LIGHT_RED;
                                                IsPossible = false;
                                        }

                                        if (i < ItemValue.Length && ItemValue[i] != null)   //리스트의 수보다 참조되는 스프라이트/라벨 수가 적을때 방어 코드
                                        {
                                                ItemValue[i].text = CorgiString.Format("{0}{1}{2}{3}{4}", strValue, haveValue.ToString(), CorgiColor.BBC_COLOR_WHITE, "/", needValue.ToString());
                                        }
                                }
                        }

                        // Step1 may still force the button off when the player lacks enough
                        // lower-grade skills.
                        Step1.ActiveNextButton(IsPossible);
                }

                private void OnClick()
                {
                        if (!IsPossible)
                        {
                                return;
                        }

                        Step1.ActiveNextButton(true);
                        // SelectType clears every panel's marker, so this panel's marker is shown
                        // after it, leaving only one panel marked.
                        Step1.SelectType(SkillType);
                        SelectSprite.SetActive(true);
                }
        }

        /// <summary>
        /// Item code and required stack count for one material.
        /// </summary>
        public class SysParam
        {
                public long itemCode;
                public int itemStack;
        }
}
