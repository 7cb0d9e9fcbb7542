/*
 * Posts one guildId to /guild/info and leaves the response to the base class.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 정보 조회
	public class GuildGetInfo : CorgiRequest
	{
        public GuildGetInfo(string guildId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/info";
			Params.AddField("guildId", guildId);
			validateParams(Params);
		}
	}
}
