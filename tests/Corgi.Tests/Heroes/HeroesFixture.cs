using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>
	/// The heroes, equipment, shop, guild store and ranking screens' tests: the screens' fixture (ScreenFixture, through
	/// SocialFixture's guild and text helpers), a new account in the host's main scene, and the taps these screens take.
	/// </summary>
	public abstract class HeroesFixture : Corgi.Tests.Social.SocialFixture
	{
		protected static T Make<T>(string name) where T : Component
		{
			return new GameObject(name, typeof(T)).GetComponent<T>();
		}

		protected static T[] Many<T>(string name, int count) where T : Component
		{
			return Enumerable.Range(0, count).Select(i => Make<T>(name + i)).ToArray();
		}

		/// <summary>The message box with its sub pages (the confirmations that list items show them on a page of their own).</summary>
		protected static Dialog MessageBox()
		{
			Dialog dialog = Make<Dialog>("Dialog");
			dialog.subPageList = Many<DialogSubPageSet>("SubPage", (int)DialogSubType.ItemList + 1).ToList();
			dialog.subPageList.ForEach(page => page.owner = dialog);
			return dialog;
		}

		/// <summary>
		/// The data set (data/spec) for both sides, a new account as its first sign-in makes it (initInfo: the heroes, gold,
		/// gems and goods), and the host's main scene; prepare, when given, makes the account instead.
		/// </summary>
		protected GameServer.User NewAccount(string nickname, System.Action<GameServer.User> prepare = null)
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn(nickname, prepare);
			MainScene();
			// The start-up queue's requests (the day's attendance reward...).
			Flush();
			return me;
		}

		/// <summary>The heroes view from the navigation bar, on the hero of the class (chosen in the hero list).</summary>
		protected static CharacterSceneManager Heroes(CharacterType hero)
		{
			GamePhaseManager.Instance.GetGNB().OnClickCharacterButton();
			EngineLoop.RunFrames(3);
			CharacterItem item = Player.Instance.CharList.Single(c => c.CharType == hero);
			Object.FindObjectsOfType<CharacterSelectSlotS2>().Single(s => s.characterId == item.Id).OnSelectSlot();
			EngineLoop.RunFrames(2);
			Assert.Same(item, CharacterSceneManager.SelectedCharacter);
			return GamePhaseManager.Instance.GetSceneManager<CharacterSceneManager>();
		}

		/// <summary>The slot of an item list (a panel, a dialog) that holds the item of the code.</summary>
		protected static InventorySlot Slot(Component list, long code)
		{
			return list.GetComponentsInChildren<InventorySlot>().First(s => s.InventoryItem != null && s.InventoryItem.Code == code);
		}

		/// <summary>A touch on the short tooltip's button of the type (each button a clone named after its type).</summary>
		protected static void TapTooltip(UIShortTopltipButtonType type)
		{
			EngineLoop.RunFrames(10);
			ShortTooltip tooltip = GamePhaseManager.Instance.GetShortTooltip();
			GameObject button = tooltip.GetComponentsInChildren<UIButton>().Select(b => b.gameObject).FirstOrDefault(b => b.name == type.ToString());
			Assert.True(button != null, type + " is not offered");
			Assert.True(UICamera.SimulateClick(button));
		}

		/// <summary>The message box's answer (its first button: OK, Yes) once it asks; false when it asks nothing.</summary>
		protected static bool Answer()
		{
			EngineLoop.RunFrames(10);
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			if (!dialog.IsOpen)
				return false;
			dialog.OnClickButton(0);
			return true;
		}

		/// <summary>
		/// The cleric learns Holy Strike (scroll 1003) from the bag: the skill book dialog of the heroes view, the scroll
		/// chosen for the hero, its learning asked and answered; the effect plays out.
		/// </summary>
		protected void LearnHolyStrike()
		{
			CharacterSceneManager heroes = Heroes(CharacterType.Cleric);
			heroes.characterSkillPanel.OnClickSkillBookButton();
			EngineLoop.RunFrames(5);
			GamePhaseManager.Instance.GetSkillbookDialog().OnClickSkillLernButton();
			EngineLoop.RunFrames(5);
			Slot(GamePhaseManager.Instance.GetSkillScrollSelectDialog(), 1003).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.SkillLearn);
			EngineLoop.RunFrames(10);
			GamePhaseManager.Instance.GetSkillLearnDialog().OnSkillLernButton();
			Answer();
			Flush();
			EngineLoop.RunFrames(250);
			GamePhaseManager.Instance.GetItemTooltip().OnClickOkButton();
			GamePhaseManager.Instance.GetSkillLearnDialog().Close();
			GamePhaseManager.Instance.GetSkillScrollSelectDialog().Close();
			GamePhaseManager.Instance.GetSkillbookDialog().Close();
			EngineLoop.RunFrames(10);
		}
	}
}
