using System;
using System.Collections.Generic;
using System.IO;
using Corgi;
using Corgi.Spec;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Spec
{
	// The client's data sheets: the dev exporter turns data/spec into binary tables on the stand-in server, the client
	// checks them (/data/checkBinary), downloads them, checks their SHA-1 and loads them (StaticDataManager).
	[Collection("combat")]
	public class SpecLoadTests : IDisposable
	{
		readonly GameServer.Server _server;
		readonly string _dataDir;

		public SpecLoadTests()
		{
			// The run folder is the working directory too, as the host makes it: the exporter's dumps land there.
			TestWorld.Fresh("spectest");
			_dataDir = Path.Combine(TestWorld.RepoRoot, "data", "spec");

			GameServer.Server.Quiet = true;
			_server = new GameServer.Server(0, 0, _dataDir);
			_server.Start();
			Singleton<CorgiClient>.Destory();
			Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(_server.BaseUrl);
			StaticDataManager.Destory();
			CorgiStaticData.Destory();
			CorgiStaticStringData.Destory();
		}

		public void Dispose()
		{
			_server.Stop();
			EngineLoop.Realtime = false;
			EngineLoop.FrameTime = 1f / 30f;
			StaticDataManager.Destory();
			CorgiStaticData.Destory();
			CorgiStaticStringData.Destory();
			EngineLoop.Reset();
		}

		// The exporter's round: the server's JSON sheets in, the binary tables out and uploaded.
		void Export()
		{
			CorgiSpecExporter exporter = new CorgiSpecExporter(new CorgiStaticDataOrig(), new CorgiStaticStringData());
			exporter.GetData(_server.BaseUrl);
			exporter.SendData(_server.BaseUrl);
		}

		// What LoginPopup.LoadStaticDataFromServer runs: the check (its request sent by the client's queue), then the
		// downloads and the loading.
		void Check()
		{
			StaticDataManager manager = StaticDataManager.Instance;
			manager.CheckInstance();
			Singleton<CorgiClient>.Instance.Request(new DataCheckBinary(manager.OnDataCheckBinaryCallback));
			Singleton<CorgiClient>.Instance.Tick();
			Singleton<CorgiClient>.Instance.Response().ProcessResponse();
		}

		void Load()
		{
			StaticDataManager manager = StaticDataManager.Instance;
			// the downloads take wall-clock time: frames paced at 2 ms, a minute at most
			StaticCoroutine.DoCoroutine(Download(manager));
			EngineLoop.Realtime = true;
			EngineLoop.FrameTime = 0.002f;
			Assert.True(EngineLoop.RunUntil(() => manager.IsLoadCompleted, 30000), manager.statusDesc);
		}

		static System.Collections.IEnumerator Download(StaticDataManager manager)
		{
			yield return StaticCoroutine.DoCoroutine(manager.AsyncWWWDownloadBinaryData());
			yield return StaticCoroutine.DoCoroutine(manager.AsyncLoadBinaryData());
		}

		[Fact]
		public void ExportedTablesLoadIntoTheGame()
		{
			Export();
			Check();
			Load();

			SpecCharacterInfo guardian = CorgiStaticData.Instance.GetData("characterInfo", 1) as SpecCharacterInfo;
			Assert.NotNull(guardian);
			Assert.Equal(CharacterType.Guardian, guardian.charType);
			Assert.Equal(1001, guardian.normalAttack);
			Assert.Equal("방패로 동료를 지키는 수호자.", guardian.Story);
			Assert.Equal("가디언", CorgiStaticStringData.Instance.GetString(LangStringType.characterInfo, "charName", (long)CharacterType.Guardian));
			Assert.Equal(new List<long> { 1101, 1102 }, ((SpecDungeonInfo)CorgiStaticData.Instance.GetData("dungeonInfo", 11)).stages);
		}

		[Fact]
		public void ExportedTextTable_DeserializedByTheTextStore_GivesItsTexts()
		{
			Export();

			CorgiStaticStringDataOrig texts = new CorgiStaticStringDataOrig();
			texts.Deserialize(CorgiFile.PathForDocuments("binData"), "lang_characterInfo_ko");
			Assert.Equal("가디언", texts.GetString(LangType.ko, LangStringType.characterInfo, "charName", (long)CharacterType.Guardian));
		}

		[Fact]
		public void SheetFaults_AMissingTableFallsBackToTheBuffer_ABadChecksumDropsTheSheet()
		{
			// a lang table not loaded is read from the JSON sheet buffer, under its sheet name
			CorgiStaticData.Instance.AddPreLoadBuffer(new KeyValuePair<string, string>("lang_gameDataString_ko", File.ReadAllText(Path.Combine(_dataDir, "lang_gameDataString_ko.json"))));
			CorgiStaticData.Instance.AddPreLoadBuffer(new KeyValuePair<string, string>("lang_unitInfo_ko", File.ReadAllText(Path.Combine(_dataDir, "lang_unitInfo_ko.json"))));
			Assert.Equal("데이터 확인 중", CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "LoginProcessDataCheck"));
			Assert.Equal("트롤", CorgiStaticStringData.Instance.GetString(LangStringType.unitInfo, "name", 2003));

			Export();
			Check();
			// the server's file changes after it announced the checksum: the client must not load it
			_server.State.Binaries["wizard"] = _server.State.Binaries["guardian"];
			Load();
			Assert.Null(CorgiStaticData.Instance.GetData("wizard"));
			Assert.NotNull(CorgiStaticData.Instance.GetData("guardian", 1));
		}
	}
}
