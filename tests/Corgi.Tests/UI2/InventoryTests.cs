using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J6 the inventory: the slide-out bag of the hero screen, selling several items.</summary>
	[Collection("engine")]
	public class InventoryTests : Ui2Fixture
	{
		[Fact]
		public void SelectedItems_AreSoldForTheirTablePrice_AndLeaveTheBag()
		{
			Sheet("itemInfo", "[{\"code\":5001,\"iconName\":\"icon_dust\",\"stackCount\":99,\"itemType\":\"dust\",\"sellingPrice\":30}]");
			GameServer.User me = SignIn("seller", u => { Server.AddItem(u, "dust", 5001, 3); Server.AddItem(u, "dust", 5001, 2); });
			Scene(() =>
			{
				InventoryPopup bag = new GameObject("Inventory", typeof(InventoryPopup)).GetComponent<InventoryPopup>();
				bag.inventoryPanel = new GameObject("InventoryPanel", typeof(InventoryPanel)).GetComponent<InventoryPanel>();
				bag.inventoryPanel.slotPrefab = new GameObject("InventorySlot", typeof(InventorySlot)).GetComponent<InventorySlot>();
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("SellResult", typeof(SellResultDialog));
			});
			EngineLoop.RunFrames(2);
			InventoryPopup popup = GamePhaseManager.Instance.GetInventoryPopup();

			popup.OnClickInventoryButton();
			popup.OnClickSelectSellButton();
			EngineLoop.RunFrames(2);
			InventorySlot[] slots = popup.inventoryPanel.GetComponentsInChildren<InventorySlot>().Where(s => s.gameObject.activeSelf && s.InventoryItem != null).ToArray();
			Assert.Equal(2, slots.Length);
			foreach (InventorySlot slot in slots)
				slot.OnClickSlot(0);
			popup.OnClickOkButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			Assert.Equal(150, (int)me.Doc["gold"]);
			Assert.Empty(me.Items);
			Assert.Equal(150, Player.Instance.Gold);
			Assert.Empty(Player.Instance.InventoryItemList);
			SellResultDialog result = GamePhaseManager.Instance.GetSellResultDialog();
			Assert.True(result.IsOpen);
			Assert.Equal("150", result.labelGold.text);
		}
	}
}
