using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J4 the periodic dungeons' timetable, opened from the world map's dungeon list.</summary>
	[Collection("engine")]
	public class TimeTableTests : Ui2Fixture
	{
		[Fact]
		public void TimeTable_ListsTheServersPeriodicDungeons_AndKeepsAPinnedOne()
		{
			Sheet("periodicDungeonGroup", "[{\"code\":901,\"dungeon\":[],\"loadingModelCode\":[],\"guerillaType\":\"gold\",\"mapId\":1},{\"code\":902,\"dungeon\":[],\"loadingModelCode\":[],\"guerillaType\":\"exp\",\"mapId\":1}]");
			SignIn("planner", u =>
			{
				// The operators' schedule: gold and exp dungeons later today (day 0).
				long hour = 3600L * 1000;
				long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				Server.State.PeriodicDungeons.Add(new JsonObject { ["id"] = 1, ["dungeonGroupCode"] = 901, ["sequence"] = 0, ["startTimestamp"] = now + hour, ["endTimestamp"] = now + 2 * hour });
				Server.State.PeriodicDungeons.Add(new JsonObject { ["id"] = 2, ["dungeonGroupCode"] = 902, ["sequence"] = 0, ["startTimestamp"] = now + 3 * hour, ["endTimestamp"] = now + 4 * hour });
			});
			Singleton<UserDataManager>.Instance.Init(null);
			Sheet("lang_gameDataString_" + CorgiStaticStringData.Instance.Lang, "[{\"k\":\"Gold\",\"t\":\"Gold rush\"},{\"k\":\"Exp\",\"t\":\"Exp rush\"}]");
			Scene(() =>
			{
				new GameObject("DungeonList", typeof(DungeonListPanel));
				TimeTableDialog table = new GameObject("TimeTable", typeof(TimeTableDialog)).GetComponent<TimeTableDialog>();
				table.guerillaPanel = Panel("Guerilla");
				table.materialPanel = Panel("Material");
			});
			EngineLoop.RunFrames(2);

			Find<DungeonListPanel>("DungeonList").OnClickGuerillaTimeTableButton();
			TimeTableDialog dialog = GamePhaseManager.Instance.GetTimeTablePopup();
			Assert.True(dialog.IsOpen);
			TimeTableContents[] today = dialog.guerillaPanel.TimeTableDayList[0].SubjectList;
			Assert.Equal("Gold rush", today[0].SubjectLabel.text);
			Assert.Equal("Exp rush", today[1].SubjectLabel.text);

			// The gold dungeon is pinned; OK keeps the pin in the local schedule file.
			today[0].OnClickSubect();
			Assert.True(today[0].PinObject.activeSelf);
			dialog.OnClickOKButton();
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "schedule")));
			Singleton<TimeTableManager>.Destory();
			Assert.True(TimeTableManager.Instance.GuerillaSubjectList[0].isPinCheck);
			Assert.False(TimeTableManager.Instance.GuerillaSubjectList[1].isPinCheck);
		}

		/// <summary>A sub panel as the dialog's prefab holds it: six time labels, four days of six cells.</summary>
		private static TimeTableSubPanel Panel(string name)
		{
			TimeTableSubPanel panel = new GameObject(name, typeof(TimeTableSubPanel)).GetComponent<TimeTableSubPanel>();
			for (int i = 0; i < panel.TableTimeLabel.Length; i++)
				panel.TableTimeLabel[i] = new GameObject(name + "Time" + i, typeof(UILabel)).GetComponent<UILabel>();
			for (int day = 0; day < panel.TimeTableDayList.Length; day++)
			{
				TimeTableDay column = new GameObject(name + "Day" + day, typeof(TimeTableDay)).GetComponent<TimeTableDay>();
				for (int i = 0; i < column.SubjectList.Length; i++)
				{
					column.SubjectList[i] = new GameObject(name + "Cell" + day + i, typeof(TimeTableContents)).GetComponent<TimeTableContents>();
					column.SubjectList[i].PinObject = new GameObject(name + "Pin" + day + i);
				}
				panel.TimeTableDayList[day] = column;
			}
			return panel;
		}
	}
}
