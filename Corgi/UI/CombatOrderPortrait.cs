/*
 * Drives one portrait in the combat turn order. It shows or hides the turn marker, finished-turn
 * sprite, list frame, status icon and friend icon through alpha, and plays a shrink-and-fade death
 * animation. Dead starts a coroutine that keeps IsDying true for 0.6 seconds before setting
 * IsDead. Alive restores the portrait only once IsDead is set, and Clear resets everything for
 * reuse.
 */
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
	public class CombatOrderPortrait : UnitPortraitSprite
	{
		#region CONST_VALUES
		private const string TURN_LIST_FRAME = "turn_list_frame_re";
		private const string MONSTER_SLOT_FRAME = "ui_battle_turn_mon_slot_frame";
		#endregion
		#region PUBLIC_INSTANCE_STATE
		public UILabel turnText;
		public UISprite	turnIndicator;
		public UISprite	turnOverSprite;		
		public UISprite turnListFrameSprite;
		
		public UISprite abnormalStatusSprite;

		public UISprite friendIcon;
		#endregion

		private bool _isDying = false;

		private bool _isDead = false;
		
		#region PUBLIC_INSTANCE_PROPERTIES
		public bool IsDying
		{
			get{return _isDying;}
		}
		public bool IsDead
		{
			get{return _isDead;}
		}
		#endregion

		#region PUBLIC_INSTANCE_METHODS
		
		// @Override
		public override void Clear()
		{
			// Resets both death flags and the scale and alpha that the death animation changes. A
			// reused portrait then starts visible at full size with every overlay hidden.
			base.Clear ();
			
			_isDead = false;
			
			_isDying = false;
			
			if (turnOverSprite != null)
			{
				turnOverSprite.spriteName = CorgiConst.UI_BATTLE_TURN_DONE;
			}
			
			if (portraitSprite != null)
			{
				portraitSprite.alpha = 1f;
			}
			
			this.transform.localScale = Vector3.one;
			
			ShowTurnIndicator(false);
			ShowTurnOverSprite(false);
			ShowTurnListFrameSprite(false);
			ShowAbnormalStatusSprite(false);
			ShowFriendIcon(false);
			
			SetTurnText(null);
		}
		
		public void Alive()
		{
			// Only acts once the death animation has finished. While IsDying is still true the
			// call has no effect.
			if (_isDead==true)
			{
				base.StopCoroutine(DeadCoroutine());
				
				_isDying = false;
				
				if (turnOverSprite != null)
				{
					turnOverSprite.spriteName = CorgiConst.UI_BATTLE_TURN_DONE;
					turnOverSprite.alpha = 0f;
				}
				
				if (portraitSprite != null)
				{
					portraitSprite.alpha = 1f;
				}
				
				this.transform.localScale = Vector3.one;
				
				_isDead = false;
			}
		}
		
		public void Dead()
		{			
			base.StartCoroutine(DeadCoroutine());
			
		}
		
		private IEnumerator DeadCoroutine()
		{
			_isDying = true;			
			
			if (turnOverSprite != null)
			{
				turnOverSprite.spriteName = CorgiConst.UI_BATTLE_TURN_DEADLY;
				turnOverSprite.alpha = 0f;
				
				TweenAlpha.Begin(turnOverSprite.gameObject, 0.3f, 1f);
			}
			
			ShowAbnormalStatusSprite(false);
			
			// The turn-over sprite fades in over 0.3 s. The shrink and the portrait fade start
			// after 0.2 s and run for 0.4 s, so both end with the 0.6 s wait below.
			LeanTween.scale(this.gameObject, Vector3.zero, 0.4f).setDelay(0.2f).setEase(LeanTweenType.easeInBack);
			
			TweenAlpha tween = TweenAlpha.Begin(portraitSprite.gameObject, 0.4f, 0);
			
			if (tween != null)
			{
				tween.delay = 0.2f;
			}
			
			yield return new WaitForSeconds(0.6f);
			
			// IsDead becomes true only after the wait, and that flag is what Alive checks.
			_isDead = true;
			
			_isDying = false;
		}
		
		public void SetTurnText(string text)
		{
			if (turnText != null)
			{
				turnText.text = text;
			}
		}
		
		public void ShowTurnIndicator(bool visible)
		{
			if (turnIndicator != null)
			{
				turnIndicator.alpha = (visible==false)? 0f : 1f;
			}
		}
		
		public void ShowTurnOverSprite(bool visible)
		{
			if (turnOverSprite != null)
			{
				turnOverSprite.alpha = (visible==false)? 0f : 1f;
			}
		}
		
		public void ShowTurnListFrameSprite(bool visible)
		{
			if (turnListFrameSprite != null)
			{
				if(visible){
					// The frame sprite is assigned from the atlas only when shown. Hiding it just
					// zeroes its alpha.
					Singleton<UIAtlasManager>.Instance.SetUISprite(turnListFrameSprite, CorgiConst.UNIT_PORTRAIT, TURN_LIST_FRAME, false, 1f);
				}
				
				turnListFrameSprite.alpha = (visible==false)? 0f : 1f;
			}
		}
		
		public void ShowAbnormalStatusSprite(bool visible)
		{
			if (abnormalStatusSprite != null)
			{
				abnormalStatusSprite.alpha = (visible==false)? 0f : 1f;
			}
		}

		public void ShowFriendIcon(bool visible)
		{
			if (friendIcon != null)
			{
				friendIcon.alpha = (visible==false)? 0f : 1f;
			}
		}
		// @Override
		public override void SetUnitTypeSprite (UnitType unitType)
		{
			// Monsters get the monster slot frame before the base class handles the unit type.
			if(unitType==UnitType.Monster){
				Singleton<UIAtlasManager>.Instance.SetUISprite(unitTypeSprite, CorgiConst.UNIT_PORTRAIT, MONSTER_SLOT_FRAME, false, 1f);
			}
			
			base.SetUnitTypeSprite (unitType);
		}
		#endregion
	}
}
