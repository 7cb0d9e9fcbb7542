using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Corgi;
using Corgi.GameLogic;
using Corgi.Spec;
using Xunit;

namespace Corgi.Tests.GameLogic
{
	// The combat state lives in singletons (DungeonManager, Player, CorgiStaticData): these tests run alone.
	[CollectionDefinition("combat", DisableParallelization = true)]
	public class CombatCollection { }

	// Dungeon combats of the shipped spec data (data/spec), driven the way CombatSceneManager steps DungeonManager.
	[Collection("combat")]
	public class DungeonCombatTests
	{
		public DungeonCombatTests()
		{
			TestWorld.Fresh("gamelogic");
		}

		// Signs a player in with the given characters (id, character code, level), as the sign-in reply's gameData;
		// skillBook gives the first character a skill book of that skill code in its first slot.
		static void SignIn(params (string id, long code, int level)[] characters)
		{
			SignIn(0, characters);
		}

		static void SignIn(long skillBook, params (string id, long code, int level)[] characters)
		{
			TestWorld.LoadRepoSpec();
			Singleton<DungeonManager>.Instance.OnDestroy();
			ObjectManager.Instance.OnDestroy();
			Player.Destory();

			JSONObject gameData = new JSONObject();
			JSONObject user = new JSONObject();
			user.AddField("userId", "user1");
			user.AddField("nickname", "tester");
			user.AddField("vip", 0);
			gameData.AddField("user", user);
			JSONObject chars = new JSONObject(JSONObject.Type.ARRAY);
			foreach (var c in characters)
			{
				JSONObject ch = new JSONObject();
				ch.AddField("characterId", c.id);
				ch.AddField("characterCode", c.code);
				ch.AddField("level", c.level);
				if (skillBook > 0 && chars.Count == 0)
					ch.AddField("skill0", "book1");
				chars.Add(ch);
			}
			gameData.AddField("characters", chars);
			JSONObject books = new JSONObject(JSONObject.Type.ARRAY);
			if (skillBook > 0)
			{
				JSONObject book = new JSONObject();
				book.AddField("skillBookId", "book1");
				book.AddField("characterId", characters[0].id);
				book.AddField("itemCode", skillBook);
				book.AddField("level", 1);
				JSONObject inventory = new JSONObject();
				inventory.AddField("characterId", characters[0].id);
				inventory.AddField("skillBook", new JSONObject(JSONObject.Type.ARRAY));
				inventory["skillBook"].Add(book);
				books.Add(inventory);
			}
			gameData.AddField("skillBooks", books);
			foreach (string key in new[] { "relics", "friends", "friendsRequested", "purchaseHistory" })
				gameData.AddField(key, new JSONObject(JSONObject.Type.ARRAY));
			Assert.True(Player.Instance.Load(gameData));
		}

		// The dungeon/enter reply of the server for a dungeon of the spec data (the keys Dungeon.Load reads).
		static JSONObject EnterReply(long dungeonCode, List<string> charIds)
		{
			SpecDungeonInfo dungeon = CorgiLogicHelper.GetSpecDungeonInfo(dungeonCode);
			JSONObject reply = new JSONObject();
			reply.AddField("dungeonCode", dungeonCode);
			reply.AddField("dungeonId", "dungeon-" + dungeonCode);
			JSONObject stages = new JSONObject(JSONObject.Type.ARRAY);
			int monsterId = 0;
			foreach (long stageCode in dungeon.stages)
			{
				SpecStageInfo spec = CorgiLogicHelper.GetSpecStageInfo(stageCode);
				JSONObject stage = new JSONObject();
				stage.AddField("stageCode", stageCode);
				stage.AddField("formationCode", spec.formationCode);
				stage.AddField("patternCode", spec.patternCode);
				JSONObject monsters = new JSONObject(JSONObject.Type.ARRAY);
				for (int i = 0; i < spec.monsters.Count; ++i)
				{
					SpecUnitInfo unit = (SpecUnitInfo)CorgiStaticData.Instance.GetData("unitInfo", spec.monsters[i]);
					JSONObject monster = new JSONObject();
					monster.AddField("monsterCode", spec.monsters[i]);
					monster.AddField("monsterId", "m" + (++monsterId));
					monster.AddField("monsterIndex", i);
					monster.AddField("hp", unit.hp);
					monsters.Add(monster);
				}
				stage.AddField("monsters", monsters);
				stage.AddField("gold", 10);
				stages.Add(stage);
			}
			reply.AddField("stages", stages);
			JSONObject stamina = new JSONObject(JSONObject.Type.ARRAY);
			foreach (string id in charIds)
			{
				JSONObject s = new JSONObject();
				s.AddField("characterId", id);
				s.AddField("currentStamina", 10);
				s.AddField("lastStamina", 10);
				s.AddField("lastConsumeTimestamp", 0L);
				stamina.Add(s);
			}
			reply.AddField("staminaResult", stamina);
			return reply;
		}

