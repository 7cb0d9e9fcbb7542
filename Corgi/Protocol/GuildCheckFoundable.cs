/*
 * Sends a parameterless /guild/checkFoundable call and leaves the response to the base class.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 창립 가능한지 체크.
	public class GuildCheckFoundable : CorgiRequest
	{
		public GuildCheckFoundable(CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/checkFoundable";
			validateParams(Params);
		}
	}
}
