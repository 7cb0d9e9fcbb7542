/*
 * Tests the character model cache against limits read from the config sheet for the current
 * graphics quality. Models are requested one by one, with frames run between requests so the pool
 * loads each one. Requesting a model again counts as a use, so when the cache is full, the model
 * not used since it loaded is dropped from the pool. Models marked as ghosts are removed on
 * request.
 */
using System.Linq;
using Corgi.GameLogic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>The character model cache: models are preloaded through the pool, the least valued go first.</summary>
	[Collection("engine")]
	public class ModelCacheTests : MiscFixture
	{
		[Fact]
		public void OverTheLimit_TheLeastUsedModelIsDisposed_AndGhostsOnRequest()
		{
			Sheet("characterModelInfo", "[{\"code\": 1, \"characterCode\": 1, \"model\": \"a\", \"modelPrefab\": \"a_prefab\"}, {\"code\": 2, \"characterCode\": 2, \"model\": \"b\", \"modelPrefab\": \"b_prefab\"}, {\"code\": 3, \"characterCode\": 3, \"model\": \"c\", \"modelPrefab\": \"c_prefab\"}, {\"code\": 4, \"characterCode\": 1, \"model\": \"a_ghost\", \"modelPrefab\": \"a_ghost\"}]");
			string quality = Corgi.UI.OptionManager.Instance.OptionValues.graphicQuality.ToString();
			// The config keys carry the quality name as a suffix, so these limits (3 models, 1
			// awaiting disposal) apply at whatever quality is set.
			Sheet("configInfo", "[{\"maxCharacterModelCount" + quality + "\": 3}, {\"maxDisposeWaitingCount" + quality + "\": 1}]");
			new GameObject("PreloadManager", typeof(PreloadManager));
			// The singleton is torn down so the new instance reads the sheets written just above.
			Singleton<CharacterModelLoadManager>.Destory();
			CharacterModelLoadManager cache = CharacterModelLoadManager.Instance;

			cache.ReadifyCharacterModel(CharacterModelType.Normal, "a");
			EngineLoop.RunFrames(3);
			cache.ReadifyCharacterModel(CharacterModelType.Normal, "b");
			EngineLoop.RunFrames(3);
			cache.ReadifyCharacterModel(CharacterModelType.Normal, "a");
			// "a" requested twice counts once: 2 models loaded.
			Assert.Equal(2, cache.LoadedModelCount);

			// The third model reaches the limit: b, loaded after a but not used since, goes.
			cache.ReadifyCharacterModel(CharacterModelType.Normal, "c");
			EngineLoop.RunFrames(3);
			// Only the first space-separated word of each weight entry, the prefab name, is
			// compared, sorted so that load order does not matter.
			Assert.Equal(new[] { "a_prefab", "c_prefab" }, cache.GetModelWeightInfo().Select(s => s.Split(' ')[0]).OrderBy(s => s));
			Assert.False(ResourcePool.instance.HasResourcesStack(cache.GetModelPrefabPath("b")));
			Assert.True(ResourcePool.instance.HasResourcesStack(cache.GetModelPrefabPath("a")));

			cache.ReadifyCharacterModel(CharacterModelType.Normal, "a_ghost");
			EngineLoop.RunFrames(3);
			cache.DisposeGhostModels();
			Assert.DoesNotContain(cache.GetModelWeightInfo(), s => s.StartsWith("a_ghost"));
		}
	}
}
