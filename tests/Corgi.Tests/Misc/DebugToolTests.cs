using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>The developer tools as a release player has them: the profiler overlay leaves, the object counter counts.</summary>
	[Collection("engine")]
	public class DebugToolTests : MiscFixture
	{
		[Fact]
		public void InAReleasePlayer_TheProfilerRemovesItself_AndTheCounterCountsItsTree()
		{
			GameObject profiler = new GameObject("DebugProfiler", typeof(Corgi.DebugProfiler));
			GameObject root = new GameObject("Root");
			new GameObject("A").transform.parent = root.transform;
			GameObject b = new GameObject("B");
			b.transform.parent = root.transform;
			new GameObject("B1").transform.parent = b.transform;

			GameObjectCounter counter = root.AddComponent<GameObjectCounter>();
			EngineLoop.RunFrames(2);

			Assert.True(profiler == null);
			Assert.Equal(4, counter.GameObjectNum);
			// Not in the editor, the count is taken once, when the counter is enabled.
			new GameObject("C").transform.parent = root.transform;
			EngineLoop.RunFrames(60);
			Assert.Equal(4, counter.GameObjectNum);
			counter.enabled = false;
			counter.enabled = true;
			Assert.Equal(5, counter.GameObjectNum);
		}
	}
}
