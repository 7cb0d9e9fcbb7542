/*
 * Runs the character shop page, which shows one character for sale per page, its skills, a price
 * and a 3D model that can be paged with buttons or by swiping. Start loads the sell and price
 * tables, then opens on the first sell entry whose character the player does not yet own. Each
 * page change sets CurrentPage, then SetCurrentCharacter refreshes the labels, skills and buy
 * buttons, and SetModel swaps the centered model. Swipes go through the center-on-child callbacks,
 * which reposition three model slots and re-enable centering one deferred call later. Buying asks
 * for confirmation, sends a request and refreshes the page when the reply arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class CharacterShopPage : ShopPage
    {
        [SerializeField]
        private List<SkillBookSlot> passiveSkillSlotList = new List<SkillBookSlot>();
        [SerializeField]
        private UnitPortraitSprite characterPortraitSprite;
        [SerializeField]
        private UILabel characterNameLabel;

        [SerializeField]
        private List<SkillBookSlot> skillSlotList;
        [SerializeField]
        private CharacterPageIndicator dotIndicator;
        [SerializeField]
        private UIButtonIDEx gemBuyButton;
        [SerializeField]
        private UIButtonIDEx goldBuyButton;
        [SerializeField]
        private UIButton prevPageButton;
        [SerializeField]
        private UIButton nextPageButton;

        public GameObject DCPopup;
        public GameObject bonusInfoGo;
        public UILabel labelAreadyHasCharText;
        public UILabel labelBonusInventoryMax;

        public GameObject preModel;
        public GameObject nextModel;
        public CharacterModelController centerModel;
        public UICenterOnChildEx centerOnChild;
        public CharacterClassMark classMark;
        public UIPanel scrollView;
        public UIGrid grid;
        public GameObject SkinShopNewTag;

        /// <summary>
        /// Rows of the static "shopCharacterSellInfo" table, one per page, indexed by CurrentPage.
        /// </summary>
        private List<StaticSpecData> shopCharacterSellInfo = null;
        /// <summary>
        /// Rows of the price table, each keyed by how many characters the player already owns
        /// rather than by character.
        /// </summary>
        private List<StaticSpecData> shopCharacterPriceInfo = null;

        /// <summary>
        /// Set in OnClickBuyButton and read later by BuyCharacterConfirmHandler, so the confirm
        /// dialog buys with the button the player pressed.
        /// </summary>
        private PaymentType paymentType;
        private int goldCost;
        private int gemCost;
        /// <summary>
        /// True while ChangeModel is moving the model slots, so that the recentering it triggers
        /// does not count as another swipe; DisableCenterOnChild clears it.
        /// </summary>
        private bool isSet;
        private UIPanel _prevModelPanel;

        /// <summary>
        /// Code of the character on the current page, -1 until a page has been resolved; buying,
        /// the skin shop and the detail dialog all read it.
        /// </summary>
        private long _currentCharacterCode = -1;
        private int _currentPage = 0;
        /// <summary>
        /// Index of the last page, not the page count: with 5 sell entries it is 4.
        /// </summary>
        private int _maxPage = 1;

        public int CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                if (_currentPage != value)
                {
                    _currentPage = value;
                }
            }
        }

        public int MaxPage
        {
            get
            {
                return _maxPage;
            }
            set
            {
                if (_maxPage != value)
                {
                    _maxPage = value;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            _shopType = ShopPageType.Character;

            // The swipe callbacks must be wired before Start moves the scroll view through the
            // first page.
            centerOnChild.onChangePage = OnChangeCharacter;
            centerOnChild.onCenter = OnSlideModelCallback;
            centerOnChild.onFinished = OnFinishedSlideModel;
        }

        protected override void Start()
        {
            base.Start();
            // Must run before the coroutine, which loops over the sell table this call loads.
            InitCharacterShopPage();

            StartCoroutine(CrtStartCharacterShop());
        }

        public override void Open()
        {
            base.Open();

            CharacterModelSet cms = GamePhaseManager.Instance.GetCharacterModelSet();
            if (cms != null)
            {
                cms.IsCharacterShopPageOpen = true;
            }
        }

        public override void Close()
        {
            base.Close();

            CharacterModelSet cms = GamePhaseManager.Instance.GetCharacterModelSet();
            if (cms != null)
            {
                cms.IsCharacterShopPageOpen = false;
            }
        }

        /// <summary>
        /// Up to its single yield the coroutine runs inside StartCoroutine, so the first page is
        /// shown during Start. If every sold character is owned, CurrentPage stays at 0.
        /// </summary>
        IEnumerator CrtStartCharacterShop()
        {
            for (int i = 0; i < shopCharacterSellInfo.Count; i++)
            {
                SpecShopCharacterSellInfo charSellInfo = shopCharacterSellInfo[i] as SpecShopCharacterSellInfo;
                if (charSellInfo == null)
                    continue;

                SpecCharacterInfo charInfo = CorgiStaticData.Instance.GetData("characterInfo", charSellInfo.sellCharaID) as SpecCharacterInfo;
                if (charInfo == null)
                    continue;

                bool buyCharacter = false;
                foreach (CharacterItem charItem in Player.Instance.CharList)
                {
                    if (charItem.Code == charInfo.Code)
                    {
                        buyCharacter = true;
                        break;
                    }
                }

                if (buyCharacter == false)
                {
                    _currentCharacterCode = charInfo.Code;
                    CurrentPage = i;
                    break;
                }
            }

            ResetPosition();
            SetCurrentCharacter();

            SetModel();

            // Centering is turned back on through Invoke rather than directly, so it runs after
            // this frame's repositioning.
            Invoke("DisableCenterOnChild", 0.0f);

            yield return 0;
        }

        void InitCharacterShopPage()
        {
            // Page 0 and the last page index are set here, so they stay at their defaults when the
            // table is missing.
            shopCharacterSellInfo = CorgiStaticData.Instance.GetData("shopCharacterSellInfo");
            if (shopCharacterSellInfo != null)
            {
                CurrentPage = 0;
                MaxPage = shopCharacterSellInfo.Count - 1;
            }

            shopCharacterPriceInfo = CorgiStaticData.Instance.GetData("shopCharacterPriceInfo");
        }

        /// <summary>
        /// Unity calls OnEnable before Start on the first activation, when the sell table is still
        /// null, so the early return leaves that first display to Start. Later activations redraw
        /// the saved page.
        /// </summary>
        void OnEnable()
        {
            if (shopCharacterSellInfo == null || shopCharacterSellInfo.Count <= CurrentPage)
            {
                return;
            }

            SpecShopCharacterSellInfo charSelInfo = shopCharacterSellInfo[CurrentPage] as SpecShopCharacterSellInfo;
            if (charSelInfo == null)
            {
                return;
            }

            _currentCharacterCode = charSelInfo.sellCharaID;

            SpecCharacterInfo charInfo = CorgiStaticData.Instance.GetData("characterInfo", charSelInfo.sellCharaID) as SpecCharacterInfo;
            if (charInfo == null)
            {
                return;
            }

            ResetPosition();
            SetCurrentCharacter();

            SetModel();

            Invoke("DisableCenterOnChild", 0.0f);
        }

        /// <summary>
        /// Updates the dot indicator and the arrow buttons for CurrentPage, then refreshes the buy
        /// buttons.
        /// </summary>
        public void SetPage()
        {
            if (dotIndicator != null)
            {
                dotIndicator.CurrentPage = CurrentPage;
                dotIndicator.MaxPage = MaxPage + 1; // because MaxPage start with zero
            }

            if (nextPageButton != null && prevPageButton != null)
            {
                // Page 0 is tested first, so with a single page (MaxPage 0) the previous button is
                // off and the next button stays on.
                if (CurrentPage == 0)
                {
                    prevPageButton.isEnabled = false;
                    nextPageButton.isEnabled = true;
                }
                else if (CurrentPage == MaxPage)
                {
                    prevPageButton.isEnabled = true;
                    nextPageButton.isEnabled = false;
                }
                else
                {
                    prevPageButton.isEnabled = true;
                    nextPageButton.isEnabled = true;
                }
            }

            SetBuyButtons();
        }

        /// <summary>
        /// Linear search of the player's character list for _currentCharacterCode. Null entries are
        /// skipped.
        /// </summary>
        bool HasCurrentCharacter()
        {
            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (charItem != null && charItem.Code == _currentCharacterCode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the discount popup unless half the gem price is exactly 100. For example, gemCost
        /// 160 gives 80 - 100 = -20 and the label text ends in "-20%", while gemCost 200 gives 0
        /// and leaves the popup hidden by SetBuyButtons.
        /// </summary>
        private void SetDCPopup(int gemCost) {
            float costPercent = gemCost * 0.5f;
            float num = costPercent - 100;
            if(num != 0)
            {
                DCPopup.SetActive(true);
                UILabel label = DCPopup.transform.FindChild("Text").GetComponent<UILabel>();
                string text = GameDataString.GetString("CostDiscount");
                label.text = text + num.ToString() + "%";
            }
        }

        void SetBuyButtons()
        {
            DCPopup.SetActive(false);
            // The price row is chosen by how many characters the player owns, so each purchase
            // moves to the next row of the price table.
            int charCount = Player.Instance.CharList.Count;
            goldCost = 0;
            gemCost = 0;

            if (goldBuyButton != null && gemBuyButton != null)
            {
                SpecShopCharacterPriceInfo priceInfo = GetShopCharacterPriceInfo(charCount);

                int availablePayment = 0;

                if (priceInfo != null && HasCurrentCharacter() == false)
                {
                    // Gold is offered only when the row has no gem price, so a row with both
                    // prices shows the gem button alone.
                    if (priceInfo.goldPrice > 0 && priceInfo.gemPrice == 0)
                    {
                        goldCost = priceInfo.goldPrice;
                        availablePayment++;
                    }

                    if (priceInfo.gemPrice > 0)
                    {
                        gemCost = priceInfo.gemPrice;
                        SetDCPopup(gemCost);
                        availablePayment++;
                    }
                }

                // No price was taken: the character is owned, or no row matches the owned count.
                // The "already owned" label appears only in the first case.
                if (availablePayment == 0)
                {
                    goldBuyButton.gameObject.SetActive(false);
                    gemBuyButton.gameObject.SetActive(false);

                    if (HasCurrentCharacter() && labelAreadyHasCharText != null)
                    {
                        labelAreadyHasCharText.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (labelAreadyHasCharText != null)
                    {
                        labelAreadyHasCharText.gameObject.SetActive(false);
                    }

                    if (goldCost == 0)
                    {
                        goldBuyButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        goldBuyButton.gameObject.SetActive(true);
                        // Formats with thousands separators, for example 15000 becomes "15,000".
                        goldBuyButton.Label = CorgiString.Format("{0:#,###}", priceInfo.goldPrice);
                    }

                    if (gemCost == 0)
                    {
                        gemBuyButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        gemBuyButton.gameObject.SetActive(true);
                        gemBuyButton.Label = priceInfo.gemPrice.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the sell entry for CurrentPage into character data and refreshes everything
        /// that depends on it. Any missing entry leaves the page as it was.
        /// </summary>
        void SetCurrentCharacter()
        {
            if (shopCharacterSellInfo == null || shopCharacterSellInfo.Count <= CurrentPage)
            {
                return;
            }

            SpecShopCharacterSellInfo charSelInfo = shopCharacterSellInfo[CurrentPage] as SpecShopCharacterSellInfo;
            if (charSelInfo == null)
            {
                return;
            }

            SpecCharacterInfo charInfo = CorgiStaticData.Instance.GetData("characterInfo", charSelInfo.sellCharaID) as SpecCharacterInfo;
            if (charInfo == null)
            {
                	return;
            }

            // This runs before SetPage, so the buy buttons and bonus info check ownership of the
            // new character, not the old one.
            _currentCharacterCode = charInfo.code;

            if (characterPortraitSprite != null)
            {
                characterPortraitSprite.SetCharacterRoleType(charInfo.type, CharacterGrade.Grade_0);
            }

            if (characterNameLabel != null)
            {
                characterNameLabel.text = CharacterItem.GetClassName(charInfo.charType, CharacterGrade.Grade_0);
            }

            SetPage();
            SetCharacterSkillList(charInfo.skillSlots);
            SetCharacterPassiveSkillList(charInfo.characterPassive);	
            SetBonusInfo(); 

            bool isNewSkin = CorgiLogicHelper.CheckSkinAvailable(_currentCharacterCode);
            CheckSkin(isNewSkin);
        }

        void CheckSkin(bool isNewSkin)
        {
            SkinShopNewTag.SetActive(isNewSkin);
        }
        
        /// <summary>
        /// Fills the active-skill slots in order, skipping hidden and passive skills and skills
        /// with no data. Skills beyond the number of slots are dropped.
        /// </summary>
        void SetCharacterSkillList(List<long> charSkills)
        {
            int index = 0;
            foreach (long skillCode in charSkills)
            {
                SpecSkillInfo skillInfo = CorgiStaticData.Instance.GetData("skillInfo", skillCode) as SpecSkillInfo;
                if (skillInfo == null || skillInfo.activateType == ActionActivateType.HIDDEN || skillInfo.activateType == ActionActivateType.Passive)
                    continue;

                if (index < skillSlotList.Count)
                    skillSlotList[index++].SetItem(skillInfo);
            }
        }

        /// <summary>
        /// Places every resolvable skill of the passive list into passiveSkillSlotList in order,
        /// without checking its activate type.
        /// </summary>
        private void SetCharacterPassiveSkillList(List<long> charSkills)
        {
            int index = 0;
            foreach (long skillCode in charSkills)
            {
                SpecSkillInfo skillInfo = CorgiStaticData.Instance.GetData("skillInfo", skillCode) as SpecSkillInfo;
                if (skillInfo == null)
                    continue;

                passiveSkillSlotList[index++].SetItem(skillInfo);
            }
        }

        /// <summary>
        /// The inventory bonus appears only for characters the player does not own. It comes from
        /// the config value, so a value of 10 displays "+10".
        /// </summary>
        void SetBonusInfo()
        {
            if (HasCurrentCharacter())
            {
                if (bonusInfoGo != null)
                {
                    bonusInfoGo.SetActive(false);
                }
            }
            else
            {
                if (bonusInfoGo != null)
                {
                    bonusInfoGo.SetActive(true);
                }

                int bonus = CorgiStaticData.Instance.GetConfig("additionalInventoryByCharacter");

                if (labelBonusInventoryMax != null)
                {
                    labelBonusInventoryMax.text = CorgiString.Format("+{0}", bonus);
                }
            }
        }

        /// <summary>
        /// Joins four localized strings, keyed by the character code and indices 0 to 3. Because i
        /// - 1 is never 4 or more, every string, including the last, is followed by a newline.
        /// </summary>
        public string GetCharacterPassiveDesc(SpecCharacterInfo charInfo)
        {
            string description = string.Empty;

            for (int i = 0; i < 4; ++i)
            {
                string passiveDesc = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "passive", charInfo.Code, i);
                description += (passiveDesc + (i - 1 >= 4 ? string.Empty : "\n"));
            }

            return description;
        }

        /// <summary>
        /// Returns the first price row whose count equals the owned character count, or null if
        /// there is no table or no row matches.
        /// </summary>
        SpecShopCharacterPriceInfo GetShopCharacterPriceInfo(int characterCount)
        {
            if (shopCharacterPriceInfo == null)
            {
                return null;
            }

            foreach (StaticSpecData spec in shopCharacterPriceInfo)
            {
                SpecShopCharacterPriceInfo priceInfo = spec as SpecShopCharacterPriceInfo;
                if (priceInfo != null && priceInfo.count == characterCount)
                {
                    return priceInfo;
                }
            }

            return null;
        }

        public void OnClickSkilShopButton()
        {
            SkinShopPanel dialog = GamePhaseManager.Instance.GetSkinShopDialog();
            if (dialog != null)
            {
                dialog.Active = true;
                dialog.Open();
                // The dialog is opened before the character is set, and it opens on the character
                // currently shown.
                dialog.StartWithCharacterCode(_currentCharacterCode);
            }
        }

        public void OnClickDetailButton()
        {
            SpecCharacterInfo charInfo = CorgiStaticData.Instance.GetData("characterInfo", _currentCharacterCode) as SpecCharacterInfo;
            if (charInfo == null)
            {
                return;
            }

            CharacterInfoDialog dialog = GamePhaseManager.Instance.GetCharacterInfoDialog();
            if (dialog != null)
            {
                dialog.Active = true;
                // Shows the character at its spec level and at Grade_End.
                dialog.SetCharacterInfo(charInfo, charInfo.level, CharacterGrade.Grade_End);
                dialog.Open();
            }
        }
    
        public void OnClickPrevPageButton()
        {
            // The arrow buttons clamp at both ends, while swipes in OnSlideModelCallback wrap
            // around.
            CurrentPage = Math.Max(CurrentPage - 1, 0);
            SetCurrentCharacter();
            SetModel();
            Invoke("DisableCenterOnChild", 0.0f);
        }
        
        public void OnClickNextPageButton()
        {
            CurrentPage = Math.Min(CurrentPage + 1, MaxPage);
            SetCurrentCharacter();
            SetModel();
            Invoke("DisableCenterOnChild", 0.0f);
        }

        public void OnClickBuyButton(int buttonId)
        {
            SpecCharacterInfo charInfo = CorgiStaticData.Instance.GetData("characterInfo", _currentCharacterCode) as SpecCharacterInfo;
            if (charInfo == null)
            {
                return;
            }

            // Button id 0 means gems, and any other id means gold.
            paymentType = buttonId == 0 ? PaymentType.Gem : PaymentType.Gold;

            // During a forced tutorial step, a gold purchase goes straight to the request with no
            // confirmation.
            if (paymentType == PaymentType.Gold && TutorialManager.Instance.IsForceProgressing)
            {
                BuyCharacterConfirmHandler(DialogAnswerType.Yes);
                return;
            }

            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (dialog != null)
            {
                string dialogText = string.Empty;

                if (paymentType == PaymentType.Gold)
                {
                    dialogText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseGoldBuyChar"), goldCost, charInfo.Name);
                }
                else if (paymentType == PaymentType.Gem)
                {
                    dialogText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseGemBuyChar"), gemCost, charInfo.Name);
                }

                // The prices shown come from goldCost and gemCost, which SetBuyButtons last
                // stored.
                dialog.ShowDialog(dialogText, DialogType.YesNo, BuyCharacterConfirmHandler, true);
            }
        }

        void BuyCharacterConfirmHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.Yes)
            {
                RequestBuyCharacter(_currentCharacterCode.ToString(), paymentType);
            }
        }

        /// <summary>
        /// The cover blocks input until OnBuyCharacterCallback hides it, whether the request
        /// succeeded or failed.
        /// </summary>
        public void RequestBuyCharacter(string characterCode, PaymentType payment)
        {
            CorgiClient client = CorgiClient.Instance;

            client.Request(new ShopBuyCharacter(characterCode, payment, OnBuyCharacterCallback));

            GamePhaseManager.Instance.ShowCover(true);
        }

        public void OnBuyCharacterCallback(CorgiRequest req)
        {
            // Hides the cover first, so an early return cannot leave input blocked.
            GamePhaseManager.Instance.ShowCover(false);

            ShopBuyCharacter shopBuyCharacter = req as ShopBuyCharacter;
            if (shopBuyCharacter != null)
            {
                if (TutorialManager.Instance.IsForceProgressing == false)
                {
                    Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                    if (dialog != null)
                    {
                        string dialogText = req.IsOk ? GameDataString.GetString("DialogTextSucceedToBuyCharacter") : GameDataString.GetString("DialogTextErrorBuyCharacter");
                        dialog.ShowDialog(dialogText, DialogType.OKOnly, null, true);
                    }
                }

                // Redraws the current page so the buy buttons and bonus info reflect the new
                // ownership.
                SetCurrentCharacter();

                SoundHelper.PlayCharacterVoice(shopBuyCharacter.Character.Code, CharacterVoiceType.UNLOCK);
            }
        }

        private void OnChangeCharacter(GameObject centeredObject, Transform closet)
        {
        }

        /// <summary>
        /// The centered object's UIDataString index gives the swipe direction: -1 for the previous
        /// slot, 1 for the next, and 0 for the middle slot, which needs no change.
        /// </summary>
        private void OnSlideModelCallback(GameObject centeredObject)
        {
            if (isSet)
                return;

            if (centeredObject == null)
                return;

            int index = centeredObject.GetComponent<UIDataString>().index;

            if (index == -1)
            {
                // Wraps around, so swiping back from page 0 goes to MaxPage, and swiping forward
                // from MaxPage goes to 0.
                CurrentPage = CurrentPage - 1;

                if (CurrentPage < 0)
                {
                    CurrentPage = MaxPage;
                }
            }
            else if (index == 1)
            {
                CurrentPage = CurrentPage + 1;

                if (CurrentPage > MaxPage)
                {
                    CurrentPage = 0;
                }
            }
            else if (index == 0)
            {
                return;
            }

            // The direction is passed on to RePosition. An index outside -1 to 1 still reaches
            // this call without changing the page.
            ChangeModel(index);
        }

        /// <summary>
        /// Centering is off while the models are moved, so the move does not fire
        /// OnSlideModelCallback again. isSet also stays true until DisableCenterOnChild runs.
        /// </summary>
        private void ChangeModel(int direction)
        {
            ResetPosition();

            if (centerOnChild != null)
            {
                centerOnChild.enabled = false;
            }

            SetModel();
            isSet = true;
            RePosition(direction);
            SetCurrentCharacter();

            Invoke("DisableCenterOnChild", 0.0f);
        }

        /// <summary>
        /// Re-enables centering and recenters on the middle model. Every page change ends here,
        /// which also clears isSet.
        /// </summary>
        void DisableCenterOnChild()
        {
            if (centerOnChild != null)
            {
                centerOnChild.enabled = true;
                centerOnChild.CenterOn(centerModel.transform);
                isSet = false;
            }
        }

        /// <summary>
        /// Picks the model from the sell entry at CurrentPage. The class mark instead uses
        /// _currentCharacterCode, which SetCurrentCharacter updates.
        /// </summary>
        public void SetModel()
        {
            if (centerModel != null)
            {
                SpecShopCharacterSellInfo charSelInfo = shopCharacterSellInfo[CurrentPage] as SpecShopCharacterSellInfo;
                if (charSelInfo == null)
                {
                    return;
                }

                long sellCharCode = charSelInfo.sellCharaID;

                SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(sellCharCode);
                if (modelInfo != null)
                {
                    centerModel.ModelName = modelInfo.model;
                }
            }

            if (classMark != null)
            {
                classMark.SetClassMark(_currentCharacterCode, 4.0f);
            }
        }

        /// <summary>
        /// Horizontal spacing between the previous, center and next model slots.
        /// </summary>
        float width = 400;

        /// <summary>
        /// Shifts all three slots by one spacing in the swipe direction. With direction 1, the
        /// center moves to 400, the previous slot to 0 and the next slot to 800, and the scroll
        /// view returns to its origin.
        /// </summary>
        void RePosition(int idx)
        {
            float pos = idx * width;
            centerModel.transform.localPosition = new Vector3(0 + pos, 0f, 0);
            preModel.transform.localPosition = new Vector3(-width + pos, 0, 0);
            nextModel.transform.localPosition = new Vector3(width + pos, 0, 0);
            scrollView.transform.localPosition = Vector3.zero;
            scrollView.clipOffset = Vector2.zero;
        }

        /// <summary>
        /// Puts the slots back at -400, 0 and 400 and clears the scroll offset.
        /// </summary>
        void ResetPosition()
        {
            centerModel.transform.localPosition = Vector3.zero;
            preModel.transform.localPosition = new Vector3(-width, 0, 0);
            nextModel.transform.localPosition = new Vector3(width, 0, 0);
            scrollView.transform.localPosition = Vector3.zero;
            scrollView.clipOffset = Vector2.zero;
        }

        void OnFinishedSlideModel()
        {
        }
    }
}