		// Design rows put into the loaded spec data as a table holding them would be (TestWorld.RepoTableWith).
		static void AddSpec(string table, long like, string rows)
		{
			CorgiStaticData.Instance.GetOrig().SaveSpec(table, 0, new JSONObject(TestWorld.RepoTableWith(table, like, rows)));
			CorgiStaticData.Instance.FinishProcessNew(new List<DataStatus>());
		}

		// Every player turn: the normal attack on the first living monster.
		static ActionInput AttackFirstMonster(DungeonManager dm)
		{
			IUnit target = dm.MonsterList.First(m => m.IsAlive());
			return new ActionInput(dm.GetCurUnit(), 1, target.UnitIndex);
		}

		// One step of the combat screen's loop over DungeonManager's states; false once the dungeon has ended.
		static bool Step(DungeonManager dm, Func<DungeonManager, ActionInput> playerAction)
		{
			switch (dm.State)
			{
				case DungeonState.Enter:
					Assert.True(dm.EnterStage());
					// The test tool's play mode: the offline dungeon's units end their turns as in a normal combat.
					foreach (CharacterTest c in dm.CharList.OfType<CharacterTest>()) c.IsTestPlayMode = true;
					foreach (MonsterTest m in dm.MonsterList.OfType<MonsterTest>()) m.IsTestPlayMode = true;
					break;
				case DungeonState.EnterStage: Assert.True(dm.EnterTurn()); break;
				case DungeonState.PreAction: dm.DoPreAction(); break;
				case DungeonState.MonsterAction: dm.DoMonsterAction(-1); break;
				case DungeonState.PlayerAction: dm.DoPlayerAction(playerAction(dm)); break;
				case DungeonState.FinishTurn: Assert.True(dm.FinishTurn()); break;
				case DungeonState.FinishStage: Assert.True(dm.FinishStage()); break;
				case DungeonState.Finish: Assert.True(dm.FinishDungeon()); break;
				case DungeonState.Reward: Assert.True(dm.RewardDungeon()); break;
				case DungeonState.FinishReward: Assert.True(dm.FinishRewardDungeon()); break;
				case DungeonState.GameOver: Assert.True(dm.GameOverDungeon()); break;
				case DungeonState.Destroy: return false;
				default: throw new InvalidOperationException("unexpected state " + dm.State);
			}
			return true;
		}

		// Plays the dungeon to its end. Returns the states seen.
		static List<DungeonState> Run(Func<DungeonManager, ActionInput> playerAction = null)
		{
			DungeonManager dm = DungeonManager.Instance;
			List<DungeonState> seen = new List<DungeonState>();
			for (int step = 0; step < 5000; ++step)
			{
				if (seen.Count == 0 || seen[seen.Count - 1] != dm.State)
					seen.Add(dm.State);
				if (!Step(dm, playerAction ?? AttackFirstMonster))
					return seen;
			}
			throw new InvalidOperationException("combat did not end: " + string.Join(",", seen.Skip(Math.Max(0, seen.Count - 12))));
		}

