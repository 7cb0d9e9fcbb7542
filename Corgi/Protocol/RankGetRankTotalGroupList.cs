/*
 * Requests the total ranking for a dungeon group and state, limited to the ranks between min and
 * max. The callback reads the response itself.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class RankGetRankTotalGroupList : CorgiRequest
{
	public RankGetRankTotalGroupList(long dungeonGroupCode, string state, int minRank, int maxRank, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getTotalRankList";
		Params.AddField("dungeonGroupCode", dungeonGroupCode);
		Params.AddField("state", state);
		Params.AddField("min", minRank);
		Params.AddField("max", maxRank);
		validateParams(Params);
	}
}
}
