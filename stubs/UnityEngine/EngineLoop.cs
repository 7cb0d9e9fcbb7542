// Stand-in for the Unity player's main loop (NOT Unity API): the host and the tests drive the stand-in engine through this.
// See the README (Stand-ins: stubs/UnityEngine/) for what each call does.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static class EngineLoop
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static double s_lastFrame;

		// Seconds a frame advances the clock (Time.deltaTime before timeScale). Default 1/30.
		public static float FrameTime { get; set; } = 1f / 30f;
		// When true, a frame takes at least FrameTime of wall-clock time and advances the clock by the time it really took
		// (as a player does); when false (the default), frames run at once and each advances the clock by FrameTime.
		public static bool Realtime { get; set; }
		// The run's folder (data paths, PlayerPrefs); null: $CORGI_RUN_DIR, else ./run under the working directory.
		public static string RunDirectory { get { return Application.s_runDirectory; } set { Application.s_runDirectory = value; } }
		// Set by Application.Quit; the host's loop ends on it.
		public static bool QuitRequested { get { return Application.s_quitRequested; } }

		// Scene table: name -> a builder that makes the scene's root GameObjects with their components.
		public static void RegisterScene(string name, Action build) { Scenes.s_builders[name] = build; }

		// Loads a scene now (Single), as the player loads its first scene.
		public static bool LoadFirstScene(string name)
		{
			Application.s_mainThread = Thread.CurrentThread.ManagedThreadId;
			return Scenes.Load(name, LoadSceneMode.Single);
		}

		// One frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end-of-frame coroutines, destroys,
		// scene loads; on Application.Quit, OnApplicationQuit and the teardown.
		public static void Step()
		{
			float dt = FrameTime;
			if (Realtime)
			{
				double wait = s_lastFrame + FrameTime - s_clock.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
				double now = s_clock.Elapsed.TotalSeconds;
				dt = (float)Math.Min(now - s_lastFrame, 0.3333);
				s_lastFrame = now;
			}
			Step(dt);
		}
		public static void Step(float deltaTime)
		{
			if (Application.s_quitDone) return;
			Application.s_mainThread = Thread.CurrentThread.ManagedThreadId;
			Engine.Frame(deltaTime);
			Scenes.ProcessPending();
			if (Application.s_quitRequested) Quit();
		}
		public static void RunFrames(int frames) { for (int i = 0; i < frames && !Application.s_quitDone; i++) Step(); }
		// Runs frames until the condition holds (checked before each frame); false when maxFrames ran out first.
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !Application.s_quitDone; i++)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		// The player going to the background and back: OnApplicationPause(paused) to every script.
		public static void Pause(bool paused) { Engine.SendToAll("OnApplicationPause", paused); }

		// The player quitting: OnApplicationQuit to every script, then every object destroyed (OnDisable, OnDestroy).
		public static void Quit()
		{
			if (Application.s_quitDone) return;
			Application.s_quitDone = true;
			Engine.SendToAll("OnApplicationQuit", null);
			Engine.DestroyAll();
		}

		// Input for tests: the key is down on the next frame and up on the one after (Escape is the back key).
		public static void PressKey(KeyCode key) { Input.Press(key); }

		// Back to a fresh engine for the next test: no objects, scenes, time, input or quit state (PlayerPrefs stay on disk).
		public static void Reset()
		{
			Engine.Reset();
			Scenes.Reset();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Application.s_quitRequested = Application.s_quitDone = false;
			s_lastFrame = s_clock.Elapsed.TotalSeconds;
		}
	}
}
