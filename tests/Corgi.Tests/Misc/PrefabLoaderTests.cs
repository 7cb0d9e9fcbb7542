/*
 * Tests PrefabLoader, which instantiates its prefabs and pool paths under the root a frame at a
 * time. The first test checks that the load completes only after a nested loader has finished,
 * that completion fires once, and that re-enabling after the load only reports completion again.
 * The second test checks that disabling partway through does not create a prefab twice.
 */
using Corgi.GameLogic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>Background prefab loading: a frame at a time under the root, nested loaders awaited.</summary>
	[Collection("engine")]
	public class PrefabLoaderTests : MiscFixture
	{
		[Fact]
		public void PrefabsAndPoolPathsLoadUnderTheRoot_NestedLoadersFirst_ThenCompletionFires()
		{
			// A prefab asset that loads a part of its own.
			GameObject nested = Resources.Load<GameObject>("UI/Nested");
			// The prefab asset gets its own loader, so its instance loads a child of its own.
			nested.AddComponent<PrefabLoader>().prefabPathList.Add("UI/Inner.prefab");

			GameObject root = new GameObject("Root");
			// Layer 5 is set on the root and is checked later on a loaded child (panel).
			root.layer = 5;
			root.SetActive(false);
			PrefabLoader loader = root.AddComponent<PrefabLoader>();
			loader.prefabList.Add(nested);
			loader.prefabPathList.Add("UI/Panel.prefab");
			int callbacks = 0, events = 0;
			bool nestedDoneFirst = false;
			// The callback records whether the nested loader at child 0 had already finished when
			// completion fired.
			loader.OnLoadCompleteCallback = l => { callbacks++; nestedDoneFirst = root.transform.GetChild(0).GetComponent<PrefabLoader>().isLoaded; };
			loader.LoadCompleteEvents.Add(new EventDelegate(() => events++));
			root.SetActive(true);

			// RunUntil returns false if 100 frames pass without a callback.
			Assert.True(EngineLoop.RunUntil(() => callbacks > 0, 100));
			// The extra frames would reveal a duplicate callback or event.
			EngineLoop.RunFrames(3);
			Assert.Equal(1, callbacks);
			Assert.Equal(1, events);
			Assert.True(nestedDoneFirst);
			Assert.Equal(2, root.transform.childCount);
			Transform panel = root.transform.GetChild(1);
			Assert.Equal("UI/Panel", panel.GetComponent<ResourceObject>().strResourcePath);
			Assert.Equal(5, panel.gameObject.layer);
			// The nested instance holds its own loaded child.
			Assert.Equal(1, root.transform.GetChild(0).childCount);

			// Enabled again once loaded, it only reports completion again.
			root.SetActive(false);
			root.SetActive(true);
			EngineLoop.RunFrames(3);
			Assert.Equal(2, callbacks);
			Assert.Equal(2, root.transform.childCount);
		}

		[Fact]
		public void DisabledPartwayAndEnabledAgain_TheLoadGoesOnWithoutAPrefabTwice()
		{
			GameObject root = new GameObject("Root");
			root.SetActive(false);
			PrefabLoader loader = root.AddComponent<PrefabLoader>();
			loader.prefabList.Add(Resources.Load<GameObject>("UI/First"));
			loader.prefabList.Add(Resources.Load<GameObject>("UI/Second"));
			root.SetActive(true);

			// The root is toggled after exactly one of the two prefabs is present.
			Assert.True(EngineLoop.RunUntil(() => root.transform.childCount == 1, 100));
			root.SetActive(false);
			root.SetActive(true);

			Assert.True(EngineLoop.RunUntil(() => loader.isLoaded, 100));
			EngineLoop.RunFrames(3);
			Assert.Equal(2, root.transform.childCount);
		}
	}
}
