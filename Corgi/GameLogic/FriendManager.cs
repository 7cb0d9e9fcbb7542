/*
 * Caches the client's friend entries, loaded from server JSON, and exposes them filtered by
 * relation type (Friend, Requested, Request). A timestamp throttles how often the friend list is
 * requested, using a gap read from configuration. The class also stores a suggested partner and a
 * dungeon-entry friend id. Entries are matched by Name when bulk loading, but by Id when updating
 * or deleting.
 */
using Corgi.Spec;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
	public class FriendManager : Singleton<FriendManager>
	{
		public int FriendMaxCount
		{
			get { return Singleton<Player>.Instance.FriendMaxCount; }
		}
		public int BaseFriendMaxCount 
		{
			get { return Singleton<Player>.Instance.BaseFriendMaxCount; }
		}
		private Partner withPlayedSuggestFriend;
		private string _suggestFriendNickName;
		public string SuggestFriendNickName
		{
			get { return _suggestFriendNickName; }
		}
		private string _suggestFriendId;
		public string SuggestFriendId
		{
			get { return _suggestFriendId; }
		}
		/// <summary>
		/// This count and the list properties below scan the whole cache on each read. The lists
		/// are new copies, so changing them leaves the cache unchanged.
		/// </summary>
		public int FriendCount
		{
			get
			{
				int count = 0;
				foreach (Friend friend in _friendList)
				{
					if (friend.Relation == FriendRelationType.Friend)
						++count;
				}
				return count;
			}
		}
		
		public List<Friend> FriendList
		{
			get
			{
				List<Friend> result = new List<Friend>();
				foreach (Friend friend in _friendList)
				{
					if (friend.Relation == FriendRelationType.Friend)
						result.Add(friend);
				}
				
				return result;
			}
		}
		public int RequestedCount
		{
			get
			{
				int count = 0;
				foreach (Friend friend in _friendList)
				{
					if (friend.Relation == FriendRelationType.Requested)
						count++;
				}
				return count;
			}
		}

		public List<Friend> RequestedList
		{
			get
			{
				List<Friend> result = new List<Friend>();
				foreach (Friend friend in _friendList)
				{
					if (friend.Relation == FriendRelationType.Requested)
						result.Add(friend);
				}

				return result;
			}
		}

		public List<Friend> RequestList
		{
			get
			{
				List<Friend> result = new List<Friend>();
				foreach (Friend friend in _friendList)
				{
					if (friend.Relation == FriendRelationType.Request)
						result.Add(friend);
				}

				return result;
			}
		}

		private List<Friend> _friendList = new List<Friend>();

		private DateTime _updateFriendListTime = DateTime.MinValue;

		/// <summary>
		/// Reads true once GetFriendListTimeGap seconds have passed since the last stamp, and logs
		/// the comparison on each read. Setting false stamps the current UTC time; setting true
		/// resets the stamp to MinValue, so the next read is true. Example: gap 60, stamped 45
		/// seconds ago → false.
		/// </summary>
		public bool NeedFriendGetListRequest
		{
			get
			{
				TimeSpan ts = DateTime.UtcNow - _updateFriendListTime;
				DebugUtils.LogWarningForce(ts.TotalSeconds + " / " + GetFriendListTimeGap);
				if (ts.TotalSeconds >= GetFriendListTimeGap) return true;
				else return false;
			}
			set
			{
				if (value)
					_updateFriendListTime = DateTime.MinValue;
				else
					_updateFriendListTime = DateTime.UtcNow;
			}
		}

		/// <summary>
		/// A config value of zero or less counts as unset. The lookup then falls through to the
		/// partner gap and finally to 60 seconds.
		/// </summary>
		public int GetFriendListTimeGap
		{
			get
			{
				int config = Singleton<CorgiStaticData>.Instance.GetConfig("getFriendListTimeGap");
				if (config > 0)
					return config;

				config = Singleton<CorgiStaticData>.Instance.GetConfig("getPartnerTimeGap");
				if (config > 0)
					return config;

				return 60;
			}
		}

		public Partner WithPlayedSuggestFriend
		{
			get { return withPlayedSuggestFriend; }
		}

		public bool HasFriend(string name)
		{
			foreach (Friend friend in _friendList)
			{
				if (friend.Name == name)
					return true;
			}

			return false;
		}

		public Friend GetFriend(string name)
		{
			foreach (Friend friend in _friendList)
			{
				if (friend.Name == name)
					return friend;
			}

			return null;
		}

		public void LoadFriends(JSONObject json)
		{
			List<JSONObject> list = CorgiJson.ParseArray(json, "friends");
			foreach (JSONObject data in list)
			{
				Friend friend = new Friend();
				friend.Load(data);

				// Duplicates are detected by Name, and the entry already cached wins; the incoming
				// one is dropped.
				if (HasFriend(friend.Name))
					continue;

				_friendList.Add(friend);
			}
		}

		public void LoadFriends(List<JSONObject> friendList)
		{
			foreach (JSONObject data in friendList)
			{
				Friend friend = new Friend();
				friend.Load(data);

				if (HasFriend(friend.Name))
					continue;

				_friendList.Add(friend);
			}
		}

		public void ClearFriendList()
		{
			_friendList.Clear();
		}

		/// <summary>
		/// If the cache has more Friend-relation entries than the incoming list has entries, the
		/// whole cache, requests included, is rebuilt from that list. Otherwise each entry is
		/// merged, which never removes anything. Example: 5 friends cached, 4 received → rebuild; 5
		/// cached, 5 received → merge.
		/// </summary>
		public void UpdateFriendState(List<JSONObject> friendList)
		{
			if (FriendList.Count > friendList.Count)
			{
				ClearFriendList();
				LoadFriends(friendList);
			}
			else
			{
				foreach (JSONObject data in friendList)
				{
					UpdateFriendState(data);
				}
			}
		}

		/// <summary>
		/// Every cached entry with the matching userId is reloaded and gets its relation from
		/// requestState. An unknown id is appended with only Load applied. Always returns true.
		/// </summary>
		public bool UpdateFriendState(JSONObject frInfo)
		{
			string id = CorgiJson.ParseString(frInfo, "userId");
			bool hasFriend = false;


			foreach (Friend friend in _friendList)
			{
				if (friend.Id == id)
				{
					hasFriend = true;
					friend.Load(frInfo);
					FriendRelationType state = (FriendRelationType)(int)CorgiSpecHelper.ParseEnum(typeof(FriendRelationType), CorgiJson.ParseString(frInfo, "requestState"));
					friend.Relation = state;
				}
			}

			if (!hasFriend)
			{
				Friend friend = new Friend();
				friend.Load(frInfo);

				_friendList.Add(friend);
			}

			return true;
		}

		public bool DeleteFriendState(string userId)
		{
			int deleteIndex = -1;
			// The scan runs downward without stopping, so the lowest matching index is kept, and
			// only that one entry is removed. Example: matches at 1 and 4 → index 1 is removed.
			for (int i = _friendList.Count -1; i >= 0; --i)
			{
				if (_friendList[i].Id == userId) deleteIndex = i;
			}

			if (deleteIndex > -1)
			{
				_friendList.RemoveAt(deleteIndex);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Passing null clears the stored partner along with its name and id.
		/// </summary>
		public void SetSuggestFriend(Partner suggestFriend)
		{
			withPlayedSuggestFriend = suggestFriend;

			if (suggestFriend != null)
			{
				_suggestFriendNickName = suggestFriend.Name;
				_suggestFriendId = suggestFriend.Id;
			}
			else
			{
				_suggestFriendNickName = null;
				_suggestFriendId = null;
			}
		}

		public string DungeonEnterFriendId {
			get
			{
				return _dungeonEnterFriendId;
			}
			set
			{
				_dungeonEnterFriendId = value;
			}
		}

		private string _dungeonEnterFriendId;
	}
}
