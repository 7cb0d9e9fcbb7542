/*
 * Shows one sub-story character group: its portrait, a cover sprite showing why it is locked, and
 * a marker when a dungeon in the group passes CheckSubStoryDungeonProcessInfo. Select opens the
 * group's dungeon list in the owning dialog only when the group is open and the cover is hidden.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class UISubStorySlot : MonoBehaviour 
	{
		private SpecSubStoryDungeonGroupInfo _cachedSpecGroup;
		public UISubStoryDialog Owner;


		public UISprite Portrait;
		public UISprite CoverSprite;

		private string PURCHASECOVER = "sub_story_slot_purchase5";
		private string NOTOPENCOVER = "sub_story_slot_coming";
		private string EMPTYCOVER = "sub_story_slot_empty";
		public GameObject NewSprite;

		void Awake()
		{
			NewSprite.SetActive(false);
		}


		public void SetGroup(SpecSubStoryDungeonGroupInfo group, UISubStoryDialog owner)
		{
			this.Owner = owner;
			_cachedSpecGroup = group;
			Singleton<UIAtlasManager>.Instance.SetUISprite(Portrait, CorgiConst.UNIT_PORTRAIT, group.iconName);

			this.SetCoverCheck ();
			long dungeonCode = -1;
			// Only open groups are checked, and the loop stops at the first dungeon that passes.
			if(_cachedSpecGroup.openedContents == true)
			{
				for (int i = 0; i < _cachedSpecGroup.dungeonCodeList.Count; i++)
				{
					dungeonCode = group.dungeonCodeList[i];
					
					if(CorgiLogicHelper.CheckSubStoryDungeonProcessInfo(dungeonCode))
					{
						NewSprite.SetActive(true);
						break;
					}	
				}
			}

		}

		public void SetCoverCheck()
		{
			this.CoverSprite.gameObject.SetActive(true);
			this.CoverSprite.spriteName = EMPTYCOVER;

			// An open group shows the purchase cover until the player's character list holds the
			// key character, which hides the cover. A group that is not open shows the coming-soon
			// cover.
			if(_cachedSpecGroup.openedContents == true)
			{
				this.CoverSprite.spriteName = PURCHASECOVER;
				for(int i = 0 ; i < Player.Instance.CharList.Count ; ++i)
				{
					if(Player.Instance.CharList[i].Code == _cachedSpecGroup.keyCharacterCode && _cachedSpecGroup.openedContents == true)
					{
						this.CoverSprite.gameObject.SetActive(false);
						break;
					}
				}
			}
			else
			{
				this.CoverSprite.spriteName = NOTOPENCOVER;
			}
		}

		public void Select()
		{
			if(null == _cachedSpecGroup)
				return;

			if(_cachedSpecGroup.openedContents == false)
				return;

			// A visible cover means the key character is missing or the group is not open.
			if(CoverSprite.gameObject.activeSelf == true)
				return;
		
			if(Owner != null)
				Owner.ShowDungeonList (_cachedSpecGroup);
		}
	}
}
