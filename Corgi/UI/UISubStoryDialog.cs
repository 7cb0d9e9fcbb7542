/*
 * Lists sub-story groups from static data and, when one is picked, builds its dungeon slots. Awake
 * loads the group specs once and hides the slot template and the dungeon panel; Open hands group i
 * to character slot i. ShowDungeonList swaps the panels and rebuilds the list by cloning the
 * template for each dungeon code. The back buttons either return to the character list or leave
 * through the world map manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
	public class UISubStoryDialog : DialogBase
	{
		[HideInInspector]
		public NewWorldmapSceneManager worldSceneManager;

		public GameObject CharListPanel;
		public GameObject DungeonListPanel;
		public List<UISubStorySlot> charSubSlotList = new List<UISubStorySlot>();

		public GameObject baseSlotDungeon;
		public GameObject grid;

		public UILabel Title;
		/// <summary>
		/// Set once the group specs are loaded. It guards against loading twice and against filling
		/// slots before loading.
		/// </summary>
		private bool IsDataLoad = false;

		private List<SpecSubStoryDungeonGroupInfo> groupList = new List<SpecSubStoryDungeonGroupInfo>();
		private List<SlotItemDungeon> slotDungeonList = new List<SlotItemDungeon>();

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.SubStoryDialog;
			StaticDataLoad();


			if(baseSlotDungeon)
				baseSlotDungeon.SetActive(false);
			if(DungeonListPanel)
				DungeonListPanel.SetActive(false);

			base.Awake ();
		}

		public override void Open()
		{
			base.Open ();

			this.SetCharacterList ();
		}

		public void StaticDataLoad()
		{
			if(IsDataLoad == true)
				return;

			var groupStaticInfo = CorgiStaticData.Instance.GetData("subStoryDungeonGroupInfo");
			foreach (StaticSpecData staticInfo in groupStaticInfo) {
				SpecSubStoryDungeonGroupInfo group = staticInfo as SpecSubStoryDungeonGroupInfo;
				// Entries are added with an as-cast, so a record of another type lands in the list
				// as null.
				groupList.Add (group);
			}
		
			IsDataLoad = true;
		}

		public void SetCharacterList()
		{
			if(IsDataLoad == false)
				return;

			// Groups and slots are paired by index, so there must be at least as many slots as
			// groups.
			for(int i=0; i < groupList.Count; i++)
			{
				charSubSlotList[i].SetGroup(groupList[i],this);
			}
		}

		public void ShowDungeonList(SpecSubStoryDungeonGroupInfo group)
		{
			CharListPanel.SetActive (false);
			DungeonListPanel.SetActive (true);

			SetDungeonList (group);
		}

		public void SetDungeonList(SpecSubStoryDungeonGroupInfo group)
		{
			// Slots from the previous group are destroyed so that reopening does not pile up
			// entries.
			foreach(var item in slotDungeonList)
			{
				Destroy(item.gameObject);
			}
			slotDungeonList.Clear();

			long dungeonCode = -1;
			float tweenStartDelay = 0.1f;
			SpecSubStoryDungeonInfo dungeonInfo = null;
			// The title key is subStoryDungeonGroupInfo_name_ followed by the group code.
			var str_code = CorgiString.Format ("{0}_name_{1}", "subStoryDungeonGroupInfo", group.code);
			Title.text = CorgiStaticStringData.Instance.GetString(LangStringType.dungeonInfo, str_code);
			for (int i = 0; i < group.dungeonCodeList.Count; i++)
			{
				dungeonCode = group.dungeonCodeList[i];
				dungeonInfo = (SpecSubStoryDungeonInfo)CorgiStaticData.Instance.GetData("subStoryDungeonInfo", dungeonCode);
				GameObject newSlotDungeon = Instantiate(baseSlotDungeon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
				
				newSlotDungeon.transform.parent = grid.transform;
				newSlotDungeon.transform.localScale = Vector3.one;
				
				newSlotDungeon.SetActive(true);

				newSlotDungeon.SetTutorialTag(CorgiTutorialTag.WORLDMAP_DUNGEON_BUTTON_PREFIX, i);

				
				SlotItemDungeon slotDungeonItem = newSlotDungeon.GetComponent<SlotItemDungeon>();


				slotDungeonItem.worldSceneManager = worldSceneManager;
				slotDungeonItem.SetDungeonInfo(dungeonCode, dungeonInfo);

				// Delays step by 0.02 s (0.1, 0.12, 0.14 and so on), so the slots animate in one
				// after another.
				slotDungeonItem.SetTweenStartDelay(tweenStartDelay);
				tweenStartDelay += 0.02f;
				
				slotDungeonList.Add(slotDungeonItem);
			}
			// Asks the grid to lay out the newly added children.
			grid.GetComponent<UIGrid>().repositionNow = true;
		}

		public void OnClickBackButton()
		{
			worldSceneManager.OnClickSpecialDungeonButton();
			Close();
		}

		public void OnClickDungeonListBackButton()
		{
			CharListPanel.SetActive (true);
			DungeonListPanel.SetActive (false);
		}
	}
}
