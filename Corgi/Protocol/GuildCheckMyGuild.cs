using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.Protocol
{
	// userId가 이미 가입된 길드가 있는지 체크.
	public class GuildCheckMyGuild : CorgiRequestIgnoreError
	{
		/// <summary>
		/// Derives from CorgiRequestIgnoreError rather than CorgiRequest, unlike the other guild
		/// requests.
		/// </summary>
		public GuildCheckMyGuild(CorgiRequestCallback callback) : base(callback)
		{
            Url = "/guild/checkMyGuild";
			validateParams(Params);
		}
	}
}
