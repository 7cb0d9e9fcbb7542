/*
 * Holds a user id, nickname and flagship character code, filled by Parse from the matching keys of
 * one JSON object.
 */
using UnityEngine;

namespace Corgi.GameLogic
{
	public struct RaidJoinEventInfo
	{
		public int characterCode;
		public string userId;
		public string nickname;

		public void Parse(JSONObject jsonData)
		{
			userId = CorgiJson.ParseString(jsonData, "userId");
			nickname = CorgiJson.ParseString(jsonData, "nickname");
			characterCode = CorgiJson.ParseInt(jsonData, "flagShipCharacterCode");
		}
	}
}
