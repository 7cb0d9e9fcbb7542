/*
 * Debug overlay attached to a unit that shows its accumulated damage and heal and, for monsters,
 * one label per aggro entry, with the current target and friendly units marked. SetUnit binds the
 * unit and runs UpdateAggrowState once, which also sets the panel's visibility from the shared
 * static debugAggro flag. Instances register in the static aggroUIList so ResetAll can destroy
 * them together. For monsters, an input and a button let a tester remove a percentage of current
 * HP.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;
using Corgi.Spec;

public class AggroDebugUI : MonoBehaviour
{	
	public UILabel targetLabel;
	public UILabel totalDamageLabel;
	public UILabel totalHealLabel;	
	public List<UILabel> aggroStateLabelList = new List<UILabel>();	
	
	public UIInput inputDamageLabel;
	public UIButton buttonDamage;
	
	/// <summary>
	/// Shared by every instance; when false, or when the owner is dead, UpdateAggrowState sets the
	/// panel alpha to 0.
	/// </summary>
	public static bool debugAggro = false;
		
	private UIPanel ownPanel;	
	private IUnit ownerUnit;
	
	/// <summary>
	/// Filled by AttachAggrowDebugUI and emptied by ResetAll.
	/// </summary>
	public static List<AggroDebugUI> aggroUIList = new List<AggroDebugUI> ();
	
	// Use this for initialization
	void Awake ()
	{
		foreach (UILabel stateLabel in aggroStateLabelList)
		{
			stateLabel.text = string.Empty;
		}
		
		if(inputDamageLabel != null) {
			// Default damage percentage; the input and button stay hidden until SetUnit binds a
			// monster.
			inputDamageLabel.value = "10";
			inputDamageLabel.gameObject.SetActive(false);
		}
		
		if(buttonDamage != null)
			buttonDamage.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	private void UpdateAggrowState()
	{
		if(ownerUnit == null)
			return ;
		
		if(ownPanel == null)
		{
			ownPanel = gameObject.GetComponent<UIPanel>();
			if(ownPanel == null)
				return ;
		}
		
		ownPanel.alpha = (debugAggro == false) ? 0.0f : 1.0f;
		if(ownerUnit.IsAlive() == false)
		{
			ownPanel.alpha = 0.0f;
		}
		
		if(totalDamageLabel != null)
		{
			totalDamageLabel.text = CorgiString.Format ("{0}Damage[-] : [ff0000]{1}[-]", CorgiColor.BBC_COLOR_MUSTARD, ownerUnit.AccDamage);
		}
		
		if(totalHealLabel != null)
		{
			totalHealLabel.text = CorgiString.Format ("{0}Heal[-] : [ff0000]{1}[-]", CorgiColor.BBC_COLOR_GREEN, ownerUnit.AccHeal);
		}
		
		// Labels are cleared first so slots left over from a longer earlier list do not keep stale
		// entries.
		foreach (UILabel stateLabel in aggroStateLabelList)
		{
			stateLabel.text = string.Empty;
		}
		
		int labelIndex = 0;
		// Only monsters list aggro; each entry fills the next label in order, with '>' marking the
		// current AggroTarget and '[F]' marking friendly characters, and the bracketed colour tags
		// are NGUI markup.
		if(ownerUnit.UnitType == UnitType.Monster)
		{			
			foreach(UnitAggro aggroUnit in ownerUnit.AggroList)
			{				
				Corgi.GameLogic.Character charAggroUnit = aggroUnit.Unit as Corgi.GameLogic.Character;			
				string aggroState = string.Empty;
				
				if(charAggroUnit.IsFriend == false)
				{
					if(ownerUnit.AggroTarget == aggroUnit.Unit)				
						aggroState = CorgiString.Format ("[ff0000]>[-] {0} : [ff0000]{1}[-]", aggroUnit.Unit.Name, aggroUnit.Aggro);					
					else
						aggroState = CorgiString.Format ("{0} : [ff0000]{1}[-]", aggroUnit.Unit.Name, aggroUnit.Aggro);
				}
				else
				{
					if(ownerUnit.AggroTarget == aggroUnit.Unit)
						aggroState = CorgiString.Format ("[ff0000]>[F][-]{0} : [ff0000]{1}[-]", aggroUnit.Unit.Name, aggroUnit.Aggro);
					else
						aggroState = CorgiString.Format ("[ff0000][F][-]{0} : [ff0000]{1}[-]", aggroUnit.Unit.Name, aggroUnit.Aggro);
				}
				
				aggroStateLabelList[labelIndex].text = aggroState;
				++labelIndex;
			}			
		}	
	}
	
	public static void AttachAggrowDebugUI(IUnit unit, Transform ownerTransform)
	{
		GameObject goPrefab = null;		
		
		if(goPrefab != null)
		{			
			GameObject goAggrowDebugUI = Instantiate(goPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			
			goAggrowDebugUI.transform.parent = ownerTransform;
			
			if(unit.UnitType == UnitType.Monster)
			{
				goAggrowDebugUI.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
				goAggrowDebugUI.transform.localPosition = new Vector3(0.0f, 200.0f, 0.0f);
				goAggrowDebugUI.SetLayer(CorgiLayer.EffectLayer, true);
			}
			else
			{
				goAggrowDebugUI.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
				goAggrowDebugUI.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				goAggrowDebugUI.SetLayer(CorgiLayer.UILayer, true);				
			}
					
			AggroDebugUI aggroDebug = goAggrowDebugUI.GetComponent<AggroDebugUI>();			
			aggroDebug.SetUnit(unit);
			
			aggroUIList.Add(aggroDebug);
		}
	}
	
	public static void ResetAll()
	{
		foreach(AggroDebugUI aggroUI in aggroUIList)
		{
			// Entries whose object was already destroyed compare equal to null under Unity's
			// overloaded equality and are skipped.
			if(aggroUI == null)
				continue;
			
			Destroy(aggroUI.gameObject);
		}
		
		aggroUIList.Clear ();
	}
	
	public void SetUnit(IUnit unit)
	{
		ownerUnit = unit;
		
		UpdateAggrowState();
				
		// The HP debug controls are shown only for monsters.
		if(ownerUnit.UnitType == UnitType.Monster)
		{
			if(inputDamageLabel != null)
				inputDamageLabel.gameObject.SetActive(true);
			
			if(buttonDamage != null)
				buttonDamage.gameObject.SetActive(true);
		}
		else
		{
			if(inputDamageLabel != null)
				inputDamageLabel.gameObject.SetActive(false);
			
			if(buttonDamage != null)
				buttonDamage.gameObject.SetActive(false);
		}
	}
	
	public void OnClickSendDamageToMonster()
	{
		if(string.IsNullOrEmpty (inputDamageLabel.value))
			return ;
		
		// int.Parse throws on non-numeric text, so the input must hold digits only.
		int damagePercent = int.Parse (inputDamageLabel.value);
		if(ownerUnit != null && ownerUnit.IsAlive())
		{
			// The percentage applies to current HP, not maximum: with CurHP 500, input 10 gives 50
			// damage, while input 100 gives 500, which is clamped to 499 so the unit keeps 1 HP.
			int maxValue = ownerUnit.CurHP;
			float percentValue = damagePercent / 100.0f;
			int damageValue = (int)(maxValue * percentValue);
			
			if( damageValue >= maxValue)
				damageValue = maxValue - 1;
			
			ownerUnit.ChangeHP(-damageValue);
			
			CombatSceneManager combatScene = GamePhaseManager.Instance.GetSceneManager<CombatSceneManager>();
			if(combatScene != null)
			{				
				// Pushes the new HP to the combat scene's status display when a combat scene is
				// active.
				combatScene.UpdateUnitStatus(ownerUnit.UnitIndex, ownerUnit);
			}
			
			// Clearing the shared flag hides every overlay at its next UpdateAggrowState.
			debugAggro = false;
		}
	}
}
