/*
 * Builds a lookup from map code to DungeonSpecMap out of the static "mapInfo" records, turning
 * each map's four lists of dungeon-group codes into group-info objects from the same static data
 * store. Load must run before GetMapInfo can return real entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.Spec
{
	public class SpecDungeon : StaticSpecData
	{
		private Dictionary<long, DungeonSpecMap>	_map;

		public SpecDungeon()
		{
			_map = new Dictionary<long, DungeonSpecMap>();

			Category = StaticDataCategory.dungeonInfo;
		}

		// for map search
		public DungeonSpecMap	GetMapInfo(long mapCode)
		{
			if (_map.ContainsKey(mapCode))
				return _map[mapCode];
			
			DebugUtils.Assert(false);
			
			// An unknown code asserts and returns a default struct whose code is 0 and whose four
			// lists are null.
			return new DungeonSpecMap();
		}
		
		public bool Load()
		{
			List<StaticSpecData> mapInfoList = Singleton<CorgiStaticData>.Instance.GetData("mapInfo");
			foreach (StaticSpecData mapInfo in mapInfoList)
			{
				SpecMapInfo mapInfoSpec = mapInfo as SpecMapInfo;
				DungeonSpecMap dungeonInfo = new DungeonSpecMap();
				dungeonInfo.code = mapInfoSpec.code;
				dungeonInfo.name = mapInfoSpec.name;
				dungeonInfo.dungeonGroup = new List<SpecDungeonGroupInfo>();
				dungeonInfo.termDungeonGroup = new List<SpecDungeonGroupInfo>();
				dungeonInfo.periodicDungeonGroup = new List<SpecDungeonGroupInfo>();
				dungeonInfo.heroicDungeonGroup = new List<SpecDungeonGroupInfo>();

				// The normal, term and periodic lists keep one entry per code, in order, including
				// any null returned by the lookup.
				foreach (long code in mapInfoSpec.dungeonGroup)
				{
					SpecDungeonGroupInfo info = Singleton<CorgiStaticData>.Instance.GetData("dungeonGroupInfo", code) as SpecDungeonGroupInfo;
					dungeonInfo.dungeonGroup.Add(info);
				}
				foreach (long code in mapInfoSpec.termDungeonGroup)
				{
					SpecDungeonGroupInfo info = Singleton<CorgiStaticData>.Instance.GetData("termDungeonGroupInfo", code) as SpecDungeonGroupInfo;
					dungeonInfo.termDungeonGroup.Add(info);
				}
				foreach (long code in mapInfoSpec.periodicDungeonGroup)
				{
					SpecDungeonGroupInfo info = Singleton<CorgiStaticData>.Instance.GetData("periodicDungeonGroup", code) as SpecDungeonGroupInfo;
					dungeonInfo.periodicDungeonGroup.Add(info);
				}
				foreach (long code in mapInfoSpec.heroicDungeon)
				{
					SpecDungeonGroupInfo info = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonGroupInfo", code) as SpecDungeonGroupInfo;
					// Only heroic groups skip entries that did not resolve, so this list can be
					// shorter than its code list.
					if (info != null)
						dungeonInfo.heroicDungeonGroup.Add(info);
				}

				// If a map code appears twice, the first record is kept and the later one is
				// dropped.
				if (!_map.ContainsKey(dungeonInfo.code))
					_map.Add(dungeonInfo.code, dungeonInfo);
			}
			
			// Always returns true; missing data shows up only as null entries or as a lookup miss
			// in GetMapInfo.
			return true;
		}
		
		/// <summary>
		/// A value type holding list references, so copies returned by GetMapInfo share the same
		/// lists as the map.
		/// </summary>
		public struct DungeonSpecMap
		{
			public long								code;
			public string							name;
			public List<SpecDungeonGroupInfo>		dungeonGroup;
			public List<SpecDungeonGroupInfo>		termDungeonGroup;
			public List<SpecDungeonGroupInfo>		periodicDungeonGroup;
			public List<SpecDungeonGroupInfo>		heroicDungeonGroup;
		}
	}
}
