/*
 * Gives the same portrait, lock, disable and flagship display as CharacterSelectSlot, but a
 * selection is reported by a direct call to a CharacterSelectScrollS2 and not by a message. Awake
 * resets the overlays to hidden with the lock shown. SetCharacterPortrait and SetFlagship update
 * the display, and OnSelectSlot highlights the slot and passes the slot itself to the scroll.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CharacterSelectSlotS2 : MonoBehaviour
	{
		public UISprite		spritePortrait;
		public UISprite		spriteDisable;
		public UISprite		spriteSelect;
		public UISprite		spriteFlagship;
		public UISprite		spriteLock;
		public UISpriteAnimation	aniFlagshipFx;

		
		/// <summary>
		/// While this is null, OnSelectSlot does nothing, not even highlight the slot.
		/// </summary>
		public CharacterSelectScrollS2	selectScroll;

		[HideInInspector]
		public int			slotIndex;
		[HideInInspector]
		public string		characterId;
		[HideInInspector]
		public CharacterType characterType;

		
		bool				_isDisable;
		public bool	IsDisable
		{
			get{ return _isDisable; }		
			set
			{
				_isDisable = value;
				
				if( spriteDisable != null )
				{
					spriteDisable.enabled = value;
				}
			}
		}

		
		void Awake()
		{
			if( spritePortrait != null )
			{
				spritePortrait.enabled = false;
			}
			if( spriteSelect != null )
			{
				spriteSelect.enabled = false;
			}
			if( spriteFlagship != null )
			{
				spriteFlagship.enabled = false;
			}
			if( spriteDisable != null )
			{
				spriteDisable.enabled = false;
			}
			if( spriteLock != null )
			{
				spriteLock.enabled = true;
			}
			if( aniFlagshipFx != null )
			{
				// The effect hides itself through OnFinishedFlagshipFx after each playback.
				aniFlagshipFx.onFinished = OnFinishedFlagshipFx;
				aniFlagshipFx.enabled = false;
				aniFlagshipFx.GetComponent<UISprite>().enabled = false;
			}
		}
		
		
		public void SetCharacterPortrait( string spriteName )
		{
			if( spritePortrait == null)
				return;

			if ( spriteLock != null)
				spriteLock.enabled = string.IsNullOrEmpty(spriteName) || spriteName == CorgiConst.NULL_SPRITE;

			Singleton<UIAtlasManager>.Instance.SetUISprite( spritePortrait, CorgiConst.UNIT_PORTRAIT, spriteName );
			spritePortrait.enabled = true;
		}
		
		public void SetFlagship( bool isTrue )
		{
			if( spriteFlagship != null )
			{
				spriteFlagship.enabled = isTrue;
			}
			if( aniFlagshipFx != null )
			{
				if( isTrue )
				{
					// Reset rewinds the animation, so calling this again replays the flagship
					// effect from its first frame.
					aniFlagshipFx.Reset();
					aniFlagshipFx.enabled = true;
					aniFlagshipFx.GetComponent<UISprite>().enabled = true;
				}
			}
		}
		
		public void OnSelectSlot()
		{
			if( selectScroll == null )
				return;

			if( _isDisable )
				return;
	
			if( spriteSelect != null )
			{
				spriteSelect.enabled = true;
			}
			if( selectScroll != null )
			{
				// The scroll receives this component directly, so it can read slotIndex,
				// characterId and characterType and call UnSelect on the other slots.
				selectScroll.OnSelectCharacterSlot( this );
			}
		}
		
		public void UnSelect()
		{
			// No null check here, so spriteSelect must be assigned.
			spriteSelect.enabled = false;
		}
		
		void OnFinishedFlagshipFx()
		{
			aniFlagshipFx.enabled = false;
			aniFlagshipFx.GetComponent<UISprite>().enabled = false;
		}

	}
}
