using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The periodic dungeons' timetable, opened from the world map's special dungeons' list.</summary>
	[Collection("engine")]
	public class TimeTableTests : ServerScreenFixture
	{
		[Fact]
		public void TimeTable_ListsTheServersPeriodicDungeons_AndKeepsAPinnedOne()
		{
			RepoSpecForBoth();
			SignIn("planner", u =>
			{
				// The operators' schedule: the exp dungeon later today (day 0), the gold one after it.
				long hour = 3600L * 1000;
				long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				Server.State.PeriodicDungeons.Add(new JsonObject { ["id"] = 1, ["dungeonGroupCode"] = 902, ["sequence"] = 0, ["startTimestamp"] = now + hour, ["endTimestamp"] = now + 2 * hour });
				Server.State.PeriodicDungeons.Add(new JsonObject { ["id"] = 2, ["dungeonGroupCode"] = 901, ["sequence"] = 0, ["startTimestamp"] = now + 3 * hour, ["endTimestamp"] = now + 4 * hour });
			});
			Singleton<UserDataManager>.Instance.Init(null);
			MainScene();
			GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
			EngineLoop.RunFrames(5);

			// The special dungeons' list (its panel holds the time table button).
			NewWorldmapSceneManager worldmap = UnityEngine.Object.FindObjectOfType<NewWorldmapSceneManager>();
			worldmap.OnClickSpecialDungeonButton();
			Flush();
			Assert.True(worldmap.dugeonListPanel.IsOpen);
			worldmap.dugeonListPanel.OnClickGuerillaTimeTableButton();
			TimeTableDialog dialog = GamePhaseManager.Instance.GetTimeTablePopup();
			Assert.True(dialog.IsOpen);
			TimeTableContents[] today = dialog.guerillaPanel.TimeTableDayList[0].SubjectList;
			Assert.Equal("Exp", today[0].SubjectLabel.text);
			Assert.Equal("Gold", today[1].SubjectLabel.text);

			// The exp dungeon is pinned; OK keeps the pin in the local schedule file.
			today[0].OnClickSubect();
			Assert.True(today[0].PinObject.activeSelf);
			dialog.OnClickOKButton();
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "schedule")));
			Singleton<TimeTableManager>.Destory();
			Assert.True(TimeTableManager.Instance.GuerillaSubjectList[0].isPinCheck);
			Assert.False(TimeTableManager.Instance.GuerillaSubjectList[1].isPinCheck);
		}

		[Fact]
		public void TheServersSchedule_FillsDayOnesSixRows_AtTheTimesOfTheRowLabels_AndTheMaterialTab()
		{
			RepoSpecForBoth();
			SignIn("early bird");
			Singleton<UserDataManager>.Instance.Init(null);
			MainScene();
			CombatTests.Worldmap().OnClickSpecialDungeonButton();
			Flush();
			GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>().dugeonListPanel.OnClickGuerillaTimeTableButton();
			TimeTableDialog dialog = GamePhaseManager.Instance.GetTimeTablePopup();
			Assert.True(dialog.IsOpen);

			// Day 1 holds six openings, the r-th in row r, at the time of row r's label.
			System.Collections.Generic.List<TimeTableSubject> dayOne = TimeTableManager.Instance.GuerillaSubjectList.Where(s => s.day == 1).ToList();
			Assert.Equal(6, dayOne.Count);
			for (int row = 0; row < 6; row++)
			{
				Assert.Equal(dayOne[row].SubjectTitle, dialog.guerillaPanel.TimeTableDayList[1].SubjectList[row].SubjectLabel.text);
				Assert.Equal("   " + dayOne[row].startTime + "\n~" + dayOne[row].endTime, dialog.guerillaPanel.TableTimeLabel[row].text);
			}
			dialog.OnClickMaterial();
			Assert.Equal("Damage", dialog.materialPanel.TimeTableDayList[0].SubjectList[0].SubjectLabel.text);
		}
	}
}
