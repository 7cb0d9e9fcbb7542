using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' heroes area: the heroes view, the inventory popup and its panels, the shop view and its tabs, the skill, smelt, relic and grade dialogs.</summary>
	public static partial class SceneTable
	{
		private static void MainHeroes(GameObject unified)
		{
			s_prefabs = Root("HeroesPrefabs");
			s_prefabs.SetActive(false);
			HeroesView(unified.transform.Find("Character").gameObject);
			ShopView(unified.transform.Find("Shop").gameObject);
			HeroInfo();
			SkinShop();
			SkillBooks();
			SkillEnhance();
			Equipment();
			Tooltips();
		}

		/// <summary>The holder of the prefabs that this area's scene objects refer to (inactive: they never awake).</summary>
		private static GameObject s_prefabs;

		/// <summary>
		/// The heroes view: the hero list and the model slide (CharacterInventory), the hero's info,
		/// skill and equipment panels, the slide-out bag. The view's manager reads them as it awakes
		/// and is enabled, before they awake: what it reads is wired here as the scene file has it.
		/// </summary>
		private static void HeroesView(GameObject view)
		{
			CharacterSceneManager heroes = view.GetComponent<CharacterSceneManager>();

			CharacterInventory list = Part<CharacterInventory>(heroes, "characterInventoryPanel");
			CharacterSelectScrollS2 scroll = Part<CharacterSelectScrollS2>(list, "characterSelectScroll");
			Part<UIGrid>(scroll, "grid");
			Part<CharacterSelectSlotS2>(scroll, "baseSlot").selectScroll = scroll;
			CharacterSlidePanelS2 slide = Part<CharacterSlidePanelS2>(list, "characterSlide");
			Part<UIPanel>(slide, "scrollView");
			Part<CharacterModelController>(slide, "centerModel");
			Parts(slide, "preModel", "nextModel");

			CharacterInfoPanel info = Part<CharacterInfoPanel>(heroes, "characterInfoPanel");
			Parts(info, "spriteRoleType", "spriteExpBar", "spriteStaminaBar", "labelCharLevel", "labelCharName", "labelExp", "labelStamina", "flagshipButton", "NewSkinObj", "SkinButton", "SkinLabel");

			CharacterSkillSlotPanel skills = Part<CharacterSkillSlotPanel>(heroes, "characterSkillPanel");
			Part<UIGrid>(skills, "grid");
			Part<SkillBookSlot>(skills, "baseSlot");

			// One slot an equipment type (EquipType Weapon .. HonorFlag), and the relic's.
			CharacterEquipSlotPanel equips = Part<CharacterEquipSlotPanel>(heroes, "characterEquipPanel");
			for (int i = 0; i <= (int)EquipType.HonorFlag; i++)
				equips.slotList.Add(Child(equips.gameObject, ((EquipType)i).ToString(), typeof(InventorySlot)).GetComponent<InventorySlot>());
			Part<InventorySlot>(equips, "relicSlot");

			// The bag: shown with the view (its handle slides it out).
			InventoryPopup bag = Part<InventoryPopup>(heroes, "inventoryPopup");
			Wire(bag, "showOnStart", true);
			Bag(bag, "inventoryPanel");
		}

		/// <summary>
		/// The shop view: its tabs and their pages (each registers with the view's manager as it
		/// awakes): the draws (an effect prefab a draw's grade, whose clip shows the drawn item and
		/// then hands it to the tooltip), the gems for money and the other goods (the gold draw).
		/// </summary>
		private static void ShopView(GameObject view)
		{
			ShopTabPanel tabs = Child(view, "ShopTabPanel", typeof(ShopTabPanel)).GetComponent<ShopTabPanel>();
			foreach (ShopPageType type in new[] { ShopPageType.Gacha, ShopPageType.Gem, ShopPageType.Etc })
				tabs.tabButtons.Add(new ShopTabPanel.ShopTabInfo { type = type, toggleSprite = Child(tabs.gameObject, type + "Tab", typeof(UIToggleSprite)).GetComponent<UIToggleSprite>() });

			GachaShopPage draws = Child(view, "GachaShopPage", typeof(GachaShopPage)).GetComponent<GachaShopPage>();
			draws.prefabEffectGachaList = new System.Collections.Generic.List<GameObject>();
			foreach (GachaShopPage.GachaFxType grade in Enum.GetValues(typeof(GachaShopPage.GachaFxType)))
			{
				AnimationEventFx fx = Prefab<AnimationEventFx>("GachaFx" + grade);
				fx.gameObject.AddComponent<ClipEvents>().OnDefault(1.0f, "OnEventParam", "").OnDefault(2.0f, "OnEventSelfDestoryParent", 0.5f);
				draws.prefabEffectGachaList.Add(fx.gameObject);
			}

			// The gem draws' buttons (skill, equipment, relic: ids 3 to 5), priced in gems: with
			// too few gems a tap opens the gem shop popup instead.
			string[] gemDraws = { "GemSkillButton", "GemEquipButton", "GemRelicButton" };
			for (int i = 0; i < gemDraws.Length; i++)
			{
				ResourceButton button = Part<ResourceButton>(draws, gemDraws[i]);
				button.buttonID = 3 + i;
				button.buttonEvents.Add(new ButtonEvent(draws.gameObject, ButtonEvent.ButtonEventType.OnClick, "OnClickGachaButton"));
				Wire(Part<ResourceButtonLabel>(button, "resourceButtonLabel"), "_resourceType", ResourceType.Gem);
			}

			GemShopPage gems = Child(view, "GemShopPage", typeof(GemShopPage)).GetComponent<GemShopPage>();
			gems.baseGemShopItem = Prefab<GemShopItem>("GemShopItem");
			// The gem shop popup that a want of gems opens (a registered widget): its rows, made
			// from a prefab, in a table.
			GemShopDialog gemDialog = Holder<GemShopDialog>(null, "GemShopDialog");
			gemDialog.gemItemParentTrans = Holder<UITable>(gemDialog.gameObject, "GemItemTable");
			gemDialog.gemItemPrefab = Prefab<GemShopDialogItem>("GemShopDialogItem").gameObject;

			Child(view, "EtcShopPage", typeof(EtcShopPage));

			// The gold draw (the other goods' first row) and its result.
			Root("GoldGachaDialog", typeof(GoldGachaDialog));
			Root("GoldGachaResultDialog", typeof(GoldGachaResultDialog));

			// The guild store that the guild home opens: a list a category (gear, items, materials),
			// each with its row template.
			GuildShopDialog guild = Root("GuildShopDialog", typeof(GuildShopDialog)).GetComponent<GuildShopDialog>();
			for (int i = 0; i < guild.ShopList.Length; i++)
			{
				guild.ShopList[i] = Child(guild.gameObject, "ShopList" + i, typeof(GuildShopList)).GetComponent<GuildShopList>();
				guild.ShopList[i].shopItemPrefab = Child(guild.ShopList[i].gameObject, "ShopRow", typeof(GuildShopItemPrefab));
			}
		}

		/// <summary>
		/// The hero's info screen (prefab loaded into the UI layer: the loader's OnPreLoadComplete
		/// registers it) with its passive skills (a slot a grade), the grade-up and stat-up dialogs.
		/// </summary>
		private static void HeroInfo()
		{
			GameObject go = Root("CharacterInfoDialog", typeof(CharacterInfoDialog));
			go.layer = (int)CorgiLayer.UILayer;
			CharacterInfoDialog info = go.GetComponent<CharacterInfoDialog>();
			CharacterUpgrade upgrade = Child(go, "CharacterUpgrade", typeof(CharacterUpgrade)).GetComponent<CharacterUpgrade>();
			Wire(upgrade, "m_aConditionItems", Slots<InventorySlot>(upgrade.gameObject, "ConditionItem", 3));
			CharacterPassiveSkills passives = Part<CharacterPassiveSkills>(info, "m_uiCharacterPassiveSkills");
			Wire(passives, "m_uiCharUpgrade", upgrade);
			Wire(passives, "m_aUiSkillBookSlots", Slots<SkillBookSlot>(passives.gameObject, "PassiveSlot", 4));
			Part<CharacterStatUpgrade>(info, "m_uiCharStatUpgrade");
			info.OnPreLoadComplete();
		}

		/// <summary>The skin shop: every hero in the list (owned or to buy), the chosen hero's skins.</summary>
		private static void SkinShop()
		{
			SkinShopPanel shop = Root("SkinShopPanel", typeof(SkinShopPanel)).GetComponent<SkinShopPanel>();
			SkinShopSelectScroll heroes = Part<SkinShopSelectScroll>(shop, "characterSelectScroll");
			Part<UIGrid>(heroes, "grid");
			Part<CharacterSelectSlot>(heroes, "baseSlot");
			// A skin's icon (prefab) knows the shop.
			shop.IconSlotPrefab = Prefab<SkinShopIcon>("SkinShopIcon").gameObject;
			shop.IconSlotPrefab.GetComponent<SkinShopIcon>().owner = shop;
			// The package page of the skin's confirmation, shown when a package skin is bought.
			Part<DialogSubPagePackageItemBuy>(shop, "SkinPackageSubPage").gameObject.SetActive(false);
		}

		/// <summary>
		/// The hero's skill books (its three slots and the books learned), the scroll to learn chosen
		/// from the bag, and the learning dialog (the scroll, the book it makes, the heroes who can
		/// learn it).
		/// </summary>
		private static void SkillBooks()
		{
			SkillBookDialog books = Root("SkillBookDialog", typeof(SkillBookDialog)).GetComponent<SkillBookDialog>();
			books.equipedSkillBookSlots.AddRange(Slots<SkillBookSlot>(books.gameObject, "EquipedSkillBook", 3));

			SkillScrollSelectDialog scrolls = Root("SkillScrollSelectDialog", typeof(SkillScrollSelectDialog)).GetComponent<SkillScrollSelectDialog>();
			Bag(scrolls, "inventoryPanel");

			SkillLearnDialog learn = Root("SkillLearnDialog", typeof(SkillLearnDialog)).GetComponent<SkillLearnDialog>();
			CharacterSelectSlotListPanel heroes = Part<CharacterSelectSlotListPanel>(learn, "characterSelectPanel");
			Part<UIGrid>(heroes, "grid");
			Part<CharacterSelectSlot>(heroes, "baseSlot");
			foreach (string pages in new[] { "subNewSkillInfo", "subUpdateSkillInfo" })
			{
				SkillLearnDialog.SubPageSkillInfo[] page = new SkillLearnDialog.SubPageSkillInfo[2];
				for (int i = 0; i < page.Length; i++)
				{
					page[i] = new SkillLearnDialog.SubPageSkillInfo();
					Parts(page[i], Child(learn.gameObject, pages + i), "LabelName", "LabelInfo", "LabelDesc", "skillScrollSlot", "skillBookSlot");
				}
				Wire(learn, pages, page);
			}
		}

		/// <summary>
		/// A skill book fed with scrolls (the book, the scrolls of the bag to choose), and scrolls
		/// combined: the grade and the type's materials first, then the scrolls, a row of slots at a
		/// time.
		/// </summary>
		private static void SkillEnhance()
		{
			SkillEnhanceDialog enhance = Root("SkillEnhanceDialog", typeof(SkillEnhanceDialog)).GetComponent<SkillEnhanceDialog>();
			Bag(enhance, "inventoryPanel");

			SkillCombineDialog combine = Root("SkillCombineDialog", typeof(SkillCombineDialog)).GetComponent<SkillCombineDialog>();
			SkillCombineStep1 step1 = Part<SkillCombineStep1>(combine, "SkillCombineStep1");
			SkillType[] types = { SkillType.Damage, SkillType.Heal, SkillType.Enhance, SkillType.Weaken };
			step1.SkillCombineMaterials = Slots<SkillCombineMaterial>(step1.gameObject, "Material", types.Length);
			for (int i = 0; i < types.Length; i++)
				step1.SkillCombineMaterials[i].SkillType = types[i];
			SkillCombineStep2 step2 = Part<SkillCombineStep2>(combine, "SkillCombineStep2");
			SlotGroup row = Prefab<SlotGroup>("ScrollGroup");
			Slots<InventorySlot>(row.gameObject, "Slot", 5);
			step2.ScrollGroupPrafab = row.gameObject;
		}

		/// <summary>
		/// Equipment and relics: a hero's equipment of a slot chosen from the bag, an equipment
		/// enhanced (its materials made from a prefab) and smelted (a bar of nine blocks an option),
		/// the relics of a class and a relic enhanced; what selling and expanding the bag show.
		/// </summary>
		private static void Equipment()
		{
			EquipDialog equip = Root("EquipDialog", typeof(EquipDialog)).GetComponent<EquipDialog>();
			Bag(equip, "inventoryPanel");
			// The hero's worn equipment, a slot an equipment type.
			for (int i = 0; i <= (int)EquipType.HonorFlag; i++)
				equip.equipSlotList.Add(Child(equip.gameObject, "Equiped" + (EquipType)i, typeof(InventorySlot)).GetComponent<InventorySlot>());

			EquipEnhanceDialog enhance = Root("EquipEnhanceDialog", typeof(EquipEnhanceDialog)).GetComponent<EquipEnhanceDialog>();
			enhance.materialEquipPrefab = Prefab<InventorySlot>("MaterialEquip").gameObject;

			EquipSmeltDialogUI smelt = Root("EquipSmeltDialogUI", typeof(EquipSmeltDialogUI)).GetComponent<EquipSmeltDialogUI>();
			for (int i = 0; i < smelt.SmeltBarOptionList.Length; i++)
			{
				EquipSmeltBar bar = Child(smelt.gameObject, "SmeltBar" + i, typeof(EquipSmeltBar)).GetComponent<EquipSmeltBar>();
				bar.smeltSpriteList = Slots<UISprite>(bar.gameObject, "Block", bar.smeltSpriteList.Length);
				for (int j = 0; j < bar.smeltEffectList.Length; j++)
					bar.smeltEffectList[j] = Child(bar.gameObject, "BlockEffect" + j);
				smelt.SmeltBarOptionList[i] = bar;
			}

			RelicDialog relics = Root("RelicDialog", typeof(RelicDialog)).GetComponent<RelicDialog>();
			SkinShopSelectScroll heroes = Part<SkinShopSelectScroll>(relics, "characterSelectScroll");
			Part<UIGrid>(heroes, "grid");
			Part<CharacterSelectSlot>(heroes, "baseSlot");
			relics.relicSlotPrefab = Prefab<InventorySlot>("RelicSlot").gameObject;
			Root("RelicEnhanceDialog", typeof(RelicEnhanceDialog));

			Root("SellResultDialog", typeof(SellResultDialog));
			Root("InventoryHelpPopup", typeof(InventoryHelpPopup));
		}

		/// <summary>
		/// The short tooltip of a bag item or a book (its pages: normal and equipment, each with its
		/// buttons made from a template) and the item's full tooltip.
		/// </summary>
		private static void Tooltips()
		{
			ShortTooltip tooltip = Root("ShortTooltip", typeof(ShortTooltip)).GetComponent<ShortTooltip>();
			foreach (ShortTooltip.subTooltipPageType type in Enum.GetValues(typeof(ShortTooltip.subTooltipPageType)))
			{
				ShortTooltip.SubTooltipPage page = new ShortTooltip.SubTooltipPage();
				GameObject go = Child(tooltip.gameObject, type.ToString());
				page.pageGo = go;
				Parts(page, go, "labelTitle", "labelSetTitle", "labelBindDesc", "labelRequireLevel", "labelStat", "labelDesc", "grid", "baseButton", "itemSlot", "skillbookSlot", "lockButton", "unBindButton", "stoneManagerButton", "stoneManagerLabel", "bindIcon", "subBG");
				// The caption of each button made from the template.
				Child(page.baseButton.gameObject, "Label", typeof(UILabel));
				tooltip.subPageList.Add(page);
			}
			Root("ItemTooltipDialog", typeof(ItemTooltipDialog));
		}

		/// <summary>An item list of a dialog (in its field): the grid of slots made from a slot prefab.</summary>
		private static InventoryPanel Bag(Component owner, string field)
		{
			InventoryPanel panel = Part<InventoryPanel>(owner, field);
			Part<UIGrid>(panel, "grid");
			panel.slotPrefab = Prefab<InventorySlot>("InventorySlot");
			return panel;
		}

		/// <summary>A prefab that a scene object refers to, holding T: cloned by the code, never awake itself.</summary>
		private static T Prefab<T>(string name) where T : Component
		{
			return Holder<T>(s_prefabs, name);
		}

		/// <summary>Slots of a scene object, children of parent.</summary>
		private static T[] Slots<T>(GameObject parent, string name, int count) where T : Component
		{
			T[] slots = new T[count];
			for (int i = 0; i < count; i++)
				slots[i] = Holder<T>(parent, name + i);
			return slots;
		}

		/// <summary>A part of a scene object: a child holding T, in the owner's serialized field of that name.</summary>
		private static T Part<T>(Component owner, string field) where T : Component
		{
			T part = Holder<T>(owner.gameObject, field);
			Wire(owner, field, part);
			return part;
		}

		/// <summary>Blank parts (a child each, of the field's type) in the owner's serialized fields that the code reads before the owner awakes.</summary>
		private static void Parts(Component owner, params string[] fields)
		{
			Parts(owner, owner.gameObject, fields);
		}

		/// <summary>The same for the fields of a serialized class that a scene object holds (its parts children of parent).</summary>
		private static void Parts(object owner, GameObject parent, params string[] fields)
		{
			foreach (string field in fields)
			{
				System.Reflection.FieldInfo info = FieldOf(owner, field);
				GameObject child = info.FieldType == typeof(GameObject) ? Child(parent, field) : Child(parent, field, info.FieldType);
				info.SetValue(owner, info.FieldType == typeof(GameObject) ? (object)child : child.GetComponent(info.FieldType));
			}
		}
	}
}
