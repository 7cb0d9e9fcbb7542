/*
 * Runs effect components through the frame loop, as a scene would. The first test covers a spawner
 * that clones an effect, with the clone taking the spawner's turn and ending on its timer, and a
 * curve controller writing a material float before its own timer removes it. The second test
 * checks that combat text merges hits and stays visible until its longest curve has finished.
 */
using System.Linq;
using Corgi;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>Prefab effects and floating combat text, driven by the frame loop as in a scene.</summary>
	[Collection("engine")]
	public class EffectTests : MiscFixture
	{
		[Fact]
		public void SpawnedEffectsFollowTheSpawnerTurn_CurvesDriveTheMaterial_AndEffectsEndOnTime()
		{
			GameObject fx = new GameObject("fx_spark");
			// Objects stay inactive while their fields are set, so the component start-up that
			// runs on activation sees the settings already in place.
			fx.SetActive(false);
			GameObject spawner = new GameObject("spawner");
			spawner.SetActive(false);
			spawner.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			FX_RandCreate_new create = spawner.AddComponent<FX_RandCreate_new>();
			create.Fx_toCreate = new[] { fx };
			create._OffsetCreateCount = 1;
			create._destroyTime = 0.5f;
			spawner.SetActive(true);
			EngineLoop.RunFrames(3);
			// The template itself is excluded, and Single fails if the spawner made no clone or
			// more than one.
			GameObject spawned = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Single(g => g.name.StartsWith("fx_spark") && g != fx);
			// The spawner's 90 degree yaw must carry over to the clone, compared to 2 decimal
			// places.
			Assert.Equal(90f, spawned.transform.eulerAngles.y, 2);
			EngineLoop.RunFrames(30);
			// The comparison uses Unity's overloaded equality, so an object destroyed after its
			// 0.5 s timer compares equal to null.
			Assert.True(spawned == null);

			GameObject curved = new GameObject("curved", typeof(MeshRenderer));
			curved.SetActive(false);
			curved.GetComponent<Renderer>().material = new Material((Shader)null);
			FxCurveController curves = curved.AddComponent<FxCurveController>();
			curves.curveList = new[] { new FxCurveController.CurveData { curveType = FxCurveController.CurveType.material_float, curveTargetParam = "_Cutoff", scaleX = 1f, scaleY = 1f } };
			curved.AddComponent<FX_DestroyTime>()._destroyTime = 1f;
			curved.SetActive(true);
			EngineLoop.RunFrames(2);
			Assert.True(curved.GetComponent<Renderer>().material.HasProperty("_Cutoff"));
			EngineLoop.RunFrames(35);
			Assert.True(curved == null);
		}

		[Fact]
		public void CombatText_StaysUntilItsLongestCurveEnds()
		{
			GameObject go = new GameObject("HUD", typeof(HUDText));
			HUDText hud = go.GetComponent<HUDText>();
			// The sideways drift runs twice as long as the rise and the fade.
			hud.offsetXCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(6f, 80f));

			// Two hits added at the same moment go into one label: -120 + -30 gives "-150".
			hud.Add(-120, Color.red, 0f);
			hud.Add(-30, Color.red, 0f);
			EngineLoop.RunFrames(2);
			Assert.Equal("-150", go.GetComponentsInChildren<UILabel>().Single(l => l.name == "0").text);

			// After 4.5 s the drift curve, which ends at 6 s, is still running. After 2 more
			// seconds (6.5 s in all) every curve has ended.
			EngineLoop.Step(4.5f);
			EngineLoop.RunFrames(2);
			Assert.True(hud.isVisible);
			EngineLoop.Step(2f);
			EngineLoop.RunFrames(2);
			Assert.False(hud.isVisible);
		}
	}
}
