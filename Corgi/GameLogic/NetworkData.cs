/*
 * Turns server JSON responses into client-side models. These cover account duplication, resource
 * and experience results, dungeon schedules, achievements, VIP counters, subscriptions, banners,
 * package times, purchase history and raids. Most classes have a Load(JSONObject) that copies
 * values through CorgiJson helpers, and often a field is set only when its key validates, so
 * missing keys keep earlier values. Several Load methods also compare timestamps with CorgiTime
 * and clear expired flags or counters while loading. Some loads write into shared singletons such
 * as CorgiUserInfo and Player, or look up CorgiStaticData tables. Raid wraps a RaidInfo plus a
 * static spec record, chosen by whether the raid is a boss raid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;

namespace Corgi.GameLogic
{
// 계정 중복 정보
public class VidDuplicationInfo
{
    /// <summary>
    /// Load reassigns this on every call, so it reflects only whether the most recent response
    /// carried a valid "vidDuplication" object.
    /// </summary>
    public bool isValid = false;
    public VidInfo asia = new VidInfo();
    public VidInfo global = new VidInfo();

    public VidDuplicationInfo()
	{
	}

    /// <summary>
    /// When "vidDuplication" is present, fills the asia and global entries from its sub-objects. If
    /// the sub-object also has authUserId or authToken strings, it overwrites the shared
    /// CorgiUserInfo singleton as a side effect. Without the key it returns false and leaves asia,
    /// global and the singleton untouched.
    /// </summary>
    public bool Load(JSONObject json)
    {
        this.isValid = CorgiJson.IsValid(json, "vidDuplication");
        if (isValid == true)
        {
            this.asia.Load(json["vidDuplication"]["asia"]);
            this.global.Load(json["vidDuplication"]["global"]);
            // Credentials are replaced key by key, so a response with authToken but no authUserId
            // changes only the token.
            if (CorgiJson.IsValidString(json["vidDuplication"], "authUserId") == true)
                CorgiUserInfo.Instance.userId = CorgiJson.ParseString(json["vidDuplication"], "authUserId");
            if (CorgiJson.IsValidString(json["vidDuplication"], "authToken") == true)
                CorgiUserInfo.Instance.authToken = CorgiJson.ParseString(json["vidDuplication"], "authToken");
            
            return true;
        }
        return false;
    }
}

// 계정 정보
public class VidInfo
{
    public string userId;
    public string nickname;
    public int level;
    public int CS;
    public long gold;
    public long gem;
    public string serverName;

    public VidInfo()
	{
	}

    /// <summary>
    /// Each field is copied only when its key validates with the matching type, so absent or
    /// mistyped keys keep the earlier value (null or 0 on a fresh object). The method always
    /// returns true.
    /// </summary>
    public bool Load(JSONObject json)
    {
        if(CorgiJson.IsValidString(json, "userId") == true)
            this.userId = CorgiJson.ParseString(json, "userId");
        if (CorgiJson.IsValidString(json, "nickname") == true)
            this.nickname = CorgiJson.ParseString(json, "nickname");
        if (CorgiJson.IsValidInt(json, "level") == true)
            this.level = CorgiJson.ParseInt(json, "level");
        if (CorgiJson.IsValidInt(json, "CS") == true)
            this.CS = CorgiJson.ParseInt(json, "CS");
        if (CorgiJson.IsValidLong(json, "gold") == true)
            this.gold = CorgiJson.ParseLong(json, "gold");
        if (CorgiJson.IsValidLong(json, "gem") == true)
            this.gem = CorgiJson.ParseLong(json, "gem");
        if (CorgiJson.IsValidString(json, "serverName") == true)
            this.serverName = CorgiJson.ParseString(json, "serverName");

        return true;
    }
}
    // 재화 결과(서버)
public class ResourceResult
{
    /// <summary>
    /// Each resource comes as an absolute value plus a delta. The constructor zeroes them all.
    /// </summary>
    public int Gold;
    public int GoldDelta;

    public int Gem;
    public int GemDelta;

    public int Vip;
    public int VipDelta;

    /// <summary>
    /// The constructor creates an FpResult, so FpRet is non-null unless it is later reassigned.
    /// </summary>
    public FpResult FpRet;

    public ResourceResult()
    {
        Gold = 0;
        GoldDelta = 0;

        Gem = 0;
        GemDelta = 0;

        Vip = 0;
        VipDelta = 0;

        FpRet = new FpResult();
    }
}

// 캐릭터 경험치 획득 결과(서버)
public class CharacterExpResult
{
    /// <summary>
    /// Plain container with no constructor or Load. Its fields hold C# defaults (null string, zero
    /// ints) until assigned.
    /// </summary>
    public string CharacterId;
    public int    ExpDelta;

    public int    LevelUp;
    public int    Exp;
    public int    Level;

    public int    AdditionalExp;
    public int    AddtionalLevel;

    public int    LevelAddUp;
}

//  체력 획득 결과
public class FpResult
{
    public int Delta;
    public int HelpCount;
    public int Fp;

    public FpResult()
    {
        Delta = 0;
        HelpCount = 0;
        Fp = 0;
    }
}

// 던전 진행 정보
public class DungeonProcess
{
    /// <summary>
    /// Plain container with no Load. The strings stay null and the longs stay 0 until assigned.
    /// </summary>
    public string Type;
    public string clearState;
    public string processState;
    public long dungeonCode;
    public long lastDoneTimestamp;
}

// 기간 던전 정보
public class TermDungeonInfo
{
    public long dungeonGroupCode;
    public int active;
    public long startTimestamp;
    public long endTimestamp;
    public bool isNew;

    /// <summary>
    /// Every key is parsed without a validity check. isNew is reset to false on each load, so any
    /// new-marking has to be applied after Load.
    /// </summary>
    public void Load(JSONObject json)
    {
        this.dungeonGroupCode = CorgiJson.ParseLong(json, "dungeonGroupCode");
        this.active = CorgiJson.ParseInt(json, "active");
        this.startTimestamp = CorgiJson.ParseLong(json, "startTimestamp");
        this.endTimestamp = CorgiJson.ParseLong(json, "endTimestamp");
        this.isNew = false; 
    }

    /// <summary>
    /// Both bounds are inclusive against CorgiTime.GetUtcNowMillisOffset(). With start 1000 and end
    /// 2000, now 2000 gives true and now 2001 gives false.
    /// </summary>
    public bool IsOpened
    {
        get
        {
            long now = CorgiTime.GetUtcNowMillisOffset();
            if (now < startTimestamp || now > endTimestamp)
                return false;
            return true;
        }
    }
}

// 일일 던전 정보
public class PeriodicDungeonInfo
{
    public int id;
    public long dungeonGroupCode;
    public int sequence;
    public int active;
    public long startOfDayTimestamp;
    public long endOfDayTimestamp;
    public long startTimestamp;
    public long endTimestamp;
    public bool isNew;

    /// <summary>
    /// The day bounds are always parsed. startTimestamp and endTimestamp change only when
    /// startTimestamp validates as a long, and endTimestamp is then read without its own check.
    /// isNew is reset to false as in TermDungeonInfo.
    /// </summary>
    public void Load(JSONObject json)
    {
        this.id = CorgiJson.ParseInt(json, "id");
        this.dungeonGroupCode = CorgiJson.ParseLong(json, "dungeonGroupCode");
        this.sequence = CorgiJson.ParseInt(json, "sequence");
        this.active = CorgiJson.ParseInt(json, "active");
        this.startOfDayTimestamp = CorgiJson.ParseLong(json, "startOfDayTimestamp");
        this.endOfDayTimestamp = CorgiJson.ParseLong(json, "endOfDayTimestamp");

        if (CorgiJson.IsValidLong(json, "startTimestamp") == true)
        {
            this.startTimestamp = CorgiJson.ParseLong(json, "startTimestamp");
            this.endTimestamp = CorgiJson.ParseLong(json, "endTimestamp");
        }

        isNew = false;
    }

    /// <summary>
    /// Uses CorgiTime.serverTimestamp as the clock, with both bounds inclusive. If the window was
    /// never loaded, both bounds are 0, so any positive server time gives false.
    /// </summary>
    public bool IsOpened
    {
        get
        {
            long now = CorgiTime.serverTimestamp;
            if (now < startTimestamp || now > endTimestamp)
                return false;
            return true;
        }
    }
}

public class FeatInfo
{
    public string featId;       // 업적 해소 id
    public string userId;       // 유저 id
    public long featCode;       // 업적 Code
    public string accomplishTime;   // 업적 해소 시간
    public int grade;           // 업적 등급
    public DateTime accomplishDateTime; // 업적 달성 날짜와 시간
    
    public void Load(JSONObject json)
    {
        // A null object leaves every field as it was.
        if (json == null)
            return;

        this.featId = CorgiJson.ParseString(json, "featId");
        this.userId = CorgiJson.ParseString(json, "userId");

        {
            // featCode가 큰 문자열로 들어올 경우 처리
            string codeValue;
           // featCode may arrive either as a string or as a number, so both forms are handled.
           if(CorgiJson.IsValidString(json, "featCode")==true )
           {
                codeValue = CorgiJson.ParseString(json, "featCode");
                // When long.TryParse fails it writes 0 into featCode, so an unparseable string
                // yields code 0 rather than keeping the previous value.
                if( long.TryParse( codeValue, out featCode ))
                {
                    featCode = long.Parse(codeValue);
                }
           }
           else if( CorgiJson.IsValidLong(json,"featCode") )
           {
                this.featCode = CorgiJson.ParseLong(json, "featCode");
           }
        }

        this.accomplishTime = CorgiJson.ParseString(json, "accomplishTime");
        
        // DateTime.Parse throws FormatException for text it cannot read as a date, and the
        // exception leaves Load with the later steps skipped.
        accomplishDateTime = System.DateTime.Parse(this.accomplishTime);

        // The spec lookup uses the parsed featCode. When no featInfo entry exists, grade keeps its
        // earlier value and the rank limit is left alone.
        StaticSpecData data = CorgiStaticData.Instance.GetData("featInfo", this.featCode);
        if (data == null)
            return;

        // The featInfo table entry is expected to be a SpecFeatInfo record.
        SpecFeatInfo spec = data as SpecFeatInfo;
        this.grade = spec.grade;

		// The shared rank limit is only ever raised. With MyRankLimit 3, a spec limit of 5 sets it
		// to 5, while a spec limit of 2 keeps 3.
		if(spec.rankLimit > Player.Instance.MyRankLimit)
		{
			Player.Instance.MyRankLimit = spec.rankLimit;
		}
    }

}
public class VipStateInfo
{
    public int dailyRewardSequence;
    public long dailyRewardTimestamp;

    public int freeStaminaCount;
    public long freeStaminaTimestamp;

    public int freeContinueCount;
    public long freeContinueTimestamp;

    public int skillEnhanceBoostCount;
    public long skillEnhanceBoostTimestamp;

    public int equipEnhanceBoostCount;
    public long equipEnhanceBoostTimestamp;

    public int goldGachaCount;
    public long goldGachaResetTimestamp;

    /// <summary>
    /// Stays null until a response carries "vipEntryReward". IsEntryRewarded treats null as nothing
    /// rewarded.
    /// </summary>
    private List<long> vipEntryReward;

    /// <summary>
    /// Each count and timestamp pair is written together, and only when the count key validates;
    /// the timestamp is read without its own check. goldGachaCount is zeroed when the current time
    /// is past goldGachaResetTimestamp: with reset 1000 and now 1500 the count becomes 0. The
    /// entry-reward list is refreshed last.
    /// </summary>
    public void Load(JSONObject json)
    {
        if (CorgiJson.IsValidLong(json, "dailyRewardSequence") == true)
        {
            this.dailyRewardSequence = CorgiJson.ParseInt(json, "dailyRewardSequence");
            this.dailyRewardTimestamp = CorgiJson.ParseLong(json, "dailyRewardTimestamp");
        }

        if (CorgiJson.IsValidInt(json, "freeStaminaCount") == true)
        {
            this.freeStaminaCount = CorgiJson.ParseInt(json, "freeStaminaCount");
            this.freeStaminaTimestamp = CorgiJson.ParseLong(json, "freeStaminaTimestamp");
        }

        if (CorgiJson.IsValidInt(json, "freeContinueCount") == true)
        {
            this.freeContinueCount = CorgiJson.ParseInt(json, "freeContinueCount");
            this.freeContinueTimestamp = CorgiJson.ParseLong(json, "freeContinueTimestamp");
        }

        if (CorgiJson.IsValidInt(json, "skillEnhanceBoostCount") == true)
        {
            this.skillEnhanceBoostCount = CorgiJson.ParseInt(json, "skillEnhanceBoostCount");
            this.skillEnhanceBoostTimestamp = CorgiJson.ParseLong(json, "skillEnhanceBoostTimestamp");
        }

        if (CorgiJson.IsValidInt(json, "equipEnhanceBoostCount") == true)
        {
            this.equipEnhanceBoostCount = CorgiJson.ParseInt(json, "equipEnhanceBoostCount");
            this.equipEnhanceBoostTimestamp = CorgiJson.ParseLong(json, "equipEnhanceBoostTimestamp");
        }

        if (CorgiJson.IsValidInt(json, "goldGachaCount") == true)
        {
            this.goldGachaCount = CorgiJson.ParseInt(json, "goldGachaCount");
            this.goldGachaResetTimestamp = CorgiJson.ParseLong(json, "goldGachaResetTimestamp");
            if (CorgiTime.GetUtcNowMillisOffset() > this.goldGachaResetTimestamp)
                this.goldGachaCount = 0;
        }

        UpdateVipEntryReward(json);
    }

    /// <summary>
    /// Replaces the whole list only when the key is present. An absent key keeps the earlier list.
    /// </summary>
    public void UpdateVipEntryReward(JSONObject json)
    {
        if (CorgiJson.IsValid(json, "vipEntryReward"))
            vipEntryReward = CorgiJson.ParseArrayLong(json, "vipEntryReward");
    }

    /// <summary>
    /// Linear scan of the list. With [1, 3], rank 3 returns true and rank 2 returns false.
    /// </summary>
    public bool IsEntryRewarded(long rewardRank)
    {
        if (vipEntryReward == null)
            return false;
        
        for (int i = 0; i < vipEntryReward.Count; i++)
        {
            if (rewardRank == vipEntryReward[i])
                return true;
        }
        
        return false;
    }

    /// <summary>
    /// Same as Load, so a partial response overwrites only the pairs it contains.
    /// </summary>
    public void Update(JSONObject json)
    {
        Load(json);
    }

    // 리셋 될 때마다 확인해 줘야 함
    public void CheckReset(long pastResetTimestamp)
    {
        // Clears each counter whose last-use timestamp is strictly older than the given reset
        // time. freeStaminaTimestamp 900 against reset 1000 zeroes freeStaminaCount, while exactly
        // 1000 keeps it. dailyRewardSequence and goldGachaCount are not touched here.
        if (freeStaminaTimestamp < pastResetTimestamp)
        {
            freeStaminaCount = 0;
        }

        if (freeContinueTimestamp < pastResetTimestamp)
        {
            freeContinueCount = 0;
        }

        if (skillEnhanceBoostTimestamp < pastResetTimestamp)
        {
            skillEnhanceBoostCount = 0;
        }

        if (equipEnhanceBoostTimestamp < pastResetTimestamp)
        {
            equipEnhanceBoostCount = 0;
        }

        if (equipEnhanceBoostTimestamp < pastResetTimestamp)
        {
            equipEnhanceBoostCount = 0;
        }
    }
}

// 스태미나 정기 결제 정보
public class MonthlyStaminaInfo
{
    public bool hasMonthlyStaminaProduct; //정기결제 활성화 여부
    public long monthlyStaminaProductStartTimestamp;
    public long monthlyStaminaProductEndTimestamp;
    public long monthlyStaminaProductLastGetTimestamp;

    /// <summary>
    /// Starts inactive until Load sees the flag.
    /// </summary>
    public MonthlyStaminaInfo() { hasMonthlyStaminaProduct = false; }

    /// <summary>
    /// The flag may arrive as a bool or as an int, where any positive int means active. Either
    /// branch also reads the three timestamps. If neither form is present, earlier values stay, but
    /// the expiry check below still runs.
    /// </summary>
    public void Load(JSONObject json)
    {
        if(CorgiJson.IsValidBool(json, "hasMonthlyStaminaProduct") == true)
        {
            this.hasMonthlyStaminaProduct = CorgiJson.ParseBool(json, "hasMonthlyStaminaProduct");
            this.monthlyStaminaProductStartTimestamp = CorgiJson.ParseLong(json, "monthlyStaminaProductStartTimestamp");
            this.monthlyStaminaProductEndTimestamp = CorgiJson.ParseLong(json, "monthlyStaminaProductEndTimestamp");
            this.monthlyStaminaProductLastGetTimestamp = CorgiJson.ParseLong(json, "monthlyStaminaProductLastGetTimestamp");
        }
        if(CorgiJson.IsValidInt(json, "hasMonthlyStaminaProduct") == true)
        {
            int hasMonthly = CorgiJson.ParseInt(json, "hasMonthlyStaminaProduct");
            if (hasMonthly > 0)
                hasMonthlyStaminaProduct = true;
            else
                hasMonthlyStaminaProduct = false;
            this.monthlyStaminaProductStartTimestamp = CorgiJson.ParseLong(json, "monthlyStaminaProductStartTimestamp");
            this.monthlyStaminaProductEndTimestamp = CorgiJson.ParseLong(json, "monthlyStaminaProductEndTimestamp");
            this.monthlyStaminaProductLastGetTimestamp = CorgiJson.ParseLong(json, "monthlyStaminaProductLastGetTimestamp");
        }


        long nowTimestamp = CorgiTime.GetUtcNowMillisOffset();
        // Clears an active flag whose end has passed: end 1000 and now 1001 give false. The end
        // timestamp itself is kept.
        if (hasMonthlyStaminaProduct == true && this.monthlyStaminaProductEndTimestamp < nowTimestamp)
        {
            this.hasMonthlyStaminaProduct = false;
        }
    }
}


// 서버에서 메시지 내려 보낼 때 활용되는 Json 포맷 정보
public class MultiMsg
{
    /// <summary>
    /// Load does not set these two fields. Localized text is read through the message property.
    /// </summary>
    public string lang = string.Empty; 
    public string msg = string.Empty;

    private Dictionary<string, string> multiMsg = new Dictionary<string, string>();

    /// <summary>
    /// Reads the "multiMsg" array, defaulting each item to language "ko" and text "no message".
    /// Entries persist across Load calls, so a language key that is already present, from the same
    /// array or an earlier load, makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public void Load(JSONObject json)
    {
        if (!CorgiJson.IsValid(json, "multiMsg"))
            return;

        List<JSONObject> jsonArray = CorgiJson.ParseArray(json, "multiMsg"); 

        if (jsonArray == null)
            return;
        foreach (JSONObject item in jsonArray)
        {
            string lang = "ko";
            string message = "no message";
            if (CorgiJson.IsValidString(item, "lang"))
                lang = CorgiJson.ParseString(item, "lang");
            if (CorgiJson.IsValidString(item, "msg"))
                message = CorgiJson.ParseString(item, "msg");

            multiMsg.Add(lang, message);
        }
    }

    /// <summary>
    /// Looks up DefaultLanguage.Lang.ToString(). Returns "unknown" when that language has no entry,
    /// with no fallback to another language.
    /// </summary>
    public string message
    {
        get
        {
            string key = DefaultLanguage.Lang.ToString();

            if (multiMsg.ContainsKey(key) == true)
                return multiMsg[key];

            return "unknown";
        }
    }
}

// 프로모션, 공지 등에서 사용하는 Entry 이미지
public class BannerInfo
{
    public string bannerId = string.Empty;
    public bool isActive;
    public string bannerType = string.Empty;
    public long startTimestamp;
    public long endTimestamp;
    public MultiMsg multiMsg = new MultiMsg();
    public List<long> targetData = new List<long>();
    public long ct;

    /// <summary>
    /// Every key is optional, so absent ones keep their current values.
    /// </summary>
    public void Load(JSONObject json)
    {
        if (CorgiJson.IsValidString(json, "bannerId"))
            bannerId = CorgiJson.ParseString(json, "bannerId");

        if (CorgiJson.IsValidBool(json, "isActive"))
            isActive = CorgiJson.ParseBool(json, "isActive");

        if (CorgiJson.IsValidString(json, "bannerType"))
            bannerType = CorgiJson.ParseString(json, "bannerType");

        if (CorgiJson.IsValidLong(json, "startTimestamp"))
            startTimestamp = CorgiJson.ParseLong(json, "startTimestamp");

        if (CorgiJson.IsValidLong(json, "endTimestamp"))
            endTimestamp = CorgiJson.ParseLong(json, "endTimestamp");

        // The "multiMsg" array is read from the banner's own object, so loading the same banner
        // twice runs into MultiMsg's repeated-language rule.
        multiMsg.Load(json);

        // targetData is replaced wholesale when present.
        if (CorgiJson.IsValid(json, "targetData"))
            targetData = CorgiJson.ParseArrayLong(json, "targetData");

        if (CorgiJson.IsValid(json, "ct"))
            ct = CorgiJson.ParseLong(json, "ct");        
    }
}

// 유저 보유 월정액 정보
public class MonthlyRewardInfo
{
    /// <summary>
    /// Starts false until Load reads the flag.
    /// </summary>
    public bool hasMonthlyProduct = false; //정기결제 활성화 여부
    public long monthlyProductStartTimestamp;
    public long monthlyProductEndTimestamp;
    public long monthlyProductLastGetTimestamp;

	/// <summary>
	/// Recomputed on every read from the current time and CorgiTime reset timestamps.
	/// </summary>
	public bool IsActiveReward
	{
		get
		{
			return CheckActiveReward();
		}
	}

    /// <summary>
    /// Accepts the flag as a bool or as an int (positive means active) and reads the three
    /// timestamps in either branch. Then it applies two expiry checks in order.
    /// </summary>
    public void Load(JSONObject json)
    {
        if (CorgiJson.IsValidBool(json, "hasMonthlyProduct") == true)
        {
            this.hasMonthlyProduct = CorgiJson.ParseBool(json, "hasMonthlyProduct");
            this.monthlyProductStartTimestamp = CorgiJson.ParseLong(json, "monthlyProductStartTimestamp");
            this.monthlyProductEndTimestamp = CorgiJson.ParseLong(json, "monthlyProductEndTimestamp");
            this.monthlyProductLastGetTimestamp = CorgiJson.ParseLong(json, "monthlyProductLastGetTimestamp");
        }
        if(CorgiJson.IsValidInt(json, "hasMonthlyProduct") == true)
        {
            int hasMonthly = CorgiJson.ParseInt(json, "hasMonthlyProduct");
            if (hasMonthly > 0)
                hasMonthlyProduct = true;
            else
                hasMonthlyProduct = false;
            this.monthlyProductStartTimestamp = CorgiJson.ParseLong(json, "monthlyProductStartTimestamp");
            this.monthlyProductEndTimestamp = CorgiJson.ParseLong(json, "monthlyProductEndTimestamp");
            this.monthlyProductLastGetTimestamp = CorgiJson.ParseLong(json, "monthlyProductLastGetTimestamp");
        }


        long nowTimestamp = CorgiTime.GetUtcNowMillisOffset();
        // First check: an end time already before now clears the flag.
        if (hasMonthlyProduct == true && this.monthlyProductEndTimestamp < nowTimestamp)
        {
            this.hasMonthlyProduct = false;
        }

		// 리스폰스를 체크하는 시점에 이미 리셋된 상태일 경우
		if (CorgiTime.resetServerTimestamp >= this.monthlyProductEndTimestamp
			&& !this.IsActiveReward)
		{
			this.hasMonthlyProduct = false;
		}
    }

	/// <summary>
	/// Returns true only when the product is owned, its end is strictly after now, and the last get
	/// is before CorgiTime.pastResetServerTimestamp. With pastReset 1000, a last get at 900 gives
	/// true and one at 1000 gives false.
	/// </summary>
	private bool CheckActiveReward()
	{
		if(!this.hasMonthlyProduct)
		{
			return false;
		}

		long nowTimestamp = CorgiTime.GetUtcNowMillisOffset();
		if(this.hasMonthlyProduct
			&& this.monthlyProductEndTimestamp > nowTimestamp
			&& this.monthlyProductLastGetTimestamp < CorgiTime.pastResetServerTimestamp)
		{
			
			return true;
		}
		return false;
	}

}

// 월정액 리스트
public class MonthlyProductList
{
    /// <summary>
    /// Keyed by productCode. A product whose JSON lacks productCode is stored under 0.
    /// </summary>
    protected Dictionary< long, MonthlyProduct > m_dicMonthlyProduct = new Dictionary<long, MonthlyProduct>();

    /// <summary>
    /// The dictionary is cleared only after the array parses. A null object, an absent key or a
    /// null array all keep the old contents. A repeated productCode makes Add throw, leaving the
    /// dictionary partly filled.
    /// </summary>
    public void Load(JSONObject json)
    {
        if (json == null)
            return;

        if (!CorgiJson.IsValid(json, "monthlyProducts"))
            return;

        List< JSONObject > jsonArray = CorgiJson.ParseArray(json, "monthlyProducts"); 

        if (jsonArray == null)
            return;

        m_dicMonthlyProduct.Clear();
        for (int i = 0; i < jsonArray.Count; ++i)
        {
            JSONObject item = jsonArray[i];
            MonthlyProduct monthlyProduct = new MonthlyProduct();
            monthlyProduct.Load(item);
            m_dicMonthlyProduct.Add(monthlyProduct.productCode, monthlyProduct);
        }
    }

    public MonthlyProduct findMonthlyProduct(long productCode)
    {
        if (!m_dicMonthlyProduct.ContainsKey(productCode))
            return null;

        return m_dicMonthlyProduct[productCode];
    }

    /// <summary>
    /// Tests membership only. It does not look at the product's start or end times.
    /// </summary>
    public bool hasMonthlyProduct( long productCode )
    {
        return !(null == findMonthlyProduct(productCode));

    }


    /// <summary>
    /// Returns whole days between now and the product's end, and TimeSpan.Days truncates toward
    /// zero. An end 2 days 23 hours away gives 2, one 5 hours past gives 0, and one 30 hours past
    /// gives -1. An unknown product gives 0.
    /// </summary>
    public int GetMonthlyRewardRemainDay(long productCode)
    {
        MonthlyProduct monthlyProduct = this.findMonthlyProduct(productCode);
        if (monthlyProduct == null)
            return 0;


        long now = CorgiTime.GetUtcNowMillisOffset();
        long end = monthlyProduct.endTimestamp;
        
        DateTime nowTime = CorgiTime.ConvertToDatetime(now);
        DateTime endTime = CorgiTime.ConvertToDatetime(end);
        TimeSpan duration = endTime - nowTime;

        return duration.Days;
    }
}

// 악세사리 애정도 보유량 정보
public class TrinketMileageInfo
{
    private int m_nowMileage;
    private int m_maxMileage;

    public TrinketMileageInfo()
    {
    }

    public int nowMileage
    {
        get{ return m_nowMileage; }
    }

    public int maxMileage
    {
        get{ return m_maxMileage; }
    }
    
	/// <summary>
	/// A null object returns false and changes nothing. Otherwise the current value comes from
	/// "equipGachaCount" when it validates. The maximum is re-read from the "drawingMileage" config
	/// on every load.
	/// </summary>
	public bool Load( JSONObject json )
    {
        if( json == null ) return false;

        if (CorgiJson.IsValidInt(json, "equipGachaCount"))
            m_nowMileage = CorgiJson.ParseInt(json, "equipGachaCount");

        m_maxMileage = CorgiStaticData.Instance.GetConfig("drawingMileage");

        return true;
    }
}


// 월정액 정보
public class MonthlyProduct
{
    /// <summary>
    /// These fields are exposed read-only, so only Load changes them.
    /// </summary>
    protected long m_id;
    protected string m_userId  = string.Empty;
    protected long m_productCode;
    protected long m_startTimestamp;
    protected long m_endTimestamp;
    protected long m_lastGetTimestamp;

    public MonthlyProduct()
    {
    }

    public long id {
        get {
            return m_id;
        }
    }
    public string userId {
        get {
            return m_userId;
        }
    }
    public long productCode {
        get {
            return m_productCode;
        }
    }
    public long startTimestamp {
        get {
            return m_startTimestamp;
        }
    }
    public long endTimestamp {
        get {
            return m_endTimestamp;
        }
    }
    public long lastGetTimestamp {
        get {
            return m_lastGetTimestamp;
        }
    }

    /// <summary>
    /// Each key is optional, so a partial object keeps the earlier value for missing keys (0 or an
    /// empty userId on a fresh object).
    /// </summary>
    public void Load(JSONObject json)
    {
        if (json == null)
            return;

        if (CorgiJson.IsValidLong(json, "id"))
            m_id = CorgiJson.ParseLong(json, "id");
        if (CorgiJson.IsValidString(json, "userId"))
            m_userId = CorgiJson.ParseString(json, "userId");
        if (CorgiJson.IsValidLong(json, "productCode"))
            m_productCode = CorgiJson.ParseLong(json, "productCode");
        if (CorgiJson.IsValidLong(json, "startTimestamp"))
            m_startTimestamp = CorgiJson.ParseLong(json, "startTimestamp");
        if (CorgiJson.IsValidLong(json, "endTimestamp"))
            m_endTimestamp = CorgiJson.ParseLong(json, "endTimestamp");
        if (CorgiJson.IsValidLong(json, "lastGetTimestamp"))
            m_lastGetTimestamp = CorgiJson.ParseLong(json, "lastGetTimestamp");
    }
}

// 나락
public class AbyssInfo
{
    private int m_nCheckPointFloor;
    private int m_nLastClearFloor;
    private int m_nHighestClearFloor;
    private int m_nTrying;
    private long m_tryResetTimestamp;
    
    public AbyssInfo()
    {
    }
    
    public int nCheckPointFloor
    {
        get{ return m_nCheckPointFloor;}
        set{ m_nCheckPointFloor = value; }
    }
    
    public int nLastClearFloor
    {
        get{ return m_nLastClearFloor;}
        set{ m_nLastClearFloor = value; }
    }
    
    /// <summary>
    /// Read-only, so only Load changes it.
    /// </summary>
    public int nHighestClearFloor
    {
        get{ return m_nHighestClearFloor; }
    }
    
    /// <summary>
    /// Any positive stored value reads as true, so a server value of 2 counts as trying. The setter
    /// normalizes to 1 or 0.
    /// </summary>
    public bool isTrying
    {
        get
        {
            return 0 < m_nTrying ? true : false;
        }
        
        set
        {
            m_nTrying =  value == true ? 1 : 0;
        }
    }

    /// <summary>
    /// A stored 0 means no cooldown. Otherwise the getter returns true only when now is strictly
    /// after tryResetTimestamp: reset 1000 and now 1000 give false, now 1001 gives true.
    /// </summary>
    public bool CanChallenge
    {
        get
        {
            if (m_tryResetTimestamp == 0)
                return true;
            else
            {
                long now = CorgiTime.GetUtcNowMillisOffset();
                if (now > m_tryResetTimestamp)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
    
    /// <summary>
    /// Every key is optional. Values not present keep their earlier ones.
    /// </summary>
    public void Load( JSONObject json )
    {
        if( CorgiJson.IsValidInt( json, "checkPointFloor" ) == true )
        {
            m_nCheckPointFloor = CorgiJson.ParseInt( json, "checkPointFloor" );
        }
    
        if( CorgiJson.IsValidInt( json, "lastClearFloor" ) == true )
        {
            m_nLastClearFloor = CorgiJson.ParseInt( json, "lastClearFloor" );
        }

        if( CorgiJson.IsValidInt( json, "highestClearFloor" ) == true )
        {
            m_nHighestClearFloor = CorgiJson.ParseInt( json, "highestClearFloor" );
        }

        if( CorgiJson.IsValidInt( json, "isTrying" ) == true )
        {
            m_nTrying = CorgiJson.ParseInt( json, "isTrying" );
        }

        // Only presence is checked here before parsing as a long.
        if( CorgiJson.IsValid( json, "tryResetTimestamp" ) == true )
        {
            m_tryResetTimestamp = CorgiJson.ParseLong(json, "tryResetTimestamp");
        }
    }
}

public class PackageProductTime
{
    /// <summary>
    /// -1 marks a record that has not loaded successfully.
    /// </summary>
    private long _code = -1;
    private long _startTimestamp;
    private long _endTimestamp;

    public PackageProductTime()
    {
        _code = -1;
        _startTimestamp = 0;
        _endTimestamp = 0;
    }

    public long Code
    {
        get { return _code; }
    }

    public long StartTimestamp
    {
        get { return _startTimestamp; }
    }

    public long EndTimestamp
    {
        get { return _endTimestamp; }
    }

    /// <summary>
    /// All-or-nothing. code (validated as an int, read as a long), startTimestamp and endTimestamp
    /// must all validate. Otherwise it returns false and keeps the previous values, so a fresh
    /// object missing endTimestamp keeps Code -1.
    /// </summary>
    public bool Load(JSONObject json)
    {
        if (CorgiJson.IsValidInt(json, "code") && 
            CorgiJson.IsValidLong(json, "startTimestamp") && 
            CorgiJson.IsValidLong(json, "endTimestamp") )     
        {
            _code = CorgiJson.ParseLong(json, "code");
            _startTimestamp = CorgiJson.ParseLong(json, "startTimestamp");
            _endTimestamp = CorgiJson.ParseLong(json, "endTimestamp");

            return true;
        }

        return false;
    }
}

public class PurchaseHistory
{
    private string _transactionId;
    private int _userLevel;
    private long _productCode;
    private DateTime _resetTime;
    private string _process;
    private string _ct;

    public PurchaseHistory() { }

    public string TransactionId
    {
        get { return _transactionId; }
    }

    public int UserLevel
    {
        get { return _userLevel; }
    }

    public long ProductCode
    {
        get { return _productCode; }
    }

    public DateTime ResetTime
    {
        get { return _resetTime; }
    }

    public string Process
    {
        get { return _process; }
    }

    public string ct
    {
        get { return _ct; }
    }

    /// <summary>
    /// Any exception while reading returns false. Fields assigned before the failing key, in the
    /// order shown, keep their new values.
    /// </summary>
    public bool Load(JSONObject json)
    {
        try
        {
            _transactionId = CorgiJson.ParseString(json, "transactionId");
            _process = CorgiJson.ParseString(json, "process");
            _ct = CorgiJson.ParseString(json, "ct");
            _userLevel = CorgiJson.ParseInt(json, "userLevel");
            _productCode = CorgiJson.ParseLong(json, "productCode");

            // An absent resetTimestamp keeps the previous _resetTime, which on a fresh object is
            // default(DateTime). A value of 0 maps to DateTime.MinValue, and other values go
            // through CorgiTime.ConvertToDatetime.
            if (CorgiJson.IsValidLong(json, "resetTimestamp"))
            {
                long timestamp = CorgiJson.ParseLong(json, "resetTimestamp");

                if (timestamp == 0)
                    _resetTime = DateTime.MinValue;
                else
                    _resetTime = CorgiTime.ConvertToDatetime(
                        CorgiJson.ParseLong(json, "resetTimestamp"));
            }
        }
        catch
        {
            return false;
        }

        return true;
    }
}

// 레이드
[Serializable]
public class Raid : GameObject<SpecRaidDungeonInfo>, IDungeon
{
    /// <summary>
    /// Replaced by each Load and set to null by OnDestroy.
    /// </summary>
    protected RaidInfo _raidInfo;
    protected string _dungeonType;
    protected string _dungeonId;

    /// <summary>
    /// These read _raidInfo without a null test, so they are usable only after Load and before
    /// OnDestroy. LastMessageTimestamp, RaidMessageList and IsBossRaid tolerate a null _raidInfo.
    /// </summary>
    public string Shard { get { return _raidInfo.RaidShard; } }
    public string RaidId { get { return _raidInfo.RaidId; } }

    public string DungeonId { get { return _dungeonId; } }
    public string DungeonName { get { return _spec.Name; } }
    public string DungeonTypeString { get { return _dungeonType; } }

    public string Status { get { return _raidInfo.Status; } }
    /// <summary>
    /// A raid presents itself as a single stage. CurStage and StageSize are fixed at 1, StageList
    /// is null and DoNextStage returns false, with the current stage coming from
    /// RaidInfo.GetCurStage.
    /// </summary>
    public int CurStage { get { return 1; } }
    public int MaxPlayer { get { return _spec.maxUserCount; } }
    public long LastTimestamp { get { return _raidInfo.LastEventTimestamp; } }
    /// <summary>
    /// Returns -1 when there is no RaidInfo, as after OnDestroy.
    /// </summary>
    public long LastMessageTimestamp
    {
        get
        {
            if (null == _raidInfo)
                return -1;

            return _raidInfo.LastMessageTimestamp;
        }
    }

    public int StageSize { get { return 1; } }
    public List<DungeonStage> StageList { get { return null; } }
    public List<RaidMessage> RaidMessageList { get { return null == _raidInfo ? null : _raidInfo.RaidMessageList; } }
    public RaidInfo RaidInfo { get { return _raidInfo; } }
    public bool IsBossRaid { get { return null != _raidInfo && _raidInfo.isBossRaid; } }
    

    /// <summary>
    /// Builds a fresh RaidInfo each call and returns false if InitObject rejects the JSON. The boss
    /// flag picks both the dungeon type string and the static table. The direct cast throws
    /// InvalidCastException if the entry is another type. A missing spec returns false after
    /// _dungeonType has already been set. dungeonId is optional, and _spec is assigned only once
    /// everything succeeds.
    /// </summary>
    public override bool Load(JSONObject json)
    {
        _raidInfo = new RaidInfo();
        if (!_raidInfo.InitObject(json))
            return false;
        
        SpecRaidDungeonInfo raidDungeon = null;
        if (_raidInfo.isBossRaid)
        {
            _dungeonType = "bossRaidDungeon";
            raidDungeon = (SpecRaidDungeonInfo)CorgiStaticData.Instance.GetData("bossRaidDungeonInfo", _raidInfo.Code);
            if (null == raidDungeon)
                return false;
        }
        else
        {
            _dungeonType = "raidDungeon";
            raidDungeon = (SpecRaidDungeonInfo)CorgiStaticData.Instance.GetData("raidDungeonInfo", _raidInfo.Code);
            if (null == raidDungeon)
                return false;
        }

        if (CorgiJson.IsValidString(json, "dungeonId"))
            _dungeonId = CorgiJson.ParseString(json, "dungeonId");

        _spec = raidDungeon;

        return true;
    }

    public override bool InitState()
    {
        return true;
    }

    public IDungeonStage GetCurStage()
    {
        return _raidInfo.GetCurStage();
    }

    public bool DoNextStage()
    {
        return false;
    }

    /// <summary>
    /// Passes the same JSON first to the action handler and then to the message handler, in that
    /// order.
    /// </summary>
    public virtual void OnRaidAction(JSONObject json)
    {
        _raidInfo.OnRaidAction(json);
        _raidInfo.OnRaidMessageGet(json);
    }

    /// <summary>
    /// Runs the base teardown first, then destroys and clears RaidInfo. A second call skips the
    /// RaidInfo step, and afterwards the null-guarded properties return -1, null or false.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        if (null != _raidInfo)
        {
            _raidInfo.OnDestroy();
            _raidInfo = null;
        }
    }
}

}
