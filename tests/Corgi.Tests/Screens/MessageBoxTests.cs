/*
 * Loads the main scene for a signed-in account and drives its message box. A YesNo box is answered
 * with its second button, and an OKCancel box is closed with its close button. A last check
 * confirms that the item list sub-page loads with only its ten-slot list and logs no error about
 * that condition.
 */
using System.Collections.Generic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The message box of the host's main scene, as every screen opens it (GamePhaseManager.GetDialogUI).</summary>
	public class MessageBoxTests : ScreenFixture
	{
		[Fact]
		public void Dialog_TheButtonPressed_ReachesTheHandler_AndTheBoxCloses()
		{
			RepoSpecForBoth();
			SignIn("reader");
			MainScene();
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.NotNull(dialog);

			DialogAnswerType? answer = null;
			dialog.ShowDialog("Leave the dungeon?", DialogType.YesNo, a => answer = a);
			Assert.Equal("Leave the dungeon?", dialog.MessageLabel.text);

			// Index 1 is the second button, which for a YesNo box answers No.
			dialog.OnClickButton(1);
			EngineLoop.RunFrames(10);

			Assert.Equal(DialogAnswerType.No, answer);
			Assert.False(dialog.IsOpen);

			// The close button of a two-button box counts as its second button.
			answer = null;
			dialog.ShowDialog("Buy?", DialogType.OKCancel, a => answer = a);
			dialog.OnClickCloseButton();
			EngineLoop.RunFrames(10);
			Assert.Equal(DialogAnswerType.Cancel, answer);
		}

		[Fact]
		public void TheItemListPage_ListsOnItsGridAlone_SoTheSceneLoadsWithoutItsError()
		{
			RepoSpecForBoth();
			SignIn("lister");
			List<string> errors = new List<string>();
			// Only error-level messages are recorded, and only while MainScene runs, since the
			// handler is detached right after.
			Application.LogCallback record = (message, stack, type) => { if (type == LogType.Error) errors.Add(message); };
			Application.logMessageReceived += record;
			MainScene();
			Application.logMessageReceived -= record;

			DialogSubPageSet items = GamePhaseManager.Instance.GetDialogUI().subPageList[(int)DialogSubType.ItemList];
			Assert.Null(items.inventorySlot);
			Assert.Equal(10, items.inventorySlotList.Count);
			// The checked error is exactly this condition text.
			Assert.DoesNotContain("inventorySlot != null && inventorySlotList.Count > 0", errors);
		}
	}
}
