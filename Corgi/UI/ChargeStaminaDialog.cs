/*
 * Lets the player refill a character's stamina with gems (a gemAll or a gemOne option) or with FP.
 * Open loads the three prices from static config and the player's VIP bonus info into fields and
 * button labels, and fills the VIP free-charge text. SetCharagerId must be called after any Close
 * and before a button is clicked, because Close clears the stored id. Each click handler runs
 * checks that show an OK dialog and stop on failure, then RequestChargeStamina stores the charge
 * type and asks for Yes/No confirmation. On Yes the matching server request is sent; its callback
 * shows a message, refreshes any open party-select popups and closes this dialog.
 */
namespace Corgi.UI
{
    using UnityEngine;
    using Corgi.GameLogic;
    using Corgi.Protocol;
    using Corgi.Spec;

    public class ChargeStaminaDialog : DialogBase
    {
        #region ::Widget::
        public ResourceButton GemAllButton;
        public ResourceButton GemOneButton;
        public ResourceButton FpFreeButton;

        public UILabel labelFpDesc;
        public UILabel labelFpDesc2;
        #endregion ::Widget::
        #region ::Data::

        // 스태미나를 충전할 캐릭터.
        private string cachedCharacterId = null;
        
        /// <summary>
        /// Prices read by SetConfig on every Open; the click handlers and the confirm text use
        /// these cached values, not the config directly.
        /// </summary>
        private int _costGemmAll = 0;
        private int _costGemOne = 0;
        private int _costFp = 0;

        // 스태미나 충전 타입 : gemAll, gemOne, fp
        private string _chargeType = null;
        
        #endregion ::Data::

        public ChargeStaminaDialog()
        {
        }

        protected override void Awake()
        {
            this.CorgiWidgetType = UIWidgetType.StaminaChargeDialog;

            base.Awake();
        }

        public override void Open()
        {
            base.Open();

            // SetConfig runs on each Open, so price or VIP level changes made since the last Open
            // are picked up.
            SetConfig();
            SetVip();
        }

        public override void Close()
        {
            base.Close();

            _chargeType = null;
            cachedCharacterId = null;
        }

        private void SetConfig()
        {
            // Both gem prices are plain config integers, while the FP price depends on the
            // player's current VipType.
            _costGemmAll = Singleton<CorgiStaticData>.Instance.GetConfig("instantAllStaminaGem");
            _costGemOne = Singleton<CorgiStaticData>.Instance.GetConfig("instantStaminaGem");

            // 무료 스태미나 회복 가격은 VIP 정보에 저장되어 있다.
            SpecVipBonusInfo info = CorgiLogicHelper.GetVipBonusInfo(Singleton<Player>.Instance.VipType);
            _costFp = info.freeStaminaRecoverPrice;
            
            // Each button is optional; a missing one is skipped, and its price is still cached in
            // the field for the checks.
            if (GemAllButton != null)
            {
                GemAllButton.RequiredResource = _costGemmAll;
                GemAllButton.LatterText = _costGemmAll.ToString();
            }

            if (GemOneButton != null)
            {
                GemOneButton.RequiredResource = _costGemOne;
                GemOneButton.LatterText = _costGemOne.ToString();
            }

            if (FpFreeButton != null)
            {
                FpFreeButton.RequiredResource = _costFp;
                FpFreeButton.LatterText = _costFp.ToString();
            }
        }

        private void SetVip()
        {
            // Players without the FreeStamina bonus get no update to either FP label, so the
            // labels keep whatever text they had.
            if (Singleton<Player>.Instance.HasVipBonus(VipBonusType.FreeStamina))
            {
                // VIP의 무료 스태미나 회복량은 기획정보에서.
                SpecVipBonusInfo info = CorgiLogicHelper.GetVipBonusInfo(Singleton<Player>.Instance.VipType);
                
                int totFreeCount = info.freeStaminaRecoverCount;
                int curFreeCount = Singleton<Player>.Instance.VipStateInfo.freeStaminaCount;
                // Remaining free charges are the VIP total minus the count already used. For
                // example, a total of 5 with 2 used shows 3.
                int curStaminaRemainCount = (totFreeCount - curFreeCount);

                if (labelFpDesc != null)
                {
                    labelFpDesc.text = CorgiString.Format(GameDataString.GetString("ChargeStaminaFpDesc"), curStaminaRemainCount);
                }

                if (labelFpDesc2 != null)
                {
                    labelFpDesc2.text = CorgiString.Format(GameDataString.GetString("ChargeStaminaFpDesc2"), info.freeStaminaRecoverAmount);
                }
            }
        }
        
