/*
 * Builds a timetable of periodic dungeon events from Player's periodic dungeon list and the static
 * "periodicDungeonGroup" data. Events are split into guerilla types (exp, gold, scroll) and
 * material types (damage, heal, enhance, weaken), each list sorted by start time. User pins
 * persist as numeric ids in a "schedule" JSON file. Init is lazy and runs from the getters and
 * from the save and query methods: it needs user data loaded, reads the pin file once, and builds
 * the lists once the dungeon list is non-null, marking a subject as pinned when its id is among
 * the saved ones. SaveScheduleFile writes back only subjects that are pinned and have not started
 * yet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi;

namespace Corgi.UI
{
    public class TimeTableSubject
    {
        /// <summary>
        /// Taken from the dungeon entry's sequence value.
        /// </summary>
        public int day;
        /// <summary>
        /// "HH:mm" text in server time, produced by ConvertToServerTimeText.
        /// </summary>
        public string startTime;
        public string endTime;
        public long startTimeStamp;
        /// <summary>
        /// Built by GetUID from type and start hour. It is -1 for types that are neither material
        /// nor guerilla.
        /// </summary>
        public long uniqueID;
        public bool isPinCheck = false;

        public GuerillaType guerillaType = 0;

        public int slotIndex = -1;

        //외부에서 불러올 Public 변수
        public bool IsReserved
        {
            get
            {
                // A pin whose start time has passed is no longer reserved, so SaveScheduleFile
                // drops it from the file.
                return isPinCheck && remainTime > 0;
            }
        }

        public long remainTime
        {
            get
            {
                // -1 means the subject has no start time.
                if (startTimeStamp == -1)
                {
                    return -1;
                }
                //cast long
                DateTime i_time = CorgiTime.ConvertToDatetime(startTimeStamp);
                DateTime now = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
                // Whole seconds until the start, truncated by the cast and negative once the start
                // has passed. For example, 90.7 seconds ahead gives 90.
                long leftSec = (long)(i_time - now).TotalSeconds;
                return leftSec;
            }
        }

        public string SubjectTitle
        {
            get
            {
                return TimeTableManager.Instance.GetSubjectTitleText(guerillaType);
            }
        }
    }

    public class TimeTableManager : Singleton<TimeTableManager>
    {
        /// <summary>
        /// File name and keys shared by LoadScheduleList and SaveScheduleFile. Changing one breaks
        /// reading files already saved.
        /// </summary>
        private const string SCHEDULE_FLIE = "schedule";
        private const string TIME_SCHEDULE_KEY = "timeschedule";
        private const string SCHEDULE_KEY = "schedule_key";

        /// <summary>
        /// Set once the subject lists are built. Later Init calls return without rebuilding, so
        /// changes to the dungeon list afterwards are not picked up.
        /// </summary>
        private bool _init = false;
        private bool _isSavedScheduleLoaded = false;

        private List<TimeTableSubject> _guerillaSubjectList = new List<TimeTableSubject>();
        private List<TimeTableSubject> _materialSubjectList = new List<TimeTableSubject>();

        /// <summary>
        /// Pinned ids read from the file, used only by IsSavedPin while subjects are built.
        /// </summary>
        private List<long> _uniqueIdList = new List<long>();

        public List<TimeTableSubject> GuerillaSubjectList
        {
            get 
            { 
                // Returns null until Init succeeds, so callers must handle null.
                if(!Init())
                {
                    return null;
                }
                return _guerillaSubjectList;
            }
        }
        public List<TimeTableSubject> MaterialSubjectList
        {
            get
            {
                if (!Init())
                {
                    return null;
                }
                return _materialSubjectList;
            }
        }

        private bool Init()
        {
            // Init stops here until UserDataManager reports user data loaded.
            if (!(Singleton<UserDataManager>.Instance.IsUserDataLoaded))
                return false;

            // LoadScheduleFile returns true in every case; this call runs before the build so that
            // IsSavedPin sees the stored ids.
            if(!LoadScheduleFile())
            {
                return false;
            }

            if (_init)
            {
                return true;
            }

            var dungeonlist = Singleton<Player>.Instance.GetPeriodicDungeonList();
            // When the dungeon list is null, _init stays false and the next access tries again.
            if (dungeonlist != null)
            {
                _guerillaSubjectList.Clear();
                _materialSubjectList.Clear();

                foreach (var entry in dungeonlist)
                {
                    SpecDungeonGroupInfo dungeon = Singleton<CorgiStaticData>.Instance.GetData("periodicDungeonGroup", entry.dungeonGroupCode) as SpecDungeonGroupInfo;
                    // Entries whose group code has no static data are skipped.
                    if (dungeon == null)
                    {
                        continue;
                    }

                    DateTime startDate = CorgiTime.ConvertToDatetime(entry.startTimestamp);
                    DateTime endDate = CorgiTime.ConvertToDatetime(entry.endTimestamp);

                    var subject = new TimeTableSubject();
                    subject.startTime = ConvertToServerTimeText(entry.startTimestamp);
                    subject.endTime = ConvertToServerTimeText(entry.endTimestamp);
                    subject.guerillaType = dungeon.guerillaType;
                    subject.startTimeStamp = entry.startTimestamp;
                    subject.day = entry.sequence;
                    subject.uniqueID = GetUID(dungeon.guerillaType, startDate);
                    subject.isPinCheck = IsSavedPin(subject.uniqueID);

                    // Types that are neither material nor guerilla are dropped from both lists.
                    if (IsMaterialDungeon(dungeon.guerillaType))
                    {
                        _materialSubjectList.Add(subject);
                    }
                    else if (IsGuerillaDungeon(dungeon.guerillaType))
                    {
                        _guerillaSubjectList.Add(subject);
                    }
                }
                _guerillaSubjectList.Sort(SortByTime);
                _materialSubjectList.Sort(SortByTime);

                _init = true;
            }

            return _init;
        }

        public bool IsSavedPin(long uniqueId)
        {
            // Linear search through the ids read from the file.
            for(int i = 0; i < _uniqueIdList.Count; ++i)
            {
                if(_uniqueIdList[i] == uniqueId)
                {
                    return true;
                }
            }
            return false;
        }

        private bool LoadScheduleFile()
        {
            if(_isSavedScheduleLoaded)
            {
                return true;
            }
            // Without a readable file, no subject starts pinned.
            if (CorgiFile.CanRead(SCHEDULE_FLIE))
            {
                string lJsonString = CorgiFile.ReadStringToEndFromFile(SCHEDULE_FLIE);

                JSONObject lJsonData = new JSONObject(lJsonString);
                LoadScheduleList(lJsonData);
            }
            else
            {
                _uniqueIdList.Clear();
            }

            _isSavedScheduleLoaded = true;
            return _isSavedScheduleLoaded;
        }

        /// <summary>
        /// Expects {"timeschedule":[{"schedule_key":id}, ...]}, the shape SaveScheduleFile writes.
        /// </summary>
        private void LoadScheduleList(JSONObject i_json)
        {
            _uniqueIdList.Clear();
            if (i_json.HasField(TIME_SCHEDULE_KEY))
            {
                var list = CorgiJson.ParseArray(i_json, TIME_SCHEDULE_KEY);
                foreach (var data in list)
                {
                    _uniqueIdList.Add(CorgiJson.ParseLong(data, SCHEDULE_KEY));
                }
            }
        }

        public void SaveScheduleFile()
        {
            // Skips saving until the lists exist, so a save before then never empties the file.
            if(!Init())
            {
                return;
            }

            // Cannot be null here because Init has just succeeded. Only reserved subjects are
            // included.
            List<long> scheduleList = GetSavedTimeTableIdList();

            JSONObject lSavePara = new JSONObject();
            for (int i = 0; i < scheduleList.Count; ++i)
            {
                JSONObject lSchedulePara = new JSONObject();
                lSchedulePara.AddField(SCHEDULE_KEY, scheduleList[i]);
                lSavePara.Add(lSchedulePara);
            }

            JSONObject lJsonData = new JSONObject();
            lJsonData.AddField(TIME_SCHEDULE_KEY, lSavePara);

            string lJsonString = lJsonData.print();
            CorgiFile.WriteStringToFile(lJsonString, SCHEDULE_FLIE);
        }

        private bool IsGuerillaDungeon(GuerillaType guerillaType)
        {
            switch (guerillaType)
            {
                case GuerillaType.exp:
                case GuerillaType.gold:
                case GuerillaType.scroll:
                    return true;
            }
            return false;
        }

        private bool IsMaterialDungeon(GuerillaType guerillaType)
        {
            switch (guerillaType)
            {
                case GuerillaType.damage:
                case GuerillaType.heal:
                case GuerillaType.enhance:
                case GuerillaType.weaken:
                    return true;
            }
            return false;
        }

        private long GetUID(GuerillaType guerillaType, DateTime time)
        {
            // Digits read as yyMMddHH, with a leading 1 for material types and 2 for guerilla
            // types in the hundred-millions place. Minutes are ignored, so two events of the same
            // category that start in the same hour share an id.
            long timeId = time.Year % 100 * 1000000 + time.Month * 10000 + time.Day * 100 + time.Hour;
            if (IsMaterialDungeon(guerillaType))
            {
                timeId += 100000000L;
            }
            else if (IsGuerillaDungeon(guerillaType))
            {
                timeId += 200000000L;
            }
            else
            {
                timeId = -1;
            }
            return timeId;
        }

        public string GetSubjectTitleText(GuerillaType guerillaType)
        {
            // Returns null for any type not listed in the switch.
            string returnValue = null;
            switch (guerillaType)
            {
                case GuerillaType.exp:
                    returnValue = GameDataString.GetString("Exp");
                    break;
                case GuerillaType.gold:
                    returnValue = GameDataString.GetString("Gold");
                    break;
                case GuerillaType.scroll:
                    returnValue = GameDataString.GetString("Scroll");
                    break;
                case GuerillaType.damage:
                    returnValue = CorgiStaticStringData.Instance.GetString(LangStringType.combat, "Damage");
                    break;
                case GuerillaType.heal:
                    returnValue = CorgiStaticStringData.Instance.GetString(LangStringType.combat, "Heal");
                    break;
                case GuerillaType.enhance:
                    returnValue = CorgiStaticStringData.Instance.GetString(LangStringType.combat, "Enhance");
                    break;
                case GuerillaType.weaken:
                    returnValue = CorgiStaticStringData.Instance.GetString(LangStringType.combat, "Weaken");
                    break;
            }
            return returnValue;
        }

        public List<long> GetSavedTimeTableIdList()
        {
            if(!Init())
            {
                return null;
            }
            List<long> savedList = new List<long>();
            var savedSubjectList = GetSavedTimeTableSubjectList();
            if (savedSubjectList != null)
            {
                for(int i = 0; i < savedSubjectList.Count; ++i)
                {
                    if (savedSubjectList[i] != null)
                    {
                        savedList.Add(savedSubjectList[i].uniqueID);
                    }
                }
            }
            return savedList;
        }

        /// <summary>
        /// Guerilla subjects come first, then material subjects, each in start order, keeping only
        /// reserved ones.
        /// </summary>
        public List<TimeTableSubject> GetSavedTimeTableSubjectList()
        {
            if (!Init())
            {
                return null;
            }
            List<TimeTableSubject> savedList = new List<TimeTableSubject>();

            if (_guerillaSubjectList != null)
            {
                for (int i = 0; i < _guerillaSubjectList.Count; ++i)
                {
                    if (_guerillaSubjectList[i] != null 
                        && _guerillaSubjectList[i].IsReserved)
                    {
                        savedList.Add(_guerillaSubjectList[i]);
                    }
                }
            }
            if (_materialSubjectList != null)
            {
                for (int i = 0; i < _materialSubjectList.Count; ++i)
                {
                    if (_materialSubjectList[i] != null 
                        && _materialSubjectList[i].IsReserved)
                    {
                        savedList.Add(_materialSubjectList[i]);
                    }
                }
            }
            return savedList;
        }

        private string ConvertToServerTimeText(long timestamp)
        {
            // Uses the server time conversion, so the shown hour can differ from the DateTime that
            // GetUID uses.
            DateTime dateTime = CorgiTime.ConvertToServerTime(timestamp);
            string timeStr = CorgiString.Format("{0:D2}:{1:D2}", dateTime.Hour, dateTime.Minute);
            return timeStr;
        }

        private int SortByTime(TimeTableSubject a, TimeTableSubject b)
        {
            // Orders by ascending start timestamp. List.Sort is unstable, so subjects with equal
            // timestamps may swap places.
            return a.startTimeStamp.CompareTo(b.startTimeStamp);
        }
    }
}
