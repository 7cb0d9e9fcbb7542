/*
 * Sends a proposed guild name to /guild/checkName; the answer gets only base processing.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildCheckName : CorgiRequest
	{
		public GuildCheckName(string name, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/checkName";
			Params.AddField("name", name);
			validateParams(Params);
		}
	}
}
