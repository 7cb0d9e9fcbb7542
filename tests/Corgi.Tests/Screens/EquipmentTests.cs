/*
 * Both tests open a guardian's screens on a new account, pick item 8001 from an inventory panel
 * and press a tooltip button. Each then compares the client's model with the server's character
 * and item documents. The first test equips and releases the weapon, so the character document
 * gains and then loses its weapon id. The second enhances one copy of 8001 with the other and
 * checks that the material is gone, the gold is paid and the count rises.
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
	/// <summary>Equipment: a sword worn by a hero and taken off; a season-1 equipment enhanced with a spare copy of itself.</summary>
	public class EquipmentTests : Heroes.HeroesFixture
	{
		[Fact]
		public void ASwordChosenForTheWeaponSlot_IsWorn_AndTakenOffAgain()
		{
			GameServer.User me = NewAccount("squire");
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Guardian);
			heroes.characterEquipPanel.slotList[(int)EquipType.Weapon].OnClickSlot(0);
			EngineLoop.RunFrames(10);
			EquipDialog equip = GamePhaseManager.Instance.GetEquipDialog();
			Assert.True(equip.IsOpen);

			Slot(equip.inventoryPanel, 8001).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.ItemEquip);
			Flush();
			CharacterItem guardian = CharacterSceneManager.SelectedCharacter;
			EquipItem sword = guardian.GetEquipItem(EquipType.Weapon);
			Assert.Equal(8001, sword.Code);
			// Character code 1 is the guardian, and the server records the worn item's id under
			// that character's "weapon" key.
			Assert.Equal(sword.Id, (string)me.Characters.OfType<JsonObject>().Single(c => (long)c["characterCode"] == 1)["weapon"]);
			// The equip panel's weapon slot must hold the same object the character reports.
			Assert.Same(sword, heroes.characterEquipPanel.slotList[(int)EquipType.Weapon].InventoryItem);

			equip.equipSlotList[(int)EquipType.Weapon].OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.EquipRelease);
			Flush();
			Assert.Null(guardian.GetEquipItem(EquipType.Weapon));
			// Taking the sword off removes the key entirely rather than leaving an empty value.
			Assert.False(me.Characters.OfType<JsonObject>().Single(c => (long)c["characterCode"] == 1).ContainsKey("weapon"));
		}

		[Fact]
		public void EnhanceWithASpareCopy_TheCopyGoes_TheLevelsGoldIsPaid_AndTheLevelRises()
		{
			GameServer.User me = NewAccount("smith");
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Guardian);
			heroes.inventoryPopup.OnClickInventoryButton();
			EngineLoop.RunFrames(5);
			EquipItem sword = (EquipItem)Slot(heroes.inventoryPopup.inventoryPanel, 8001).InventoryItem;
			Slot(heroes.inventoryPopup.inventoryPanel, 8001).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.EquipEnhance);
			EngineLoop.RunFrames(10);

			// The other copy is offered as the material; level 10 pays ceil(10 / 10) x 100 gold after a question.
			EquipEnhanceDialog enhance = GamePhaseManager.Instance.GetEquipEnhanceDialog();
			enhance.materialRoot.GetComponentsInChildren<InventorySlot>().Single().OnClickSlot(0);
			enhance.OnClickEnhanceButton();
			// For level 10, ceil(10 / 10) = 1, and 1 x 100 = 100 gold, which the question must
			// show before it is answered.
			Assert.Contains("100", GamePhaseManager.Instance.GetDialogUI().Message);
			Answer();
			Flush();
			// 240 frames let the enhance finish on the client before Player is read.
			EngineLoop.RunFrames(240);

			Assert.Equal(1, Player.Instance.GetEquip(sword.Id).IntensionCount);
			Assert.Single(Player.Instance.Inventory.FindItems(8001));
			// Only one 8001 remains on the server, and it now carries intensionCount 1.
			Assert.Equal(1, (int)me.Items.Single(i => (long)i["itemCode"] == 8001)["intensionCount"]);
			Assert.Equal(gold - 100, (int)me.Doc["gold"]);
			Assert.Equal(gold - 100, Player.Instance.Gold);
		}
	}
}
