/*
 * Adapts the general raid requests to boss-raid endpoints. Each constructor passes its arguments
 * to the matching raid base class, then replaces Url with a bossRaid route and adds
 * bossRaid-prefixed fields to Params. Open and Join read the dungeon code from result.bossRaid on
 * a successful reply, and GiveUp hands the result to RaidManager. Action, Dead, SendMessage and
 * CombatLog add only fields and a route.
 */
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.Protocol
{
    public class BossRaidOpen : RaidOpen
    {
        public BossRaidOpen(long bossRaidCode, string bossRaidType, List<string> charList, CorgiRequestCallback callback)
            : base(bossRaidCode.ToString(), charList, callback)
        {
            Url = "bossRaid/open";
            JSONObject chars = new JSONObject();
            foreach (string charCode in charList)
            {
                chars.AddField(charCode);
            }

            Params.AddField("bossRaidCode", bossRaidCode);
            //범용 보스레이드 컨테이너를 사용하려 하므로 보스레이드 타입을 추가 
            Params.AddField("bossRaidType", bossRaidType);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            // The result is parsed only when the request succeeded.
            if (req.IsOk)
            {
                JSONObject res = req.Response;

                JSONObject raidObj = CorgiJson.ParseObject(res["result"], "bossRaid");
                // 던전 코드를 저장한다.
                _dungeonCode = CorgiJson.ParseLong(raidObj, "dungeonCode");
            }
        }
    }

    public class BossRaidJoin : RaidJoin
    {
        public BossRaidJoin(string raidShard, string raidId, List<string> charList, CorgiRequestCallback callback)
            : base(raidShard, raidId, charList, callback)
        {
            Url = "bossRaid/join";

            // The shard and id are added again under boss-raid field names.
            Params.AddField("bossRaidShard", raidShard);
            Params.AddField("bossRaidId", raidId);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            if (req.IsOk)
            {
                JSONObject res = req.Response;

                JSONObject raidObj = CorgiJson.ParseObject(res["result"], "bossRaid");
                // 던전 코드를 저장한다.
                _dungeonCode = CorgiJson.ParseLong(raidObj, "dungeonCode");
            }
        }
    }

    public class BossRaidAction : RaidAction
    {
        public BossRaidAction(string bossRaidShard, string bossRaidId, long lastTimestamp, long lastMessageTimestamp, JSONObject bossRaidLog, CorgiRequestCallback callback) 
            : base(bossRaidShard, bossRaidId, lastTimestamp, lastMessageTimestamp, bossRaidLog,callback)
        {
            Url = "bossRaid/action";

            Params.AddField("bossRaidShard", bossRaidShard);
            Params.AddField("bossRaidId", bossRaidId);
            Params.AddField("bossRaidLog", bossRaidLog);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
        }
    }

    public class BossRaidDead : RaidDead
    {
        public BossRaidDead(string bossRaidShard, string bossRaidId, CorgiRequestCallback callback) : base(bossRaidShard, bossRaidId, callback)
        {
            Url = "bossRaid/dead";

            Params.AddField("bossRaidShard", bossRaidShard);
            Params.AddField("bossRaidId", bossRaidId);

            validateParams(Params);
        }
    }

    public class BossRaidSendMessage : RaidSendMessage
    {
        public BossRaidSendMessage(string bossRaidShard, string bossRaidId, string message, long lastMessageTimeStamp, CorgiRequestCallback callback)
            : base(bossRaidShard, bossRaidId, message, lastMessageTimeStamp, callback)
        {
            Url = "bossRaid/sendMessage";

            Params.AddField("bossRaidShard", bossRaidShard);
            Params.AddField("bossRaidId", bossRaidId);

            validateParams(Params);
        }
    }

    public class BossRaidCombatLog : RaidCombatLog
    {
        public BossRaidCombatLog(string bossRaidId, long dungeonCode, int turnCount, string state, JSONObject liver, 
            CorgiRequestCallback callback) : base(bossRaidId, dungeonCode, turnCount, state, liver, callback)
        {
            // The combat log goes to the "bossRaid/liver" route.
            Url = "bossRaid/liver";

            Params.AddField("bossRaidId", bossRaidId);

            validateParams(Params);
        }
    }

    public class BossRaidGiveup : CorgiRequest
    {
        public BossRaidGiveup(string bossRaidId, string bossRaidShard, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "bossRaid/giveUp";

            Params.AddField("bossRaidId", bossRaidId);
            Params.AddField("bossRaidShard", bossRaidShard);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            // Only a successful reply is passed on to RaidManager's give-up handling.
            if (req.IsOk)
            {
                JSONObject res = req.Response;

                Singleton<RaidManager>.Instance.GiveUpBossRaid(res["result"]);
            }
        }
    }
}
