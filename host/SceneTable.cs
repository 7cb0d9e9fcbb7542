using System;
using UnityEngine;
using UnityEngine.StandIn;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>
	/// The scenes the game loads by name, each as the root objects (with their scripts) that the
	/// scene file would hold. Scene files are not in the repository: what a scene holds is read off
	/// the code (who loads it, who looks for what once it is loaded). The main and combat scenes'
	/// areas stand in the other SceneTable.*.cs files, one file an area.
	/// </summary>
	public static partial class SceneTable
	{
		public static void Register()
		{
			// The first scene: the launcher and the persistent services (CorgiInitObject).
			EngineLoop.RegisterScene(CorgiSceneName.LAUNCHER, () =>
			{
				Services();
				Root("GameLauncher", typeof(GameLauncher));
			});
			// The title: TitleLoader (found again by name "_TitleLoader" on restart).
			EngineLoop.RegisterScene(CorgiSceneName.INTRO, () =>
			{
				TitleLoader title = Root("_TitleLoader", typeof(TitleLoader)).GetComponent<TitleLoader>();
				// The title door: its closing clip ends with OnFinishedCloseDoor, its opening clip
				// (Animator bool "open") with OnFinishedOpenDoor.
				GameObject door = new GameObject("titleDoor", typeof(Animator), typeof(TitleDoor), typeof(ClipEvents));
				door.transform.parent = title.transform;
				door.GetComponent<ClipEvents>().OnDefault(1.0f, "OnFinishedCloseDoor").OnBool("open", 1.0f, "OnFinishedOpenDoor");
				title.titleDoor = door.GetComponent<Animator>();
			});
			EngineLoop.RegisterScene(CorgiSceneName.LOGIN, () =>
			{
				Root("LoginPopup", typeof(LoginPopup));
				// The loading bar under the login, from data download to the main screen.
				Root("UIGameStartLoading", typeof(UIGameStartLoading));
			});
			EngineLoop.RegisterScene(CorgiSceneName.MAIN, () =>
			{
				// The unified scene manager shows one view per scene level (GamePhase / 10): 0 the
				// main menu, 1 the heroes, 4 the worldmap, 5 the shop.
				GameObject unified = Root("UnifiedSceneManager", typeof(UnifiedSceneManager));
				SceneObject[] views = new SceneObject[6];
				views[0] = View(unified, "Main", typeof(MainSceneManager));
				views[1] = View(unified, "Character", typeof(CharacterSceneManager));
				views[4] = View(unified, "Worldmap", typeof(NewWorldmapSceneManager));
				views[5] = View(unified, "Shop", typeof(ShopSceneManager));
				Wire(unified.GetComponent<UnifiedSceneManager>(), "_sceneObjects", views);
				// The hero models shown on the main menu (a registered widget).
				Root("CharacterModelSet", typeof(CharacterModelSet));
				// The message dialog of the scene's screens (GetDialogUI, a registered widget).
				MessageBox(Root("Dialog", typeof(Dialog)).GetComponent<Dialog>());
				// Kept across scenes from here on (MonoSingleton): the loading door, covers and
				// epilogue popups; the worldmap.
				Root("GlobalUI", typeof(GlobalUI));
				Root("WorldmapBuilder", typeof(WorldmapBuilder));
				MainNavigation(unified);
				MainWorldmap(unified);
				MainRaids(unified);
				MainHeroes(unified);
				MainSocial(unified);
				MainLobby(unified);
			});
			EngineLoop.RegisterScene(CorgiSceneName.COMBAT, () =>
			{
				GameObject combat = Root("CombatSceneManager", typeof(CombatSceneManager));
				CombatScene(combat);
				CombatRaids(combat);
				CombatSocial(combat);
				CombatTestTool();
			});
			EngineLoop.RegisterScene(CorgiSceneName.LOADING, () =>
			{
				Root("GameSceneLoader", typeof(GameSceneLoader));
			});
			EngineLoop.RegisterScene(CorgiSceneName.BLANK, () => { });
		}

		/// <summary>
		/// The launcher scene's objects that stay across scenes: CorgiInitObject (the services and
		/// the phase manager), the sound player, the store of released resources, the preloaded
		/// combat resources and the iOS quick-action receiver (MonoSingleton, kept on load).
		/// </summary>
		public static void Services()
		{
			Root("CorgiInitObject", typeof(CorgiInitObject));
			Root("SoundManager", typeof(SoundManager));
			Root("ResourceGarage", typeof(Corgi.GameLogic.ResourceGarage));
			Root("PreloadManager", typeof(Corgi.GameLogic.PreloadManager));
			Root("IosQuickAction", typeof(IosQuickAction));
			LauncherLobby();
		}

		/// <summary>
		/// The message dialog's sub pages, one a DialogSubType: the confirmations that list items (an
		/// enhance's or a smelt's materials, the items sold) show them on the ItemList page's slots.
		/// </summary>
		private static void MessageBox(Dialog box)
		{
			foreach (DialogSubType type in Enum.GetValues(typeof(DialogSubType)))
			{
				DialogSubPageSet page = Child(box.gameObject, type.ToString(), typeof(DialogSubPageSet)).GetComponent<DialogSubPageSet>();
				page.owner = box;
				page.subType = type;
				box.subPageList.Add(page);
			}
			DialogSubPageSet itemList = box.subPageList[(int)DialogSubType.ItemList];
			GameObject items = Child(itemList.gameObject, "rootGrid");
			itemList.rootGrid = items.transform;
			for (int i = 0; i < 10; i++)
				Child(items, "Item" + i, typeof(InventorySlot));
			// The page lists on its grid alone: its single slot is left empty.
			LeftEmpty none = itemList.gameObject.AddComponent<LeftEmpty>();
			none.owner = itemList;
			none.field = "inventorySlot";
		}

		/// <summary>
		/// A reference that the scene file leaves empty (None) on the script before this one on its
		/// object: the stand-in's placeholder rule fills each empty reference of a scene object as
		/// its script awakes; this, awaking next, empties it again and drops the blank, before any
		/// Start.
		/// </summary>
		public class LeftEmpty : MonoBehaviour
		{
			public Component owner;
			public string field;

			private void Awake()
			{
				Component blank = (Component)FieldOf(owner, field).GetValue(owner);
				FieldOf(owner, field).SetValue(owner, null);
				if (blank != null)
					Destroy(blank.gameObject);
			}
		}

		/// <summary>
		/// The navigation bar of the main scene (a registered widget, shown from the start) and what
		/// its buttons need: the animated shield, hero and shop buttons (click triggers) and the
		/// door, whose closing clip (state ui_dooropening_close) ends with OnFinishedCloseDoor and
		/// whose opening clip (trigger open) ends with OnFinishedOpenDoor.
		/// </summary>
		private static void MainNavigation(GameObject unified)
		{
			GameObject gnb = Root("GlobalNavigationManager", typeof(GlobalNavigationManager));
			Wire(gnb.GetComponent<GlobalNavigationManager>(), "showOnStart", true);
			Child(gnb, "Shield", typeof(Animator), typeof(GNBShield));
			Child(gnb, "Character", typeof(Animator), typeof(GNBCharacter));
			Child(gnb, "Shop", typeof(Animator), typeof(GNBShop));
			Child(gnb, "Door", typeof(Animator), typeof(GNBDoor), typeof(ClipEvents)).GetComponent<ClipEvents>()
				.OnState("ui_dooropening_close", 1.0f, "OnFinishedCloseDoor").OnTrigger("open", 1.0f, "OnFinishedOpenDoor");
		}

		internal static GameObject Root(string name, params Type[] components)
		{
			return new GameObject(name, components);
		}

		/// <summary>A child object holding the components.</summary>
		internal static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = new GameObject(name, components);
			go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>A child (a root when parent is null) holding T and the other components; T is returned.</summary>
		internal static T Holder<T>(GameObject parent, string name, params Type[] more) where T : Component
		{
			Type[] components = new Type[more.Length + 1];
			components[0] = typeof(T);
			more.CopyTo(components, 1);
			return (parent == null ? Root(name, components) : Child(parent, name, components)).GetComponent<T>();
		}

		/// <summary>A view of the unified scene: a child holding its scene manager.</summary>
		internal static SceneObject View(GameObject parent, string name, Type sceneManager)
		{
			GameObject go = Child(parent, name, typeof(SceneObject), sceneManager);
			SceneObject view = go.GetComponent<SceneObject>();
			Wire(view, "_sceneManager", go.GetComponent(sceneManager));
			return view;
		}

		/// <summary>A serialized reference as the scene file sets it.</summary>
		internal static void Wire(object component, string field, object value)
		{
			FieldOf(component, field).SetValue(component, value);
		}

		/// <summary>A field of the object's class or of a base class, private ones included.</summary>
		internal static System.Reflection.FieldInfo FieldOf(object component, string field)
		{
			System.Reflection.FieldInfo info = null;
			for (Type type = component.GetType(); info == null && type != null; type = type.BaseType)
				info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			return info;
		}
	}
}
