/*
 * Flips a combat skill slot between its front face and a back face by rotating both around Y with
 * LeanTween. The same slot also has toggle-state effect objects and a scale-up effect. ReverseDown
 * turns the front edge-on at -90 degrees while the back turns to face forward, after it picks a
 * background sprite for the back from the item's grade or type. ReverseUp does the opposite. The
 * scaling inherited from InventorySlot also shows or hides the scale-up effect.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CombatSkillSlot : InventorySlot
	{
        /// <summary>
        /// The back face sits at -90 degrees (edge-on) while the front shows, and at 0 while the
        /// slot is turned down.
        /// </summary>
        public GameObject slotBackGameObject;
        
        public GameObject toggleOnEffect;
		public GameObject toggleOffEffect;
		
		
		public GameObject scaleUpEffect;

		
		protected bool _isToggleSlot;
		public override void ScaleUp( float tweenTime )
		{
		 	base.ScaleUp( tweenTime );
			ShowScaleUpEffect( true );
		}
		
		public override void ScaleDown( float tweenTime )
		{
		 	base.ScaleDown( tweenTime ); 		
			ShowScaleUpEffect( false );
		}
		
		
		/// <summary>
		/// With isToggle false, both effects are hidden whatever toggleState is. With true, exactly
		/// one is active, so (true, false) shows only toggleOffEffect.
		/// </summary>
		public void SetToggleSlot( bool isToggle, bool toggleState )
		{
			if( isToggle )
			{
				if( toggleOnEffect != null )
				{
					toggleOnEffect.SetActive( toggleState );
				}
				if( toggleOffEffect != null )
				{
					toggleOffEffect.SetActive( !toggleState );
				}
			}
			else
			{
				if( toggleOnEffect != null )
				{
					toggleOnEffect.SetActive( false );
				}
				if( toggleOffEffect != null )
				{
					toggleOffEffect.SetActive( false );
				}
			}
		}
		
		
		public void ReverseUp( float tweenTime )
		{
			ShowScaleUpEffect( false );

			LeanTween.cancel( gameObject );
            // Cancelling tweens and resetting the scale first stops a scale-up in progress from
            // leaving the slot enlarged after it flips back.
            gameObject.transform.localScale = Vector3.one;

			if( tweenTime <= 0.0f )
			{
				gameObject.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
				if( slotBackGameObject != null )
                    slotBackGameObject.transform.localRotation = Quaternion.Euler(0.0f, -90.0f, 0.0f);
            }
            else
            {
				// The flip has two phases. With tweenTime 1.0 the back turns edge-on over 0 to
				// 0.5s, and only then does the front turn to face forward over 0.5 to 1.0s.
				float halfTime = tweenTime * 0.5f;

                LeanTween.rotateY(gameObject, 0.0f, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeOutCubic);
				
				if( slotBackGameObject != null )
				{
					LeanTween.cancel( slotBackGameObject );
					LeanTween.rotateY(slotBackGameObject, -90.0f, halfTime).setEase(LeanTweenType.easeInCubic);
				}
			}
		}
		
		public void ReverseDown( float tweenTime )
		{
			ShowScaleUpEffect( false );

            if (slotBackGameObject != null)
            {
                // slotBackBG is looked up once, from the first UISprite under the back object, and
                // is reused on later calls.
                if (slotBackBG == null)
                    slotBackBG = slotBackGameObject.GetComponentInChildren<UISprite>();
            }

            // Relics use their relic grade background unless the grade is None. Other items use
            // the skill grade background when _skillGrade is above 0, and otherwise a fixed big
            // sprite for equipment or a narrow one for anything else.
            if (InventoryItem is RelicItem)
            {
                if (slotBackBG != null)
                {
                    if (_relicGrade != EquipGrade.None)
                        slotBackBG.spriteName = SpriteNameStringHelper.GetRelicSlotBG(_relicGrade, false);
                }
            }
            else
            {
                if (slotBackBG != null)
                {
					if (_skillGrade > 0)
						slotBackBG.spriteName = SpriteNameStringHelper.SkillGradeBG(_skillGrade, _premium, false); 
					else
					{
						if(InventoryItem is EquipItem)
							slotBackBG.spriteName = "ui_battle_slot_back_big";
						else
							slotBackBG.spriteName = "ui_battle_slot_back_narrow";
					}
                }
            }

            if ( tweenTime <= 0.0f )
			{
				gameObject.transform.localRotation = Quaternion.Euler( 0.0f, -90.0f, 0.0f );
				if( slotBackGameObject != null )
                    slotBackGameObject.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            }
            else
            {
				// The front turns edge-on over 0 to halfTime, and the back starts at halfTime*0.5.
				// With tweenTime 1.0 the back therefore rotates from 0.25s to 0.75s, overlapping
				// the front.
				float halfTime = tweenTime * 0.5f;

                LeanTween.cancel(gameObject); // NOTE: 애니메이션 도중 뒤집을 경우 every time 테스트시 도중에 버튼을 클릭한 경우가 있어, 캔슬 돌릴 필요가 있다

                LeanTween.rotateY(gameObject, -90.0f, halfTime).setEase(LeanTweenType.easeInCubic).setOnComplete(ReverseDownCheckSelection);

                if ( slotBackGameObject != null )
				{
					LeanTween.cancel( slotBackGameObject );
					LeanTween.rotateY(slotBackGameObject, 00.0f, halfTime).setDelay(halfTime * 0.5f).setEase(LeanTweenType.easeOutCubic);
				}
			}
		}

		void ReverseDownCheckSelection() // NOTE: 뒤집으면서 fixbox 끄면 이미지 업데이트가 메시지 타이밍에 의해 누락되므로 Animation 동작 끝난 후에 동작시킨다
		{
			if(IsSelected)
				IsSelected = false;
		}
		
		/// <summary>
		/// Both scaling paths and both flips call this, so the effect shows only while the slot is
		/// scaled up.
		/// </summary>
		public void ShowScaleUpEffect( bool visible )
		{
			if( scaleUpEffect != null )
			{
				scaleUpEffect.SetActive( visible );
			}	
		}
	}
}
