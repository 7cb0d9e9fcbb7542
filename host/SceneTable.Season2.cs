using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' season 2 area: the portals between the seasons, the season 2 map and its screens (dungeon list, expeditions, tier dungeons).</summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// The world map view's season 2 parts: the two portals (m_S2Portal, shown once season 2
		/// is open: the one to season 2 among the objects that the season 2 map hides, the one
		/// back among those it shows), the season 2 map's holder and its two map prefabs (normal
		/// and heroic) with their group buttons; the dungeon list of a season 2 group, the
		/// expedition choice, the season 2 expedition popups and the tier dungeon panel (each a
		/// registered widget, awake once the view is first shown).
		/// </summary>
		private static void MainSeason2(GameObject worldmapView)
		{
			NewWorldmapSceneManager worldmap = worldmapView.GetComponent<NewWorldmapSceneManager>();
			WorldmapSeason2 season2 = Holder<WorldmapSeason2>(worldmapView, "WorldmapSeason2");
			GameObject season1Objects = Child(worldmapView, "Season1Objects");
			GameObject season2Objects = Child(worldmapView, "Season2Objects");
			Wire(season2, "m_aHideGameObject", new[] { season1Objects });
			Wire(season2, "m_aShowGameObject", new[] { season2Objects });
			Wire(worldmap, "m_worldmapS2", season2);
			Wire(worldmap, "m_S2Portal", new[] { Portal(season1Objects, "S2Portal", worldmap.OnClickGotoS2), Portal(season2Objects, "S1Portal", worldmap.OnClickGotoS1) });
			season2Objects.SetActive(false);
			foreach (string file in new[] { WorldmapSeason2.WORLDMAP_NOMAL_FILE, WorldmapSeason2.WORLDMAP_HEROIC_FILE })
				Season2Map(file.Replace(".prefab", string.Empty));

			// The dungeon list of a group: a row for each of its dungeons (the data set's groups hold two), the expedition row and the tier button.
			DungeonListPanelS2 list = Holder<DungeonListPanelS2>(worldmapView, "DungeonListPanelS2");
			Wire(list, "m_aSlotDungeons", Slots<SlotItemDungeon>(list.gameObject, "Dungeon", 2));
			Wire(list, "m_slotExplore", Holder<SlotItemDungeon>(list.gameObject, "Explore"));
			Wire(list, "m_bntTier", Holder<UIButton>(list.gameObject, "TierButton"));
			worldmap.dugeonListPanelS2 = list;
			// The expedition choice: its rows, eight as its background is sized for.
			ExploreSelectDialog choice = Holder<ExploreSelectDialog>(worldmapView, "ExploreSelectDialog");
			Wire(choice, "m_aSlots", Slots<SlotItemDungeon>(choice.gameObject, "Expedition", 8));
			RaidsPartyPopup(worldmapView, "ExplorePartySelectPopupS2", typeof(ExplorePartySelectPopupS2));
			ExploreInfoParts(Holder<ExploreInfoPopupS2>(worldmapView, "ExploreInfoPopupS2"));
			// The tier dungeon panel: its three grade tabs and three rows for the chosen grade's dungeons.
			TierDungeonGroupPanel tier = Holder<TierDungeonGroupPanel>(worldmapView, "TierDungeonGroupPanel");
			Wire(tier, "m_tabButtons", Slots<UITabButton>(tier.gameObject, "Tab", 3));
			Wire(tier, "m_aSlotItemDungeon", Slots<SlotItemDungeon>(tier.gameObject, "TierDungeon", 3));
		}

		/// <summary>A portal of the world map: its button calls the handler.</summary>
		private static GameObject Portal(GameObject parent, string name, EventDelegate.Callback onClick)
		{
			UIButton button = Holder<UIButton>(parent, name);
			button.onClick.Add(new EventDelegate(onClick));
			return button.gameObject;
		}

		/// <summary>
		/// A season 2 map prefab as the pool loads it (Resources): its controller with three group
		/// buttons, which the view numbers across maps 4 to 6 and hands each a group.
		/// </summary>
		private static void Season2Map(string path)
		{
			GameObject map = Resources.Load<GameObject>(path);
			DungeonGroupButtonS2[] buttons = new DungeonGroupButtonS2[3];
			for (int i = 0; i < buttons.Length; i++)
				buttons[i] = map.transform.Find("DungeonGroup" + (i + 1)).gameObject.GetComponent<DungeonGroupButtonS2>();
			Wire(map.GetComponent<WorldmapS2Controller>(), "m_aDungeonGroupButtonS2", buttons);
		}
	}
}
