/*
 * Buys one guild store entry by its numeric storeCode; the response goes through base handling
 * only.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드공헌도 구매
	public class GuildBuyGuildItem : CorgiRequest
	{
		public GuildBuyGuildItem(long storeCode, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/buyGuildItem";
			Params.AddField("storeCode", storeCode);
			validateParams(Params);
		}
	}
}
