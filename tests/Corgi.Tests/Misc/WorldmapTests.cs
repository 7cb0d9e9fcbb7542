/*
 * Loads the season-2 world map into a drag panel that holds a horizontal grid of three 1000-wide
 * maps. It then presses, drags and releases the scroll view, and checks that the grid centers on
 * the second map and that the map and scroll-end events fire. It also checks that ToggleWide flips
 * the animator's WIDE flag. The controller is read only once the map is enabled and no longer
 * loading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>The season-2 world map: loaded from the pool into its screen, its camera following the drag.</summary>
	[Collection("engine")]
	public class WorldmapTests : MiscFixture
	{
		[Fact]
		public void DraggingToTheNextMapSettlesOnIt_AndTheWideViewToggles()
		{
			// The screen's drag panel: a horizontal scroll view over a grid of the three maps.
			GameObject dragPanel = new GameObject("WorldmapDragPanel", typeof(UIPanel), typeof(UIScrollView));
			GameObject grid = new GameObject("Grid", typeof(UIGrid), typeof(UICenterOnChild));
			grid.transform.parent = dragPanel.transform;
			grid.GetComponent<UIGrid>().cellWidth = 1000f;
			for (int i = 0; i < 3; i++)
			{
				GameObject map = new GameObject("Map" + (i + 1));
				map.transform.parent = grid.transform;
				// Cells sit 1000 apart to match cellWidth: Map1 is at x 0, Map2 at 1000 and Map3
				// at 2000.
				map.transform.localPosition = new Vector3(1000f * i, 0f, 0f);
			}
			WorldmapSeason2 season2 = new GameObject("WorldmapS2", typeof(WorldmapSeason2)).GetComponent<WorldmapSeason2>();

			season2.LoadWorldmapNormal(dragPanel);
			Assert.True(EngineLoop.RunUntil(() => season2.IsEnable && !season2.isLoading, 30));
			WorldmapS2Controller controller = season2.controller;
			List<int> maps = new List<int>();
			int scrollEnds = 0;
			controller.eventDragSetMap = maps.Add;
			controller.eventScrollEnd = () => scrollEnds++;

			UIScrollView scrollView = dragPanel.GetComponent<UIScrollView>();
			scrollView.Press(true);
			scrollView.Drag();
			EngineLoop.RunFrames(2);
			Assert.True(controller.IsScrolling);
			// A move of -900 leaves the view nearer Map2 (1000) than Map1 (0), so it settles on
			// Map2, whose index 1 is the last value the map event reports.
			scrollView.MoveRelative(new Vector3(-900f, 0f, 0f));
			scrollView.Press(false);
			Assert.True(EngineLoop.RunUntil(() => scrollEnds > 0, 300));

			Assert.Equal("Map2", grid.GetComponent<UICenterOnChild>().centeredObject.name);
			Assert.Equal(1, maps[maps.Count - 1]);
			Assert.False(controller.IsScrolling);

			Animator animator = controller.GetComponentInChildren<Animator>();
			// The first toggle clears WIDE, so the map starts wide after loading, and the second
			// sets it again.
			controller.ToggleWide();
			Assert.False(animator.GetBool("WIDE"));
			controller.ToggleWide();
			Assert.True(animator.GetBool("WIDE"));
		}
	}
}
