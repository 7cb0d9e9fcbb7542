using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;

namespace Corgi.Tests.Screens
{
	/// <summary>
	/// A fresh engine and a fresh screen registry for each test; the screens a test needs are made
	/// as a scene would hold them (placeholders: their inspector references get blank objects).
	/// </summary>
	public abstract class ScreenFixture : IDisposable
	{
		protected GameServer.Server Server;
		/// <summary>The design tables of this test: what the server reads and the client loads.</summary>
		protected readonly string DataDir;

		protected ScreenFixture()
		{
			// The previous engine ends as when a player quits: its objects' OnDestroy unhook what
			// they hung on static events (the network cover on CorgiRequest's notices...).
			EngineLoop.Quit();
			TestWorld.Fresh("screens");
			// The options load first, as the game's start has them: the text language is this machine's.
			OptionManager.Instance.Load();
			DataDir = Path.Combine(EngineLoop.RunDirectory, "spec");
			Directory.CreateDirectory(DataDir);
		}

		private static string RepoSpecDir()
		{
			return Path.Combine(TestWorld.RepoRoot, "data", "spec");
		}

		/// <summary>The whole data set of the repository into the client, as the game's spec load does.</summary>
		protected static void LoadRepoSpec()
		{
			TestWorld.LoadRepoSpec();
		}

		/// <summary>The whole data set of the repository for both the client and the server.</summary>
		protected void RepoSpecForBoth()
		{
			LoadRepoSpec();
			foreach (string file in Directory.GetFiles(RepoSpecDir(), "*.json"))
				File.Copy(file, Path.Combine(DataDir, Path.GetFileName(file)), true);
		}

		/// <summary>A table of the repository's data set (data/spec), for both sides.</summary>
		protected void RepoSheet(string name)
		{
			Sheet(name, File.ReadAllText(Path.Combine(RepoSpecDir(), name + ".json")));
		}

		/// <summary>A design table (JSON array of rows) for both the server and the client.</summary>
		protected void Sheet(string name, string rows)
		{
			File.WriteAllText(Path.Combine(DataDir, name + ".json"), rows);
			CorgiStaticData.Instance.AddPreLoadBuffer(new KeyValuePair<string, string>(name, rows));
		}

		public virtual void Dispose()
		{
			if (Server != null)
				Server.Stop();
			// This test's objects end too: what they hung on static events goes with them.
			EngineLoop.Quit();
		}

		/// <summary>Loads a scene holding what build makes (Awake/OnEnable run after the build).</summary>
		protected static void Scene(Action build)
		{
			// The sound manager stays from the game's first scene on.
			EngineLoop.RegisterScene("screens_test", () => { new GameObject("SoundManager", typeof(SoundManager)); build(); });
			EngineLoop.LoadFirstScene("screens_test");
		}

