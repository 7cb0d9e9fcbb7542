/*
 * Sends a friend request by nickname. The button handler rejects an empty name or the player's own
 * nickname, then starts a coroutine. The coroutine waits until the client can take a request and
 * sends a search by nickname. It then waits until the search callback has stored a found user and
 * sends a friend request with that user's Id. The search callback stores the reply only when a
 * user with a non-empty Id comes back; otherwise it shows "not found" and stops the coroutine. The
 * add callback clears the stored reply and, on success, confirms with the typed name and empties
 * the input.
 */
using UnityEngine;
using System.Collections;

using Corgi.UI;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class AddFriendPopup : DialogBase
    {

        public UIInput userNameInput;
        public UILabel userNameLabel;

        /// <summary>
        /// Handoff between OnSearchFriendCallback and CoRequestAddFriend: it is non-null only while
        /// a found user is waiting to be sent a request. It is cleared when the friend-request
        /// reply arrives, so the next attempt waits for a fresh search.
        /// </summary>
        private CorgiRequest cachedSearchResult = null;

        public void SetUserID(string userId)
        {
            userNameInput.value = userId;
        }

        public void OnAddFriendButton()
        {

            string userNick = CorgiString.Trim(userNameInput.value);
            if (string.IsNullOrEmpty(userNick))
            {
                //닉네임을 입력해 주세요.
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextMailEmptyUserName"), DialogType.OKOnly);
                return;
            }

            string trimedOwnerNick = CorgiString.Trim(Singleton<Corgi.GameLogic.Player>.Instance.Nickname);
            // Both sides are trimmed before comparing, so typing "  Bob " while the player is
            // "Bob" compares "Bob" to "Bob". That is refused with the not-found dialog instead of
            // a request.
            if (trimedOwnerNick == CorgiString.Trim(userNick))
            {
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotFoundUser"), DialogType.OKOnly);
                return;
            }

            StartCoroutine("CoRequestAddFriend");
        }

        IEnumerator CoRequestAddFriend()
        {
            while (!Singleton<CorgiClient>.Instance.IsRequestReady())
            {
                yield return null;
            }

            // The field is read again after the wait, so the nickname searched is whatever the
            // input holds at this moment.
            string userNick = CorgiString.Trim(userNameInput.value);
            Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.FriendSearch(userNick, OnSearchFriendCallback));

            // Both conditions must hold: the client must be free again and the callback must have
            // stored a result. A failed search never sets the result, but its callback stops this
            // coroutine, so the loop is not left polling.
            while (!Singleton<CorgiClient>.Instance.IsRequestReady() || cachedSearchResult == null)
            {
                yield return null;
            }

            Corgi.Protocol.FriendSearch resultSearchFriend = cachedSearchResult as Corgi.Protocol.FriendSearch;
            string userId = resultSearchFriend._resultFriend.Id;
            Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.FriendRequest(userId, OnAddFriendCallback));
        }

        private void OnSearchFriendCallback(CorgiRequest req)
        {
            Corgi.Protocol.FriendSearch friendSearch = req as Corgi.Protocol.FriendSearch;

            if (friendSearch._resultFriend != null)
            {
                string userId = friendSearch._resultFriend.Id;
                if (0 >= userId.Length)
                {
                    return;
                }

                cachedSearchResult = req;
            }
            else
            {
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotFoundUser"), DialogType.OKOnly);
                // Ends CoRequestAddFriend, which is still waiting in its second loop, so no friend
                // request is sent.
                StopAllCoroutines();
                cachedSearchResult = null;
            }
        }
        private void OnAddFriendCallback(CorgiRequest req)
        {
            cachedSearchResult = null;

            if (req.IsOk == false)
            {
                return;
            }

            string rawMessage = GameDataString.GetString("DialogTextAddFriendRequestOk");
            // The input still holds the typed nickname here; it is emptied only after the dialog
            // is shown.
            string message = CorgiString.Format(rawMessage, userNameInput.value);

            Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(message, DialogType.OKOnly);
            userNameInput.value = string.Empty;
            cachedSearchResult = null;
        }
    }
}
