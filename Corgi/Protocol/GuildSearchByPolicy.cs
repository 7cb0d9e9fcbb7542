/*
 * Posts policyCode as a long, whereas the found and edit requests send it as a string.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드성격 선택 검색 결과 조회
	public class GuildSearchByPolicy : CorgiRequest
	{
        public GuildSearchByPolicy(long policyCode, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/searchByPolicy";
			Params.AddField("policyCode", policyCode);
			validateParams(Params);
		}
	}
}
