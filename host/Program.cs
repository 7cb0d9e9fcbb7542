// The start of the game on this machine: what the engine does when the player starts (first
// scene, frame loop, scene loads by name), pointed at the stand-in game server.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static class Program
	{
		/// <summary>
		/// Host [--server URL] [--data DIR] [--run-dir DIR] [--seconds N] [--until-main] [--play [NICKNAME]]
		/// Without --server the stand-in game server starts in this process on free ports, with the
		/// data set of --data (default the repository's data/spec). The design tables are made first from the
		/// server's data set with the project's own exporter (as its admin tool does), for a server started alone too. --run-dir is the player's folder
		/// (documents, preferences; default a new one under the system temp folder: a first start).
		/// Runs until the game quits, the main screen is reached (--until-main) or N seconds have
		/// passed (default 300). --play puts a person at the title screen (see Person). The lines of
		/// standard input are a person's taps (see Taps), taken once the main screen is reached with
		/// --play, at once without it.
		/// </summary>
		public static int Main(string[] args)
		{
			string server = null, dataDir = null, runDir = null;
			double seconds = 300;
			bool untilMain = false;
			Person person = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
				else if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
				else if (args[i] == "--seconds" && i + 1 < args.Length) seconds = double.Parse(args[++i]);
				else if (args[i] == "--run-dir" && i + 1 < args.Length) runDir = args[++i];
				else if (args[i] == "--until-main") untilMain = true;
				else if (args[i] == "--play") person = new Person(i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "guest" + Environment.ProcessId);
			}
			EngineLoop.RunDirectory = Path.GetFullPath(runDir ?? Path.Combine(Path.GetTempPath(), "corgi-run-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Environment.ProcessId));
			Console.WriteLine("[host] run folder " + EngineLoop.RunDirectory);
			dataDir = dataDir != null ? Path.GetFullPath(dataDir) : FindDataSet();
			// The player runs in its own folder (files the code writes by relative name land there).
			Directory.CreateDirectory(EngineLoop.RunDirectory);
			Directory.SetCurrentDirectory(EngineLoop.RunDirectory);

			GameServer.Server gameServer = null;
			if (server == null)
			{
				gameServer = new GameServer.Server(0, 0, dataDir);
				gameServer.Start();
				server = gameServer.BaseUrl;
				Console.WriteLine("[host] stand-in game server " + server + " chat port " + gameServer.ChatPort);
			}
			ExportSpecTables(server);
			PointHostsAt(server.TrimEnd('/'));

			SceneTable.Register();
			EngineLoop.Realtime = true;
			Console.WriteLine("[host] loading " + Corgi.CorgiSceneName.LAUNCHER);
			EngineLoop.LoadFirstScene(Corgi.CorgiSceneName.LAUNCHER);

			Stopwatch clock = Stopwatch.StartNew();
			bool reachedMain = false;
			Taps taps = new Taps();
			Corgi.EGamePhase phase = Corgi.UI.GamePhaseManager.Instance.GamePhase;
			while (!EngineLoop.QuitRequested && clock.Elapsed.TotalSeconds < seconds)
			{
				EngineLoop.Step();
				if (person != null) person.Update();
				if (reachedMain || person == null) taps.Update();
				if (Corgi.UI.GamePhaseManager.Instance.GamePhase != phase)
				{
					phase = Corgi.UI.GamePhaseManager.Instance.GamePhase;
					Console.WriteLine("[host] GamePhase " + phase);
				}
				if (!reachedMain && phase == Corgi.EGamePhase.MainMenu)
				{
					reachedMain = true;
					Console.WriteLine("[host] main screen (GamePhase MainMenu) after " + clock.Elapsed.TotalSeconds.ToString("0.0") + " s");
					if (untilMain) break;
				}
			}
			Console.WriteLine(EngineLoop.QuitRequested ? "[host] the game quit" : "[host] stopped after " + clock.Elapsed.TotalSeconds.ToString("0.0") + " s");
			EngineLoop.Quit();
			if (gameServer != null) gameServer.Stop();
			// The exit code tells whether the main screen was reached (with --until-main).
			Environment.Exit(reachedMain || !untilMain ? 0 : 1);
			return 0;
		}

		/// <summary>The repository's data/spec, looked for above the working folder and above this program.</summary>
		private static string FindDataSet()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string path = Path.Combine(dir.FullName, "data", "spec");
					if (Directory.Exists(path))
						return path;
				}
			}
			return null;
		}

		/// <summary>
		/// The binary design tables the client downloads, made by the project's exporter from the
		/// server's data set and uploaded to it (CorgiSpecExporter.GetData / SendData).
		/// </summary>
		private static void ExportSpecTables(string server)
		{
			Corgi.CorgiSpecExporter exporter = new Corgi.CorgiSpecExporter(new Corgi.Spec.CorgiStaticDataOrig(), new CorgiStaticStringData());
			exporter.GetData(server);
			exporter.SendData(server);
			Console.WriteLine("[host] design tables exported to the stand-in server");
		}

		/// <summary>
		/// The code's fixed hosts (CDS lookup, CDN, coupon service) read these settings; the CDS
		/// answer then points the game server and the CDN at the same address.
		/// </summary>
		private static void PointHostsAt(string url)
		{
			foreach (string name in new[] { "CORGI_CDS_URL", "CORGI_CDN_URL", "CORGI_COUPON_URL" })
			{
				if (Environment.GetEnvironmentVariable(name) == null)
					Environment.SetEnvironmentVariable(name, url);
			}
		}
	}
}
