/*
 * Relic button panel for the combat scene. It fills up to four icon slots from the party's relic
 * skills, dims itself when no relic can be used this turn, and toggles the owner's relic mode on
 * click. Awake hides the close sprite, every icon and the panel itself. ShowRelicUI first empties
 * every icon, then fills slot p from the character whose UnitIndex is p, then re-checks usability.
 * The click handler toggles relic mode only after Init has supplied an owner.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using System.Runtime.CompilerServices;
using UnityEngine;
using Corgi.GameLogic;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class CombatRelicSwitchPanel : MonoBehaviour
	{
		CombatSceneManager _owner;

		public UISprite spriteClose;

		public List<CombatRelicStateIcon> relicIconList=new List<CombatRelicStateIcon>();

		void Awake()
		{
			if(spriteClose!=null)
			{
				spriteClose.gameObject.SetActive(false);
			}

			foreach(CombatRelicStateIcon icon in relicIconList)
            {
				icon.gameObject.SetActive(false);
            }

			gameObject.SetActive(false);
		}

		void Start () {
		
		}

		public void Init(CombatSceneManager owner)
		{
			_owner = owner;
		}

		public  void ShowRelicUI()
		{
			gameObject.SetActive(true);

            foreach (CombatRelicStateIcon icon in relicIconList)
            {
				icon.gameObject.SetActive(true);
                icon.SetRelicInfo(null, 0);
            }

			int iconSetPosIndex = 0;

			// The slot index advances for every p, whether or not a relic was found, so icon p
			// always matches unit index p. For example, relics on units 0 and 2 fill slots 0 and 2
			// and leave slot 1 empty.
			for(int p = 0; p < 4; p++)
			{
				foreach (Corgi.GameLogic.Character character in Singleton<DungeonManager>.Instance.CharList)
				{
					if (character.UnitIndex != p)
					{
						continue;
					}

					if (character.RelicSkill == null)
					{
						continue;
					}
					Skill skill = character.RelicSkill;

					RelicItem  relicItem = skill.Relic;
					relicIconList[iconSetPosIndex].SetRelicInfo(relicItem, skill.CurRelicUseCount);
					relicIconList[iconSetPosIndex].gameObject.SetActive(true);
					// Only the first character with a matching index is used for each slot.
					break;
				}

				iconSetPosIndex++;
			}

			UpdateRelicState();
		}

		public void ResetUI()
		{
			if(spriteClose!=null)
			{
				spriteClose.gameObject.SetActive(false);
			}

			ShowRelicUI();
		}

		public void UpdateRelicState()
		{
            bool canUsable = true;
			// A LastRelicUseTurn equal to or past CurTurn means a relic was already used this
			// turn.
			if (Singleton<DungeonManager>.Instance.LastRelicUseTurn >= Singleton<DungeonManager>.Instance.CurTurn)
			{
				canUsable = false;            
			}

			int remainedRelicCount = 0;
			int hasRelicCount = 0;
            foreach (Corgi.GameLogic.Character character in Singleton<DungeonManager>.Instance.CharList)
            {
				if (character.RelicSkill == null)
				{
					continue;
				}
				hasRelicCount++;
                if (character.RelicSkill.CurRelicUseCount > 0)
                {
					remainedRelicCount++;
                }
            }

            if (hasRelicCount == 0)
            {
                canUsable = false;
            }
            // The panel is usable only if at least one relic skill has uses left. For example, two
            // relics both at 0 uses give alpha 0.5.
            if (remainedRelicCount == 0)               
            {                
                canUsable = false;                
            }            
            if(canUsable)
			{
				GetComponent<UIPanel>().alpha = 1f;
			}else
			{
				GetComponent<UIPanel>().alpha = 0.5f;
			}
		}

		public  void OnClickRelicSwitchButton()
		{
			// Clicks are ignored outside the PlayerAction state.
			if (Singleton<DungeonManager>.Instance.State != DungeonState.PlayerAction)
			{
				return;
			}

			if (Singleton<DungeonManager>.Instance.LastRelicUseTurn >= Singleton<DungeonManager>.Instance.CurTurn)
			{
				// The already-used popup needs the owner, so it is skipped before Init.
				if(_owner!=null)
				_owner.skillStateMessagePopup.ShowAreadyRelicUsedThisTurn();
				return;
			}

			int hasRelicCount = 0;
            foreach (Corgi.GameLogic.Character character in Singleton<DungeonManager>.Instance.CharList)
            {
                if (character.RelicSkill != null)
                {
					hasRelicCount++;
                }
            }

            if (hasRelicCount == 0)
            {
                return;
            }

            {
				if(_owner)
				{
					_owner.ToggleRelicMode();
					// In relic mode the close sprite replaces the icons, and leaving relic mode
					// swaps them back.
					if (_owner.IsRelicMode)
					{
						if (spriteClose != null)
						{
							spriteClose.gameObject.SetActive(true);
						}

						foreach (CombatRelicStateIcon icon in relicIconList)
						{
							icon.gameObject.SetActive(false);
						}
					}
					else
					{
						if (spriteClose != null)
						{
							spriteClose.gameObject.SetActive(false);
						}

						foreach (CombatRelicStateIcon icon in relicIconList)
						{
							icon.gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}
}
