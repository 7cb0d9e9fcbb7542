using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Corgi;
using Corgi.GameLogic;
using UnityEngine;
using Xunit;

namespace Corgi.Tests.Enums
{
	// Names that one place sets or registers and another fires or reads must be one enum member.
	[Collection("combat")]
	public class EnumJoinTests
	{
		public EnumJoinTests()
		{
			TestWorld.Fresh("enums");
		}

		// Skill registers its cooldown handler (Skill.InitGameObject) and Unit.DoPreAction fires the turn event:
		// the cooldown of a skill counts down when the turn of the unit that owns it starts.
		[Fact]
		public void TurnEventFiredByTheUnit_TicksTheCooldownOfItsSkill()
		{
			TestWorld.LoadRepoSpec();
			Singleton<DungeonManager>.Instance.OnDestroy();
			Player.Destory();
			JSONObject gameData = new JSONObject("{\"user\":{\"userId\":\"user1\",\"nickname\":\"tester\",\"vip\":0},\"characters\":[{\"characterId\":\"c1\",\"characterCode\":1,\"level\":10}],\"relics\":[],\"friends\":[],\"friendsRequested\":[],\"purchaseHistory\":[],\"skillBooks\":[]}");
			Assert.True(Player.Instance.Load(gameData));

			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, new List<string> { "c1" }));
			dm.OnEnterDungeon(null, null);
			Assert.True(dm.EnterStage());
			Assert.True(dm.EnterTurn());
			Assert.Equal(DungeonState.PreAction, dm.State);

			Skill skill = dm.GetCurUnit().Skills.First(s => s != null);
			skill.ChangeCoolTime(2);
			dm.DoPreAction();

			Assert.Equal(1, skill.CurCoolTime);
		}

		// The time-table screen registers itself in Awake under its own name; GamePhaseManager looks it up
		// under another name: the lookup must give the registered screen.
		[Fact]
		public void ScreenOpenedByItsLookupName_IsTheOneThatRegistered()
		{
			Corgi.UI.TimeTableDialog screen = new GameObject("timetable").AddComponent<Corgi.UI.TimeTableDialog>();

			Assert.Same(screen, Singleton<Corgi.UI.GamePhaseManager>.Instance.GetTimeTablePopup());
		}

		// The reply's status code is a string turned into a CodeType (first letter upper-cased); the request's
		// error switch must reach the case that shows its message, read from the NETWORK string table.
		[Fact]
		public void ServerErrorCode_ReachesItsCase_AndShowsItsNetworkText()
		{
			CorgiStaticStringData.Instance.SaveString("lang_NETWORK_" + CorgiStaticStringData.Instance.Lang, 0,
				new JSONObject("[{\"k\":\"errorCodeInvalidAuth\",\"t\":\"session expired\"}]"));
			Corgi.UI.Dialog dialog = new GameObject("dialog").AddComponent<Corgi.UI.Dialog>();
			Assert.Same(dialog, Singleton<Corgi.UI.GamePhaseManager>.Instance.GetDialogUI());
			bool called = false;
			CorgiRequest req = new CorgiRequest(r => called = true);
			req.InitRequest();
			req.Response = new JSONObject("{\"status\":{\"code\":\"invalidAuth\",\"msg\":\"\",\"timestamp\":1}}");

			req.ProcessResponse();

			Assert.Equal(CodeType.InvalidAuth, req.ResultCode);
			Assert.False(called);
			Assert.Equal("session expired", dialog.Message);
		}
	}
}
