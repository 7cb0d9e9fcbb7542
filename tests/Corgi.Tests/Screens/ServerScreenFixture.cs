using System;
using System.Collections;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>
	/// The fresh engine, server and sign-in of ScreenFixture, and what some screens need besides:
	/// the stand-in server on its own, its connect list, every table of the data set.
	/// </summary>
	public abstract class ServerScreenFixture : ScreenFixture
	{
		/// <summary>The stand-in server with no account yet, and the client pointed at it.</summary>
		protected void StartServer()
		{
			GameServer.Server.Quiet = true;
			Server = new GameServer.Server(0, 0, DataDir);
			Server.Start();
			Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(Server.BaseUrl);
		}

		/// <summary>
		/// The server list of connect.xml, as the launcher loads it from the CDN (the stand-in
		/// server), with its first entry chosen.
		/// </summary>
		protected void LoadConnectInfo()
		{
			ResourceHelper.CDN_ROOT = Server.BaseUrl.TrimEnd('/');
			bool done = false;
			StaticCoroutine.DoCoroutine(Then(Singleton<CorgiClient>.Instance.CrtLoadConnectInfo(), () => done = true));
			Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return done; }, 3000));
			Singleton<CorgiClient>.Instance.CurrServerIndex = 0;
		}

		private static IEnumerator Then(IEnumerator routine, Action end)
		{
			yield return routine;
			end();
		}

		/// <summary>
		/// Every design table of the repository's data set (data/spec), for both sides, as compact JSON
		/// (as the server sends it: the client's buffer of skill sheets splits rows on their text).
		/// </summary>
		protected void AllRepoSheets()
		{
			// CorgiInitObject does this once when the game starts (the combat's skill targets).
			if (Corgi.GameLogic.SkillTargetCompFactory._skillTargetMap.Count == 0)
				Corgi.GameLogic.SkillTargetCompFactory.Init();
			foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.Combine(TestWorld.RepoRoot, "data", "spec"), "*.json"))
			{
				string name = System.IO.Path.GetFileNameWithoutExtension(file);
				if (!name.StartsWith("lang_"))
					Sheet(name, System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(file)).ToJsonString());
			}
		}

		/// <summary>The screen component of a scene object made by name.</summary>
		protected static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}
	}
}
