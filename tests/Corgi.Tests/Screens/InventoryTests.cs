/*
 * Tests of the heroes view's bag, each driven through the screen's click handlers and checked
 * against both the test server's stored account and the client's Player state. Each test makes an
 * account with NewAccount, which may first change tables or add items, then opens the bag through
 * Heroes(...).inventoryPopup and OnClickInventoryButton. Answer takes the open dialog's answer,
 * and Flush lets pending server requests complete, so the server's document is read only after
 * Flush. RunFrames advances frames so that layouts and tooltips built over later frames exist
 * before they are read.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The bag of the heroes view: items chosen and sold for their table price; the bag expanded for gems; its sort; a sale from the tooltip.</summary>
	public class InventoryTests : Heroes.HeroesFixture
	{
		[Fact]
		public void SellingNothing_IsRefused_SelectedItems_AreSoldForTheirTablePrice_AndLeaveTheBag()
		{
			// A fresh account, so its gold and its 16 items are the starting point for every count
			// below.
			GameServer.User me = NewAccount("seller");
			int gold = (int)me.Doc["gold"], gem = (int)me.Doc["gem"];
			InventoryPopup bag = Heroes(CharacterType.Cleric).inventoryPopup;
			bag.OnClickInventoryButton();
			bag.OnClickSelectSellButton();
			EngineLoop.RunFrames(5);
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

			// Nothing chosen: the message box says so and nothing is asked of the server.
			bag.OnClickOkButton();
			Assert.Equal(GameDataString.GetString("DialogTextNeedSelectItems"), dialog.Message);
			Answer();
			// Still 16 items on the server, so the refused sale sent no request.
			Assert.Equal(16, me.Items.Count);

			// The two dusts at 30 gold each, after the question that lists them.
			foreach (InventorySlot slot in bag.inventoryPanel.GetComponentsInChildren<InventorySlot>().Where(s => s.InventoryItem != null && s.InventoryItem.Code == 5001))
				slot.OnClickSlot(0);
			// Every bag slot holding item code 5001 was clicked once, so OK opens a question whose
			// sub page lists exactly those two items.
			bag.OnClickOkButton();
			Assert.Equal(2, dialog.CurDialogSubPage.inventorySlotList.Count(s => s.InventoryItem != null));
			Answer();
			Flush();

			// Two dusts at 30 gold each gives 60, on the server, on the client and in the result
			// dialog.
			Assert.Equal(gold + 60, (int)me.Doc["gold"]);
			Assert.Equal(gold + 60, Player.Instance.Gold);
			Assert.DoesNotContain(me.Items, i => (long)i["itemCode"] == 5001);
			Assert.Empty(Player.Instance.Inventory.FindItems(5001));
			SellResultDialog result = GamePhaseManager.Instance.GetSellResultDialog();
			Assert.True(result.IsOpen);
			Assert.Equal("60", result.labelGold.text);
		}

		[Fact]
		public void TheBag_IsExpandedForTheConfiguredGems_ByTheConfiguredSlots()
		{
			GameServer.User me = NewAccount("hoarder");
			int gold = (int)me.Doc["gold"], gem = (int)me.Doc["gem"];
			InventoryPopup bag = Heroes(CharacterType.Cleric).inventoryPopup;
			bag.OnClickInventoryButton();
			EngineLoop.RunFrames(5);
			Assert.EndsWith("/100", bag.labelItemNum.text);

			// configInfo inventoryExtensionCost 50 gems, inventoryExtensionAmount 10 slots, up to inventoryMaxAmount.
			bag.OnClickInventoryExpandButton();
			// Answering the expansion question sends the request, and Flush waits for the server's
			// reply before the new size is read.
			Answer();
			Flush();

			// 100 slots plus the 10-slot extension gives 110, for 50 gems.
			Assert.Equal(110, (int)me.Doc["inventoryMaxCount"]);
			Assert.Equal(gem - 50, (int)me.Doc["gem"]);
			Assert.Equal(gem - 50, Player.Instance.Gem);
			Assert.EndsWith("/110", bag.labelItemNum.text);
		}

		[Fact]
		public void TheSlotSort_PutsTheWeaponsBeforeAHigherLevelArmour()
		{
			// An equipInfo table with an added armour 8201 at equip level 20, of which one is put
			// in the account's bag.
			NewAccount("sorter", me => { Sheet("equipInfo", TestWorld.RepoTableWith("equipInfo", 8001, "[{\"code\": 8201, \"equipType\": \"Armor\", \"equipLevel\": 20}]")); Server.AddItem(me, "equip", 8201, 1); });
			InventoryPopup bag = Heroes(CharacterType.Cleric).inventoryPopup;
			// The tabs as the scene holds them (a background and a caption each).
			bag.tabButtonList.AddRange(Many<UITabButton>("Tab", 4).Select(t => { t.backgroundSprite = Make<UISprite>("Bg"); t.nameLabel = Make<UILabel>("Name"); return t; }));
			bag.OnClickInventoryButton();
			bag.OnClickTabButton((int)InventorySortType.Equip);
			bag.sortDropDown.value = GameDataString.GetString("InventorySortEquipSlot");
			bag.OnSelectSortDropDown();
			EngineLoop.RunFrames(5);

			// Equip items in the order the slots sit under the panel, so the check sees the sorted
			// order shown on screen.
			EquipType[] order = bag.inventoryPanel.GetComponentsInChildren<InventorySlot>().Select(s => s.InventoryItem).OfType<EquipItem>().Select(e => e.EquipType).ToArray();
			Assert.Equal(new[] { EquipType.Weapon, EquipType.Weapon, EquipType.Weapon, EquipType.Armor }, order);
		}

		[Fact]
		public void SellingFromTheTooltip_AsksFirstForALegendary_NotForACommonSword()
		{
			GameServer.User me = NewAccount("trader", user => { Sheet("equipInfo", TestWorld.RepoTableWith("equipInfo", 8101, "[{\"code\": 8301, \"equipGrade\": \"Legendary\"}]")); Server.AddItem(user, "equip", 8301, 1); });
			InventoryPopup bag = Heroes(CharacterType.Cleric).inventoryPopup;
			bag.OnClickInventoryButton();
			EngineLoop.RunFrames(5);

			// The legendary item's tooltip sale opens a dialog first. Button 1 is pressed, and the
			// item is still on the server afterwards.
			Slot(bag.inventoryPanel, 8301).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.ItemSell);
			EngineLoop.RunFrames(5);
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.True(dialog.IsOpen);
			dialog.OnClickButton(1);
			Flush();
			Assert.Contains(me.Items, i => (long)i["itemCode"] == 8301);

			// The common sword's sale goes straight to the server with no dialog opened, and the
			// item leaves the account.
			Slot(bag.inventoryPanel, 8101).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.ItemSell);
			Flush();
			Assert.False(dialog.IsOpen);
			Assert.DoesNotContain(me.Items, i => (long)i["itemCode"] == 8101);
		}

		[Fact]
		public void UnbindingASwordFromTheBag_ReopensItsTooltipUnbound()
		{
			GameServer.User me = NewAccount("unbinder", u =>
			{
				u.Seeded = true;
				JsonObject guardian = Server.AddCharacter(u, 1);
				JsonObject sword = Server.AddItem(u, "equip", 8101, 1);
				// bindState 1 with the guardian's characterId binds the sword to that hero, which
				// is why the Guardian's view is opened.
				sword["bindState"] = 1;
				sword["bindId"] = (string)guardian["characterId"];
			});
			InventoryPopup bag = Heroes(CharacterType.Guardian).inventoryPopup;
			bag.OnClickInventoryButton();
			EngineLoop.RunFrames(5);
			Slot(bag.inventoryPanel, 8101).OnClickSlot(0);
			EngineLoop.RunFrames(10);
			ShortTooltip tooltip = GamePhaseManager.Instance.GetShortTooltip();
			ShortTooltip.SubTooltipPage page = tooltip.subPageList[(int)ShortTooltip.subTooltipPageType.equip];
			Assert.True(page.unBindButton.activeSelf);

			// The scene's unbind button; the unbind (free for a common grade) is asked, then its success told.
			tooltip.OnClickEquipUnbindButton();
			Answer();
			Flush();
			Answer();
			EngineLoop.RunFrames(10);

			// The server's copy of the sword is unbound, and the reopened tooltip no longer offers
			// the unbind button.
			Assert.Equal(0, (int)me.Items.OfType<JsonObject>().Single(i => (long)i["itemCode"] == 8101)["bindState"]);
			Assert.True(tooltip.IsOpen);
			Assert.False(page.unBindButton.activeSelf);
		}

		[Fact]
		public void ARelicInTheTooltipOfNoHero_OpensWithoutTheEquipButton()
		{
			NewAccount("curator");
			ShortTooltip tooltip = GamePhaseManager.Instance.GetShortTooltip();
			// The tooltip opens on the guardian's first relic directly rather than from a hero,
			// and its buttons are then told apart by their GameObject names, which match the
			// UIShortTopltipButtonType names.
			tooltip.Open(Player.Instance.GetCharacterRelic(CharacterType.Guardian).First());
			EngineLoop.RunFrames(5);

			Assert.True(tooltip.IsOpen);
			string[] buttons = tooltip.GetComponentsInChildren<UIButton>().Select(b => b.gameObject.name).ToArray();
			Assert.Contains(UIShortTopltipButtonType.RelicDetail.ToString(), buttons);
			Assert.DoesNotContain(UIShortTopltipButtonType.RelicEquip.ToString(), buttons);
		}
	}
}
