/*
 * Posts a free-text query to /guild/searchByName; the reply gets only base processing.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드명 검색 결과 조회
	public class GuildSearchByName : CorgiRequest
	{
        public GuildSearchByName(string query, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/searchByName";
			Params.AddField("query", query);
			validateParams(Params);
		}
	}
}
