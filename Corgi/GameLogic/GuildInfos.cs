using Corgi.Spec;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.GameLogic
{
    #region InfoCheckFoundable

    /// <summary>
    /// 길드 생성 가능 정보 확인
    /// </summary>
    public class GuildInfoCheckFoundable
    {
        public CodeType resultCode = CodeType.SystemError;
        public bool foundable = false;
    }

    #endregion

    #region Mission

    public class GuildContributeMission
    {
        public long missionCode = 0L;
        public long missionStepCode = 0L;
        public int delta = 0;

        public bool Load(JSONObject json)
        {
            if (CorgiJson.IsValidLong(json, "missionCode"))
                missionCode = CorgiJson.ParseLong(json, "missionCode");
            if (CorgiJson.IsValidLong(json, "missionStepCode"))
                missionStepCode = CorgiJson.ParseLong(json, "missionStepCode");
            if (CorgiJson.IsValidInt(json, "delta"))
                delta = CorgiJson.ParseInt(json, "delta");

            return true;
        }

        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
#endif
        }
    }

    public class GuildContributeMissions
    {
        public Queue<GuildContributeMission> m_queueContributeMissions = new Queue<GuildContributeMission>();

        public bool Load(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "contributeMissions"))
            {
                List<JSONObject> listJson = CorgiJson.ParseArray(json, "contributeMissions");
                for (int i = 0; i < listJson.Count; ++i)
                {
                    JSONObject jsonTemp = listJson[i];
                    GuildContributeMission guildContributeMission = new GuildContributeMission();
                    if (guildContributeMission.Load(jsonTemp))
                    {
                        m_queueContributeMissions.Enqueue(guildContributeMission);
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// 길드 미션 정보
    /// </summary>
    public class GuildMissionInfo
    {
        protected long m_id = 0;
        protected string m_guildMissionId = string.Empty;
        protected string m_guildId = string.Empty;
        protected long m_missionCode = 0;
        protected long m_missionStepCode = 0L;
        protected bool m_accomplished = false;
        protected DateTime m_accomplishTime = DateTime.MinValue;
        protected long m_resetTimestamp = 0L;
        protected long m_stackValue = 0l;
        protected long m_value = 0l;
        protected long[] m_values = null;

        protected int m_step = 1;
        protected int m_stepTotal = 1;

        public long id { get { return m_id; } }
        public string guildMissionId { get { return m_guildMissionId; } }
        public string guildId { get { return m_guildId; } }
        public long missionCode { get { return m_missionCode; } }
        public long missionStepCode { get { return m_missionStepCode; } }
        public bool accomplished
        {
            get
            {
                if (CorgiTime.GetUtcNowMillisOffset() > resetTimestamp)
                    return false;
                return m_accomplished;
            }
        }

        public DateTime accomplishTime { get { return m_accomplishTime; } }
        public long resetTimestamp { get { return m_resetTimestamp; } }
        public long stackValue { get { return m_stackValue; } }
        public long value { get { return m_value; } }
        public long[] values { get { return m_values; } }
        public long step { get { return m_step; } }
        public long stepTotal { get { return m_stepTotal; } }

        public virtual bool Load(JSONObject json)
        {
            if (CorgiJson.IsValidLong(json, "id"))
                m_id = CorgiJson.ParseLong(json, "id");
            if (CorgiJson.IsValidString(json, "guildMissionId"))
                m_guildMissionId = CorgiJson.ParseString(json, "guildMissionId");
            if (CorgiJson.IsValidString(json, "guildId"))
                m_guildId = CorgiJson.ParseString(json, "guildId");
            if (CorgiJson.IsValidLong(json, "missionCode"))
                m_missionCode = CorgiJson.ParseLong(json, "missionCode");
            if (CorgiJson.IsValidLong(json, "missionStepCode"))
                m_missionStepCode = CorgiJson.ParseLong(json, "missionStepCode");
            if (CorgiJson.IsValidBool(json, "accomplished"))
                m_accomplished = CorgiJson.ParseBool(json, "accomplished");
            if (CorgiJson.IsValid(json, "ct"))
            {
                var dateString = CorgiJson.ParseString(json, "ct");
                m_accomplishTime = DateTime.Parse(dateString);
            }
            if (CorgiJson.IsValidLong(json, "resetTimestamp"))
                m_resetTimestamp = CorgiJson.ParseLong(json, "resetTimestamp");
            if (CorgiJson.IsValidLong(json, "stackValue"))
                m_stackValue = CorgiJson.ParseLong(json, "stackValue");
            if (CorgiJson.IsValidLong(json, "value"))
                m_value = CorgiJson.ParseLong(json, "value");
            if (CorgiJson.IsValid(json, "values"))
            {
                List<long> values = CorgiJson.ParseArrayLong(json, "values");
                if (values != null)
                    m_values = values.ToArray();
            }

            SpecGuildMissionInfo spec = Singleton<GuildManager>.Instance.GetSpecGuildMission(this.missionCode);
            if (spec != null)
            {
                m_stepTotal = spec.steps.Count;
                for (int i = 0; i < m_stepTotal; ++i)
                {
                    if (spec.steps[i] == this.missionStepCode)
                    {
                        m_step = i + 1;
                        break;
                    }
                }
            }

            return true;
        }

        public virtual void Print()
        {
#if CORGI_CLIENT_DEVELOP
            if (values != null)
            {
                for (int i = 0; i < values.Length; i++)
                {

                }
            }
#endif
        }
    }

    public class GuildPersonalMissionInfo : GuildMissionInfo
    {
        protected int m_rewarded = 0;
        protected DateTime m_rewardTime = DateTime.MinValue;

        public string guildPersonalMissionId { get { return m_guildMissionId; } }
        public bool rewarded { get { return (m_rewarded == 0 ? false : true); } }
        public DateTime rewardTime { get { return m_rewardTime; } }

        public override bool Load(JSONObject json)
        {
            base.Load(json);

            if (CorgiJson.IsValidString(json, "guildPersonalMissionId"))
                m_guildMissionId = CorgiJson.ParseString(json, "guildPersonalMissionId");

            SpecGuildPersonalMissionInfo spec = Singleton<GuildManager>.Instance.GetSpecGuildPersonalMission(this.missionCode);
            if (spec != null)
            {
                m_stepTotal = spec.steps.Count;
                for (int i = 0; i < m_stepTotal; ++i)
                {
                    if (spec.steps[i] == this.missionStepCode)
                    {
                        m_step = i + 1;
                        break;
                    }
                }
            }

            if (CorgiJson.IsValidInt(json, "rewarded"))
                m_rewarded = CorgiJson.ParseInt(json, "rewarded");
            else if(CorgiJson.IsValidBool(json, "rewarded"))
            {
                bool rwd = CorgiJson.ParseBool(json, "rewarded");
                m_rewarded = rwd == false ? 0 : 1;
            }
            if (CorgiJson.IsValid(json, "rewardTime"))
            {
                string rewardTimeStr = CorgiJson.ParseString(json, "rewardTime");
                if (DateTime.TryParse(rewardTimeStr, out m_rewardTime))
                    m_rewardTime = DateTime.Parse(rewardTimeStr);
            }

            return true;
        }
    }


    public class GuildMissions
    {
        protected GuildMissionInfo[] m_aGuildMissionInfo = null;
        protected GuildPersonalMissionInfo[] m_aGuildPersonalMissionInfo = null;

        public GuildMissionInfo[] aGuildMissionInfo { get { return m_aGuildMissionInfo; } }
        public GuildPersonalMissionInfo[] aGuildPersonalMissionInfo { get { return m_aGuildPersonalMissionInfo; } }

        public long GuildMissionResetTimestamp
        {
            get
            {
                if (m_aGuildMissionInfo == null || m_aGuildMissionInfo.Length == 0)
                    return 0l;
                return m_aGuildMissionInfo[0].resetTimestamp;
            }
        }

        public long GuildPersonalMissionResetTimestamp
        {
            get
            {
                if (m_aGuildPersonalMissionInfo == null || m_aGuildPersonalMissionInfo.Length == 0)
                    return 0L;
                return m_aGuildPersonalMissionInfo[0].resetTimestamp;
            }
        }


        public GuildMissionInfo GetCurrentGuildMissionInfo(long GuildMissionCode)
        {
            if (m_aGuildMissionInfo == null)
                return null;

            GuildMissionInfo currentGuildMissionInfo = null;
            for (int i = 0; i < m_aGuildMissionInfo.Length; i++)
            {
                GuildMissionInfo tGuildMissionInfo = m_aGuildMissionInfo[i];
                if (tGuildMissionInfo.missionCode != GuildMissionCode)
                    continue;

                if (tGuildMissionInfo.missionStepCode == 0)
                    continue;

                currentGuildMissionInfo = tGuildMissionInfo;
                // 찾은 현재 스탭의 미션이 미완료이면 해당 미션을 사용한다. 완료 했으면 그다음 스탭을 찾는다.
                if (tGuildMissionInfo.accomplished == false)
                    break;
            }

            return currentGuildMissionInfo;
        }

        /// <summary>
        /// 길드 미션 정보 조회
        /// </summary>
        /// <param name="GuildMissionCode"></param>
        /// <returns></returns>
        public GuildMissionInfo[] GetGuildMissionInfo(long GuildMissionCode)
        {
            if (m_aGuildMissionInfo == null)
                return null;

            List<GuildMissionInfo> listGuildMissionInfo = new List<GuildMissionInfo>();
            for (int i = 0; i < m_aGuildMissionInfo.Length; i++)
            {
                GuildMissionInfo tGuildMissionInfo = m_aGuildMissionInfo[i];

                if (tGuildMissionInfo.missionCode != GuildMissionCode)
                    continue;

                listGuildMissionInfo.Add(tGuildMissionInfo);
            }

            return listGuildMissionInfo.ToArray();
        }

        /// <summary>
        /// 길드 미션 완료 여부
        /// 각 스탭별 완료여부를 확인하는 로직이다.
        /// </summary>
        /// <param name="GuildMissionCode"></param>
        /// <returns></returns>
        public bool IsCompleteGuildMission(long GuildMissionCode)
        {
            GuildMissionInfo[] guildMissionInfo = GetGuildMissionInfo(GuildMissionCode);
            if (guildMissionInfo == null)
                return false;

            if (guildMissionInfo.Length == 0)
                return false;

            for (int i = 0; i < guildMissionInfo.Length; i++)
            {
                GuildMissionInfo missionInfo = guildMissionInfo[i];
                if (missionInfo == null)
                    continue;

                if (missionInfo.missionStepCode == 0)
                    continue;

                // 완료가 안된 미션 스탭이 있으면 완료/수령불가
                // 마지막 지급여부는 확인 안함.
                if (missionInfo.accomplished == false)
                    return false;
            }

            return true;
        }

        public GuildPersonalMissionInfo GetCurrentGuildPersonalMissionInfo(long GuildPersonalMissionCode)
        {
            if (m_aGuildPersonalMissionInfo == null)
                return null;

            GuildPersonalMissionInfo currentGuildPersonalMissionInfo = null;
            for (int i = 0; i < m_aGuildPersonalMissionInfo.Length; i++)
            {
                GuildPersonalMissionInfo tGuildPersonalMissionInfo = m_aGuildPersonalMissionInfo[i];
                if (tGuildPersonalMissionInfo.missionCode != GuildPersonalMissionCode)
                    continue;

                if (tGuildPersonalMissionInfo.missionStepCode == 0)
                    continue;

                currentGuildPersonalMissionInfo = tGuildPersonalMissionInfo;
                // 찾은 현재 스탭의 미션이 미완료이면 해당 미션을 사용한다. 완료 했으면 그다음 스탭을 찾는다.
                if (tGuildPersonalMissionInfo.accomplished == false)
                    break;
            }

            return currentGuildPersonalMissionInfo;
        }

        public GuildPersonalMissionInfo[] GetGuildPersonalMissionInfo(long GuildPersonalMissionCode)
        {
            List<GuildPersonalMissionInfo> listGuildPersonalMissionInfo = new List<GuildPersonalMissionInfo>();

            if (m_aGuildPersonalMissionInfo == null)
                return null;

            for (int i = 0; i < m_aGuildPersonalMissionInfo.Length; i++)
            {
                GuildPersonalMissionInfo tGuildPersonalMissionInfo = m_aGuildPersonalMissionInfo[i];

                if (tGuildPersonalMissionInfo.missionCode != GuildPersonalMissionCode)
                    continue;

                listGuildPersonalMissionInfo.Add(tGuildPersonalMissionInfo);
            }

            return listGuildPersonalMissionInfo.ToArray();
        }

        public bool IsCompleteGuildPersonalMission(long GuildPersonalMissionCode)
        {
            GuildPersonalMissionInfo[] guildPersonalMissionInfos = GetGuildPersonalMissionInfo(GuildPersonalMissionCode);
            if (guildPersonalMissionInfos == null)
                return false;

            if (guildPersonalMissionInfos.Length == 0)
                return false;

            for (int i = 0; i < guildPersonalMissionInfos.Length; i++)
            {
                GuildPersonalMissionInfo missionInfo = guildPersonalMissionInfos[i];
                if (missionInfo == null)
                    continue;

                if (missionInfo.missionStepCode == 0)
                    continue;

                // 모든 미션이 완료되고 상품 수령까지 해야 퀘스트 완료된다.
                if (missionInfo.accomplished == false)
                    return false;
                if (missionInfo.rewarded == false)
                    return false;
            }

            return true;
        }

        public virtual bool Load(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "guildMissions"))
            {
                List<JSONObject> listJson = CorgiJson.ParseArray(json, "guildMissions");

                m_aGuildMissionInfo = new GuildMissionInfo[listJson.Count];

                for (int i = 0; i < listJson.Count; ++i)
                {
                    JSONObject jsonTemp = listJson[i];
                    GuildMissionInfo info = new GuildMissionInfo();
                    info.Load(jsonTemp);

                    m_aGuildMissionInfo[i] = info;
                }

            }

            if (CorgiJson.IsValid(json, "guildPersonalMissions"))
            {
                List<JSONObject> listJson = CorgiJson.ParseArray(json, "guildPersonalMissions");

                m_aGuildPersonalMissionInfo = new GuildPersonalMissionInfo[listJson.Count];

                for (int i = 0; i < listJson.Count; ++i)
                {
                    JSONObject jsonTemp = listJson[i];
                    GuildPersonalMissionInfo info = new GuildPersonalMissionInfo();
                    info.Load(jsonTemp);

                    m_aGuildPersonalMissionInfo[i] = info;
                }
            }

            if (CorgiJson.IsValid(json, "mission"))
            {
                var addInfo = json["mission"];
                for (int index = 0; index < aGuildPersonalMissionInfo.Length; index++)
                {
                    if (CorgiJson.IsValidString(addInfo, "guildPersonalMissionId"))
                    {
                        string guildPersonalMissionId = CorgiJson.ParseString(addInfo, "guildPersonalMissionId");
                        if (aGuildPersonalMissionInfo[index].guildPersonalMissionId == guildPersonalMissionId)
                        {
                            aGuildPersonalMissionInfo[index].Load(addInfo);
                        }
                    }
                }
            }

            return true;
        }
    }
    #endregion

    #region GuildInfo
    public struct GuildInfo
    {
        public int id;
        public string guildId;
        public string state;                    // 3.5.10 add
        public string name;
        public int policyCode;
        public int iconCode;
        public int exp;
        public int level;
        public string desc;
        public string founder;                  // 3.5.10 add
        public int memberCount;
        public string ct;
        public string notice;                   // 3.5.10 add
        public string captain;

        // 나의 길드 조회에서만 응답
        public int memberMaxCount;              // 3.4.24 add
        public int rankingPoint;                // 3.5.0 add
        public int guildRank;                   // 3.5.10 add
        public long guildJoinTimestamp;         // 3.5.10 add
        public long guildExitTimestamp;         // 3.5.10 add
        public long contributePoint;            // 3.8.7 add
        public int contributeLevel;             // 3.8.7 add
        public long guildGold;                  // 4.0.5 add
        public long guildGoldCollectAmount;     // 4.0.5 add
        public long guildGoldLimitTimestamp;    // 4.0.5 add

        // NickApiV8 에 없는 필드
        public string lang;


        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
#endif
        }
    }
    #endregion

    #region GuildMemberInfo
    public struct GuildMemberInfo
    {
        public int count;

        public GuildMember[] aGuildMember;

        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
            foreach (GuildMember member in aGuildMember)
            {
            }
#endif
        }
    }
    #endregion

    #region Achievements

    public class GuildAchievementInfo
    {
        public long id;
        public string guildAchievementId;
        public string guildId;
        public long achievementCode;
        public long achievementStepCode;
        public bool accomplished;
        public string accomplishTime;
        public int stackValue;
        public int value;
        public List<int> values;
        public string ct;
        public string ut;
        public string shard;

        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
            if (values == null)
                return;

            foreach (int value in values)
            {
            }
#endif
        }

        public bool Load(JSONObject json)
        {
            if (json == null)
                return false;

            if (CorgiJson.IsValidLong(json, "id"))
                id = CorgiJson.ParseLong(json, "id");
            if (CorgiJson.IsValidString(json, "guildAchievementId"))
                guildAchievementId = CorgiJson.ParseString(json, "guildAchievementId");
            if (CorgiJson.IsValidString(json, "guildId"))
                guildId = CorgiJson.ParseString(json, "guildId");
            if (CorgiJson.IsValidLong(json, "achievementCode"))
                achievementCode = CorgiJson.ParseLong(json, "achievementCode");
            if (CorgiJson.IsValidLong(json, "achievementStepCode"))
                achievementStepCode = CorgiJson.ParseLong(json, "achievementStepCode");
            if (CorgiJson.IsValidBool(json, "accomplished"))
                accomplished = CorgiJson.ParseBool(json, "accomplished");
            if (CorgiJson.IsValidString(json, "accomplishTime"))
                accomplishTime = CorgiJson.ParseString(json, "accomplishTime");
            if (CorgiJson.IsValidInt(json, "stackValue"))
                stackValue = CorgiJson.ParseInt(json, "stackValue");
            if (CorgiJson.IsValidInt(json, "value"))
                value = CorgiJson.ParseInt(json, "value");
            if (CorgiJson.IsValid(json, "values"))
                values = CorgiJson.ParseArrayInt(json, "values");
            if (CorgiJson.IsValidString(json, "ct"))
                ct = CorgiJson.ParseString(json, "ct");
            if (CorgiJson.IsValidString(json, "ut"))
                ut = CorgiJson.ParseString(json, "ut");
            if (CorgiJson.IsValidString(json, "shard"))
                shard = CorgiJson.ParseString(json, "shard");

            Print();

            return true;
        }
    }

    public class GuildAchievement
    {
        protected GuildAchievementInfo[] m_aGuildAchievementInfo = null;

        public GuildAchievementInfo[] aGuildAchievementInfo { get { return m_aGuildAchievementInfo; } }

        public bool Load(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "guildAchievements") == false)
                return false;

            List<JSONObject> listJson = CorgiJson.ParseArray(json, "guildAchievements");

            m_aGuildAchievementInfo = new GuildAchievementInfo[listJson.Count];

            for (int i = 0; i < listJson.Count; ++i)
            {
                JSONObject jsonTemp = listJson[i];
                GuildAchievementInfo info = new GuildAchievementInfo();
                info.Load(jsonTemp);

                m_aGuildAchievementInfo[i] = info;
            }

            return true;
        }

        public GuildAchievementInfo GetGuildAchievementInfo(long GuildAchievementCode)
        {
            if (m_aGuildAchievementInfo == null)
                return null;

            GuildAchievementInfo guildAchievementInfo = null;
            for (int i = 0; i < m_aGuildAchievementInfo.Length; i++)
            {
                guildAchievementInfo = m_aGuildAchievementInfo[i];
                if (guildAchievementInfo.achievementCode != GuildAchievementCode)
                    continue;
                return guildAchievementInfo;
            }

            return null;
        }

        /// <summary>
        /// 길드 미션 완료 여부
        /// </summary>
        /// <param name="GuildAchievementCode"></param>
        /// <returns></returns>
        public bool IsCompleteGuildMission(long GuildAchievementCode)
        {
            if (m_aGuildAchievementInfo == null)
                return false;

            GuildAchievementInfo guildAchievementInfo = null;
            bool found = false;
            for (int i = 0; i < m_aGuildAchievementInfo.Length; i++)
            {
                guildAchievementInfo = m_aGuildAchievementInfo[i];
                if (guildAchievementInfo.achievementCode != GuildAchievementCode)
                    continue;
                found = true;
                // 완료가 안된 미션스탭(퀘스트)가 있으면 완료/수령불가
                // 마지막 지급여부는 확인 안함.
                if (guildAchievementInfo.accomplished == false)
                    return false;
            }

            return found;
        }
    }

    #endregion

    #region Blessing
    public class Blessing
    {
        protected long m_code;
        protected long m_timestamp;

        public long code { get { return m_code; } }
        public long timestamp { get { return m_timestamp; } }
        public bool isVaild { get { return (m_timestamp - CorgiTime.GetUtcNowMillisOffset()) > 0 ? true : false; } }

        public virtual bool Load(JSONObject json)
        {
            if (json == null)
                return false;

            if (CorgiJson.IsValidLong(json, "code"))
                m_code = CorgiJson.ParseLong(json, "code");
            if (CorgiJson.IsValidLong(json, "timestamp"))
                m_timestamp = CorgiJson.ParseLong(json, "timestamp");

            return true;
        }
    }

    public class GuildBlessing : Blessing
    {

    }

    public class BlessingInfo
    {
        Blessing[] m_userBlessing;
        GuildBlessing[] m_guildBlessing;

        public Blessing[] userBlessing { get { return m_userBlessing; } }
        public GuildBlessing[] guildBlessing { get { return m_guildBlessing; } }

        public bool LoadUserBlessing(JSONObject json)
        {
            if (json == null)
                return false;

            if (CorgiJson.IsValid(json, "userBless") == false)
                return false;

            var blessing = CorgiJson.ParseArray(json, "userBless");
            var count = blessing.Count;

            if (m_userBlessing == null || m_userBlessing.Length != count)
                m_userBlessing = new Blessing[count];

            for (int i = 0; i < count; i++)
            {
                if (m_userBlessing[i] == null)
                    m_userBlessing[i] = new Blessing();

                m_userBlessing[i].Load(blessing[i]);
            }

            return true;
        }

        public bool LoadGuildBlessing(JSONObject json)
        {
            if (json == null)
                return false;

            if (CorgiJson.IsValid(json, "guildBless") == false)
                return false;

            var blessing = CorgiJson.ParseArray(json, "guildBless");
            var count = blessing.Count;

            if (m_guildBlessing == null || m_guildBlessing.Length != count)
                m_guildBlessing = new GuildBlessing[count];

            for (int i = 0; i < count; i++)
            {
                if (m_guildBlessing[i] == null)
                    m_guildBlessing[i] = new GuildBlessing();

                m_guildBlessing[i].Load(blessing[i]);
            }

            return true;
        }
    }

    #endregion

    #region GuildInviteInfo
    public struct GuildInviteInfo
    {
        public int id;
        public string guildId;
        public string guildName;
        public int iconCode;
        public string userId;
        public string state;
        public string message;
        public string ct;
        public string inviteTimestamp;

        public string captainId;
        public string captainNickname;

        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
#endif
        }
    }

    public struct GuildInviteListInfo
    {
        public int count;
        public GuildInviteInfo[] aInviateInfo;

        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
            foreach (GuildInviteInfo info in aInviateInfo)
            {
                info.Print();
            }
#endif
        }
    }
    #endregion

    #region Ranking
    public struct GuildRankingInfo
    {
        public int rank;
        public string guildId;
        public string name;
        public int iconCode;
        public int level;
        public int rankingPoint;

        public void Load(JSONObject json)
        {
            if (CorgiJson.IsValidInt(json, "rank"))
                rank = CorgiJson.ParseInt(json, "rank");
            if (CorgiJson.IsValid(json, "guild"))
            {
                JSONObject guild = (json)["guild"];
                if (CorgiJson.IsValidString(guild, "guildId"))
                    guildId = CorgiJson.ParseString(guild, "guildId");
                if (CorgiJson.IsValidString(guild, "name"))
                    name = CorgiJson.ParseString(guild, "name");
                if (CorgiJson.IsValidInt(guild, "iconCode"))
                    iconCode = CorgiJson.ParseInt(guild, "iconCode");
                if (CorgiJson.IsValidInt(guild, "level"))
                    level = CorgiJson.ParseInt(guild, "level");
                if (CorgiJson.IsValidInt(guild, "rankingPoint"))
                    rankingPoint = CorgiJson.ParseInt(guild, "rankingPoint");
            }

            Print();
        }

        public void Load(GuildInfo info)
        {
            rank = info.guildRank;
            guildId = info.guildId;
            name = info.name;
            iconCode = info.iconCode;
            level = info.level;
            rankingPoint = info.rankingPoint;

            Print();
        }

        public void Print()
        {
#if CORGI_CLIENT_DEVELOP
#endif
        }
    }
    #endregion

    #region GuildStore
    public class GuildItem
    {
        protected long m_id;
        protected string m_guildStoreId;
        protected string m_userId;
        protected string m_guildId;
        protected long m_guildStoreCode;
        protected int m_purchaseCount;
        protected long m_purchaseResetTimestamp;
        protected long m_purchaseFirstResetTimestamp;
        protected string m_ct;

        public long id { get { return m_id; } }
        public string guildStoreId { get { return m_guildStoreId; } }
        public string userId { get { return m_userId; } }
        public string guildId { get { return m_guildId; } }
        public long guildStoreCode { get { return m_guildStoreCode; } }
        public int purchaseCount { get { return m_purchaseCount; } }
        public long purchaseResetTimestamp { get { return m_purchaseResetTimestamp; } }
        public long purchaseFirstResetTimestamp { get { return m_purchaseFirstResetTimestamp; } }
        public string ct { get { return m_ct; } }

        public virtual void Load(JSONObject json)
        {
            if (CorgiJson.IsValidLong(json, "id"))
                m_id = CorgiJson.ParseLong(json, "id");
            if (CorgiJson.IsValidString(json, "guildStoreId"))
                m_guildStoreId = CorgiJson.ParseString(json, "guildStoreId");
            if (CorgiJson.IsValidString(json, "userId"))
                m_userId = CorgiJson.ParseString(json, "userId");
            if (CorgiJson.IsValidString(json, "guildId"))
                m_guildId = CorgiJson.ParseString(json, "guildId");
            if (CorgiJson.IsValidLong(json, "guildStoreCode"))
                m_guildStoreCode = CorgiJson.ParseLong(json, "guildStoreCode");
            if (CorgiJson.IsValidInt(json, "purchaseCount"))
                m_purchaseCount = CorgiJson.ParseInt(json, "purchaseCount");
            if (CorgiJson.IsValidLong(json, "purchaseResetTimestamp"))
                m_purchaseResetTimestamp = CorgiJson.ParseLong(json, "purchaseResetTimestamp");
            if (CorgiJson.IsValidLong(json, "purchaseFirstResetTimestamp"))
                m_purchaseFirstResetTimestamp = CorgiJson.ParseLong(json, "purchaseFirstResetTimestamp");
            if (CorgiJson.IsValidString(json, "ct"))
                m_ct = CorgiJson.ParseString(json, "ct");
        }

        public virtual void Print()
        {
#if CORGI_CLIENT_DEVELOP
#endif
        }
    }

    public class GuildPersonalItem : GuildItem
    {
    }

    public class GuildStoreInfo
    {

        public GuildItem[] guildItems;
        public GuildPersonalItem[] guildPersonalItem;
    }
    #endregion
}
