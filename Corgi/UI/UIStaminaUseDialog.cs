/*
 * Dialog that lists the ways to refill character stamina and carries out the one chosen. OnInit
 * builds or reuses the slot rows: a gem refill for all characters, a gem refill for the cached
 * character, the VIP free refill paid with Fp, then one row per potion spec sorted by priority. A
 * slot click runs checks, RequestChargeStamina stores the charge type and asks Yes/No, and the
 * confirm handler sends the matching request. OnChargeStaminaCallback reports the result,
 * refreshes open party dialogs and rebuilds the rows. SetCharagerId must be called before the rows
 * are built, or character slots stay disabled; Close clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class UIStaminaUseDialog : DialogBase
	{
		[SerializeField]
		private UIStaminaSlot m_prefabUIStaminaSlot;
		[SerializeField]
		private UIStaminaSlot m_prefabUIStaminaSlotGemAll;
		[SerializeField]
		private UIStaminaSlot m_prefabUIStaminaSlotGemSelect;
		[SerializeField]
		private UIStaminaSlot m_prefabUIStaminaSlotFP;
		[SerializeField]
		private UITable m_table;

		/// <summary>
		/// Slot rows in display order, created by OnInit when missing and reused on later calls, so
		/// a refresh does not instantiate duplicates.
		/// </summary>
		private UIStaminaSlot[] m_aUIStaminaSlots;

		/// <summary>
		/// Character targeted by single-character charges; null or empty disables those slots and
		/// sends potions without a character.
		/// </summary>
		private string m_cachedCharacterId;

		private int m_costGemmAll; // 모두회복 GEM
		private int m_costGemOne; // 즉시회복 GEM
		private int m_costFp; // 활력

		/// <summary>
		/// Set by RequestChargeStamina to gemAll, gemOne or fp, and read by the confirm handler and
		/// the result callback.
		/// </summary>
		private string m_chargeType; // 충전 종류

		/// <summary>
		/// Hides the table until OnOpenComplete shows it and repositions its rows.
		/// </summary>
		public override void Open()
		{
			base.Open();
			
			if (null != m_table)
			{
				m_table.gameObject.SetActive(false);
			}
			
		}


		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.StaminaUseDialog;
			base.Awake();

			// Waits for static data before the first build; OnOpenComplete builds again on each
			// opening.
			StartCoroutine(OnCrtInit());
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			if (null != m_table)
			{
				m_table.gameObject.SetActive(true);
				m_table.Reposition();
			}

			OnInit();
		}

		public override void Close()
		{
			m_cachedCharacterId = null;

			base.Close();
		}

		private IEnumerator OnCrtInit()
		{
			// Polls once per second until StaticDataManager reports that loading is done.
			while (!Singleton<StaticDataManager>.Instance.IsLoadCompleted)
			{
				yield return new WaitForSeconds(1f);
			}

			OnInit();
		}


		private void OnInit()
		{
			List<StaticSpecData> list = CorgiStaticData.Instance.GetData("shopStaminaPotionInfo");

			// The array is sized once, as three fixed slots plus one per potion spec; for example,
			// 4 specs give 7 entries, with potions at indices 3 to 6.
			if (m_aUIStaminaSlots == null)
			{
				m_aUIStaminaSlots = new UIStaminaSlot[list.Count + 3];
			}

			// Index 0 : All
			int indexSlot = 0;

			if (null == m_aUIStaminaSlots[indexSlot])
			{
				m_aUIStaminaSlots[indexSlot] = OnCreateSlot(m_prefabUIStaminaSlotGemAll);
			}

			UIStaminaSlot.Info info0 = new UIStaminaSlot.Info();
			m_costGemmAll = CorgiStaticData.Instance.GetConfig("instantAllStaminaGem");
			info0.requiredResource = m_costGemmAll;
			info0.count = 1;
			info0.latterText = info0.requiredResource.ToString();
			info0.name = CorgiString.Format(GameDataString.GetString("chargeStaminaWithGem1Name"));
			info0.desc = CorgiString.Format(GameDataString.GetString("chargeStaminaWithGem1Desc"));
			info0.targetText = CorgiString.Format(GameDataString.GetLabelString("labelString_stamina_gem1"));
			m_aUIStaminaSlots[indexSlot].Set(info0, OnClickChargeStaminaWithGemAll);
			
			// 현재 체력에 상관없이 사용할 수 있음
			m_aUIStaminaSlots[indexSlot].SetEnbale(true);
			
			indexSlot++;

			// Index 1 : Select Character
			if (null ==  m_aUIStaminaSlots[indexSlot])
			{
				m_aUIStaminaSlots[indexSlot] = OnCreateSlot(m_prefabUIStaminaSlotGemSelect);
			}

			UIStaminaSlot.Info info1 = new UIStaminaSlot.Info();

			m_costGemOne = CorgiStaticData.Instance.GetConfig("instantStaminaGem");
			info1.requiredResource = m_costGemOne;
			info1.count = 1;
			info1.latterText = info1.requiredResource.ToString();
			info1.name = CorgiString.Format(GameDataString.GetString("chargeStaminaWithGem2Name"));
			info1.desc = CorgiString.Format(GameDataString.GetString("chargeStaminaWithGem2Desc"));
			info1.targetText = CorgiString.Format(GameDataString.GetLabelString("labelString_stamina_gem2"));
			m_aUIStaminaSlots[indexSlot].Set(info1, OnclickChargeStaminaWithGem);
			// Needs a cached character, since this gem refill goes to one character.
			m_aUIStaminaSlots[indexSlot].SetEnbale(!string.IsNullOrEmpty(m_cachedCharacterId));
			indexSlot++;

			// Index 2 : Free
			if (null ==  m_aUIStaminaSlots[indexSlot])
			{
				m_aUIStaminaSlots[indexSlot] = OnCreateSlot(m_prefabUIStaminaSlotFP);
			}

			UIStaminaSlot.Info info2 = new UIStaminaSlot.Info();
			SpecVipBonusInfo vipInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
			// Without VIP bonus info the Info keeps its defaults: cost 0, count 0 and null texts,
			// so the slot keeps its earlier labels.
			if (null != vipInfo)
			{
				m_costFp = vipInfo.freeStaminaRecoverPrice;
				info2.requiredResource = m_costFp;
				info2.count = 1;
				info2.latterText = info2.requiredResource.ToString();
				int count = vipInfo.freeStaminaRecoverCount;
				int usedCount = Player.Instance.VipStateInfo.freeStaminaCount;
				// Remaining free uses: for example, 3 allowed minus 1 used gives 2, which the name
				// text shows.
				count = count - usedCount;
				info2.count = count;
				info2.name = CorgiString.Format(GameDataString.GetString("ChargeStaminaFpDesc"), count);
				info2.desc = CorgiString.Format(GameDataString.GetString("ChargeStaminaFpDesc2"), vipInfo.freeStaminaRecoverAmount);
				info2.targetText = CorgiString.Format(GameDataString.GetLabelString("labelString_stamina_fp"));
			}
			m_aUIStaminaSlots[indexSlot].Set(info2, OnClickChargeStaminaWithFP);
			m_aUIStaminaSlots[indexSlot].SetEnbale(!string.IsNullOrEmpty(m_cachedCharacterId));

			// Sorts by ascending priority, so lower priority values are listed first.
			list.Sort(CompareSpecShopStaminaPotionInfo);

			for (int i = 0; i < list.Count; i++)
			{
				StaticSpecData data = list[i];
				SpecShopStaminaPotionInfo shopInfo = data as SpecShopStaminaPotionInfo;
				if (null == shopInfo)
				{
					// Non-potion entries are skipped without advancing indexSlot, so they use no
					// slot.
					continue;
				}

				// Advanced before use, so the first potion lands at index 3, after the three fixed
				// slots.
				indexSlot++;

				UIStaminaSlot usl = null;

				if (null ==  m_aUIStaminaSlots[indexSlot])
				{
					m_aUIStaminaSlots[indexSlot] = OnCreateSlot(m_prefabUIStaminaSlot);
				}

				usl = m_aUIStaminaSlots[indexSlot];
				if (null == usl)
				{
					continue;
				}

				int count = Player.Instance.GetInventoryItemStack(shopInfo.itemCode);
				usl.Set(shopInfo, count, OnClickStaminaItem);
				// Potions for all characters need only stock; "one" potions also need a cached
				// character. Other effectRange values keep the enabled state that Set applied.
				if (shopInfo.effectRange == "all")
				{
					usl.SetEnbale(count > 0);
				}
				else if (shopInfo.effectRange == "one")
				{
					usl.SetEnbale(count > 0 && !string.IsNullOrEmpty(m_cachedCharacterId));
				}

				// 일반포션이면 가지고 있지 않으면 띄우지 않는다.
				if (0 == count && !shopInfo.reservedStamina)
				{
					// Hidden rows still hold their slot, so indices stay fixed between refreshes.
					usl.gameObject.SetActive(false);
				}
				else
				{
					usl.gameObject.SetActive(true);
				}
			}

			// Lays out the table again after rows have been shown or hidden.
			m_table.Reposition();
		}

		/// <summary>
		/// Orders by priority only, and List.Sort does not keep the earlier order of equal
		/// priorities; for example, priorities 5 and 2 return 1, which puts 2 first.
		/// </summary>
		private static int CompareSpecShopStaminaPotionInfo(StaticSpecData a, StaticSpecData b)
		{
			SpecShopStaminaPotionInfo aa = (SpecShopStaminaPotionInfo) a;
			SpecShopStaminaPotionInfo bb = (SpecShopStaminaPotionInfo)b;

			int pri = aa.priority;
			int opp = bb.priority;

			if (pri > opp)
			{
				return 1;
			}

			if (pri < opp)
			{
				return -1;
			}

			return 0;
		}

		
		/// <summary>
		/// The prefab is active only while it is cloned, so the copy starts active; the clone is
		/// parented to the table with position, scale and rotation reset.
		/// </summary>
		private UIStaminaSlot OnCreateSlot(UIStaminaSlot prefab)
		{
			UIStaminaSlot ret = null;
			if (null != prefab)
			{
				prefab.gameObject.SetActive(true);

				GameObject go = GameObject.Instantiate(prefab.gameObject) as GameObject;
				if (null != m_table)
				{
					go.transform.parent = m_table.transform;
				}
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				ret = go.GetComponent<UIStaminaSlot>();
				
				prefab.gameObject.SetActive(false);
			}
			return ret;
		}

		/// <summary>
		/// Only stores the id; slot enabled states change on the next OnInit.
		/// </summary>
		public void SetCharagerId(string characterId)
		{
			m_cachedCharacterId = characterId;
		}

		/// <summary>
		/// CheckPlayerFp, CheckPlayerGem, CheckAnyStaminaNotFull and a full character in
		/// CheckMaxStamina show an OK dialog when they fail; CheckSelectCharacter,
		/// CheckFreeChargeWithFp and a missing character in CheckMaxStamina fail without one.
		/// </summary>
		private bool CheckPlayerFp(int costFp)
		{
			if (Player.Instance.Fp < costFp)
			{
				Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(
					GameDataString.GetString("DialogTextNotEnoughFp"),
					DialogType.OKOnly);
				return false;
			}

			return true;
		}

		private bool CheckFreeChargeWithFp()
		{
			// Players without the FreeStamina bonus pass this check; with it, 3 allowed and 3
			// used, for example, returns false.
			if (Player.Instance.HasVipBonus(VipBonusType.FreeStamina))
			{
				SpecVipBonusInfo vipInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
				// vip효과에 의해 허용된 최대 회수
				int existCount = vipInfo.freeStaminaRecoverCount;
				// 이미 사용한 회수
				int usedCount = Player.Instance.VipStateInfo.freeStaminaCount;
				if (usedCount >= existCount)
				{
					return false;
				}
			}

			return true;
		}

		private bool CheckPlayerGem(int costGem)
		{
			if (Player.Instance.Gem < costGem)
			{
				Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(
					GameDataString.GetString("DialogTextNotEnoughGem"),
					DialogType.OKOnly);
				return false;
			}
			return true;
		}

		private bool CheckSelectCharacter(string charId)
		{
			CharacterItem myHero = Player.Instance.GetCharacter(charId);
			if (null == myHero)
			{
				return false;
			}
			return true;	
		}

		private bool CheckMaxStamina(string charId)
		{
			CharacterItem myHero = Player.Instance.GetCharacter(charId);
			if (null == myHero)
			{
				return false;
			}

			if (myHero.CurStamina >= myHero.MaxStamina)
			{
				Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(
					GameDataString.GetString("DialogTextStaminaFull"),
					DialogType.OKOnly);
				return false;
			}

			return true;
		}

		private bool CheckAnyStaminaNotFull()
		{
			// Passes as soon as one character is below max; the full-stamina dialog appears only
			// when all are full.
			foreach (CharacterItem ci in Player.Instance.CharList)
			{
				if (null != ci && ci.CurStamina < ci.MaxStamina)
				{
					return true;
				}
			}

			Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(
				GameDataString.GetString("DialogTextStaminaFull"),
				DialogType.OKOnly);
			return false;
		}

		// 일괄 체력 회복
		public void OnClickChargeStaminaWithGemAll()
		{
			// Gems are checked before stamina, so a player short of gems sees only the gem dialog.
			if (!CheckPlayerGem(m_costGemmAll))
			{
				return;
			}

			if (!CheckAnyStaminaNotFull())
			{
				return;
			}

			RequestChargeStamina("gemAll");
		}

		// 개별 체력 회복
		public void OnclickChargeStaminaWithGem()
		{
			// Only an empty string returns here; any other id goes on to the checks below.
			if (m_cachedCharacterId == string.Empty)
			{
				return;
			}

			if (!CheckPlayerGem(m_costGemOne))
			{
				return;
			}

			if (!CheckSelectCharacter(m_cachedCharacterId))
			{
				return;
			}

			if (!CheckMaxStamina(m_cachedCharacterId))
			{
				return;
			}

			RequestChargeStamina("gemOne");
		}

		// 적극추천에 의한 개별 회복
		public void OnClickChargeStaminaWithFP()
		{
			if (m_cachedCharacterId == string.Empty)
			{
				return;
			}

			if (!CheckPlayerFp(m_costFp))
			{
				return;
			}

			if (!CheckSelectCharacter(m_cachedCharacterId))
			{
				return;
			}

			if (!CheckMaxStamina(m_cachedCharacterId))
			{
				return;
			}

			// Checked last, after the Fp, character and stamina checks, so its dialog appears only
			// when all of those pass.
			if (!CheckFreeChargeWithFp())
			{
				Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if (null != dialogUI)
				{
					dialogUI.ShowDialog(
						GameDataString.GetString("DialogTextNotEnoughFreeCharge"),
						DialogType.OKOnly);
				}

				return;
			}

			RequestChargeStamina("fp");
		}

		// 체력 회복은 여러방법이 존재하여 과금 및 사용 체크를 강화시킨다.
		private void RequestChargeStamina(string chargeType)
		{
			// Stored because OnConfirmDialogHandler later receives only the Yes/No answer.
			m_chargeType = chargeType;

			Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (null != dialogUI)
			{
				string message = string.Empty;
				// An unknown type leaves the message empty but still opens the dialog.
				if (chargeType == "gemAll")
				{
					message = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), m_costGemmAll);
				}
				else if (chargeType == "gemOne")
				{
					message = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), m_costGemOne);
				}
				else if (chargeType == "fp")
				{
					message = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseFp"), m_costFp);
				}
				dialogUI.ShowDialog(
					message, 
					DialogType.YesNo,
					new Dialog.DialogHandler(OnConfirmDialogHandler));

				dialogUI.Title = GameDataString.GetString("ConfirmTitleChargeStamina");
			}
		}
		private void OnConfirmDialogHandler(DialogAnswerType dialogAnswer)
		{
			// No, or any other answer, sends nothing; m_chargeType stays set until the next
			// charge.
			switch(dialogAnswer)
			{
				case DialogAnswerType.Yes:
					if (m_chargeType == "gemAll")
					{
						CorgiClient.Instance.Request(new CharacterChargeStaminaWithGemAll(OnChargeStaminaCallback));
					}
					else if (m_chargeType == "gemOne")
					{
						CorgiClient.Instance.Request(new CharacterChargeStaminaWithGem(m_cachedCharacterId, OnChargeStaminaCallback));
					}
					else if (m_chargeType == "fp")
					{
						CorgiClient.Instance.Request(new CharacterChargeStaminaWithFp(m_cachedCharacterId, OnChargeStaminaCallback));
					}
					
					break;
				case DialogAnswerType.No:
					break;
			}
		}
		
		// 요청 결과 : 회복 
		private void OnChargeStaminaCallback(CorgiRequest req)
		{
			// Only fp charges report the VIP recover amount; every other charge type, null
			// included, shares one message.
			if (m_chargeType == "fp")
			{
				int amount = 0;
				SpecVipBonusInfo vipInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
				if (null != vipInfo)
				{
					amount = vipInfo.freeStaminaRecoverAmount;
				}

				string modify = CorgiString.Format(GameDataString.GetString("DialogTextChargeStaminaOk"), amount);
				Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(modify, DialogType.OKOnly);
			}
			else
			{
				Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(
					GameDataString.GetString("DialogTextChargeStaminaAllOk"),
					DialogType.OKOnly);
			}

			//  체력이 회복후 열려있는 상황에서 리프레시가 필요한 다이얼로그들
			
			NewPartySelectPopup partyDlg = Singleton<GamePhaseManager>.Instance.GetPartySelectDialog();
			// Each open party dialog is refreshed for every character so the new stamina shows;
			// closed dialogs are left alone.
			if(null != partyDlg && partyDlg.IsOpen)
			{
				foreach(CharacterItem ci in Player.Instance.CharList)
				{
					partyDlg.UpdateCharacterInfo(ci);
				}
				
			}

			ExplorePartySelectPopup partyDlg2 = Singleton<GamePhaseManager>.Instance.GetExplorePartySelectDialog();
			if (null != partyDlg2 && partyDlg2.IsOpen)
			{
				foreach (CharacterItem ci in Player.Instance.CharList)
				{
					partyDlg2.UpdateCharacterInfo(ci);
				}

			}
			
			ExplorePartySelectPopupS2 partyDlg3 = Singleton<GamePhaseManager>.Instance.GetExplorePartySelectDialogS2();
			if (null != partyDlg3 && partyDlg3.IsOpen)
			{
				partyDlg3.LoadMyHeroList(Player.Instance.CharList);
			}

			NewPartySelectPopup raidParty = Singleton<GamePhaseManager>.Instance.GetRaidPartySelectDialog();
			
			if(null != raidParty && raidParty.IsOpen)
			{
				foreach(CharacterItem ci in Player.Instance.CharList)
				{
					raidParty.UpdateCharacterInfo(ci);
				}
			}
			// 현재 다이얼로그 리프레쉬
			OnInit();
		}

		private void OnClickStaminaItem()
		{
			Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();

			if (null != dialogUI)
			{
				// Reads the potion that UIStaminaSlot.UseStamina published just before this
				// handler ran.
				string message = CorgiString.Format(GameDataString.GetString("DialogTextChargeStaminaByPotion"), UIStaminaSlot.cashedSpecShopStaminaPotionInfo.label);
				dialogUI.ShowDialog(message, DialogType.YesNo, RequestUseStaminaItem);
			}
		}

		private void RequestUseStaminaItem(DialogAnswerType dialogAnswer)
		{
			if (dialogAnswer == DialogAnswerType.Yes)
			{
				long itemCode = UIStaminaSlot.cashedSpecShopStaminaPotionInfo.itemCode;

					Debug.Log("RequestUseStaminaItem : " + itemCode);
					// Without a cached character, the request carries only the item code.
					if (string.IsNullOrEmpty(m_cachedCharacterId))
					{
						CorgiClient.Instance.Request(new CharacterInstantStaminaWithPotion(itemCode, OnChargeStaminaCallback));
					}
					else
					{
						CorgiClient.Instance.Request(new CharacterInstantStaminaWithPotion(itemCode, m_cachedCharacterId, OnChargeStaminaCallback));
					}


					// Clears the charge type; OnChargeStaminaCallback takes its fp branch only
					// when the type is "fp".
					m_chargeType = null;
				}
	
		}
		
	}
}