		/// <summary>
		/// The host's scenes (host/SceneTable.cs), after SignIn: the launcher's kept objects (CorgiInitObject
		/// and the services it runs: the network thread, the response check, the phase manager...), then
		/// scene0_main loaded over them as the login loads it, the season-1 world map preloaded, and the
		/// phase set to MainMenu, as the login (LoginPopup.ProcessLoadMainScene) does for a season-1 player.
		/// </summary>
		protected static void MainScene()
		{
			LauncherServices();
			UnityEngine.SceneManagement.SceneManager.LoadScene(CorgiSceneName.MAIN, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			EngineLoop.RunFrames(2);
			GamePhaseManager.Instance.ActiveSeasonType = SeasonType.Season1;
			WorldmapBuilder.instance.LoadWorldmapNormal();
			EngineLoop.RunUntil(() => WorldmapBuilder.instance.isLoadedWorldmapNormal(), 300);
			WorldmapBuilder.instance.HideWorldmap(WorldmapType.Normal, true);
			GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
			EngineLoop.RunFrames(2);
		}

		/// <summary>The host's scene table, and the launcher scene's kept objects loaded as the first scene.</summary>
		protected static void LauncherServices()
		{
			// A fresh start: CorgiInitObject's Awake fills the combat's skill targets itself.
			Corgi.GameLogic.SkillTargetCompFactory._skillTargetMap.Clear();
			Host.SceneTable.Register();
			EngineLoop.RegisterScene("launcher_services", Host.SceneTable.Services);
			EngineLoop.LoadFirstScene("launcher_services");
		}

		/// <summary>What a scene's inspector would have wired: sets a serialized field of a screen.</summary>
		protected static void Wire(object component, string field, object value)
		{
			FieldOf(component, field).SetValue(component, value);
		}

		/// <summary>A screen's serialized field, declared by its class or a base class.</summary>
		protected static System.Reflection.FieldInfo FieldOf(object component, string field)
		{
			System.Type type = component.GetType();
			System.Reflection.FieldInfo info = null;
			for (; info == null && type != null; type = type.BaseType)
				info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			return info;
		}

		/// <summary>
		/// A stand-in server in this process, a signed-in account on it, and the client pointed at
		/// it; then the sign-in reply is loaded into the Player as the login does.
		/// </summary>
		protected GameServer.User SignIn(string nickname, Action<GameServer.User> prepare = null)
		{
			GameServer.Server.Quiet = true;
			Server = new GameServer.Server(0, 0, DataDir);
			Server.Start();
			Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(Server.BaseUrl);

			GameServer.User user = Server.NewUser(nickname);
			if (prepare != null)
				prepare(user);
			user.AuthToken = GameServer.Server.RandomToken(20);
			Singleton<CorgiUserInfo>.Instance.userId = user.UserId;
			Singleton<CorgiUserInfo>.Instance.authToken = user.AuthToken;

			// What LoginPopup does with the sign-in reply.
			JSONObject reply = new JSONObject(GameServer.Server.Json(Server.SigninReply(user)));
			CorgiTime.pastResetServerTimestamp = CorgiJson.ParseLong(reply, "pastResetTimestamp");
			CorgiTime.resetServerTimestamp = CorgiJson.ParseLong(reply, "resetTimestamp");
			CorgiTime.serverTimestamp = CorgiJson.ParseLong(reply, "serverTimestamp");
			Singleton<Player>.Instance.InitObject(reply);
			Singleton<GuildManager>.Instance.Load(reply);
			Singleton<CharacterModelLoadManager>.Instance.Init();
			return user;
		}

		/// <summary>
		/// Frames with the client's network turn, and the player, who taps the first living monster
		/// whenever a hero is to act (the base attack is armed); the clips that the screens wait
		/// for (the loading door, the banners, the stage's entry) send their events themselves
		/// (the host's ClipEvents). A millisecond a frame lets the server's replies come in.
		/// </summary>
		protected static bool Play(Func<bool> until, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !until(); i++)
			{
				Singleton<CorgiClient>.Instance.Tick();
				CorgiRequest done = Singleton<CorgiClient>.Instance.Response();
				if (done != null)
					done.ProcessResponse();
				EngineLoop.Step();

				CombatSceneManager combat = UnityEngine.Object.FindObjectOfType<CombatSceneManager>();
				DungeonManager dm = DungeonManager.Instance;
				if (combat != null && combat.IsRunning && dm.GetCurDungeon() != null && dm.State == DungeonState.PlayerAction && dm.MonsterList.Any(m => m != null && m.IsAlive()))
					combat.OnClickUnit(dm.MonsterList.First(m => m != null && m.IsAlive()).UnitIndex);
				System.Threading.Thread.Sleep(1);
			}
			return until();
		}

		/// <summary>
		/// Frames with the client's network turn in each (send one request, handle its reply, as
		/// CorgiThread and CorgiResponseCheck do; with the host's scenes loaded they do it too),
		/// until a few frames and the client's 100 ms cool time between requests pass with no
		/// request waiting (screens that wait on IsRequestReady send their next request only then).
		/// </summary>
		protected static void Flush(int maxFrames = 2000)
		{
			int idle = 0;
			System.Diagnostics.Stopwatch quiet = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; i < maxFrames && (idle < 5 || quiet.ElapsedMilliseconds < 250); i++)
			{
				Singleton<CorgiClient>.Instance.Tick();
				CorgiRequest done = Singleton<CorgiClient>.Instance.Response();
				if (done != null)
					done.ProcessResponse();
				EngineLoop.Step();
				if (done == null && RequestsIdle())
					idle++;
				else
				{
					idle = 0;
					quiet.Restart();
				}
				System.Threading.Thread.Sleep(1);
			}
		}

		/// <summary>No request of the client's queue waits to be sent, answered or handled.</summary>
		private static bool RequestsIdle()
		{
			System.Reflection.BindingFlags own = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			object processor = typeof(CorgiClient).GetField("_processor", own).GetValue(Singleton<CorgiClient>.Instance);
			return (CorgiProcessor.ReqStatus)typeof(CorgiProcessor).GetField("_reqStatus", own).GetValue(processor) == CorgiProcessor.ReqStatus.Ready;
		}
	}
}
