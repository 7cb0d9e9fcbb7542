/*
 * Sends name, policyCode, iconCode, desc and lang, all as strings, to /guild/found; the response
 * is left to base processing.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildFound : CorgiRequest
	{
		// 길드 창설
		public GuildFound(string name, string policyCode, string iconCode, string desc, string lang, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "/guild/found";
			
			Params.AddField("name", name);
			Params.AddField("policyCode", policyCode);
			Params.AddField("iconCode", iconCode);
			Params.AddField("desc", desc);
			Params.AddField("lang", lang);
			
			validateParams(Params);
		}
	}
}
