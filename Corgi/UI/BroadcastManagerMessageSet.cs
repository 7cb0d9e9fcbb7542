using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.UI
{
public partial class BroadcastManager
{
	/// <summary>
	/// Called once the spec data is in (after login). Builds one BroadcastInfo per row of the
	/// broadcastListInfo table, keyed by the row code as the server's bcCode, gives each of those
	/// types an empty message list, and lets Update start polling the server.
	/// </summary>
	public void Load()
	{
		broadcastInfoDict.Clear();
		broadcastMessageSet = new BroadcastMessageSet();

		List<StaticSpecData> specList = Singleton<CorgiStaticData>.Instance.GetData("broadcastListInfo");
		if(specList != null)
		{
			foreach(StaticSpecData data in specList)
			{
				SpecBroadcastListInfo spec = data as SpecBroadcastListInfo;
				BroadcastInfo info = new BroadcastInfo();
				if(info.Set(spec) == false) continue;

				BroadcastType broadcastType = (BroadcastType)spec.code;
				broadcastInfoDict[broadcastType] = info;
				broadcastMessageSet.AddType(broadcastType);
			}
		}

		_requestTimeCount = 0;
		_processBroadcastTimeCount = 0;
		_init = true;
	}

	/// <summary>
	/// Runs every type's waiting time down by the seconds that passed.
	/// </summary>
	void UpdateBroadcastInfo(float deltaSecond)
	{
		foreach(BroadcastInfo info in broadcastInfoDict.Values)
		{
			info.Update(deltaSecond);
		}
	}

	private partial class BroadcastMessageSet
	{
		public void AddType(BroadcastType broadcastType)
		{
			if(broadcastMessageDict.ContainsKey(broadcastType) == false)
			{
				broadcastMessageDict.Add(broadcastType, new List<BroadcastMessage>());
			}
		}

		/// <summary>
		/// Runs the repeat gap of every message down by the seconds that passed.
		/// </summary>
		public void Update(float deltaSecond)
		{
			foreach(List<BroadcastMessage> list in broadcastMessageDict.Values)
			{
				foreach(BroadcastMessage msg in list)
				{
					if(msg.RepeateTimeGap > 0)
					{
						msg.RepeateTimeGap = Mathf.Max(0f, msg.RepeateTimeGap - deltaSecond);
					}
				}
			}
		}

		/// <summary>
		/// The first message that can be shown, from a type whose waiting time has run out; null
		/// when there is none.
		/// </summary>
		public BroadcastMessage GetFirstMessage()
		{
			foreach(KeyValuePair<BroadcastType, List<BroadcastMessage>> pair in broadcastMessageDict)
			{
				BroadcastInfo info = Singleton<BroadcastManager>.Instance.GetBroadcastInfo(pair.Key);
				if(info != null && info.RmainedWaitingTime > 0) continue;

				foreach(BroadcastMessage msg in pair.Value)
				{
					if(msg.CanShow()) { return msg; }
				}
			}
			return null;
		}

		public void SetExpiration()
		{
			foreach(List<BroadcastMessage> list in broadcastMessageDict.Values)
			{
				foreach(BroadcastMessage msg in list)
				{
					msg.IsExpired = true;
				}
			}
		}

		/// <summary>
		/// Drops the messages the server no longer sends; returns how many went.
		/// </summary>
		public int RemoveExpiredMessage()
		{
			int count = 0;
			foreach(List<BroadcastMessage> list in broadcastMessageDict.Values)
			{
				count += list.RemoveAll(msg => msg.IsExpired);
			}
			return count;
		}
	}
}
}
