/*
 * Shows one character's portrait in a selectable slot and reports a selection to an owner object
 * by message. Awake hides the portrait, the selection, flagship and disable overlays and the
 * flagship effect, and it shows the lock. SetCharacterPortrait then fills in the portrait and
 * keeps the lock only for a blank sprite name. SetFlagship plays an effect animation that hides
 * itself again when it finishes.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CharacterSelectSlot : MonoBehaviour
	{
		public UISprite		spritePortrait;
		public UISprite		spriteDisable;
		public UISprite		spriteSelect;
		public UISprite		spriteFlagship;
		public UISprite		spriteLock;
		public UISpriteAnimation	aniFlagshipFx;
		public GameObject	owner;

		[HideInInspector]
		public int			slotIndex;
		[HideInInspector]
		public string		characterId;
		[HideInInspector]
		public CharacterType characterType;

		
		bool				_isDisable;
		/// <summary>
		/// Setting this also shows or hides the disable overlay, and while it is true OnSelectSlot
		/// ignores clicks entirely.
		/// </summary>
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
				// Hooking onFinished here means every playback started by SetFlagship ends with
				// OnFinishedFlagshipFx hiding the effect again.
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
				// Passing false hides only the flagship sprite, and an effect that is already
				// playing is left to finish and hide itself.
				if( isTrue )
				{
					aniFlagshipFx.Reset();
					aniFlagshipFx.enabled = true;
					aniFlagshipFx.GetComponent<UISprite>().enabled = true;
				}
			}
		}
		
		public void OnSelectSlot()
		{
            if (owner == null)
                return;

			if( _isDisable )
				return;
	
			if( spriteSelect != null )
			{
				spriteSelect.enabled = true;
			}
            if (owner != null)
            {
                // The slot's own GameObject is sent so the receiver can read slotIndex and
                // characterId. DontRequireReceiver avoids an error when the owner has no
                // OnSelectCharacterSlot method.
                owner.SendMessage("OnSelectCharacterSlot", gameObject, SendMessageOptions.DontRequireReceiver);
            }
		}
		
		public void UnSelect()
		{
			// This method has no null check, unlike the others, so spriteSelect must be assigned
			// before anyone calls it.
			spriteSelect.enabled = false;
		}
		
		void OnFinishedFlagshipFx()
		{
			aniFlagshipFx.enabled = false;
			aniFlagshipFx.GetComponent<UISprite>().enabled = false;
		}

	}
}
