/*
 * Runs a gacha shop screen where the player spends friend points or gems on a random skill,
 * equipment or relic draw, then sees a grade-dependent effect and the drawn item. A click stores
 * the payment type, item type and button id in fields, checks friend points, may ask for
 * confirmation, and sends a ShopGatcha request. The request callback starts the ShowEffectGacha
 * coroutine, which caches the first returned item and spawns an effect prefab whose animation
 * callbacks show a preview and then the result tooltip. That tooltip's one-more and OK buttons
 * either re-enter the click path with isOneMoreDraw set or reset the draw state. Alongside this,
 * Open refreshes the banner slots at most once per configured interval, a repeating invoke keeps
 * the friend-point label current, and SetOperationEvent fills the event tags.
 */
using UnityEngine;
using System.Collections;
using Corgi.Protocol;
using Corgi.GameLogic;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class GachaShopPage : ShopPage
	{
        /// <summary>
        /// The order matters: ShowEffectGacha casts the chosen value to int and uses it as an index
        /// into prefabEffectGachaList, so that list needs six prefabs in this order, with three
        /// friend-point grades followed by three gem grades.
        /// </summary>
        public enum GachaFxType : int { eNormalGrade1, eNormalGrade2, eNormalGrade3, eSpecialGrade1, eSpecialGrade2, eSpecialGrade3, }

        /// <summary>
        /// Friend-point draw buttons; Start sets each button's required amount and label text from
        /// its shop gacha price key.
        /// </summary>
        [SerializeField]
        private ResourceButton FPSkillButton;
        [SerializeField]
        private ResourceButton FPEquipButton;
        [SerializeField]
        private ResourceButton FPRelicButton;

        /// <summary>
        /// Gem draw buttons, set up in Start in the same way as the friend-point buttons.
        /// </summary>
        [SerializeField]
        private ResourceButton GemSkillButton;
        [SerializeField]
        private ResourceButton GemEquipButton;
        [SerializeField]
        private ResourceButton GemRelicButton;

        /// <summary>
        /// Rewritten by UpdateFriendPoint on a half-second timer, and only when the player's friend
        /// points have changed.
        /// </summary>
        public UILabel labelFriendPoint;
        /// <summary>
        /// Effect prefabs indexed by GachaFxType, so each element's position in the list decides
        /// which grade and payment type it plays for.
        /// </summary>
        public List<GameObject> prefabEffectGachaList;
		/// <summary>
		/// Hidden in Awake, shown with the drawn item by OnShowResultItemPreview, and hidden again
		/// by ShowGachaResultItem.
		/// </summary>
		public InventorySlot gachaResultSlot;
		/// <summary>
		/// Active only while a draw effect plays; ShowGachaResultItem deactivates it and puts
		/// TimeScale back to 1 at the same time.
		/// </summary>
		public GameObject skipHitboxGo;

		public UILabel labelShopLevel;
		public UIGrid gridSkillOpEvent;
		public UIGrid gridEquipOpEvent;
		public UIGrid gridRelicOpEvent;
        /// <summary>
        /// Pools of event tags; SetOperationEvent treats an inactive tag as free, so the size of
        /// each list caps how many events of that category can appear.
        /// </summary>
        public List<OperationEventTag> skillOpEventTagList = new List<OperationEventTag>();
        public List<OperationEventTag> equipOpEventTagList = new List<OperationEventTag>();
        public List<OperationEventTag> relicOpEventTagList = new List<OperationEventTag>();

		public InventorySlot slotEquip;
		public InventorySlot slotSkill;
        public InventorySlot slotRelic;

        public UILabel labelGachaEquipDesc;
        public UILabel labelGachaSkillDesc;
        public UILabel labelGachaRelicDesc;

		public GameObject labelGachaEquipNew;
		public GameObject labelGachaSkillNew;
        public GameObject labelGachaRelicNew;

        public GachaItemInfoDialog dialogGachaEquipInfo;
        public GachaItemInfoDialog dialogGachaSkillInfo;
        public GachaItemInfoDialog dialogGachaRelicInfo;

        /// <summary>
        /// Button id (0 to 5) of the current draw, or -1 when no draw is running; the one-more
        /// button replays this id.
        /// </summary>
        private int lastPlayGachaType = -1;
		/// <summary>
		/// Set by ShowEffectGacha and read later by the preview and result callbacks, so it holds
		/// the item from the most recent draw.
		/// </summary>
		private IInventoryItem cachedResultItem;

        /// <summary>
        /// True from a one-more click until OK; while set, the confirmation dialog and the effect
        /// are skipped, and the value goes out with the request as its continue flag.
        /// </summary>
        private bool isOneMoreDraw = false;

        /// <summary>
        /// Written by OnClickGachaButton, then read by the confirmation handler and by the one-more
        /// cost check in ShowGachaResultItem.
        /// </summary>
        private string _itemType = string.Empty;

        private PaymentType _paymentType;

        /// <summary>
        /// Last friend-point value written to the label; starting at -1 means the first
        /// UpdateFriendPoint call writes the label unless Player.Fp is also -1.
        /// </summary>
        private int _fp = -1;

        /// <summary>
        /// Time of the last banner refresh. Example: with shopRefreshSec 60, an Open at 30 s skips
        /// the refresh, one at 75 s runs it, and later Opens wait until after 135 s.
        /// </summary>
        private float _shopRefreshCheckSec = 0.0f;

        /// <summary>
        /// Puts every piece of draw, event and banner UI in its hidden or closed state before the
        /// page is used, and marks the page as the gacha shop.
        /// </summary>
        protected override void Awake()
		{
			base.Awake ();

			if (gachaResultSlot != null)
			{
				gachaResultSlot.gameObject.SetActive (false);
			}
			
			if (skipHitboxGo != null)
			{
				skipHitboxGo.SetActive (false);
			}

            foreach (var offset in skillOpEventTagList)
			{
				offset.gameObject.SetActive(false);
			}
            foreach (var offset in equipOpEventTagList)
			{
				offset.gameObject.SetActive(false);
			}
            foreach (var offset in relicOpEventTagList)
            {
                offset.gameObject.SetActive(false);
            }

			if (labelGachaEquipNew != null)
			{
				labelGachaEquipNew.SetActive(false);
			}
			if (labelGachaSkillNew != null)
			{
				labelGachaSkillNew.SetActive(false);
			}
            if (labelGachaRelicNew != null)
            {
                labelGachaRelicNew.SetActive(false);
            }

            if (null != dialogGachaEquipInfo)
            {
                dialogGachaEquipInfo.Close();
            }
            if (null != dialogGachaSkillInfo)
            {
                dialogGachaSkillInfo.Close();
            }
            if (null != dialogGachaRelicInfo)
            {
                dialogGachaRelicInfo.Close();
            }

            if (null != slotSkill)
            {
                // Only the skill and relic slots show a tooltip when pressed; the equipment slot
                // gets no press handler here.
                slotSkill.onPressingSlot += new InventorySlot.ClickSkillBookSlotCallback(OnPressingSlot);
            }

            if (null != slotRelic)
            {
                slotRelic.onPressingSlot += new InventorySlot.ClickSkillBookSlotCallback(OnPressingSlot);
            }

            _shopType = ShopPageType.Gacha;
		}

		/// <summary>
		/// Takes each button's required amount and label text from the same price key, so the
		/// displayed price and the enforced amount match.
		/// </summary>
		protected override void Start()
		{
			base.Start ();

            if (FPSkillButton != null && FPSkillButton.ResourceButtonLabel != null)
            {
                FPSkillButton.ResourceButtonLabel.RequiredResource = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointSkillCost");
                FPSkillButton.ResourceButtonLabel.LatterText = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointSkillCost").ToString();
            }

            if (FPEquipButton != null && FPEquipButton.ResourceButtonLabel != null)
            {
                FPEquipButton.ResourceButtonLabel.RequiredResource = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointEquipCost");
                FPEquipButton.ResourceButtonLabel.LatterText = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointEquipCost").ToString();
            }

            if (FPRelicButton != null && FPRelicButton.ResourceButtonLabel != null)
            {
                FPRelicButton.ResourceButtonLabel.RequiredResource = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointRelicCost");
                FPRelicButton.ResourceButtonLabel.LatterText = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointRelicCost").ToString();
            }

            if (GemSkillButton != null && GemSkillButton.ResourceButtonLabel != null)
            {
                GemSkillButton.ResourceButtonLabel.RequiredResource = CorgiStaticData.Instance.GetShopGachaPrice("shopGemSkillCost");
                GemSkillButton.ResourceButtonLabel.LatterText = CorgiStaticData.Instance.GetShopGachaPrice("shopGemSkillCost").ToString();
            }

            if (GemEquipButton != null && GemEquipButton.ResourceButtonLabel != null)
            {
                GemEquipButton.ResourceButtonLabel.RequiredResource = CorgiStaticData.Instance.GetShopGachaPrice("shopGemEquipCost");
                GemEquipButton.ResourceButtonLabel.LatterText = CorgiStaticData.Instance.GetShopGachaPrice("shopGemEquipCost").ToString();
            }

            if (GemRelicButton != null && GemRelicButton.ResourceButtonLabel != null)
            {
                GemRelicButton.ResourceButtonLabel.RequiredResource = CorgiStaticData.Instance.GetShopGachaPrice("shopGemRelicCost");
                GemRelicButton.ResourceButtonLabel.LatterText = CorgiStaticData.Instance.GetShopGachaPrice("shopGemRelicCost").ToString();
            }


            // Cancelling first leaves only one repeating UpdateFriendPoint timer, even if Start
            // runs with an earlier one still scheduled.
            CancelInvoke("UpdateFriendPoint");
			InvokeRepeating("UpdateFriendPoint", 0f, 0.5f);

            // A zero-delay Invoke runs SetOperationEvent on a later frame rather than during
            // Start.
            Invoke("SetOperationEvent", 0f);
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps exactly one handler while the page
        /// is enabled, so a hidden page does not open the mileage dialog.
        /// </summary>
        void OnEnable()
        {
            Player.Instance.TrinketMileageMaxEvent += OnTrinketMileageMaxDelegate;
        }

        void OnDisable()
        {
            Player.Instance.TrinketMileageMaxEvent -= OnTrinketMileageMaxDelegate;
        }

        /// <summary>
        /// Opens the mileage accomplishment dialog first and then gives it the item code; nothing
        /// happens if the dialog cannot be found.
        /// </summary>
        private void OnTrinketMileageMaxDelegate(long itemCode)
        {
            var dialog = GamePhaseManager.Instance.GetMileageAccomplishDialog();
            if (null != dialog)
            {
                dialog.Open();
                dialog.SetItem(itemCode);
            }
        }

        /// <summary>
        /// Every Open rebuilds the event tags and the level text; the banner slots refresh only
        /// when the interval in shopRefreshSec has passed since the last refresh.
        /// </summary>
        public override void Open ()
		{
			base.Open();

            Invoke("SetOperationEvent", 0f);

            float shopRefreshSec = CorgiStaticData.Instance.GetConfig("shopRefreshSec");
            if( Time.realtimeSinceStartup - _shopRefreshCheckSec > shopRefreshSec)
            {
                _shopRefreshCheckSec = Time.realtimeSinceStartup;

                if (null != slotEquip)
                {
                    var equipGachaLevel = Player.Instance.equipGachaLevel;
                    // The equipment slot shows a random spec item for the player's current equip
                    // gacha level; the skill and relic slots are filled later, in
                    // OnUpdateBannerCallback.
                    var specEquipInfo = CorgiLogicHelper.GetRandomGachaSpecEquipInfo(equipGachaLevel);
                    slotEquip.SetItem(specEquipInfo);
                }

                var imageBannerStr = Player.Instance.GetBannerIds();

                // The banner request runs asynchronously, so the skill and relic slots keep their
                // previous items until its callback arrives.
                CorgiClient.Instance.Request(new ShopUpdateBannerer(imageBannerStr, OnUpdateBannerCallback));

                UnityEngine.Debug.Log("Check");
            }

            // The equipment description key is built from the level, so level 3 reads
            // "gacha_EquipBanner_3"; the skill and relic descriptions may be replaced later by
            // banner messages.
            var gachaLevel = Player.Instance.equipGachaLevel;
		    if (null != labelShopLevel)
		    {
				labelShopLevel.text = gachaLevel.ToString();
		    }

			if (null != labelGachaEquipDesc)
			{
				labelGachaEquipDesc.text = GameDataString.GetString("gacha_EquipBanner_" + gachaLevel);
			}

            if (null != labelGachaSkillDesc)
            {
                labelGachaSkillDesc.text = GameDataString.GetString("gacha_SkillBanner");
            }

            if (null != labelGachaRelicDesc)
            {
                labelGachaRelicDesc.text = GameDataString.GetString("gacha_RelicBanner");
            }
        }

        /// <summary>
        /// If the request fails, all slots and labels stay as they are. Otherwise the skill and
        /// relic slots each take a random code from the banner's targetData, or from a config list
        /// when the banner has no targets.
        /// </summary>
        void OnUpdateBannerCallback(global::CorgiRequest req)
        {
            if (!req.IsOk)
            {
                return;
            }

            var skillBanner = Player.Instance.GetBannerInfo("gachaSkill");

            if (skillBanner!= null && skillBanner.targetData != null && skillBanner.targetData.Count > 0)
            {
                // Picks one skill code from the banner's target list by a random index.
                var randomIdx = CorgiRandom.Range(0, skillBanner.targetData.Count - 1);
                var randomSKillCode = skillBanner.targetData[randomIdx];

                if (null != slotSkill)
                {
                    SkillItem tempitem = new SkillItem();

                    // If Load fails, the slot keeps whatever item it showed before.
                    if (tempitem.Load(randomSKillCode))
                    {
                        slotSkill.SetItem(tempitem);
                    }
                }
            }
            else
            {
                // Fallback used when the server banner is missing or has no targets; if the config
                // array is also null, the skill slot is left unchanged.
                var skillConfig = CorgiStaticData.Instance.GetConfigArray("skillBannerList");
                if (skillConfig != null)
                {
                    var randomIdx = CorgiRandom.Range(0, skillConfig.Length - 1);
                    var randomSKillCode = skillConfig[randomIdx];
                    

                    if (null != slotSkill)
                    {
                        SkillItem tempitem = new SkillItem();

                        if (tempitem.Load(randomSKillCode))
                        {
                            slotSkill.SetItem(tempitem);
                        }
                    }
                }
            }

            // Replaces the default text set in Open only when the banner carries a message.
            if (null != labelGachaSkillDesc && skillBanner != null && skillBanner.multiMsg != null)
            {
                labelGachaSkillDesc.text = skillBanner.multiMsg.message;
            }

            var relicBanner = Player.Instance.GetBannerInfo("gachaRelic");

            // Same flow as the skill banner, using RelicItem and the relicBannerList config as the
            // fallback.
            if (relicBanner != null && relicBanner.targetData != null && relicBanner.targetData.Count > 0)
            {
                var randomIdx = CorgiRandom.Range(0, relicBanner.targetData.Count - 1);
                var randomSKillCode = relicBanner.targetData[randomIdx];
                
                if (null != slotRelic)
                {
                    RelicItem tempitem = new RelicItem();

                    if (tempitem.Load(randomSKillCode))
                    {
                        slotRelic.SetItem(tempitem);
                    }
                }
            }
            else
            {
                var relicConfig = CorgiStaticData.Instance.GetConfigArray("relicBannerList");
                if (relicConfig != null)
                {
                    var randomIdx = CorgiRandom.Range(0, relicConfig.Length - 1);
                    var randomSKillCode = relicConfig[randomIdx];


                    if (null != slotRelic)
                    {
                        RelicItem tempitem = new RelicItem();

                        if (tempitem.Load(randomSKillCode))
                        {
                            slotRelic.SetItem(tempitem);
                        }
                    }
                }
            }

            if (null != labelGachaRelicDesc && relicBanner != null && relicBanner.multiMsg != null)
            {
                labelGachaRelicDesc.text = relicBanner.multiMsg.message;
            }
        }

        /// <summary>
        /// Opens the item tooltip for the pressed slot's item, but only when the tooltip is not
        /// already open, so holding a slot does not reopen it.
        /// </summary>
        public void OnPressingSlot(InventorySlot slot)
        {
            ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
            if (itemTooltip == null)
            {
                return;
            }

            if (itemTooltip != null && false == itemTooltip.IsOpen)
            {
                itemTooltip.Active = true;

                itemTooltip.Clear();
                itemTooltip.SetTooltip(slot.InventoryItem);
                itemTooltip.Open();
            }
        }

        /// <summary>
        /// Returns early when the value is unchanged, so the half-second timer does not rewrite the
        /// label every tick.
        /// </summary>
        void UpdateFriendPoint()
        {
            if (null == labelFriendPoint)
            {
                return;
            }

            if(_fp == Player.Instance.Fp)
            {
                return;
            }

            _fp = Player.Instance.Fp;

            labelFriendPoint.text = CorgiString.Format("{0}", _fp);
        }

		/// <summary>
		/// All tags are reset first, so events that have ended lose their tags. Each available
		/// event then takes the first inactive tag; events beyond the pool size find none and are
		/// not shown. Example: 3 equip events and 2 tags show the first two.
		/// </summary>
		void SetOperationEvent()
		{
			foreach (var event_tag in equipOpEventTagList)
			{//컨텐츠가 설정안된 태그는 비활성화
				event_tag.gameObject.SetActive (false);
			}
            foreach (var event_tag in skillOpEventTagList)
            {//컨텐츠가 설정안된 태그는 비활성화
                event_tag.gameObject.SetActive(false);
            }
            foreach (var event_tag in relicOpEventTagList)
            {//컨텐츠가 설정안된 태그는 비활성화
                event_tag.gameObject.SetActive(false);
            }

			// Each matching event fills one tag, and the grid is repositioned after each placement
			// so the active tags stay laid out.
			var equip_event = OperationEventManager.Instance.GetAvailableEventList (OperationEventType.ShopGemEquip);
			foreach (var event_data in equip_event)
			{
				foreach (var event_tag in equipOpEventTagList)
				{
					if(event_tag.gameObject.activeSelf)
					{
						continue;
					}
		
					event_tag.gameObject.SetActive(true);
					event_tag.SetEventTag(event_data);
					gridEquipOpEvent.Reposition ();
					break;
				}  
			}
            

			var skill_event = OperationEventManager.Instance.GetAvailableEventList (OperationEventType.ShopGemSkill);
			foreach (var event_data in skill_event)
			{
				foreach (var event_tag in skillOpEventTagList)
				{
					if(event_tag.gameObject.activeSelf)
					{
						continue;
					}
		
					event_tag.gameObject.SetActive(true);
					event_tag.SetEventTag(event_data);
					gridSkillOpEvent.Reposition ();
					break;
				}
			}

            var relic_event = OperationEventManager.Instance.GetAvailableEventList(OperationEventType.ShopGemRelic);
            foreach (var event_data in relic_event)
            {
                foreach (var event_tag in relicOpEventTagList)
                {
                    if (event_tag.gameObject.activeSelf)
                    {
                        continue;
                    }

                    event_tag.gameObject.SetActive(true);
                    event_tag.SetEventTag(event_data);
                    gridSkillOpEvent.Reposition();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns only friend-point prices; any gem combination gives -1. The keys "skill", "item"
        /// and "relic" match the strings OnClickGachaButton sets for buttons 0 to 2.
        /// </summary>
        private int GetGachaCost(PaymentType payType, string _itemType)
        {
            if (payType == PaymentType.Fp && _itemType == "skill")
            {
                return CorgiStaticData.Instance.GetShopGachaPrice("shopFPointSkillCost");
            }
            else if (payType == PaymentType.Fp && _itemType == "item")
            {
                return CorgiStaticData.Instance.GetShopGachaPrice("shopFPointEquipCost");
            }
            else if (payType == PaymentType.Fp && _itemType == "relic")
            {
                return CorgiStaticData.Instance.GetShopGachaPrice("shopFPointRelicCost");
            }
            else
            {
                return -1;
            }
        }

#region Gacha Tap Event
        /// <summary>
        /// Ids 0 to 2 are friend-point draws and 3 to 5 are gem draws, each for skill, equipment
        /// and relic in that order. Any other id keeps the defaults: friend points, an empty item
        /// type and price 0.
        /// </summary>
        public void OnClickGachaButton(int buttonId)
		{
			lastPlayGachaType = buttonId;

            // The defaults are reset on every click, so values from a previous draw never carry
            // over into an unknown button id.
            _paymentType = PaymentType.Fp;
            _itemType = string.Empty;

            int gachaPrice = 0;

            if (buttonId == 0) 
			{
                //FP뽑기
				_paymentType = PaymentType.Fp;
				_itemType = "skill";
                gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointSkillCost");
			} 
			else if (buttonId == 1) 
			{
                //FP뽑기
				_paymentType= PaymentType.Fp;
				_itemType = "item";
                gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointEquipCost");
			} 
            else if (buttonId == 2)
            {
                //FP뽑기
                _paymentType  = PaymentType.Fp;
                _itemType = "relic";
                gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopFPointRelicCost");
            }
            else if (buttonId == 3) 
			{
                //Gem뽑기
				_paymentType = PaymentType.Gem;
				_itemType = "skill";
                gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopGemSkillCost");
			} 
			else if (buttonId == 4) 
			{
				//Gem뽑기
				_paymentType  = PaymentType.Gem;
				_itemType = "equip";
                gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopGemEquipCost");
			} 
			else if (buttonId == 5) 
			{
				//Gem뽑기
				_paymentType  = PaymentType.Gem;
				_itemType = "relic";
                gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopGemRelicCost");
			}
            
            // Only friend points are checked here; a gem draw goes on to the request without a
            // local balance check.
            if (_paymentType == PaymentType.Fp && gachaPrice > Player.Instance.Fp)
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextNotEnoughFp"), DialogType.OKOnly, null, true);
                }
                return;
            }

            
            // A one-more draw or a forced tutorial step sends the request straight away. Otherwise
            // the request waits for the Yes answer.
            if (isOneMoreDraw == false && !TutorialManager.Instance.IsForceProgressing)
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
				if (dialog != null)
				{
					string confirmText = string.Empty;
					if (_paymentType == PaymentType.Gem)
					{
						confirmText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseGemGacha"), gachaPrice);
					}
					else if (_paymentType == PaymentType.Fp)
					{
						confirmText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseFpGacha"), gachaPrice);
					}

					// The handler reads _paymentType and _itemType when the answer comes, so it
					// uses the values stored by this click.
					dialog.ShowDialog(confirmText, DialogType.YesNo, GachaConfirmDialogHandler, true);
					dialog.Title = GameDataString.GetString("Gacha");
				}
			}
			else
			{
				RequestGachaItem(_paymentType, _itemType, isOneMoreDraw);
			}
		}

		void GachaConfirmDialogHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.Yes)
			{
				RequestGachaItem(_paymentType, _itemType, isOneMoreDraw);
			}
		}

		/// <summary>
		/// Shows the cover right after sending; OnGachaItemCallback hides it on failure, and
		/// ShowGachaResultItem hides it after a success.
		/// </summary>
		public void RequestGachaItem(PaymentType payment, string _itemType, bool isContinue)
		{
			CorgiClient client = Singleton<CorgiClient>.Instance;
			client.Request(new ShopGatcha(payment, _itemType, isContinue, OnGachaItemCallback));

            GamePhaseManager.Instance.ShowCover(true);
        }

		/// <summary>
		/// Starts the coroutine by its string name, which is what lets
		/// StopCoroutine("ShowEffectGacha") target it later.
		/// </summary>
		public void OnGachaItemCallback(CorgiRequest req)
		{
			if (!req.IsOk)
			{
                GamePhaseManager.Instance.ShowCover(false);
				return;
			}

			StartCoroutine("ShowEffectGacha", req);

		}

		/// <summary>
		/// Looks for the drawn item, picks an effect prefab from the payment type and item grade,
		/// and spawns it. The rest of the sequence is driven by the effect's animation callbacks.
		/// </summary>
		IEnumerator ShowEffectGacha(CorgiRequest req)
		{
            if (false == req.IsOk)
            {
                Dialog di = GamePhaseManager.Instance.GetDialogUI();
                if (di != null)
                {
                    di.ShowDialog(GameDataString.GetString("DialogTextErrorGacha"), DialogType.OKOnly, null, true);
                }

                GamePhaseManager.Instance.ShowCover(false);
                yield return null;
            }


            // Enables the skip hitbox on the UI layer for the length of the effect, so it can
            // receive the press and release that change the playback speed.
            if (skipHitboxGo != null)
			{
				skipHitboxGo.SetActive(true);
				skipHitboxGo.layer = (int)CorgiLayer.UILayer;
			}

            GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);

            ShopGatcha shopGatchaRequset = req as ShopGatcha;

			IInventoryItem resultItem = null;

			// Looks for the drawn item in this order: added items, updated items, added relics,
			// then updated relics. The first non-null entry wins.
			if (shopGatchaRequset != null)
			{
                var itemChanges = shopGatchaRequset.ItemChanges;
                
                foreach (var item in itemChanges.AddItems)
				{
                    if (item != null)
					{
						resultItem = item;
						break;
					}
				}

                if (resultItem == null)
                {
                    foreach (var item in itemChanges.UpdateItems)
                    {
                        if (item != null)
                        {
                            resultItem = item;
                            break;
                        }
                    }
                }

                if (resultItem == null)
                {
                    foreach (var item in itemChanges.AddRelics)
                    {
                        if (item != null)
                        {
                            resultItem = item;
                            break;
                        }
                    }
                }

                if (resultItem == null)
                {

                    foreach (var item in itemChanges.UpdateRelics)
                    {
                        if (item != null)
                        {
                            resultItem = item;
                            break;
                        }
                    }
                }

                // Refreshes the label now instead of waiting for the next half-second tick.
                UpdateFriendPoint();
            }

            cachedResultItem = resultItem;

			// On a repeat draw the result opens straight away with no effect, and the coroutine is
			// stopped by the name it was started with.
			if (isOneMoreDraw)
			{
				ShowGachaResultItem();
				StopCoroutine("ShowEffectGacha");
				yield return null;
			}

			PaymentType pay = shopGatchaRequset.cachedPayment;
			string _itemType = shopGatchaRequset.cachedItemType;

			// Stays eNormalGrade1 when there is no item, no spec info, or a grade outside 1 to 3.
			// Example: a gem payment with grade 2 gives eSpecialGrade2, which is index 4.
			GachaFxType fxType = GachaFxType.eNormalGrade1;

			if (resultItem != null)
			{
				SpecShopGachaItemInfo gachaResultInfo = CorgiLogicHelper.GetGachaResultItemInfo(pay, _itemType, resultItem.Code);
                if(gachaResultInfo == null)
                {
                    UnityEngine.Debug.LogError("gachaResultInfo == null : " + resultItem.Code);
                }
				else if (pay == PaymentType.Fp && gachaResultInfo.itemGrade == 1)
				{
					fxType = GachaFxType.eNormalGrade1;
				}
				else if (pay == PaymentType.Fp && gachaResultInfo.itemGrade == 2)
				{
					fxType = GachaFxType.eNormalGrade2;
				}
				else if (pay == PaymentType.Fp && gachaResultInfo.itemGrade == 3)
				{
					fxType = GachaFxType.eNormalGrade3;
				}
				else if (pay == PaymentType.Gem && gachaResultInfo.itemGrade == 1)
				{
					fxType = GachaFxType.eSpecialGrade1;
				}
				else if (pay == PaymentType.Gem && gachaResultInfo.itemGrade == 2)
				{
					fxType = GachaFxType.eSpecialGrade2;
				}
				else if (pay == PaymentType.Gem && gachaResultInfo.itemGrade == 3)
				{
					fxType = GachaFxType.eSpecialGrade3;
				}
			}

			GameObject prefabFxGo = prefabEffectGachaList[(int)(fxType)];
            
            SoundHelper.PlayUISound("sound_ui_shop_gacha");

            GameObject effectGo = Instantiate(prefabFxGo) as GameObject;

            // The new effect sits at x = 5000 for one frame while its callbacks are attached, and
            // is then put back at the prefab's own local position.
            Vector3 savePos = effectGo.transform.localPosition;
            effectGo.transform.localPosition = new Vector3(5000f, 0f, 0f);

		    // The animation drives the rest of the draw: onParam shows the preview, and
		    // onSelfDestoryFx schedules the final result with the delay it passes in.
		    effectGo.GetComponent<AnimationEventFx>().onSelfDestoryFx = OnFinishedGachaFx;
		    effectGo.GetComponent<AnimationEventFx>().onParam = OnShowResultItemPreview;

            yield return null;

            effectGo.transform.localPosition = savePos;

			yield return new WaitForSeconds(10);
		}

		/// <summary>
		/// Puts the cached item in the preview slot and moves the slot's parent to the UI layer, if
		/// it is not already there, so the preview renders with the UI.
		/// </summary>
		void OnShowResultItemPreview(string param)
		{
			gachaResultSlot.gameObject.SetActive(true);
			gachaResultSlot.SetItem(cachedResultItem);
			if (gachaResultSlot.transform.parent.gameObject.layer != (int)CorgiLayer.UILayer)
			{
				CorgiArtTools.SetLayer(gachaResultSlot.transform.parent.gameObject,CorgiLayer.UILayer, true);
			}
		}

		/// <summary>
		/// Delays the final result by the time the effect reports, for example 1.5 seconds.
		/// </summary>
		void OnFinishedGachaFx(float time)
		{
			Invoke("ShowGachaResultItem", time);
		}

		/// <summary>
		/// Ends a draw. It hides the preview, restores normal speed, opens the result tooltip and
		/// removes both covers, undoing the ShowCover and ShowEffectCover calls made earlier.
		/// </summary>
		void ShowGachaResultItem()
		{
		    if (gachaResultSlot != null)
		    {
                gachaResultSlot.gameObject.SetActive(false);
            }

			if (skipHitboxGo != null)
			{
                GamePhaseManager.Instance.TimeScale = 1;
                skipHitboxGo.SetActive(false);
			}
			
			if (cachedResultItem != null)
			{
				ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
				if (itemTooltip != null)
				{
					itemTooltip.Active = true;
					
					itemTooltip.Clear();
                    // Sets the coin's CurStack to 1 before handing it to the tooltip.
                    if (cachedResultItem.ItemType == InventoryItemType.FortuneCoin)
                    {
                        FortuneCoinItem tempitem = cachedResultItem as FortuneCoinItem;
                        if (tempitem != null)
                            tempitem.CurStack = 1;
                        itemTooltip.SetTooltip(tempitem);
                    }
                    else
                    {
                        itemTooltip.SetTooltip(cachedResultItem);
                    }
                    
					itemTooltip.onOneMoreClick = OnGachaOneMoreButton;
					itemTooltip.onClickOk = OnOkGachaResultButton;
                    // One-more is offered unless this is a friend-point draw whose cost is more
                    // than the remaining points. Example: cost 200 and 150 points opens the plain
                    // tooltip without the button.
                    var okOneMoreBtn = true;   
                    if(_paymentType == PaymentType.Fp)
                    {
                        var gachaCost = GetGachaCost(_paymentType, _itemType);
                        if (gachaCost > Player.Instance.Fp)
                        {
                            okOneMoreBtn = false;
                        }
                    }

                    if (okOneMoreBtn)
                    {
                        itemTooltip.OpenGachaResult(lastPlayGachaType);
                    }
                    else
                    {
                        itemTooltip.Open();
                    }
				}
			}

			// A grade-2 skill result triggers the PGSHelper tutorial-complete check.
			if(cachedResultItem != null && cachedResultItem.ItemType == InventoryItemType.Skill)
			{
				SkillItem skill = cachedResultItem as SkillItem;
				if(skill != null && skill.SkillGrade == 2)
				{
					PGSHelper.CheckPGS_TutorialComplete();
				}
			}


			GamePhaseManager.Instance.ShowCover(false);

			GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
		}

		/// <summary>
		/// Triples the game speed while the skip area is held; OnReleaseGachaDrawFastPlay, OK and
		/// ShowGachaResultItem all set it back to 1.
		/// </summary>
		public void OnPressGachaDrawFastPlay()
		{
			GamePhaseManager.Instance.TimeScale = 3;
		}

		public void OnReleaseGachaDrawFastPlay()
		{
			GamePhaseManager.Instance.TimeScale = 1;
		}

		/// <summary>
		/// Sets isOneMoreDraw before replaying, so the replayed click skips the confirmation dialog
		/// and the effect.
		/// </summary>
		void OnGachaOneMoreButton()
		{
			isOneMoreDraw = true;

			if (lastPlayGachaType != -1)
			{
				OnClickGachaButton(lastPlayGachaType);
			}
		}
		
		/// <summary>
		/// Clears the one-more state, so the next click asks for confirmation again and plays the
		/// full effect.
		/// </summary>
		void OnOkGachaResultButton()
		{
			isOneMoreDraw = false;
			lastPlayGachaType = -1;

			GamePhaseManager.Instance.TimeScale = 1;
		}

		/// <summary>
		/// Each reward button opens its category's info dialog, and each does nothing if its dialog
		/// is not assigned.
		/// </summary>
		public void OnClickEquipGachaReward()
		{
			Debug.Log("OnClickEquipGachaReward");

		    if (null != dialogGachaEquipInfo)
		    {
		        dialogGachaEquipInfo.Open();
		    }
        }

		public void OnClickSkillCachaReward()
		{
			Debug.Log("OnClickSkillCachaReward");

            if (null != dialogGachaSkillInfo)
            {
                dialogGachaSkillInfo.Open();
            }
        }

        public void OnClickRelicCachaReward()
        {
            Debug.Log("OnClickRelicCachaReward");

            if (null != dialogGachaRelicInfo)
            {
                dialogGachaRelicInfo.Open();
            }
        }
#endregion

    }
}
