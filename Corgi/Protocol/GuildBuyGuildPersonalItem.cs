/*
 * Same shape as GuildBuyGuildItem, but posts the storeCode to the personal-item endpoint, with no
 * response override.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드공헌도 구매
	public class GuildBuyGuildPersonalItem : CorgiRequest
	{
		public GuildBuyGuildPersonalItem(long storeCode, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/buyGuildPersonalItem";
			Params.AddField("storeCode", storeCode);
			validateParams(Params);
		}
	}
}
