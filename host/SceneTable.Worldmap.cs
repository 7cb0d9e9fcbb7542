using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' worldmap area: the world map view, the party popup, the combat scene as its prefab holds it, the loading door's clips.</summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// The loading door of GlobalUI: its animator's object, shown to close the door, plays the
		/// closing clip (ending with OnFinishedCloseDoor), and the trigger open plays the opening
		/// clip (ending with OnFinishedOpenDoor); the door's DoorEventListener hands both on.
		/// The world map view: its render texture's UITexture with a material, the builder's maps and
		/// the drag panel, the party popup with three member slots, the friend slot and the partner
		/// list; the side story's dialog and party popup; the stamina dialog.
		/// </summary>
		private static void MainWorldmap(GameObject unified)
		{
			// The scene's own GlobalUI (one kept from an earlier load of this scene comes first).
			GlobalUI[] globalUIs = UnityEngine.Object.FindObjectsOfType<GlobalUI>();
			GlobalUI globalUI = globalUIs[globalUIs.Length - 1];
			GameObject door = Child(globalUI.gameObject, "LoadingDoor", typeof(LoadingDoor));
			GameObject doorClips = Child(door, "Animator", typeof(Animator), typeof(ClipEvents));
			doorClips.GetComponent<ClipEvents>().OnDefault(1.0f, "OnFinishedCloseDoor").OnTrigger("open", 1.0f, "OnFinishedOpenDoor");
			Wire(door.GetComponent<LoadingDoor>(), "m_Animator", doorClips.GetComponent<Animator>());
			Wire(globalUI, "m_uiLoadingDoor", door.GetComponent<LoadingDoor>());

			NewWorldmapSceneManager worldmap = unified.transform.Find("Worldmap").GetComponent<NewWorldmapSceneManager>();
			worldmap.UIworldmapRT = Child(worldmap.gameObject, "WorldmapRT", typeof(UITexture)).GetComponent<UITexture>();
			worldmap.UIworldmapRT.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			// The maps the builder loads (prefabs and cameras of the pool) and the drag panel it finds by name.
			WorldmapBuilder[] builders = UnityEngine.Object.FindObjectsOfType<WorldmapBuilder>();
			WorldmapBuilder builder = builders[builders.Length - 1];
			builder.worldmapNormal = new WorldmapBuilder.WorldmapInfo { prefabWorldmap = "worldmap_normal", prefabCamera = "camera_normal", nameScrollview = "WorldmapDragPanel" };
			builder.worldmapHero = new WorldmapBuilder.WorldmapInfo { prefabWorldmap = "worldmap_heroic", prefabCamera = "camera_heroic", nameScrollview = "WorldmapDragPanel" };
			Child(worldmap.gameObject, "WorldmapDragPanel", typeof(UIPanel), typeof(UIScrollView));

			RaidsPartyPopup(worldmap.gameObject, "PartySelectPopup", typeof(NewPartySelectPopup));
			// The dungeon list that a dungeon group opens, with its group item (the time table button is on this panel).
			worldmap.dugeonListPanel = Child(worldmap.gameObject, "dugeonListPanel", typeof(DungeonListPanel)).GetComponent<DungeonListPanel>();
			worldmap.dugeonListPanel.dungeonGroupItem = Child(worldmap.dugeonListPanel.gameObject, "DungeonGroupItem", typeof(DungeonGroupItem)).GetComponent<DungeonGroupItem>();
			SubStoryScreens(worldmap.gameObject);
			// The stamina dialog that a hero's slot opens (a registered widget).
			Root("UIStaminaUseDialog", typeof(UIStaminaUseDialog));
			MainSeason2(worldmap.gameObject);
		}

		/// <summary>
		/// The side story's screens of the world map view (registered widgets): its dialog, one
		/// hero's slot a group on the list of heroes, and the dungeon list with its row template
		/// (hidden, cloned onto the grid) and title; the party popup of the preset heroes (the view's
		/// scene manager wired), four places with their lock icons and the heroes' slots on its panel.
		/// </summary>
		private static void SubStoryScreens(GameObject worldmap)
		{
			UISubStoryDialog dialog = Holder<UISubStoryDialog>(worldmap, "UISubStoryDialog");
			dialog.CharListPanel = Child(dialog.gameObject, "CharListPanel");
			UISubStorySlot slot = Holder<UISubStorySlot>(dialog.CharListPanel, "SubStorySlot");
			slot.Owner = dialog;
			dialog.charSubSlotList.Add(slot);
			dialog.DungeonListPanel = Child(dialog.gameObject, "DungeonListPanel");
			dialog.Title = Holder<UILabel>(dialog.DungeonListPanel, "Title");
			dialog.baseSlotDungeon = Child(dialog.DungeonListPanel, "DungeonRow", typeof(SlotItemDungeon));
			dialog.grid = Child(dialog.DungeonListPanel, "Grid", typeof(UIGrid));

			UISubStoryPartyPopup party = Holder<UISubStoryPartyPopup>(worldmap, "UISubStoryPartyPopup");
			party.worldSceneManager = worldmap.GetComponent<NewWorldmapSceneManager>();
			party.SubHeroPanel = Child(party.gameObject, "SubHeroPanel");
			party.partySlotList = Slots<SlotItemPartyMember>(party.gameObject, "Member", 4);
			party.partySlotSubCharList = Slots<SlotItemSubCharacter>(party.SubHeroPanel, "Hero", 4);
			for (int i = 0; i < party.LockIcon.Length; i++)
				party.LockIcon[i] = Child(party.gameObject, "Lock" + i);
		}

		/// <summary>
		/// The combat scene as its prefab holds it: four hero places and seven monster places
		/// (unit indices 0-3 and 4-10) with their buff and debuff icons, six skill slots, the result,
		/// drop and unit info dialogs, the stage, final stage and turn banners (the trigger show plays a
		/// clip that ends with OnAnimationBannerFinished), the combat camera whose stage animation plays the entry clip
		/// (ending with OnEnterDungeonAnimationFinish), and the scene's message dialog.
		/// </summary>
		private static void CombatScene(GameObject combat)
		{
			CombatSceneManager scene = combat.GetComponent<CombatSceneManager>();
			scene.CharacterCombatComponentList = new CharacterCombatComponent[4];
			for (int i = 0; i < scene.CharacterCombatComponentList.Length; i++)
				scene.CharacterCombatComponentList[i] = new CharacterCombatComponent(UnitUI<Corgi.UI.Character>(combat, "Hero" + i),
					Child(combat, "HeroButton" + i, typeof(UIButtonIDEx)).GetComponent<UIButtonIDEx>(), Child(combat, "HeroTouch" + i, typeof(UnitTouchIndicator)).GetComponent<UnitTouchIndicator>());
			scene.MonsterCombatComponentList = new MonsterCombatComponent[7];
			for (int i = 0; i < scene.MonsterCombatComponentList.Length; i++)
				scene.MonsterCombatComponentList[i] = new MonsterCombatComponent(Child(combat, "MonsterModel" + i), UnitUI<Corgi.UI.Monster>(combat, "Monster" + i),
					Child(combat, "MonsterButton" + i, typeof(UIButtonIDEx)).GetComponent<UIButtonIDEx>(), Child(combat, "MonsterTouch" + i, typeof(UnitTouchIndicator)).GetComponent<UnitTouchIndicator>());
			scene.skillSlots = Child(combat, "SkillSlots", typeof(CombatSkillSlotList)).GetComponent<CombatSkillSlotList>();
			scene.skillSlots.Slots = new BaseSlot[6];
			for (int i = 0; i < scene.skillSlots.Slots.Length; i++)
				scene.skillSlots.Slots[i] = Child(scene.skillSlots.gameObject, "Slot" + i, typeof(CombatSkillSlot)).GetComponent<CombatSkillSlot>();
			scene.combatResultDialog = Child(combat, "CombatResultDialog", typeof(CombatResultDialog)).GetComponent<CombatResultDialog>();
			scene.dropItemInfoDialog = Child(combat, "DropInfoDialog", typeof(DropInfoDialog)).GetComponent<DropInfoDialog>();
			// The drop list's panel starts hidden: the result shows it a moment after a defeat.
			scene.dropItemInfoDialog.dropInfoDialogTrans = Child(scene.dropItemInfoDialog.gameObject, "DropInfoPanel").transform;
			scene.dropItemInfoDialog.dropInfoDialogTrans.gameObject.SetActive(false);
			// The drop dialog's combat options: the three speeds (OptionManager.SetCombatSpeed).
			GameObject options = Child(scene.dropItemInfoDialog.gameObject, "CombatOptionPopup", typeof(CombatOptionPopup));
			Wire(options.GetComponent<CombatOptionPopup>(), "combatSpeedButtons", new System.Collections.Generic.List<UIToggle> { Child(options, "Speed0", typeof(UIToggle)).GetComponent<UIToggle>(), Child(options, "Speed1", typeof(UIToggle)).GetComponent<UIToggle>(), Child(options, "Speed2", typeof(UIToggle)).GetComponent<UIToggle>() });
			Wire(scene.dropItemInfoDialog, "combatOptionPopup", options.GetComponent<CombatOptionPopup>());
			scene.combatUnitInfoDialog = Child(combat, "CombatUnitInfoDialog", typeof(CombatUnitInfoDialog)).GetComponent<CombatUnitInfoDialog>();
			foreach (string banner in new[] { "stageBanner", "finalStageBanner", "turnBanner" })
			{
				GameObject go = Child(combat, banner, typeof(Animator), banner == "turnBanner" ? typeof(TurnBanner) : typeof(StageBanner), typeof(ClipEvents));
				go.GetComponent<ClipEvents>().OnTrigger("show", 1.0f, "OnAnimationBannerFinished");
				Wire(scene, banner, go.GetComponent<AnimationBanner>());
			}
			GameObject camera = Child(combat, "CombatCamera", typeof(CombatCamera));
			GameObject stage = Child(camera, "StageAnimation", typeof(Animation), typeof(CombatCameraEventListener), typeof(ClipEvents));
			Wire(stage.GetComponent<CombatCameraEventListener>(), "_triggerEvent", true);
			stage.GetComponent<ClipEvents>().OnClip("_stage_start_in_animation", 2.0f, 2.0f, "OnEnterDungeonAnimationFinish");
			Wire(camera.GetComponent<CombatCamera>(), "stageAnimationList", new System.Collections.Generic.List<Animation> { stage.GetComponent<Animation>() });
			Wire(scene, "combatCamera", camera.GetComponent<CombatCamera>());
			Root("Dialog", typeof(Dialog));
		}

		/// <summary>A hero's or monster's place: its unit UI with four buff and debuff icons (ContinousList).</summary>
		private static T UnitUI<T>(GameObject combat, string name) where T : Corgi.UI.Unit
		{
			T unit = Holder<T>(combat, name);
			unit.continousList = Holder<ContinousList>(unit.gameObject, "continousList");
			unit.continousList.ContinousIconList = Slots<ContinousIcon>(unit.continousList.gameObject, "ContinousIcon", 4);
			return unit;
		}
	}
}