		// The offline test dungeon 11 entered with the party, its dice set so that the turns are the same in every run,
		// played on until the guardian (the first hero) is asked for its action.
		static Character EnterUntilGuardiansTurn(params string[] party)
		{
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, party.ToList()));
			dm.CombatRandom.SetSeed(100);
			dm.OnEnterDungeon(null, null);
			Character guardian = dm.CharList[0];
			RunUntilTurnOf(dm, guardian);
			return guardian;
		}

		// Plays on (every other character attacking) until the unit's own action is asked for.
		static void RunUntilTurnOf(DungeonManager dm, IUnit unit, Func<DungeonManager, ActionInput> playerAction = null)
		{
			for (int step = 0; step < 500; ++step)
			{
				if (dm.State == DungeonState.PlayerAction && dm.GetCurUnit() == unit)
					return;
				Assert.True(Step(dm, playerAction ?? AttackFirstMonster));
			}
			throw new InvalidOperationException("no turn of unit " + unit.UnitIndex);
		}

		[Fact]
		public void OfflineTestDungeonIsWonAndItsLogIsSent()
		{
			SignIn(("c1", 1, 10), ("c2", 2, 10), ("c3", 3, 10));
			DungeonReplay.enableSendLog = true;
			DungeonReplay.enableSendLogDungeon = true;
			DungeonManager dm = DungeonManager.Instance;
			List<string> party = new List<string> { "c1", "c2", "c3" };

			Assert.True(dm.EnterDungeon(11L, party));
			Assert.True(dm.IsTestDungeon);
			dm.OnEnterDungeon(null, null);   // the offline dungeon has no server reply
			List<DungeonState> seen = Run();

			Assert.Contains(DungeonState.Finish, seen);
			Assert.DoesNotContain(DungeonState.GameOver, seen);
			Assert.Equal(2, dm.CurStage);
			Assert.All(dm.MonsterList, m => Assert.False(m.IsAlive()));

			JSONObject log = dm.GetCombatLog();
			Assert.False(log["bad"].b);
			JSONObject liver = log["liver"];
			Assert.Equal(11, (long)liver["liver1"]["DUNGEON_CODE"].n);
			Assert.Equal(3, liver["liver3"].Count);
			JSONObject replay = new JSONObject(Zipper.DecompressString(log["replay"].str));
			Assert.Equal(dm.CombatRandom.Seed, (int)replay["seed"].n);
			Assert.Equal(3, replay["characters"].Count);
			List<JSONObject> inputs = replay["inputs"].list;
			Assert.Equal(2, inputs.Count(i => (int)i["action"].n == DungeonReplay.DUNGEON_STAGE_CLEAR_INDEX));
			Assert.True(inputs.Count(i => (int)i["action"].n == 1) >= 3);
		}

		[Fact]
		public void ServerDungeonIsLostAgainstAStrongMonster()
		{
			SignIn(("c1", 2, 1));
			DungeonReplay.enableSendLog = false;
			DungeonManager dm = DungeonManager.Instance;
			List<string> party = new List<string> { "c1" };

			Assert.True(dm.EnterDungeon(12L, party));
			Assert.False(dm.IsTestDungeon);
			dm.OnEnterDungeon(EnterReply(12L, party), null);
			Assert.Equal("dungeon-12", dm.GetCurDungeon().DungeonId);
			List<DungeonState> seen = Run();

			Assert.Contains(DungeonState.GameOver, seen);
			Assert.DoesNotContain(DungeonState.Finish, seen);
			Assert.True(dm.IsGameOver);
			Assert.False(dm.CharList[0].IsAlive());
			Assert.True(dm.MonsterList[0].IsAlive());

			JSONObject log = dm.GetCombatLog();
			Assert.True(log.HasField("liver"));
			Assert.False(log.HasField("replay"));
		}
	
		[Fact]
		public void SkillHitsAppliesItsDebuffAndCoolsDownThenBothRunOut()
		{
			SignIn(1201, ("c1", 1, 10));
			// The set seed matters here: with some (81, 508) the guardian's luck gives it a second action in
			// turn 2 and the debuff outlasts the turns counted here.
			Character guardian = EnterUntilGuardiansTurn("c1");
			DungeonManager dm = DungeonManager.Instance;

			Skill skill = (Skill)guardian.GetAction(2);
			Monster target = dm.MonsterList.First(m => m.IsAlive());
			int hp = target.CurHP, power = guardian.CurPower, armor = target.Armor;
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, target.UnitIndex)));

			// Damage: the logged amount is what the target lost; the cost is paid; the debuff (armor -30%) lands for 2 turns.
			JSONObject action = dm.DungeonResult.LastLog.Serialize();
			int damage = (int)action["children"].list.First(c => c["logType"].str == "DamageHP")["damage"].n;
			Assert.True(damage > 0);
			Assert.Equal(hp - damage, target.CurHP);
			Assert.Equal(power - 30, guardian.CurPower);
			SkillInst debuff = Assert.Single(target.DebuffList);
			Assert.Equal(20001L, debuff.Code);
			Assert.Equal(2, debuff.Duration);
			Assert.Equal((int)(armor * 0.7f), target.Armor);
			Assert.True(skill.IsCoolTime());

			// The caster's next turn: one turn of the debuff is spent and the skill is refused while it cools down.
			RunUntilTurnOf(dm, guardian);
			Assert.Equal(1, debuff.Duration);
			hp = target.CurHP;
			Assert.Equal(ActionProgress.Error, dm.DoPlayerAction(new ActionInput(guardian, 2, target.UnitIndex)));
			Assert.Equal(hp, target.CurHP);

			// The turn after: the debuff is gone (its removal logged) and the skill can be used again.
			RunUntilTurnOf(dm, guardian);
			Assert.Equal(1, debuff.Duration);
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(AttackFirstMonster(dm)));
			RunUntilTurnOf(dm, guardian);
			Assert.Empty(target.DebuffList);
			Assert.Equal(armor, target.Armor);
			Assert.Contains("DebuffRemove", dm.GetCombatRaidLog().print());
			Assert.False(skill.IsCoolTime());
			Assert.True(skill.CanAction());
		}

		[Fact]
		public void MonstersTurnOnTheCharacterWithTheMostAggro()
		{
			SignIn(("c1", 1, 10), ("c2", 2, 10));
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, new List<string> { "c1", "c2" }));
			dm.OnEnterDungeon(null, null);
			Character guardian = dm.CharList[0], wizard = dm.CharList[1];
			// Only the wizard hits the first monster; the guardian skips.
			Func<DungeonManager, ActionInput> wizardOnly = d => d.GetCurUnit() == wizard ? AttackFirstMonster(d) : new ActionInput(d.GetCurUnit(), 0, -1);
			RunUntilTurnOf(dm, wizard, wizardOnly);
			Monster monster = dm.MonsterList.First(m => m.IsAlive());
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(AttackFirstMonster(dm)));

			Assert.Same(wizard, monster.AggroTarget);
			Assert.True(monster.AggroList.First(a => a.Unit == wizard).Aggro > monster.AggroList.First(a => a.Unit == guardian).Aggro);
			while (!(dm.State == DungeonState.MonsterAction && dm.GetCurUnit() == monster))
				Assert.True(Step(dm, wizardOnly));
			Assert.Equal(ActionProgress.Over, dm.DoMonsterAction(-1));
			Assert.Equal(wizard.UnitIndex, dm.DungeonResult.LastLog.ActionInput.TargetIndex);
		}

		[Fact]
		public void TheSameSeedPlaysTheSameCombat()
		{
			CorgiCombatRandom a = new CorgiCombatRandom(), b = new CorgiCombatRandom();
			a.SetSeed(42);
			b.SetSeed(42);
			for (int i = 0; i < 100; ++i)
			{
				int n = a.Range(0, 3);
				Assert.Equal(n, b.Range(0, 3));
				Assert.InRange(n, 0, 2);
			}

			string Play(int seed)
			{
				SignIn(("c1", 1, 10), ("c2", 2, 10), ("c3", 3, 10));
				DungeonManager dm = DungeonManager.Instance;
				Assert.True(dm.EnterDungeon(11L, new List<string> { "c1", "c2", "c3" }));
				dm.CombatRandom.SetSeed(seed);
				dm.OnEnterDungeon(null, null);
				Run();
				return dm.GetCombatRaidLog().print();
			}
			string first = Play(7);
			Assert.Equal(first, Play(7));
			Assert.NotEqual(first, Play(8));
		}
	
		[Fact]
		public void ACombatSavedMidwayIsResumedAndPlayedToItsEnd()
		{
			SignIn(("c1", 1, 10), ("c2", 2, 10));
			DungeonManager dm = DungeonManager.Instance;
			List<string> party = new List<string> { "c1", "c2" };
			Assert.True(dm.EnterDungeon(12L, party));
			dm.OnEnterDungeon(EnterReply(12L, party), null);
			while (!(dm.State == DungeonState.PlayerAction && dm.CurTurn == 2))
				Assert.True(Step(dm, AttackFirstMonster));
			int monsterHP = dm.MonsterList[0].CurHP;
			int[] heroHP = dm.CharList.Select(c => c.CurHP).ToArray();
			Assert.True(monsterHP < dm.MonsterList[0].MaxHP);

			// What UserDataManager does when the game is left mid-combat and started again.
			CorgiFile.Serialize<CombatManager>("unfinishedDungeon", dm.GetManagerForSave());
			dm.OnDestroy();
			CombatManager saved = CorgiFile.DeSerialize<CombatManager>("unfinishedDungeon");
			saved.OnDeserialized();
			dm.SetManagerForLoad(saved);

			Assert.Equal(DungeonState.PlayerAction, dm.State);
			Assert.Equal(monsterHP, dm.MonsterList[0].CurHP);
			Assert.Equal(heroHP, dm.CharList.Select(c => c.CurHP).ToArray());
			Assert.Same(Player.Instance.GetCharacter("c1"), dm.CharList[0].CharacterItem);
			Assert.Contains(DungeonState.GameOver, Run());
		}

		[Fact]
		public void TheTestToolsAbyssCodeTwiceThenADungeonCode_GoesBackToTheTestDungeon()
		{
			SignIn(("c1", 1, 10));
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, new List<string> { "c1" }));
			dm.OnEnterDungeon(null, null);

			// The tool's dungeon by code: the abyss twice, its floors prebuilt, then the test dungeon again.
			Assert.True(dm.ChangeDungeon(800001L));
			Assert.True(dm.ChangeDungeon(800001L));
			Abyss abyss = Assert.IsType<AbyssTest>(dm.GetCurDungeon());
			Assert.True(abyss.DoNextStage());
			Assert.IsType<DungeonStageTest>(abyss.GetCurStage());
			Assert.Equal(2, abyss.StageList.Count);
			Assert.True(dm.ChangeDungeon(11L));
			Assert.IsType<DungeonTest>(dm.GetCurDungeon());
		}

		[Fact]
		public void ACharacterDies_EveryOtherLivingCharacterHearsOfItsFriendsDeath()
		{
			SignIn(("c1", 1, 1), ("c2", 2, 1), ("c3", 3, 1));
			// The heroes' first passive gives each a lasting buff that, on a friend's death, puts a barrier on its holder.
			AddSpec("skillInfo", 1501, "[{\"code\":1501,\"onEvent\":[[[\"self\"],9101]]}]");
			AddSpec("skillContinuousInfo", 20002, "[{\"code\":9101,\"duration\":0,\"onEvent\":[[[\"self\"],\"onFriendDead\",20002]]}]");
			DungeonManager dm = DungeonManager.Instance;
			List<string> party = new List<string> { "c1", "c2", "c3" };
			Assert.True(dm.EnterDungeon(12L, party));
			dm.CombatRandom.SetSeed(100);
			dm.OnEnterDungeon(EnterReply(12L, party), null);
			while (dm.CharList.All(c => c.IsAlive()))
				Assert.True(Step(dm, AttackFirstMonster));

			List<Character> living = dm.CharList.Where(c => c.IsAlive()).ToList();
			Assert.Equal(2, living.Count);
			Assert.All(living, c => Assert.Contains(c.BuffList, b => b.Code == 20002L));
		}

		[Fact]
		public void ASkillOnAllEnemies_HitsEveryMonsterAndNoHero()
		{
			SignIn(1201, ("c1", 1, 10), ("c2", 2, 10));
			// The guardian's skill: the normal attack's damage on every enemy (the targets of the input's action).
			AddSpec("skillInfo", 1201, "[{\"code\":1201,\"activateTargetType\":\"all\",\"powerCost\":0,\"onEvent\":[[[\"inputTarget\"],10001]]}]");
			Character guardian = EnterUntilGuardiansTurn("c1", "c2");
			DungeonManager dm = DungeonManager.Instance;
			int[] heroHP = dm.CharList.Select(c => c.CurHP).ToArray();
			int[] monsterHP = dm.MonsterList.Select(m => m.CurHP).ToArray();

			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, dm.MonsterList[0].UnitIndex)));
			Assert.Equal(heroHP, dm.CharList.Select(c => c.CurHP).ToArray());
			Assert.All(dm.MonsterList.Select((m, i) => m.CurHP < monsterHP[i]), Assert.True);
		}

		[Fact]
		public void DamageOfAPercentOfTheTargetsPower_TakesThatPercentOfItsPower()
		{
			SignIn(1201, ("c1", 1, 10), ("c2", 2, 10));
			// The guardian's skill on a friend: damage of 10% of the target's current power.
			AddSpec("skillOnActiveInfo", 10001, "[{\"code\":9301,\"effectType\":\"damageCurPowerPercent\",\"basePercent\":10}]");
			AddSpec("skillInfo", 1201, "[{\"code\":1201,\"activateTargetRelation\":\"friend\",\"powerCost\":0,\"onEvent\":[[[\"target\"],9301]]}]");
			Character guardian = EnterUntilGuardiansTurn("c1", "c2");
			DungeonManager dm = DungeonManager.Instance;
			Character wizard = dm.CharList[1];
			int hp = wizard.CurHP, power = wizard.CurPower;
			Assert.True(power > 0);

			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, wizard.UnitIndex)));
			Assert.Equal(hp - power * 10 / 100, wizard.CurHP);
		}

		[Fact]
		public void APassiveOfSpellPowerByAttackPower_OfTwoStacks_GivesTwiceItsPercent()
		{
			SignIn(("c1", 1, 10));
			// The first passive gives a lasting buff of two stacks: spell power of 10% of attack power a stack.
			AddSpec("skillInfo", 1501, "[{\"code\":1501,\"onEvent\":[[[\"self\"],9401]]}]");
			AddSpec("skillContinuousInfo", 20002, "[{\"code\":9401,\"duration\":0,\"stackable\":true,\"initStack\":2,\"maxStack\":2,\"onEvent\":[[[\"self\"],\"onPassive\",9402]]}]");
			AddSpec("skillOnPassiveInfo", 30001, "[{\"code\":9402,\"stackable\":true,\"basePercent\":0,\"param0\":\"spellPower\",\"param1\":\"attackPowerPercent\",\"param2\":10}]");
			Character guardian = EnterUntilGuardiansTurn("c1");

			Assert.Equal(2, Assert.Single(guardian.BuffList, b => b.Code == 9401L).StackCount);
			Assert.Equal(guardian.CharacterItem.SpellPower + guardian.AttackPower * 20 / 100, guardian.SpellPower);
		}

		[Fact]
		public void AnAuraWhoseConditionNoLongerHolds_EndsWithItsBuff()
		{
			SignIn(1201, ("c1", 1, 10), ("c2", 2, 10));
			// The guardian's skill: a one-turn buff on itself whose aura gives its friends +50% armor while exactly
			// two enemies live, then a blow that kills its target.
			AddSpec("skillConditionInfo", 0, "[{\"code\":9504,\"name\":\"checkEnemyAlive\",\"criteriaType\":\"target\",\"param1\":2}]");
			AddSpec("skillOnPassiveInfo", 30001, "[{\"code\":9502,\"basePercent\":50,\"activeConditionCode\":9504}]");
			AddSpec("skillContinuousInfo", 20002, "[{\"code\":9501,\"duration\":1,\"onEvent\":[[[\"friendAllButSelf\"],\"onPassive\",9502]]}]");
			AddSpec("skillOnActiveInfo", 10001, "[{\"code\":9503,\"baseAbsolute\":10000}]");
			AddSpec("skillInfo", 1201, "[{\"code\":1201,\"powerCost\":0,\"onEvent\":[[[\"self\"],9501],[[\"target\"],9503]]}]");
			Character guardian = EnterUntilGuardiansTurn("c1", "c2");
			DungeonManager dm = DungeonManager.Instance;
			Character wizard = dm.CharList[1];
			int armor = wizard.Armor;

			Monster target = dm.MonsterList[0];
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, target.UnitIndex)));
			Assert.False(target.IsAlive());
			Assert.Equal(armor * 3 / 2, wizard.Armor);

			// The buff runs out at the guardian's next turn, with one enemy left: the aura goes with it.
			RunUntilTurnOf(dm, guardian);
			Assert.DoesNotContain(guardian.BuffList, b => b.Code == 9501L);
			Assert.Equal(armor, wizard.Armor);
		}

		[Fact]
		public void DamageCountedByTheTargetsLostHPPercent_CountsAgainstTheTargetsMaxHP()
		{
			SignIn(1201, ("c1", 1, 10));
			// The guardian's skill: 10% of the target's max HP, once for each 10% of its own max HP that the target has lost.
			AddSpec("skillConditionInfo", 0, "[{\"code\":9602,\"name\":\"perDamagedHP\",\"criteriaType\":\"target\",\"param0\":\"percent\",\"param1\":10}]");
			AddSpec("skillOnActiveInfo", 10001, "[{\"code\":9601,\"effectType\":\"damageMaxHPPercent\",\"basePercent\":10,\"activeConditionCode\":9602}]");
			AddSpec("skillInfo", 1201, "[{\"code\":1201,\"powerCost\":0,\"onEvent\":[[[\"target\"],9601]]}]");
			Character guardian = EnterUntilGuardiansTurn("c1");
			DungeonManager dm = DungeonManager.Instance;
			Monster target = dm.MonsterList[0];
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 1, target.UnitIndex)));
			RunUntilTurnOf(dm, guardian);
			int hp = target.CurHP, lostSteps = (target.MaxHP - hp) * 10 / target.MaxHP;
			Assert.NotEqual(guardian.MaxHP, target.MaxHP);
			Assert.True(lostSteps > 0);

			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, target.UnitIndex)));
			Assert.Equal(Math.Max(0, hp - target.MaxHP / 10 * lostSteps), target.CurHP);
		}

		[Fact]
		public void AnAttackThatHelpsTheHeldAllyOfLowestHP_HelpsTheAllyOfTheLowestHPRatio()
		{
			SignIn(1201, ("c1", 1, 10), ("c2", 2, 10));
			// The guardian's skill: a blow of 10% of max HP on its friends, then a lasting buff on itself that holds the
			// ally of the lowest HP ratio and puts the barrier 20002 on it at each of the guardian's normal attacks.
			AddSpec("skillOnActiveInfo", 10001, "[{\"code\":9703,\"effectType\":\"damageMaxHPPercent\",\"basePercent\":10}]");
			AddSpec("skillOnPassiveInfo", 30001, "[{\"code\":9702,\"passiveType\":\"additionalAttackToHoldTarget\",\"param0\":\"lowestHP\",\"param1\":\"attack\",\"param2\":20002}]");
			AddSpec("skillContinuousInfo", 20002, "[{\"code\":9701,\"duration\":0,\"onEvent\":[[[\"self\"],\"onPassive\",9702]]}]");
			AddSpec("skillInfo", 1201, "[{\"code\":1201,\"powerCost\":0,\"onEvent\":[[[\"friendAllButSelf\"],9703],[[\"self\"],9701]]}]");
			Character guardian = EnterUntilGuardiansTurn("c1", "c2");
			DungeonManager dm = DungeonManager.Instance;
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, dm.MonsterList[0].UnitIndex)));
			Character lowest = dm.CharList.OrderBy(c => (float)c.CurHP / c.MaxHP).First();

			RunUntilTurnOf(dm, guardian);
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(AttackFirstMonster(dm)));
			Assert.All(dm.CharList, c => Assert.Equal(c == lowest, c.BuffList.Any(b => b.Code == 20002L)));
		}

		[Fact]
		public void AHoldOfARandomEnemyWhileAnEnemyIsDead_HoldsALivingEnemy()
		{
			SignIn(1201, ("c1", 1, 10));
			// The guardian's skill: a blow that kills its target, then a lasting buff on itself that holds a random enemy
			// and puts the debuff 20001 on it at each of the guardian's normal attacks (the set dice would draw the dead one).
			AddSpec("skillOnActiveInfo", 10001, "[{\"code\":9803,\"baseAbsolute\":10000}]");
			AddSpec("skillOnPassiveInfo", 30001, "[{\"code\":9802,\"passiveType\":\"additionalAttackToHoldTarget\",\"param0\":\"randomEnemy\",\"param1\":\"attack\",\"param2\":20001}]");
			AddSpec("skillContinuousInfo", 20002, "[{\"code\":9801,\"duration\":0,\"onEvent\":[[[\"self\"],\"onPassive\",9802]]}]");
			AddSpec("skillInfo", 1201, "[{\"code\":1201,\"powerCost\":0,\"onEvent\":[[[\"target\"],9803],[[\"self\"],9801]]}]");
			Character guardian = EnterUntilGuardiansTurn("c1");
			DungeonManager dm = DungeonManager.Instance;
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(new ActionInput(guardian, 2, dm.MonsterList[0].UnitIndex)));
			Monster living = Assert.Single(dm.MonsterList, m => m.IsAlive());

			RunUntilTurnOf(dm, guardian);
			Assert.Equal(ActionProgress.Over, dm.DoPlayerAction(AttackFirstMonster(dm)));
			Assert.Contains(living.DebuffList, b => b.Code == 20001L);
		}
	}
}