        public void SetCharagerId(string characterId)
        {
            cachedCharacterId = characterId;
        }

        /// <summary>
        /// Passes when FP equals the cost, so with 10 FP and a cost of 10 the charge is allowed;
        /// below that, a not-enough-FP message is shown.
        /// </summary>
        private bool CheckPlayerFp(int costFp)
        {
            if (Singleton<Player>.Instance.Fp < costFp)
            {
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotEnoughFp"), DialogType.OKOnly);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true for any player without the FreeStamina VIP bonus, so this check only limits
        /// VIP players. For them it fails once used charges reach the total; with a total of 5, the
        /// sixth attempt is refused.
        /// </summary>
        private bool CheckFreeChargeWithFp()
        {
            // VIP의 무료 스태미나 회복
            if (Singleton<Player>.Instance.HasVipBonus(VipBonusType.FreeStamina))
            {
                // VIP의 무료 스태미나 회복량은 기획정보에서.
                SpecVipBonusInfo info = CorgiLogicHelper.GetVipBonusInfo(Singleton<Player>.Instance.VipType);

                int totFreeCount = info.freeStaminaRecoverCount;
                int curFreeCount = Singleton<Player>.Instance.VipStateInfo.freeStaminaCount;
                if (curFreeCount >= totFreeCount)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same rule as CheckPlayerFp, applied to gems: an equal amount passes and a shortfall
        /// shows a message.
        /// </summary>
        private bool CheckPlayerGem(int costGem)
        {
            if (Singleton<Player>.Instance.Gem < costGem)
            {
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotEnoughGem"), DialogType.OKOnly);
                return false;
            }
            return true;
        }

        private bool CheckSelectCharacter(string charId)
        {
            CharacterItem charItem = Singleton<Player>.Instance.GetCharacter(charId);
            if (charItem == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false with no message when the id matches no character. A full character
        /// (current stamina at or above max) also fails, and the player sees a stamina-full
        /// message.
        /// </summary>
        private bool CheckMaxStamina(string charId)
        {
            CharacterItem charItem = Singleton<Player>.Instance.GetCharacter(charId);
            if (charItem == null)
            {
                return false;
            }
            
            // 스태미나의 현재 수치가 최대 수치를 넘거나 같으면 충전하지 않는다.
            if (charItem.CurStamina >= charItem.MaxStamina)
            {
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextStaminaFull"), DialogType.OKOnly);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Runs only the gem and max-stamina checks. The request it leads to carries no character
        /// id, but the cached id still has to resolve to a character for CheckMaxStamina to pass.
        /// </summary>
        public void OnClickChargeStaminaWithGemAll()
        {
            if (CheckPlayerGem(_costGemmAll) == false) return;
            if (CheckMaxStamina(cachedCharacterId) == false) return;

            RequestChargeStamina("gemAll");
        }
        
        // ========================================================================================
        // 버튼 이벤트
        // ========================================================================================
        
        /// <summary>
        /// 보석으로 충전.
        /// </summary>
        public void OnclickChargeStaminaWithGem()
        {
            // Only the empty string is caught here; an unknown id is rejected later by
            // CheckSelectCharacter.
            if (cachedCharacterId == string.Empty) return ;

            // Order matters for what the player sees: a gem shortfall is reported before a
            // full-stamina message.
            if (CheckPlayerGem(_costGemOne) == false) return ;
            if (CheckSelectCharacter(cachedCharacterId) == false) return ;
            if (CheckMaxStamina(cachedCharacterId) == false) return ;
            
            RequestChargeStamina("gemOne");
        }

        /// <summary>
        /// 자유 충전
        /// </summary>
        public void OnClickChargeStaminaWithFP()
        {
            if (cachedCharacterId == string.Empty) return ;
            
            if (CheckPlayerFp(_costFp) == false) return ;
            if (CheckSelectCharacter(cachedCharacterId) == false) return ;
            if (CheckMaxStamina(cachedCharacterId) == false) return ;
            
            // 여기서 부터 추가된 VIP 체크 부분.
            if (!CheckFreeChargeWithFp())
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextNotEnoughFreeCharge"), DialogType.OKOnly);
                }
                return ;
            }
            
            RequestChargeStamina("fp");
        }
        
        #region ::Request::
        
        /// <summary>
        /// Only the three types used by the click handlers get formatted text; any other type would
        /// show the dialog with an empty question. Both gem options share one confirm string,
        /// differing only in the price inserted.
        /// </summary>
        private void RequestChargeStamina(string chargeType)
        {
            _chargeType = chargeType;

            // 스태미나 충전 확인
            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (dialog != null)
            {
                string question = string.Empty;
                if (chargeType == "gemAll")
                {
                    question = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), _costGemmAll);
                }
                else if (chargeType == "gemOne")
                {
                    question = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), _costGemOne);
                }
                else if (chargeType == "fp")
                {
                    question = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseFp"), _costFp);
                }
                // OnConfirmDialogHandler receives the answer and uses the _chargeType stored above
                // to decide which request to send.
                dialog.ShowDialog(question, DialogType.YesNo, OnConfirmDialogHandler);
                dialog.Title = GameDataString.GetString("ConfirmTitleChargeStamina");
            }
        }
        
        #endregion ::Request::
        
        #region ::Dialog::
        
        /// <summary>
        /// Any answer other than Yes sends nothing and leaves _chargeType set until the dialog is
        /// closed.
        /// </summary>
        private void OnConfirmDialogHandler(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.Yes)
            {
                if (_chargeType == "gemAll")
                {
                    // Unlike the other two requests, this one is built without cachedCharacterId.
                    Singleton<CorgiClient>.Instance.Request(new CharacterChargeStaminaWithGemAll(OnChargeStaminaCallback));
                }
                else if (_chargeType == "gemOne")
                {
                    Singleton<CorgiClient>.Instance.Request(new CharacterChargeStaminaWithGem(cachedCharacterId, OnChargeStaminaCallback));
                }
                else if (_chargeType == "fp")
                {
                    Singleton<CorgiClient>.Instance.Request(new CharacterChargeStaminaWithFp(cachedCharacterId, OnChargeStaminaCallback));
                }
            }
        }
        
        private void OnChargeStaminaCallback(CorgiRequest req)
        {
            string message;
            
            // The FP result uses its own format string; both gem types share the all-ok message.
            if (_chargeType == "fp")
            {
                message = CorgiString.Format(GameDataString.GetString("DialogTextChargeStaminaOk"), 20);

                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(message, DialogType.OKOnly);
            }
            else
            {
                // 충전 했씁니다.
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextChargeStaminaAllOk"), DialogType.OKOnly);
            }

            // ::UIUpdate::
            NewPartySelectPopup dialogPartySelect = Singleton<GamePhaseManager>.Instance.GetPartySelectDialog();
            if (null != dialogPartySelect && dialogPartySelect.IsOpen)
            {
                // Every character in CharList is refreshed, not only the stored one, which also
                // covers the gemAll request that sends no single character id.
                foreach (CharacterItem charItem in Singleton<Player>.Instance.CharList)
                {
                    dialogPartySelect.UpdateCharacterInfo(charItem);
                }
            }
            
            ExplorePartySelectPopup dialogExplorePartySelect = Singleton<GamePhaseManager>.Instance.GetExplorePartySelectDialog();
            if (null != dialogExplorePartySelect && dialogExplorePartySelect.IsOpen)
            {
                foreach (CharacterItem charItem in Singleton<Player>.Instance.CharList)
                {
                    dialogExplorePartySelect.UpdateCharacterInfo(charItem);
                }
            }
            // This popup reloads its whole hero list from CharList instead of updating characters
            // one at a time.
            ExplorePartySelectPopupS2 dialogExplorePartySelect_s2 = Singleton<GamePhaseManager>.Instance.GetExplorePartySelectDialogS2();
            if (null != dialogExplorePartySelect_s2 && dialogExplorePartySelect_s2.IsOpen)
            {
                dialogExplorePartySelect_s2.LoadMyHeroList(Singleton<Player>.Instance.CharList);
            }

            NewPartySelectPopup dialogRaidPartySelect = Singleton<GamePhaseManager>.Instance.GetRaidPartySelectDialog();
            if (null != dialogRaidPartySelect && dialogRaidPartySelect.IsOpen)
            {
                foreach (CharacterItem charItem in Singleton<Player>.Instance.CharList)
                {
                    dialogRaidPartySelect.UpdateCharacterInfo(charItem);
                }
            }

            // Close clears _chargeType and the character id, so it must stay after the message
            // above, which reads _chargeType.
            Close();
        }
        
        #endregion ::Dialog::
    }
}
