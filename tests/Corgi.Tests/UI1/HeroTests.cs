using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J8 + J4: a hero made flagship, and a hero's stamina refilled with gems.</summary>
	public class HeroTests : Ui1Fixture
	{
		private JsonObject m_guardian;

		private GameServer.User SignInWithAGuardian(int gem, int stamina)
		{
			RepoSheet("characterInfo");
			RepoSheet("guardian");
			Sheet("configInfo", "[{\"maxStamina\":100},{\"staminaRechargeTerm\":300},{\"staminaRechargeValue\":1},{\"instantStaminaGem\":30},{\"instantAllStaminaGem\":80}]");
			Sheet("vipBonusInfo", "[{\"code\":1,\"vipRank\":0,\"name\":\"none\",\"desc\":\"\",\"needVipPoint\":0,\"freeStaminaRecoverPrice\":10},{\"code\":2,\"vipRank\":1,\"name\":\"family\",\"desc\":\"\",\"needVipPoint\":100,\"freeStaminaRecoverPrice\":10}]");
			return SignIn("hero_owner", u =>
			{
				u.Doc["gem"] = gem;
				m_guardian = Server.AddCharacter(u, 1);
				m_guardian["lastStamina"] = stamina;
			});
		}

		[Fact]
		public void FlagshipButton_TheServerKeepsIt_AndThePlayerShowsIt()
		{
			GameServer.User user = SignInWithAGuardian(0, 100);
			Scene(() => new GameObject("InfoPanel", typeof(CharacterInfoPanel)));
			CharacterInfoPanel panel = GameObject.Find("InfoPanel").GetComponent<CharacterInfoPanel>();
			CharacterItem guardian = Player.Instance.CharList[0];

			panel.SetCharacterInfo(guardian);
			panel.OnClickFlagshipButton();
			Flush();

			Assert.Equal(guardian.Id, (string)user.Doc["flagShipCharacter"]);
			Assert.Same(guardian, Player.Instance.FlagShipChar);
		}

		[Fact]
		public void StaminaRefillWithGems_AskedAndConfirmed_SpendsTheServersPrice_AndFillsTheHero()
		{
			GameServer.User user = SignInWithAGuardian(50, 10);
			Scene(() =>
			{
				new GameObject("ChargeStamina", typeof(ChargeStaminaDialog));
				new GameObject("Dialog", typeof(Dialog));
			});
			ChargeStaminaDialog charge = GamePhaseManager.Instance.GetStaminaChargeDialog();
			CharacterItem guardian = Player.Instance.CharList[0];
			Assert.True(guardian.CurStamina < guardian.MaxStamina);

			charge.SetCharagerId(guardian.Id);
			charge.Open();
			charge.OnclickChargeStaminaWithGem();
			Dialog confirm = GamePhaseManager.Instance.GetDialogUI();
			Assert.True(confirm.IsOpen);
			confirm.OnClickButton(0);
			EngineLoop.RunFrames(5);
			Flush();

			Assert.Equal(20, (int)user.Doc["gem"]);
			Assert.Equal(20, Player.Instance.Gem);
			Assert.Equal(guardian.MaxStamina, guardian.CurStamina);

			// A second refill is refused on the client: the hero is full.
			confirm.Close();
			EngineLoop.RunFrames(10);
			charge.OnclickChargeStaminaWithGem();
			Flush();
			Assert.Equal(20, (int)user.Doc["gem"]);
		}
	}
}
