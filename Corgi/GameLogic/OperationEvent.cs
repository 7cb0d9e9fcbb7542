/*
 * Models timed events (boosts, discounts and gacha bonuses) that the server sends as JSON. The
 * abstract base loads the common fields: id, active flag, modifier, start and end timestamps, and
 * a weekday list. It then calls the virtual LoadFilterList, which subclasses override to turn the
 * "filters" array into numeric codes, either plain integers or enum values parsed from strings.
 * IsAvailable checks, in order, the active flag, the date window and the weekday; one overload
 * also checks a filter code. An empty day list or filter list means no restriction.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public abstract class OperationEvent : IOperationEvent
    {
        //이벤트 타입
        protected OperationEventType _operationEventType;
        public OperationEventType EventType
        {
            get { return _operationEventType; }
        }

        //이벤트 정보
        protected int _id;
        /// <summary>
        /// Any positive value means active; Load rejects 0 or below.
        /// </summary>
        protected int _isActive;
        protected int _modifier;
        protected long _startTimestamp;
        protected long _endTimestamp;

        /// <summary>
        /// Derived from the timestamps in Load and compared against the current UTC time in
        /// IsAvailable.
        /// </summary>
        protected DateTime _startDateTime;
        protected DateTime _endDateTime;

        protected string _ct;

        //이벤트 필터
        protected List<long> _filterList = new List<long>();
        /// <summary>
        /// Weekday numbers, compared with DayOfWeek cast to int, where 0 is Sunday and 6 is
        /// Saturday. An empty list means every day.
        /// </summary>
        protected List<int> _dayList = new List<int>();

        public int Modifier { get { return _modifier; } }

        public OperationEvent()
        {
        }

        /// <summary>
        /// Returns false when id or isActive is zero or negative, when LoadFilterList fails, or
        /// when any parse throws; the factory then discards the instance. Fields parsed before the
        /// failure stay set.
        /// </summary>
        public virtual bool Load(JSONObject json)
        {
            try
            {
                _id = CorgiJson.ParseInt(json, "id");
                _isActive = CorgiJson.ParseInt(json, "isActive");
                // The event type is parsed before the id and active check, so it is set even on a
                // rejected event.
                _operationEventType = (OperationEventType)CorgiSpecHelper.ParseEnum(typeof(OperationEventType), CorgiJson.ParseString(json, "eventType"));
                
                if (_id <= 0 || _isActive <= 0)
                {
                    return false;
                }

                _modifier = CorgiJson.ParseInt(json, "modifier");
                _startTimestamp = CorgiJson.ParseLong(json, "startTimestamp");
                _endTimestamp = CorgiJson.ParseLong(json, "endTimestamp");
                _startDateTime = CorgiTime.ConvertToDatetime(_startTimestamp);
                _endDateTime = CorgiTime.ConvertToDatetime(_endTimestamp);
                _ct = CorgiJson.ParseString(json, "ct");

                //=========특정 요일 Filter
                List<JSONObject> days = CorgiJson.ParseArray(json, "days");
                // Each element of "days" is a bare integer; for example, [1,5] limits the event to
                // Monday and Friday. Entries are appended to any already in the list.
                foreach (JSONObject day in days)
                {
                    int dayOfWeek = CorgiJson.ParseInt(day);
                    _dayList.Add(dayOfWeek);
                }
                // Filters are read last and are required. Every LoadFilterList version returns
                // false when "filters" is missing, so an event without that key fails to load.
                if (!LoadFilterList(json))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Base version for events whose filters are plain integer ids. They are stored as long so
        /// IsAvailable can compare them with filterCode.
        /// </summary>
        public virtual bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    int id = CorgiJson.ParseInt(filter);
                    _filterList.Add(id);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: with filters [3,4], filterCode 4 passes and filterCode 5 fails. With an empty
        /// filter list, any code passes.
        /// </summary>
        public virtual bool IsAvailable(long filterCode)
        {
            if (_isActive == 0) //이벤트가 활성화되지 않았다.
            {
                return false;
            }

            // The window is inclusive at both ends: the event is live when start <= now <= end.
            DateTime utcToday = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
            if (DateTime.Compare(_startDateTime, utcToday) > 0  ||
                DateTime.Compare(_endDateTime, utcToday) < 0) //이벤트 적용일자가 다르다.
            {
                return false;
            }
            
            // The weekday comes from server time, not the UTC value used for the window, so near
            // midnight the two can fall on different days.
            DateTime localUserDay = CorgiTime.ConvertToServerTime(CorgiTime.GetUtcNowMillisOffset());
            int today = (int)localUserDay.DayOfWeek;
            if (_dayList.Count != 0 && _dayList.IndexOf(today) == -1) //이벤트는 적용되는 날짜가 아니다.
            {
                return false;
            }

            if (_filterList.Count != 0 && _filterList.IndexOf(filterCode) == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same checks as IsAvailable(long) but skips the filter test.
        /// </summary>
        public virtual bool IsAvailable()
        {
            if (_isActive == 0) //이벤트가 활성화되지 않았다.
            {
                return false;
            }

            DateTime utcToday = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
            if (DateTime.Compare(_startDateTime, utcToday) > 0  ||
                DateTime.Compare(_endDateTime, utcToday) < 0) //이벤트 적용일자가 다르다.
            {
                return false;
            }
            
            DateTime localUserDay = CorgiTime.ConvertToServerTime(CorgiTime.GetUtcNowMillisOffset());
            int today = (int)localUserDay.DayOfWeek;
            if (_dayList.Count != 0 && _dayList.IndexOf(today) == -1) //이벤트는 적용되는 날짜가 아니다.
            {
                return false;
            }

            return true;
        }
    }

    //전체 던전 이벤트
    public class DungeonOperationEvent : OperationEvent
    {
        public DungeonOperationEvent()
        {

        }
    }

    //캐릭터 스킬 이벤트
    public class SkillOperationEvent : OperationEvent
    {
        public SkillOperationEvent()
        {

        }

        /// <summary>
        /// Filters are skill school names. Each is parsed to SkillSchoolType and stored as its
        /// numeric value, so a caller passes (long)school as the filter code.
        /// </summary>
        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    SkillSchoolType school = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), CorgiJson.ParseString(filter));
                    _filterList.Add((long)school);
                }
                return true;
            }
            return false;
        }
    }

    //캐릭터 장비 이벤트
    public class EquipOperationEvent : OperationEvent
    {
        public EquipOperationEvent()
        {

        }

        /// <summary>
        /// Filters are equipment grade names, parsed to EquipGrade and stored as numeric values.
        /// </summary>
        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    EquipGrade grade = (EquipGrade)CorgiSpecHelper.ParseEnum(typeof(EquipGrade), CorgiJson.ParseString(filter));
                    _filterList.Add((long)grade);
                }
                return true;
            }
            return false;
        }
    }

    // 캐릭터 유급 보석 이벤트
    public class RelicOperationEvent : OperationEvent
    {
        public RelicOperationEvent()
        {

        }

        /// <summary>
        /// Filters are plain integers, read the same way as in the base version.
        /// </summary>
        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    int count = CorgiJson.ParseInt(filter);
                    _filterList.Add(count);
                }
                return true;
            }
            return false;
        }
    }
    
    // 캐릭터 명품 보석 이벤트
    public class LuxuryOperationEvent : OperationEvent
    {
        public LuxuryOperationEvent()
        {

        }

        /// <summary>
        /// Filters are plain integers, read the same way as in the base version.
        /// </summary>
        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    int count = CorgiJson.ParseInt(filter);
                    _filterList.Add(count);
                }
                return true;
            }
            return false;
        }
    }

    // 명품 보석 뽑기 이벤트
    public class GachaRelicBoostOperationEvent : OperationEvent
    {
        /// <summary>
        /// Set from "filterType" before the filters are read. It decides which enum each filter
        /// string is parsed into.
        /// </summary>
        public string filterType = null;
        public GachaRelicBoostOperationEvent()
        {
        }

        /// <summary>
        /// Returns the first filter code. The List indexer throws if the list is empty, so this is
        /// only valid after filters were loaded.
        /// </summary>
        public long FilterValue
        {
            get { return _filterList[0]; }
        }

        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filterType"))
            {
                filterType = CorgiJson.ParseString(json, "filterType");
            }
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    // Only "grade" and "role" are recognised. With any other filterType, or none,
                    // every entry is skipped, yet the method still returns true with an empty
                    // list.
                    if (filterType == "grade")
                    {
                        EquipGrade grade = (EquipGrade)CorgiSpecHelper.ParseEnum(typeof(EquipGrade), CorgiJson.ParseString(filter));
                        _filterList.Add((long)grade);
                    }
                    else if (filterType == "role")
                    {
                        CharRoleType role = (CharRoleType)CorgiSpecHelper.ParseEnum(typeof(CharRoleType), CorgiJson.ParseString(filter));
                        _filterList.Add((long)role);
                    }
                }
                return true;
            }
            return false;
        }
    }

    // 장비 뽑기 이벤트
    public class GachaEquipBoostOperationEvent : OperationEvent
    {
        public string filterType = null;
        public GachaEquipBoostOperationEvent()
        {
        }

        public long FilterValue
        {
            get { return _filterList[0]; }
        }

        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filterType"))
            {
                filterType = CorgiJson.ParseString(json, "filterType");
            }
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    // Recognises "grade" (EquipGrade) and "type" (EquipType). Any other filterType
                    // adds nothing but still returns true.
                    if (filterType == "grade")
                    {
                        EquipGrade grade = (EquipGrade)CorgiSpecHelper.ParseEnum(typeof(EquipGrade), CorgiJson.ParseString(filter));
                        _filterList.Add((long)grade);
                    }
                    else if (filterType == "type")
                    {
                        EquipType type = (EquipType)CorgiSpecHelper.ParseEnum(typeof(EquipType), CorgiJson.ParseString(filter));
                        _filterList.Add((long)type);
                    }
                }
                return true;
            }
            return false;
        }
    }

    // 스킬 뽑기 이벤트
    public class GachaSkillBoostOperationEvent : OperationEvent
    {
        public string filterType = null;
        public GachaSkillBoostOperationEvent()
        {
        }

        public long FilterValue
        {
            get { return _filterList[0]; }
        }

        public override bool LoadFilterList(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "filterType"))
            {
                filterType = CorgiJson.ParseString(json, "filterType");
            }
            if (CorgiJson.IsValid(json, "filters"))
            {
                List<JSONObject> filters = CorgiJson.ParseArray(json, "filters");
                foreach (JSONObject filter in filters)
                {
                    // Three filter kinds are handled: "grade", "type" and "school". All three
                    // share one list, so a stored code means different things depending on
                    // filterType.
                    if (filterType == "grade")
                    {
                        SkillGradeType grade = (SkillGradeType)CorgiSpecHelper.ParseEnum(typeof(SkillGradeType), CorgiJson.ParseString(filter));
                        _filterList.Add((long)grade);
                    }
                    else if (filterType == "type")
                    {
                        SkillType type = (SkillType)CorgiSpecHelper.ParseEnum(typeof(SkillType), CorgiJson.ParseString(filter));
                        _filterList.Add((long)type);
                    }
                    else if (filterType == "school")
                    {
                        SkillSchoolType school = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), CorgiJson.ParseString(filter));
                        _filterList.Add((long)school);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
