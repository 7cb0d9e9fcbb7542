/*
 * Builds a monster by hand: a model with helm and axe parts, plus a chest object used as the
 * death-effect anchor. Setting ModelSpec and FormationScale picks which parts show and sizes the
 * monster root. The test then tints every renderer, shakes the model and returns it to rest, and
 * shows the pooled death effect at the anchor until its time runs out.
 */
using System.Collections.Generic;
using System.Reflection;
using Corgi.Art;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>A monster variant: its model row picks the parts and the size; hits tint and shake it; death shows an effect.</summary>
	[Collection("engine")]
	public class MonsterVariantTests : MiscFixture
	{
		static GameObject Part(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, typeof(MeshRenderer));
			go.transform.parent = parent.transform;
			go.GetComponent<Renderer>().material = new Material((Shader)null);
			return go;
		}

		/// <summary>What the prefab's inspector holds: an anchor of the given type.</summary>
		static EffectAnchorPosition Anchor(EffectAnchorType type, GameObject anchor)
		{
			EffectAnchorPosition position = new EffectAnchorPosition();
			// These fields are not public, so reflection sets them as the inspector would.
			typeof(EffectAnchorPosition).GetField("anchorType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(position, type);
			typeof(EffectAnchorPosition).GetField("anchorObject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(position, anchor);
			return position;
		}

		[Fact]
		public void TheModelRowPicksPartsAndSize_HitsTintAndShake_DeathShowsTheEffectAtItsAnchor()
		{
			GameObject monster = new GameObject("Monster");
			GameObject model = Part(monster, "orc");
			GameObject helm = Part(model, "helm");
			GameObject axe = Part(model, "axe");
			GameObject chest = new GameObject("chest");
			chest.transform.parent = model.transform;
			chest.transform.position = new Vector3(0f, 2f, 0f);
			MonsterVariation variation = model.AddComponent<MonsterVariation>();
			variation.monsterParts = new List<MonsterParts> { new MonsterParts { partTag = "helm", partObjects = new[] { helm } }, new MonsterParts { partTag = "axe", partObjects = new[] { axe } } };
			variation.EffectAnchorPreset = new List<EffectAnchorPosition> { Anchor(EffectAnchorType.MonsterDeath, chest) };

			// Part name "Helm" shows the part tagged "helm", so the match does not depend on case,
			// and the axe, which is not named, is hidden.
			variation.ModelSpec = new SpecModelInfo { name = "orc", partName = new List<string> { "Helm" }, modelScale = 1.5f };
			variation.FormationScale = 0.8f;
			Assert.True(model.activeSelf);
			Assert.True(helm.activeSelf);
			Assert.False(axe.activeSelf);
			// The monster root's scale is 1.5 model scale × 0.8 formation scale = 1.2.
			Assert.Equal(1.2f, monster.transform.localScale.x, 3);

			variation.SetOverlayColor(Color.red);
			Assert.Equal(Color.red, helm.GetComponent<Renderer>().material.color);
			Assert.Equal(Color.red, model.GetComponent<Renderer>().material.color);

			Vector3 rest = model.transform.position;
			variation.Shaking();
			// During a shake, the model stays within 0.11 of its rest position.
			Assert.InRange((model.transform.position - rest).magnitude, 0f, 0.11f);
			variation.ShakeOver();
			Assert.Equal(rest, model.transform.position);

			variation.ShowMonsterDeathEffect();
			EngineLoop.RunFrames(3);
			ResourceObject effect = null;
			foreach (ResourceObject res in Object.FindObjectsOfType<ResourceObject>())
				if (res.strResourcePath == CorgiConst.MONSTER_DEATH_EFFECT_PATH)
					effect = res;
			Assert.NotNull(effect);
			// The effect appears at the chest anchor, (0, 2, 0) in world space.
			Assert.Equal(chest.transform.position, effect.transform.position);
			Assert.True(effect.IsAlloced);
			// Stepping 3.1 s, with frames run after it, is enough for the effect to go back to the
			// pool.
			EngineLoop.Step(3.1f);
			EngineLoop.RunFrames(2);
			Assert.False(effect.IsAlloced);
		}
	}
}
