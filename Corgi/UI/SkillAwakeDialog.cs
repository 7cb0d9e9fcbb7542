/*
 * Lets the player awaken a skill book by choosing a fixed number of grade 4 skill scrolls from the
 * inventory and paying gold. SetAwakeSkillbook fills the source and preview panels, reads the
 * needed scroll count and gold cost from the book's scroll spec and builds the list of eligible
 * scrolls; it must run first, since the list filter and the request read the cached book. Slot
 * clicks change the selection, and the Awake button is enabled only when the selection is full and
 * gold suffices. The button sends a SkillBookAwake request whose success starts the effect
 * coroutine that finishes the flow.
 */
namespace Corgi.UI
{
	using Corgi.GameLogic;
	using Corgi.Protocol;
	using Corgi.Spec;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class SkillAwakeDialog : DialogBase
    {
        public SkillBookSlot skillbookSlot;
        public UILabel srcNameLabel;
        public UILabel srcGradeLabel;
        public UILabel srcDescLabel;
        public SkillTurnCostInfo srcSkillTurnCostInfo;

        public SkillBookSlot previewSkillbookSlot;
        public UILabel prevNameLabel;
        public UILabel prevGradeLabel;
        public UILabel prevDescLabel;
        public SkillTurnCostInfo prevSkillTurnCostInfo;

		public GameObject ScrollPrafab;
		public GameObject GridRoot;

		public ResourceButton AwakeButton;

		public UILabel BottomText;
		public UILabel SelectCountLabel;

		/// <summary>
		/// Inventory items that passed the filter in SetSkillList, one per slot shown.
		/// </summary>
		List<IInventoryItem> cachedSkillItemList = new List<IInventoryItem>();
		private SkillBook cachedSkillbook;
		/// <summary>
		/// Items the player has picked; OnClickSlot keeps SelectedCount equal to its size.
		/// </summary>
		List<IInventoryItem> selectedList = new List<IInventoryItem>();
		private int SelectedCount = 0;
		private int NeedCost = 0;
		/// <summary>
		/// Number of scrolls the awakening needs, taken from the scroll spec; both the selection
		/// cap and the button check use it.
		/// </summary>
		private int maxSelectNum = 0;
			
		private void OnDestroy()
		{
			cachedSkillbook = null;
		}

		protected override void Awake()
		{
			base.CorgiWidgetType = UIWidgetType.SkillAwakeDialog;
			base.Awake();

		}

		protected override void Start()
		{
			base.Start();
		}
		 

		/// <summary>
		/// Clears any previous selection and fills the panels for the given book; a null book
		/// leaves the dialog unchanged. Without a scroll spec it stops after the source panel, so
		/// the preview, cost, list and button are not refreshed.
		/// </summary>
		public void SetAwakeSkillbook(SkillBook skillbook)
		{
			if (skillbook == null) 
			{
				return;
			}

			SelectedCount = 0;
			selectedList.Clear ();
			cachedSkillbook = skillbook;

			srcNameLabel.text = skillbook.Name;
			skillbookSlot.SetItem (skillbook);
			string suffixText = CorgiString.Format ("{0} (Max {1})", skillbook.GradeName, skillbook.MaxLevel);
			srcGradeLabel.text = GameDataString.GetNameByGrade (skillbook.SkillGrade, suffixText);

			if (null != srcDescLabel) 
			{ 
				srcDescLabel.text = GetShortenSkillBookDesc (srcDescLabel, skillbook.GetTooltipDesc ());
			}

			if (null != srcSkillTurnCostInfo)
			{ 
				srcSkillTurnCostInfo.SetSkillInfo (skillbook.CoolTime, skillbook.PowerCost, skillbook.ActionWaste);
			}

			SpecSkillScrollInfo scrollSpec = CorgiLogicHelper.GetSpecSkillScrollInfo (skillbook.Code);
			if (scrollSpec == null)
			{
				return;
			}
			maxSelectNum = scrollSpec.neededScrollCount;

			// The preview loads the book whose code is 100 above the source book's, at level 1 and
			// with the same premium value.
			SkillBook previewSkillBook = new SkillBook();
			previewSkillBook.Load (skillbook.Code + 100, 1, skillbook.Premium);
			
			previewSkillbookSlot.SetItem (previewSkillBook);
			prevNameLabel.text = previewSkillBook.Name;
			suffixText = CorgiString.Format ("{0} (Max {1})", previewSkillBook.GradeName, previewSkillBook.MaxLevel);
			prevGradeLabel.text = GameDataString.GetNameByGrade (previewSkillBook.SkillGrade, suffixText);

			if (null != prevDescLabel) 
			{ 
				prevDescLabel.text = GetShortenSkillBookDesc (prevDescLabel, previewSkillBook.GetTooltipDesc ());
			}

			if (null != prevSkillTurnCostInfo)
			{ 
				prevSkillTurnCostInfo.SetSkillInfo (previewSkillBook.CoolTime, previewSkillBook.PowerCost, previewSkillBook.ActionWaste);
			}

			if (null != AwakeButton) 
			{
				AwakeButton.FormerText = GameDataString.GetString ("Awake");
				AwakeButton.LatterText = scrollSpec.awakenCost.ToString ();
				AwakeButton.RequiredResource = scrollSpec.awakenCost;
				NeedCost = scrollSpec.awakenCost;
			}

			BottomText.text = CorgiString.Format (GameDataString.GetString ("SkillAwakeInfo"), maxSelectNum);

			SetSelectCount();

			SetSkillList ();

			SetButton ();
		}




		//skillbook slot

		public void SetSkillList()
		{
			// Clears old slots, then keeps unlocked skill items that resolve to a skill, are not
			// Passemon, are grade 4 and either match the book's school or have a nonzero premium
			// value; each kept item gets a slot that shows its name.
			ResetRoot ();
			cachedSkillItemList.Clear ();
			foreach (var invenItem in Player.Instance.InventoryItemList) 
			{
				if (invenItem == null)
					continue;
				
				if (invenItem.IsLocked)
					continue;

				if (invenItem.ItemType != InventoryItemType.Skill)
					continue;

				SkillItem skill = Player.Instance.GetSkillItem (invenItem.Id);
				if (skill == null)
					continue;

				if (skill.SkillType == SkillType.Passemon)
					continue;

				if (skill.SchoolType != cachedSkillbook.School && skill.Premium == 0)
					continue;

				if (skill.SkillGrade != 4)
					continue;

                cachedSkillItemList.Add(invenItem);
			}


			for ( int i = 0; i < cachedSkillItemList.Count; i++ )
			{
				InventorySlot invenUi = NGUITools.AddChild (GridRoot, ScrollPrafab).GetComponent<InventorySlot>();
				invenUi.SetOwner (gameObject);
                invenUi.ShowItemName = true;
                invenUi.SetItem(cachedSkillItemList[i]);
			}

			
			// Scroll view reset and grid reposition run after all slots are added so the new
			// children are laid out from the start.
			GridRoot.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
			GridRoot.GetComponent<UIGrid> ().Reposition ();
				
		}

		/// <summary>
		/// Returns null for null or empty text, the text unchanged up to 70 characters, and
		/// CorgiString.Truncate at 70 beyond that: a 120-character text is cut, a 50-character one
		/// kept. With no label the text is returned as is.
		/// </summary>
		string GetShortenSkillBookDesc(UILabel descLabel, string skillDesc)
		{
			if (descLabel == null)
			{
				return skillDesc;
			}

			string tooltipDesc = null;
			if (!string.IsNullOrEmpty (skillDesc)) 
			{
				if (skillDesc.Length > 70) 
				{
					tooltipDesc = CorgiString.Truncate (skillDesc, 70);
				} 
				else 
				{
					tooltipDesc = skillDesc;
				}
			}

			return tooltipDesc;
		}

		// -----------------------------------------
		public void OnClickSlot(GameObject sender)
		{
			if (sender.GetComponent<InventorySlot> () != null)
			{
				InventorySlot slot = sender.GetComponent<InventorySlot>();

				if (slot.InventoryItem == null)
				{
					return;
				}
	
				// A selected slot can always be deselected; a new pick is allowed only while fewer
				// than maxSelectNum are chosen, so with a need of 3 and 3 chosen, a fourth tap
				// only refreshes the labels.
				if (slot.IsSelected)
				{
					slot.IsSelected = false;
					SelectedCount--;
					foreach(IInventoryItem item in selectedList)
					{
						if (slot.InventoryItem == item)
						{
							// Breaking right after Remove stops the foreach before it continues
							// over the changed list.
							selectedList.Remove(item);
							break;
						}
					}
				}
				else if(SelectedCount < maxSelectNum)
				{
					if (selectedList.Contains (slot.InventoryItem))
						return;
					
					slot.IsSelected = true;
					SelectedCount++;
					selectedList.Add (slot.InventoryItem);
				}
			}

			SetSelectCount ();

			SetButton ();
		}
		// -----------------------------------------
		private void SetButton()
		{
			// The button ends up enabled only when the player has at least NeedCost gold and
			// exactly maxSelectNum scrolls are chosen.
			AwakeButton.IsEnabled = true;

			if (NeedCost > Player.Instance.Gold)
			{
				AwakeButton.IsEnabled = false;
			}
			
			if (SelectedCount != maxSelectNum)
			{
				AwakeButton.IsEnabled = false;
			}
		}
		// -----------------------------------------
		private void SetSelectCount()
		{
			// The count shows in light red until it reaches the need, for example "(1/3)" with the
			// 1 in red, and in white once full.
			string color = CorgiColor.BBC_COLOR_WHITE;
			if (SelectedCount < maxSelectNum)
			{
				color = CorgiColor.BBC_COLOR_LIGHT_RED;
			}
			SelectCountLabel.text = CorgiString.Format("{0}{1}{2}{3}{4}{5}{6}", "(", color, SelectedCount.ToString(), CorgiColor.BBC_COLOR_WHITE, "/", maxSelectNum, ")");
		}
		// -----------------------------------------
		void ResetRoot()
		{
			Transform child = null;
			// The index never advances; each pass removes the first child, so the loop ends only
			// when the grid has no children left.
			for(int i=0; i < GridRoot.transform.childCount;)
			{
				child = GridRoot.transform.GetChild(0);
				if(null == child)
				{
					continue;
				}
				if(null == child.gameObject)
				{
					continue;
				}
				NGUITools.Destroy(child.gameObject);
				child = null;
			}
		}
		// -----------------------------------------

		public void OnClickSkillAwakeButton()
		{
			if (cachedSkillbook == null)
			{
				return;
			}

			SpecSkillScrollInfo scrollSpec = CorgiLogicHelper.GetSpecSkillScrollInfo (cachedSkillbook.Code);
			if (scrollSpec == null)
			{
				return;
			}

			// Sends the ids of the chosen scrolls with the selected character and the book;
			// SkillAwakeCallback handles the reply.
			List<string> scrollIds = new List<string> ();
			foreach(IInventoryItem item in selectedList)
			{
				scrollIds.Add (item.Id);
			}
			string selectedCharID = CharacterSceneManager.SelectedCharacter.Id;
			CorgiClient.Instance.Request (new SkillBookAwake(selectedCharID, cachedSkillbook.Id, 
				scrollIds, new CorgiRequestCallback(SkillAwakeCallback)));
		}



		void SkillAwakeCallback( CorgiRequest req )
		{
			// On a failed request nothing changes and the dialog stays open.
			if(!req.IsOk)
			{
				return ;
			}
			StartCoroutine ("ShowEffectAwake", req);
		}
		
		/// <summary>
		/// Covers the screen and plays the grade-up sound, waits for the install effect to load,
		/// shows it over the preview slot at 0.4 scale for three seconds, then hides and releases
		/// it; if the effect resource is unavailable these steps are skipped. It then flags
		/// inventory, character info and resources for refresh, shows the resulting book in the
		/// item tooltip when the reply has one, removes the cover, checks achievements and feats,
		/// and closes.
		/// </summary>
		IEnumerator ShowEffectAwake( CorgiRequest req )
		{
			GamePhaseManager.Instance.GetGNB ().ShowEffectCover (true);


			SoundManager.instance.PlaySound (SoundType.UI, "sound_ui_skill_gradeup", false, 0.0f);

			IResourcesStack resStack = ResourcePool.instance.GetResourcesStack (CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD );
			
			GameObject effectGO = null;
			if ( resStack != null )
			{
				while ( ! resStack.IsDone )
				{
					yield return 0;
				}
				
				effectGO = resStack.Alloc();
				CorgiArtTools.SetLayer (effectGO, CorgiLayer.EffectLayer, true); 
				
				effectGO.transform.position = previewSkillbookSlot.transform.position;
				effectGO.transform.localScale = Vector3.one * 0.4f;
				
				yield return new WaitForSeconds (3);
			}
			
			if( effectGO != null ) effectGO.SetActive(false);
			if( resStack != null ) resStack.Release( effectGO );

			SoundHelper.PlayUISound ("sound_ui_skill_gradeup_result");

			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateResource = true;
			
			SkillBookAwake skillAwake = req as SkillBookAwake;
			SkillBook resultSkillbook = skillAwake.Skillbook;
			if (resultSkillbook != null)
			{
				ItemTooltipDialog tooltip = GamePhaseManager.Instance.GetItemTooltip ();
				tooltip.Clear ();
				tooltip.SetTooltip (resultSkillbook);
				tooltip.Open ();
			}
			
			GamePhaseManager.Instance.GetGNB ().ShowEffectCover (false);
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement (); 
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats ();
			Close ();
		}

		
    }
}
