/*
 * Posts a language string to /guild/searchByLang and leaves the response to base processing.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 언어 선택 검색 결과 조회
	public class GuildSearchByLang : CorgiRequest
	{
        public GuildSearchByLang(string lang, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/searchByLang";
			Params.AddField("lang", lang);
			validateParams(Params);
		}
	}
}
