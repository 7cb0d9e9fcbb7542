/*
 * Posts the wanted number of suggestions as count to /guild/suggestGuildList, with no response
 * override.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 추천 길드 정보 조회
	public class GuildSuggestGuildList : CorgiRequest
	{
        public GuildSuggestGuildList(int count, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/suggestGuildList";
			Params.AddField("count", count);
			validateParams(Params);
		}
	}
}
