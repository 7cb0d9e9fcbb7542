/*
 * Sends the guild's editable fields, identified by guildId, as plain strings to /guild/editInfo.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildEditInfo : CorgiRequest
	{
		// 길드 정보 수정
		public GuildEditInfo(string guildId, string policyCode, string iconCode, string desc, string lang, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "/guild/editInfo";
			
			// Field names match those of GuildFound, except that guildId takes the place of name.
			Params.AddField("guildId", guildId);
			Params.AddField("policyCode", policyCode);
			Params.AddField("iconCode", iconCode);
			Params.AddField("desc", desc);
			Params.AddField("lang", lang);
			
			validateParams(Params);
		}
	}
}
