/*
 * Dialog that suggests adding a shown partner as a friend. SetFriendInfo fills the character slot
 * and stores the partner's nickname and id. The add button starts a coroutine that searches by
 * nickname and then sends a friend request for the stored id. Closing the dialog, or a successful
 * request, clears the stored partner along with the friend manager's suggestion and dungeon-enter
 * id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class SuggestFriendAddPopup : DialogBase {
		public SlotItemSubCharacter characterSlot;
		private string _partnerNickName;
		private string _partnerId;

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.SuggestFirendAddDialog;
			base.Awake();
		}
		void ClearPartnerInfo() {
			FriendManager.Instance.SetSuggestFriend (null);
			FriendManager.Instance.DungeonEnterFriendId = null;
			_partnerNickName = null;
			_partnerId = null;
		}
		public override void OnClickCloseButton ()
		{
			ClearPartnerInfo ();
			base.OnClickCloseButton ();
		}
		/// <summary>
		/// When the slot or the partner is null, nothing is stored and the method returns false.
		/// </summary>
		public bool SetFriendInfo(Partner partner, string nickName, string userId) {
			if (characterSlot != null && partner != null) {
				characterSlot.SetCharacterInfo(partner.Character);
				characterSlot.SetFriendInfo(partner);
				_partnerNickName = nickName;
				_partnerId = userId;
				return true;
			}
			return false;
		}
		public void OnClickRequestAddFriend() {
			StartCoroutine ("CoRequestAddFriend");
		}
		public void OnClickDetailInfoButton() {
			GamePhaseManager.Instance.RequestUserInfo(_partnerId, null);
		}
		IEnumerator CoRequestAddFriend() {
			// Yields one frame at a time until the client can take a request.
			while (! CorgiClient.Instance.IsRequestReady ()) {
				yield return 0;
			}
			CorgiClient.Instance.Request (new FriendSearch (_partnerNickName, OnSearchFriendCallback ));
			// Continues once the client is free and _partnerId is set, either by SetFriendInfo or
			// by the search callback. A failed search ends this coroutine through
			// StopAllCoroutines.
			while (! CorgiClient.Instance.IsRequestReady () || _partnerId == null) {
				yield return 0;
			}
			CorgiClient.Instance.Request (new FriendRequest (_partnerId, OnAddFriendCallback));
		}
		void OnSearchFriendCallback(CorgiRequest req) {
			FriendSearch FriendSearchRequest = req as FriendSearch;
			// On a hit, the found user's name and id replace the stored ones, so the friend
			// request uses the id returned by the search.
			if (FriendSearchRequest != null && FriendSearchRequest._resultFriend != null) {
				_partnerNickName = FriendSearchRequest._resultFriend.Name;
				_partnerId = FriendSearchRequest._resultFriend.Id;

			} else {
				GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotFoundUser"), DialogType.OKOnly);
				StopAllCoroutines();
			}
		}

		void OnAddFriendCallback(CorgiRequest req) {
			// A failed request keeps the dialog open and the partner info unchanged.
			if (req.IsOk == false) 
				return;
			string message = CorgiString.Format (GameDataString.GetString ("DialogTextAddFriendRequestOk"), _partnerNickName);
			GamePhaseManager.Instance.GetDialogUI().ShowDialog(message, DialogType.OKOnly);
			ClearPartnerInfo ();
			Close ();
		}
	}
}
