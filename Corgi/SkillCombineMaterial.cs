/*
 * Shows one skill type's combine materials as owned/needed counts and lets the player pick that
 * type if every material is covered. Step1 fills it through Set and reads the outcome through
 * ActiveNextButton.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.StaticTable;
using Corgi;
using Corgi.Protocol;
using Corgi.UI;
using Corgi.GameLogic;

public class SkillCombineMaterial : MonoBehaviour 
{
	private SkillCombineStep1 Step1;

	public UILabel[] ItemValue;
	public UISprite[] ItemSprite;

	List<SysParam> ParamList = new List<SysParam>();
	public GameObject SelectSprite;

	public SkillType SkillType;
	private bool IsPossible = false;

	public void Init(SkillCombineStep1 step1)
	{
		Step1 = step1;
		// Reset calls back into Step1, so Step1 must be assigned first.
		Reset();
	}

	public void Reset ()
	{
		ParamList.Clear();
		Step1.ActiveNextButton(false);
		SelectSprite.SetActive(false);
		for(int cnt = 0; cnt < ItemValue.Length; cnt++)
		{
			ItemValue[cnt].text = "?";

		}
	}

	public void Set(NestedList<long> synthesisList)
	{
		ParamList.Clear();

		for (int i = 0; i < synthesisList.Count; i++ )
		{
			// Each entry is read as [item code, required count], and the count is narrowed to int.
			List<long> cost = synthesisList[i];
			SysParam data = new SysParam();
			data.itemCode = cost[0];
			data.itemStack = (int)cost[1];
			ParamList.Add(data);
		}
		SetMaterialCount();
	}
	
	public void ResetMaterial()
	{
		for (int i = 0; i < ItemValue.Length; i++ )
		{
			ItemValue[i].text = "0/0";
		}
	}
	
	public void SetMaterialCount()
	{
		ResetMaterial();
		int hasItemCount;
		int needItemCount;
		string color = CorgiColor.BBC_COLOR_WHITE;
		
		IsPossible = true;

		// Labels are matched to materials by index. With no materials, IsPossible stays true.
		for (int i = 0; i < ParamList.Count; i++ )
		{
			hasItemCount = Singleton<Player>.Instance.GetInventoryItemStack(ParamList[i].itemCode);	
			needItemCount = ParamList[i].itemStack;	
			color = CorgiColor.BBC_COLOR_WHITE;
			if(hasItemCount < needItemCount)
			{
				color = CorgiColor.BBC_COLOR_LIGHT_RED;
				IsPossible = false;
			}
			ItemValue[i].text = CorgiString.Format("{0}{1}{2}{3}{4}", color, hasItemCount.ToString(), CorgiColor.BBC_COLOR_WHITE, "/", needItemCount.ToString());
		}
		Step1.ActiveNextButton(IsPossible);
	}

	void OnClick()
	{
		if(!IsPossible)
			return;
		
		// SelectType hides every material's highlight, so this material's highlight is shown after
		// that call.
		Step1.ActiveNextButton(true);
		Step1.SelectType(SkillType);
		SelectSprite.SetActive(true);
	}
}

public class SysParam
{
	public long itemCode;
	public int itemStack;
}
