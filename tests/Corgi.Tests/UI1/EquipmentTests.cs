using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J9: a season-1 equipment enhanced with a spare copy of itself.</summary>
	public class EquipmentTests : Ui1Fixture
	{
		[Fact]
		public void EnhanceWithASpareCopy_TheCopyGoes_TheGoldOfTheNextLevelIsPaid_AndTheLevelRises()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("smith", u =>
			{
				Server.AddItem(u, "equip", 8001, 1);
				Server.AddItem(u, "equip", 8001, 1);
				u.Doc["gold"] = 1000;
			});
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("EquipEnhance", typeof(EquipEnhanceDialog));
			});
			EngineLoop.RunFrames(2);

			// What the short tooltip's enhance button does (ShortTooltip.OnClickEquipEnhanceButton).
			EquipItem sword = Player.Instance.Inventory.FindItems(8001).OfType<EquipItem>().First();
			EquipEnhanceDialog dialog = GamePhaseManager.Instance.GetEquipEnhanceDialog();
			dialog.SetEquipItem(null, sword);
			dialog.Open();
			EngineLoop.RunFrames(10);

			// The other copy is offered as the material; level 10 pays ceil(10 / 10) x 100 gold.
			dialog.materialRoot.GetComponentsInChildren<InventorySlot>().Single().OnClickSlot(0);
			dialog.OnClickEnhanceButton();
			Dialog confirm = GamePhaseManager.Instance.GetDialogUI();
			Assert.Contains("100", confirm.MessageLabel.text);
			confirm.OnClickButton(0);
			Flush();
			EngineLoop.RunFrames(240);   // the enhance effect

			Assert.Equal(1, Player.Instance.GetEquip(sword.Id).IntensionCount);
			Assert.Single(Player.Instance.Inventory.FindItems(8001));
			Assert.Equal(900, Player.Instance.Gold);
			Assert.Equal(900, (int)me.Doc["gold"]);
			Assert.Equal(1, (int)me.Items.Single()["intensionCount"]);
			Assert.True(dialog.IsOpen);
			Assert.Empty(dialog.materialRoot.GetComponentsInChildren<InventorySlot>());
		}
	}
}
