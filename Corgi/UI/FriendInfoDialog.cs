/*
 * Base dialog for showing one friend's character. Assigning SelectedCharacter or SelectedFriend
 * passes the value through multicast delegates to the skill and equip panels wired in Awake, and
 * to any handlers that subclasses add after base.Awake. The dialog starts closed without animation
 * and opens with animation. When an open or close completes, it asks the character model set to
 * recheck the friend dialog state, and closing also clears the shared selected friend character.
 */
using UnityEngine;
using Corgi;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class FriendInfoDialog : DialogBase
	{
		public delegate void UpdateCharacterInfoCallback(CharacterItem charItem);
		public delegate void UpdateFriendInfoCallback(Friend friend);
		
		/// <summary>
		/// These multicast delegates are invoked without a null check, so a handler must be
		/// subscribed before SelectedCharacter or SelectedFriend is assigned.
		/// </summary>
		protected UpdateCharacterInfoCallback 	OnUpdateCharacterInfo;
		protected UpdateFriendInfoCallback		OnUpdateFriendInfo;
		
		public CharacterSkillSlotPanel			characterSkillPanel;
		public CharacterEquipSlotPanel			characterEquipPanel;
		public CharacterModelController			friendCharacter;
		public UILabel							friendNickNameLabel;
		
		private CharacterItem selectedCharacterItem = null;
		private Friend selectedFriend = null;

		public CharacterItem SelectedCharacter
		{
			get 
			{ 
				return selectedCharacterItem; 
			}
			set
			{
				selectedCharacterItem = value;
				OnUpdateCharacterInfo( selectedCharacterItem );
				// Also publishes the character through the static
				// CharacterSceneManager.SelectedFriendCharacter, which OnCloseComplete resets to
				// null.
				CharacterSceneManager.SelectedFriendCharacter = value;
			}
		}
		
		public Friend SelectedFriend
		{
			get 
			{ 
				return selectedFriend; 
			}
			set
			{
				selectedFriend = value;
				OnUpdateFriendInfo( selectedFriend );
			}
		}

		protected string _friendId;
		protected string _friendNickName;

		public string FriendNickName
		{
			set
			{
				_friendNickName = value;
				if(friendNickNameLabel != null)
				{
					friendNickNameLabel.text = value;
				}
			}
		}
		
		void OnDestroy()
		{
			selectedCharacterItem = null;
			selectedFriend = null;
		}
		
		protected override void Awake ()
		{
			CorgiWidgetType = UIWidgetType.FriendInfoDialog;

			base.Awake();

			if(characterSkillPanel != null)
			{
				characterSkillPanel.SetOwner(gameObject);
				characterSkillPanel.Init();
				
				OnUpdateCharacterInfo += characterSkillPanel.SetCharacterInfo;
				OnUpdateFriendInfo += characterSkillPanel.SetFriendInfo;
			}
			
			if(characterEquipPanel != null)
			{
				characterEquipPanel.SetOwner(gameObject);
				characterEquipPanel.Init();
				
				OnUpdateCharacterInfo += characterEquipPanel.SetCharacterInfo;
				OnUpdateFriendInfo += characterEquipPanel.SetFriendInfo;
			}

			// Closes instantly when created; Open turns the animation back on.
			_useOpenCloseAnimation = false;
			Close();
		}
		
		protected override void Start()
		{
			base.Start();
		}
		
		public override void Open()
		{
			_useOpenCloseAnimation = true;
			base.Open();
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			CheckFriendDialogOpen();
		}

		protected override void OnCloseComplete()
		{
			base.OnCloseComplete();
			
			CheckFriendDialogOpen();

			CharacterSceneManager.SelectedFriendCharacter = null;
		}

		void CheckFriendDialogOpen()
		{
			CharacterModelSet characterModelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
			if(characterModelSet != null)
			{
				characterModelSet.CheckFriendDialogOpen();
			}
		}

		/// <summary>
		/// Virtual so that subclasses can add their own labels; the Friend overload below is not
		/// virtual.
		/// </summary>
		public virtual void SetFriendInfo(string friendId, string friendName, CharacterItem flagshipCharItem)
		{
			_friendId = friendId;
			FriendNickName = friendName;
			SelectedCharacter = flagshipCharItem;
		}
		
		public void SetFriendInfo(string friendId, string friendName, Friend friend)
		{
			_friendId = friendId;
			FriendNickName = friendName;
			SelectedFriend = friend;
		}

		void OnClickDetailButton()
		{
			Singleton<GamePhaseManager>.Instance.RequestUserInfo(_friendId, OnUserInfoCallback);
		}
		
		/// <summary>
		/// Closes this dialog once the user info request succeeds; a failure leaves it open.
		/// </summary>
		public void OnUserInfoCallback(CorgiRequest req)
		{
			if(req.IsOk)
			{
				Close();
			}
		}
	}
}
