/*
 * Runs a shop dialog where the player browses characters on a swipeable model carousel, picks a
 * skin from a row of icons and then buys the character, buys a skin with gold or through a store
 * package, or equips a skin already owned. Swipes, slot taps and purchase callbacks all end in
 * SetCharacterInfo, which rebuilds the icon row and routes to SetCharacterSellInfo or
 * SetSkinSellInfo. Those two methods set the name, price, description and buy button, and record
 * in buttonState what ProcessButtonState will do on a press. The IsSetCharacterInfo flag doubles
 * as a guard: while it is set, SetCharacterInfo and the carousel's centre callback do nothing, and
 * DisableCenterOnChild clears it again a frame later. Every successful purchase finishes through
 * ChangeSkin, which sends the stored _cachedSkinCode to the server.
 */
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.Protocol;
using UnityEngine;

namespace Corgi.UI
{
	public class SkinShopPanel : DialogBase
	{
		public UICenterOnChildEx centerOnChild;		
		public SkinShopSelectScroll characterSelectScroll;
		public UIPanel scrollView;
		public CharacterModelController centerModel;
		public GameObject preModel;
		public GameObject nextModel;
		public GameObject HideButtonPanel;
		public UILabel Name;
		public UILabel Price;

		public UIButtonIDEx BuyButton;

		//Skin Shop
		public SlotList PackageList;
		public DialogBase BuySkinConfirmDialog;
		public GameObject SubscriptionInfo;
		public GameObject BuySkinConfirmText;
		public DialogSubPagePackageItemBuy SkinPackageSubPage;
		public UIGrid IconSlotListRoot;
		public GameObject IconSlotPrefab;
		public GameObject DCPopup;
		public GameObject GemIcon;
		public GameObject GoldIcon;
		public GameObject DescLabelBG;
		public UILabel DescLabel;
		
		[SerializeField]
		protected CharacterClassMark classMark;

		/// <summary>
		/// One SkinShopIcon per skin-shop model of the current character, in the same order as
		/// characterModelInfoList; index 0 is the icon toggled for the basic look.
		/// </summary>
		private List<SkinShopIcon> IconSlotList = new List<SkinShopIcon>();
		private List<SpecCharacterModelInfo> characterModelInfoList = new List<SpecCharacterModelInfo>();
		private List<SpecSkinInfo> skinInfoList = new List<SpecSkinInfo>();
		private PaymentType paymentType;
		private int goldCost = 0;
		private int gemCost = 0;
		private SpecSkinInfo selectSkinInfo;
		private SpecSkinInfo basicSkinInfo;
		/// <summary>
		/// Skin code that ChangeSkin sends; it must be set before buttonState becomes ChangeSkin or
		/// before ChangeSkin is called directly.
		/// </summary>
		private long _cachedSkinCode = 0;
		/// <summary>
		/// Skin the current character has equipped, or the basic skin's code when the player does
		/// not own the character.
		/// </summary>
		private long _currentCharacterSkinCode = 0;
		/// <summary>
		/// One-based character code; scroll slots are addressed as this value minus one.
		/// </summary>
		private long _currentCharacterCode = -1;		
		/// <summary>
		/// Package chosen by SetPrice; ShowPackageBuyDialog, ConfirmBuyHandler and
		/// OnBuyPackageCallback all read it.
		/// </summary>
		protected PackageShopScrollUnitInfo _info;
		/// <summary>
		/// An empty value hides the description background and clears the label; any other value
		/// shows both.
		/// </summary>
		private string descStr
		{
			set {

				if(value == string.Empty){
					DescLabelBG.SetActive(false);
					DescLabel.text = string.Empty;
					
				}else{
					DescLabel.text = value;
					DescLabelBG.SetActive(true);
				}
			}
		}
		private int _maxPage = 1;
		public int MaxPage
		{
			get
			{
				return _maxPage;
			}
			set
			{
				if(_maxPage != value)
				{
					_maxPage = value;
				}
			}
		}
		protected override void Awake()
		{
			// The carousel callbacks are wired before base.Awake runs, so they are in place before
			// the dialog first opens.
			this.CorgiWidgetType = UIWidgetType.SkinShopDialog;
			_useOpenCloseAnimation = false;
			centerOnChild.onChangePage = OnChangeCharacter;
			centerOnChild.onCenter = OnSlideModelCallback;
			centerOnChild.onFinished = OnFinishedSlideModel;

			if(characterSelectScroll != null)
			{
				characterSelectScroll.SetOwner(this.gameObject);
				characterSelectScroll.Init();
			}
			// Both values come from static config; fadeInTime is later passed to Invoke as a delay
			// in seconds, and the refresh switch counts as on only when it equals 1.
			fadeInTime = Singleton<CorgiStaticData>.Instance.GetConfig("skinFadeInTime");
			int isFadeIn = Singleton<CorgiStaticData>.Instance.GetConfig("skinFadeInRefresh");
			if(isFadeIn == 1){
				isFadeInRefresh = true;
			}else{
				isFadeInRefresh = false;
			}
			base.Awake();
		}

		protected override void Start()
		{
			InitCharacterShopPage();
			base.Start();
		}

		public override void Open()
		{
            base.Open();
			CharacterModelSet modelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet(); 
			if(modelSet != null)
			{
				modelSet.IsSkinShop = true;
			}
		}

		public override void Close()
		{
			// The flag is cleared first so that later refreshes are not blocked by a pending
			// DisableCenterOnChild, and the hosting scene is then told to refresh its own
			// character view.
			IsSetCharacterInfo = false;
			UpdateCharacterShopPage();
			CharacterModelSet modelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet(); 
			if(modelSet != null)
			{
				modelSet.IsSkinShop = false;
			}
            base.Close();
		}
		
		public void InitCharacterShopPage()
		{
			// MaxPage is the last index of the character table, so the loops below run over every
			// entry; for 10 characters MaxPage is 9 and the loop covers 0 to 9.
			ResetPosition();
			characterInfo = Singleton<CorgiStaticData>.Instance.GetData("characterInfo");
			if(characterInfo != null)
			{
				MaxPage = characterInfo.Count - 1;
			}
			shopCharacterPriceInfo = Singleton<CorgiStaticData>.Instance.GetData("shopCharacterPriceInfo");
			characterSelectScroll.Reset();
			for (int i = 0; i <= MaxPage; i++)
			{
				SpecCharacterInfo char_info = characterInfo[i] as SpecCharacterInfo;
				// A row that is not a SpecCharacterInfo ends the method at once, so the list is
				// not finalised and no default slot is selected.
				if (char_info == null)
					return;
				characterSelectScroll.AddSkinCharacterSlot(i, char_info, Singleton<Player>.Instance.HasCharacter(char_info.code));
			}
			
			characterSelectScroll.UpdateCharacterList();
			characterSelectScroll.SetDefaultSelectSlot();
		}

		/// <summary>
		/// Rebuilds the slots so their owned state reflects the player's current characters,
		/// without selecting a default slot.
		/// </summary>
		private void ResetScrollList()
		{
			characterSelectScroll.Reset();
			for (int i = 0; i <= MaxPage; i++)
			{
				SpecCharacterInfo char_info = characterInfo[i] as SpecCharacterInfo;
				if (char_info == null)
					return;
				characterSelectScroll.AddSkinCharacterSlot(i, char_info, Singleton<Player>.Instance.HasCharacter(char_info.code));
			}
			
			characterSelectScroll.UpdateCharacterList();
		}

		public void StartWithCharacterCode(long characterCode)
		{
			ResetScrollList();
			this.StartCoroutine(BeginChracaterSkinShop(characterCode));
		}

		/// <summary>
		/// Waits one frame so the rebuilt scroll list is in place before a slot is selected, then
		/// turns off centring while the model is swapped; DisableCenterOnChild switches it back on
		/// in a later frame.
		/// </summary>
		private IEnumerator BeginChracaterSkinShop(long characterCode)
		{
			yield return null;
			if (centerOnChild != null)
			{
				centerOnChild.enabled = false;
			}
			characterSelectScroll.SelectSlot((int)characterCode - 1);
			this._currentCharacterCode = characterCode;
			SetCharacterInfo();
			SetModel();
			Invoke("DisableCenterOnChild", 0f);
		}
		
		private void SetModel()
		{
			if (centerModel != null)
			{
				// The model is looked up by the equipped skin code that SetCharacterInfo just
				// stored, so this must run after SetCharacterInfo.
				SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfoBySkinCode(_currentCharacterSkinCode);
				if (modelInfo != null)
				{
					centerModel.ModelName = modelInfo.model;
				}
			}
		}
		
		private CharacterModelController GetCharacterModelController(long charCode)
		{
			return null;
		}
		
		/// <summary>
		/// Picks the slide direction from how far the tapped slot is from the current one, with far
		/// jumps reversed. Example: current code 3 (slot 2), tapped slot 0: 0 is below 2 and -2 is
		/// not above 0, so direction is -1. Current code 8, tapped slot 1: 3 is above 1, so
		/// direction is 1. Current code 1, tapped slot 6: 6-4=2 is above 0, so direction is -1.
		/// </summary>
		private void SelectCharacterScroll(int index)
		{
			// 0: 중앙
			// -1: 좌측
			//  1: 우측
			int direction = 0;

			
			if(index < _currentCharacterCode -1)
			{
				if((_currentCharacterCode -5) > index){
					direction = 1;
				}else{
					direction = -1;
				}

			}else if((index -4) > (_currentCharacterCode-1)){
				direction = -1;
			}else{
				direction = 1;
			}

			_currentCharacterCode = index + 1;
			
			ChangeModel(direction);
		}
		
		private bool isHideUI = false;
		private int fadeInTime;
		private bool isFadeInRefresh = false;
		public void OnCheckUIDisable()
		{
			isHideUI = true;
			// The panel goes transparent at once, and OnEnableUI fades it back in over 0.5 seconds
			// after fadeInTime seconds.
			TweenAlpha.Begin(HideButtonPanel,0f,0f);
			Invoke("OnEnableUI",fadeInTime);

		}
		private void OnEnableUI()
		{

			TweenAlpha.Begin(HideButtonPanel,0.5f,1f);
			isHideUI = false;
		}
		/// <summary>
		/// When the refresh switch is on and the UI is hidden, each call cancels the pending
		/// fade-in and starts the full delay again, so repeated calls keep the buttons hidden.
		/// </summary>
		public void RefreshUIDisable()
		{
			if(isFadeInRefresh == false)
			{
				return;
			}
			
			if(isHideUI == false)
			{
				return;
			}
			CancelInvoke("OnEnableUI");			
			Invoke("OnEnableUI",fadeInTime);
		}
		/// <summary>
		/// Returns null when the model table is missing and an empty list when the character has no
		/// entries marked for the skin shop.
		/// </summary>
		private List<SpecCharacterModelInfo> GetSpecModelInfo(long charCode)
		{
			List<StaticSpecData> modelInfo = Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
			if (modelInfo == null)
				return null;
			
			List<SpecCharacterModelInfo> characterModelInfo = new List<SpecCharacterModelInfo>();
			for (int i = 0; i < modelInfo.Count; i++)
			{
				SpecCharacterModelInfo slotSpec = modelInfo[i] as SpecCharacterModelInfo;
				if (slotSpec != null && slotSpec.characterCode == charCode && slotSpec.onSkinShop)
				{
					characterModelInfo.Add(slotSpec);
				}
			}
			
			return characterModelInfo;
		}	
		
		/// <summary>
		/// Unlike the model lookup, every skin row for the character is kept, with no skin-shop
		/// filter; null means the table is missing.
		/// </summary>
		private List<SpecSkinInfo> GetSpecSkinInfo(long charCode)
		{
			List<StaticSpecData> skinInfo = Singleton<CorgiStaticData>.Instance.GetData("skinInfo");
			if (skinInfo == null)
				return null;
			
			List<SpecSkinInfo> characterSkinInfo = new List<SpecSkinInfo>();
			for (int i = 0; i < skinInfo.Count; i++)
			{
				SpecSkinInfo slotSpec = skinInfo[i] as SpecSkinInfo;
				if (slotSpec != null && slotSpec.characterCode == charCode)
				{
					characterSkinInfo.Add(slotSpec);
				}
			}
			
			return characterSkinInfo;
		}		
		private void ResetToggle()
		{
			Transform _t = null;
			// The loop stops only once the grid has no children left, so it depends on each
			// destroy lowering childCount.
			while (IconSlotListRoot.transform.childCount > 0) {
				_t = IconSlotListRoot.transform.GetChild(0);
				if(_t == null){
					continue;
				}else if(_t.gameObject == null){
					continue;
				}else{
					NGUITools.Destroy(_t.gameObject);
					_t = null;
				}
				
				
			}
		}

		private bool IsSetCharacterInfo = false;
		private SkinShopButtonState buttonState = SkinShopButtonState.None;
		/// <summary>
		/// Rebuilds the icon row for _currentCharacterCode and selects what to show: basic
		/// character info, or the equipped skin's info when the owned character wears another skin.
		/// Returning on any of the checks below leaves IsSetCharacterInfo set until something
		/// clears it.
		/// </summary>
		public void SetCharacterInfo()
		{
			if(IsSetCharacterInfo == true){
				return;
			}
			IsSetCharacterInfo = true;
			ResetToggle();
			IconSlotList.Clear();
			SpecCharacterInfo charinfo = Singleton<CorgiStaticData>.Instance.GetData("characterInfo", _currentCharacterCode) as SpecCharacterInfo;
			if (charinfo == null)
				return;

			characterModelInfoList = GetSpecModelInfo(_currentCharacterCode);
			skinInfoList.Clear();
			skinInfoList = GetSpecSkinInfo(_currentCharacterCode);
			if (characterModelInfoList == null)
				return;
			// The first skin row is used as the basic skin further down, so an empty list stops
			// here.
			if (skinInfoList.Count == 0)
			{
				return;
			}
			if(classMark != null){
				classMark.SetClassMark(_currentCharacterCode,4f);		
			}
			for (int i = 0; i < characterModelInfoList.Count; i++)
			{
				SkinShopIcon iconSlot = NGUITools.AddChild(IconSlotListRoot.gameObject,IconSlotPrefab).GetComponent<SkinShopIcon>();
				if(iconSlot != null)
				{
					iconSlot.gameObject.SetActive(true);
					iconSlot.owner = this;
					iconSlot.SetPortrait(characterModelInfoList[i].skinIcon);
					iconSlot.SetModelInfo(characterModelInfoList[i]);
					IconSlotList.Add(iconSlot);
					
					UIToggle toggle = iconSlot.GetComponent<UIToggle>();
					if(toggle != null)
					{
						// Every toggle starts off; one is switched on further down, depending on
						// what the character has equipped.
						toggle.value = false;
					}
				}
			}
			IconSlotListRoot.Reposition();
			basicSkinInfo = skinInfoList[0];
			Name.text = basicSkinInfo.name;

			characterSelectScroll.SelectSlot(((int)_currentCharacterCode - 1));
			PackageList.gameObject.SetActive(false);
			// A character the player does not own is shown as wearing its basic skin.
			CharacterItem characterItem = Singleton<Player>.Instance.GetCharacter(_currentCharacterCode);
			if(characterItem != null)
			{
				_currentCharacterSkinCode = characterItem.SkinCode;
			}
			else
			{
				_currentCharacterSkinCode = basicSkinInfo.code;
			}


			if(HasCurrentCharacter())
			{

				// A skin code of 0 is handled the same as the basic skin.
				if(_currentCharacterSkinCode == 0 || 
				   _currentCharacterSkinCode == basicSkinInfo.code)
				{

					SetCharacterSellInfo();
					UIToggle toggle = IconSlotList[0].GetComponent<UIToggle>();
					if(toggle != null)
					{
						toggle.value = true;
					}
				}else{
					//select skin
					
					for (int i = 0; i < IconSlotList.Count; i++)
					{
						// If no icon matches the equipped code, selectSkinInfo keeps the value it
						// already held.
						if(_currentCharacterSkinCode == IconSlotList[i].GetSkinCode())
						{
							selectSkinInfo = IconSlotList[i].GetSkinInfo();
							UIToggle toggle = IconSlotList[i].GetComponent<UIToggle>();
							if(toggle != null)
							{
								toggle.value = true;
							}
							break;
						}
					}
					SetSkinSellInfo();
				}

			}else{
				SetCharacterSellInfo();
				UIToggle toggle = IconSlotList[0].GetComponent<UIToggle>();
				if(toggle != null)
				{
					toggle.value = true;
				}
			}
		}

		void SetDCPopup(int gemCost)
		{
			// The ratio is half the gem cost minus 100; for a gem cost of 300 it is 150-100=50 and
			// the label ends in "50%", and for 200 it is 0 and the popup stays in whatever state
			// the caller left it.
			float DCRatio = (gemCost * 0.5f) - 100;			
			if(DCRatio != 0){
				DCPopup.SetActive(true);
				var label = DCPopup.transform.FindChild("Text").GetComponent<UILabel>();
				string PopupStr = GameDataString.GetString("CostDiscount");//100%DOWN!
				label.text = PopupStr+DCRatio.ToString()+"%";
			}
		}
		/// <summary>
		/// Decides the button for a non-basic skin. Owned character without the skin: buy by gold
		/// when goldAmount is positive, otherwise by package when packageCode is positive,
		/// otherwise buttonState stays None. Skin already owned: equip it unless it is the one
		/// equipped. Character not owned: disabled with a prompt to get the base character.
		/// </summary>
		void SetSkinSellInfo()
		{
			// Every UI element is reset first, so if selectSkinInfo is null the panel stays blank
			// with buttonState None.
			DCPopup.SetActive(false);
			PackageList.gameObject.SetActive(true);
			GoldIcon.SetActive(false);
			GemIcon.SetActive(false);
			Price.text = string.Empty;
			descStr = string.Empty;
			buttonState = SkinShopButtonState.None;
			
			if(selectSkinInfo == null)
				return;

			Name.text = selectSkinInfo.name;
			
			BuyButton.Label = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"buySkinText");
			
			bool hasSkin = Singleton<Player>.Instance.HasSkin(selectSkinInfo.skinCode);
			
			if(HasCurrentCharacter() == true && hasSkin == false)
			{

				BuyButton.IsEnabled = true;
				if(selectSkinInfo.goldAmount > 0)
				{
					buttonState = SkinShopButtonState.BuySkinByGold;
				}else if(selectSkinInfo.packageCode > 0)
				{
					buttonState = SkinShopButtonState.BuySkinByPackage;
				}
				SetPayType();
			}else{
				PackageList.gameObject.SetActive(false);
				if(hasSkin){
					
					descStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"alreadyHaveSkin");
					BuyButton.Label = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"setSkinText");
					if(_currentCharacterSkinCode == selectSkinInfo.code)
					{
						BuyButton.IsEnabled = false;
					}else{
						_cachedSkinCode = selectSkinInfo.code;
						buttonState = SkinShopButtonState.ChangeSkin;
						BuyButton.IsEnabled = true;
					}
				}else{
					BuyButton.IsEnabled = false;
					descStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"needBasicCharacterText");
				}

			}
		}
		/// <summary>
		/// Gold is checked before the package code, matching the order SetSkinSellInfo used to
		/// choose buttonState.
		/// </summary>
		void SetPayType()
		{
			if(selectSkinInfo.goldAmount > 0)
			{
				PackageList.gameObject.SetActive(false);
				GoldIcon.SetActive(true);
				Price.text = selectSkinInfo.goldAmount.ToString();
				// Too little gold shows the price in light red and disables the button that
				// SetSkinSellInfo had just enabled.
				if(Singleton<Player>.Instance.Gold < selectSkinInfo.goldAmount)
				{
					Price.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, selectSkinInfo.goldAmount);
					BuyButton.IsEnabled = false;
				}else{
					Price.text = selectSkinInfo.goldAmount.ToString();
					BuyButton.IsEnabled = true;
				}
				if(selectSkinInfo.inventoryAdded > 0)
				{
					// Writes the label directly instead of through descStr, so DescLabelBG stays
					// in the state the caller left it.
					DescLabel.text = CorgiString.Format(GameDataString.GetString("GoldSkinInventoryInfo"), selectSkinInfo.inventoryAdded);
				}
			}else if(selectSkinInfo.packageCode > 0)
			{
				List<PackageProductTime> list = Singleton<Player>.Instance.PackageProductTimeList;
				// Each non-null package time entry is paired with the same spec, found by the
				// skin's packageCode; SetPrice ignores unavailable pairs, so the last available
				// one decides _info and the price.
				foreach (var item in list) {
					if(item == null){
						continue;
					}
					SpecShopPackageInfo spec = (SpecShopPackageInfo)Singleton<CorgiStaticData>.Instance.GetData("shopPackageInfo", selectSkinInfo.packageCode);
					if (spec != null)
					{
						PackageInfo info = new PackageInfo();
						info.packageProduct = item;
						info.specShop = spec;
						info.packageType = spec.packageType;
						PackageShopScrollUnitInfo packageinfo = new PackageShopScrollUnitInfo(item, spec);
						SetPrice(packageinfo);
					}
				}
				
			}
		}
		private void SetPrice(PackageShopScrollUnitInfo info)
		{
			if(info == null || !info.IsAvailable)
				return;
			
			_info = info;
			
			// The item slots are filled before the price, and the store price string comes from
			// the product code of the stored package.
			SetPackageShopItem(info.PackageItemList);
			if(Price != null)
			{	
				string _price = Singleton<CorgiHiveHelper>.Instance.GetInAppFormatedString(_info.ProductCode);
				if(_price != null){
					Price.text = string.Format("{0}{1}{2}",CorgiColor.BBC_COLOR_MUSTARD,_price,CorgiColor.BBC_COLOR_END);
				}else{
					Price.text = "N/A";
				}
			}			
			
		}
		/// <summary>
		/// Fills PackageList slots in order from a copy of the list that has a bonus marker after
		/// the main item. Example: items A, B, C become A, marker, B, C in slots 0 to 3, with only
		/// A flagged as main; when inventoryAdded is positive, the inventory slot goes into slot 4.
		/// The slot index moves on only when a slot exists, so later items fill the gaps.
		/// </summary>
		private void SetPackageShopItem( List<PackageShopItemInfo> packageShopItemInfoList)
		{
			if(PackageList == null)
				return;
			
			PackageList.Clear();
			
			if(packageShopItemInfoList == null || packageShopItemInfoList.Count == 0)
				return;
			
			PackageShopItemInfo mainPackageInfo = packageShopItemInfoList[0];
			
			PackageShopItemInfo bonusMark = new PackageShopItemInfo("bonusmark",-1,0);
			
			// The marker is inserted into a copy of the caller's list, right after the main item at
			// index 0.
			packageShopItemInfoList = new List<PackageShopItemInfo>(packageShopItemInfoList);
			packageShopItemInfoList.Insert(1,bonusMark);
			
			int _arrangeSlotIndex = 0;
			
			bool IsMainItem = false;
			
			for (int i = 0; i < packageShopItemInfoList.Count; i++)
			{
				PackageShopItemInfo item = packageShopItemInfoList[i];
				AttendanceRewardSlot slot = PackageList.GetSlot(_arrangeSlotIndex) as AttendanceRewardSlot;
				if(slot != null)
				{
					
					if(i == 0)
					{
						IsMainItem = true;
					}else{
						IsMainItem = false;
					}
					
					slot.SetPackageShopItem(item, IsMainItem);
					
					_arrangeSlotIndex++;
				}
			}
			if(selectSkinInfo.inventoryAdded > 0)
			{
				AttendanceRewardSlot slot = PackageList.GetSlot(_arrangeSlotIndex) as AttendanceRewardSlot;
				if(slot != null)
				{
					slot.SetInventorySlot(selectSkinInfo.inventoryAdded);
				}
			}
			
		}			
		/// <summary>
		/// Shows the basic character. The price row is picked by how many characters the player
		/// owns and is used only for a character not yet owned. Gold counts only when the gem price
		/// is 0, so at most one currency is set and _sellType is 0 or 1. Example: gold 5000 with
		/// gem 0 gives goldCost 5000; gold 5000 with gem 200 gives only gemCost 200.
		/// </summary>
		void SetCharacterSellInfo()
		{
			buttonState = SkinShopButtonState.None;
			DCPopup.SetActive(false);
			PackageList.gameObject.SetActive(false);
			if(basicSkinInfo == null)
				return;
			
			Name.text = basicSkinInfo.name;
			
			int charCount = Singleton<Player>.Instance.CharList.Count;
			goldCost = 0;
			gemCost = 0;
			
			SpecShopCharacterPriceInfo priceInfo = GetShopCharacterPriceInfo(charCount);
			int _sellType = 0;
			if(priceInfo != null && HasCurrentCharacter() == false)
			{
				if(priceInfo.goldPrice > 0 && priceInfo.gemPrice == 0)
				{
					goldCost = priceInfo.goldPrice;
					_sellType++;
				}
				
				if(priceInfo.gemPrice > 0)
				{
					gemCost = priceInfo.gemPrice;
					SetDCPopup(gemCost);
					_sellType++;
				}
			}
			
			

			GoldIcon.SetActive(false);
			GemIcon.SetActive(false);
			Price.text = string.Empty;
			descStr = string.Empty;
			// Owning the basic skin stands for owning the character, so the button either equips
			// the basic look or stays disabled if that look is already on.
			bool hasSkin = Singleton<Player>.Instance.HasSkin(basicSkinInfo.code);
			
			if(hasSkin)
			{
				descStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"alreadyHaveCharacter");
				BuyButton.Label = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"setSkinText");
				if(_currentCharacterSkinCode == 0 || 
				   _currentCharacterSkinCode == basicSkinInfo.code)
				{
					BuyButton.IsEnabled = false;
				}else{
					_cachedSkinCode = basicSkinInfo.code;
					buttonState = SkinShopButtonState.ChangeSkin;
					BuyButton.IsEnabled = true;
				}
			}else{
				BuyButton.Label = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"labelString_scene0_main_118");
				// No price was chosen, either because no row matched the owned count or because
				// neither price is positive, so there is nothing to buy.
				if(_sellType == 0)
				{
					BuyButton.IsEnabled = false;
					descStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"alreadyHaveText");//Already have!
				}else{
					
					buttonState = SkinShopButtonState.BuyCharacter;
					
					BuyButton.IsEnabled = true;
					descStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString,"buyCharacterText");
					if(goldCost == 0)
					{
						GoldIcon.SetActive(false);
					}else{
						GoldIcon.SetActive(true);
						if(Singleton<Player>.Instance.Gold < priceInfo.goldPrice)
						{
							Price.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, priceInfo.goldPrice);
							BuyButton.IsEnabled = false;
						}else{
							// The grouping format prints thousands separators, for example 12000
							// becomes "12,000".
							Price.text = CorgiString.Format("{0:#,###}",priceInfo.goldPrice) ;
							BuyButton.IsEnabled = true;
						}
					}
					if(gemCost == 0)
					{
						GemIcon.SetActive(false);
					}else{
						GemIcon.SetActive(true);
						if(Singleton<Player>.Instance.Gem < priceInfo.gemPrice)
						{
							Price.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, priceInfo.gemPrice);
							BuyButton.IsEnabled = false;
						}else{
							Price.text = priceInfo.gemPrice.ToString();
							BuyButton.IsEnabled = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Responds to the carousel centring a side model: index -1 steps back and index 1 steps
		/// forward, wrapping between 1 and MaxPage+1; index 0 is the model already shown. Example:
		/// with MaxPage 9, stepping back from code 1 gives 10. Ignored while IsSetCharacterInfo is
		/// set, so the recentring done by DisableCenterOnChild is not treated as another swipe.
		/// </summary>
		private void OnSlideModelCallback(GameObject centeredObject)
		{
			if(IsSetCharacterInfo == true)
			{
				return;
			}
			if (centeredObject == null)
				return;
			int idx = centeredObject.GetComponent<UIDataString>().index;

			if (idx == -1)
			{
				_currentCharacterCode--;
				if (_currentCharacterCode < 1)
				{
					_currentCharacterCode = MaxPage + 1;
				}
			}
			else if (idx == 1)
			{
				_currentCharacterCode++;
				if (_currentCharacterCode > MaxPage + 1)
				{
					_currentCharacterCode = 1;
				}
			}else if(idx == 0){
				return;
			}
			ChangeModel(idx);
		}
		/// <summary>
		/// Centring is switched off while the models are moved so the carousel does not react to
		/// the jump. The flag is set after SetCharacterInfo and stays set until
		/// DisableCenterOnChild runs in a later frame.
		/// </summary>
		private void ChangeModel(int direction)
		{
			ResetPosition();
			if (centerOnChild != null)
				centerOnChild.enabled = false;
			
			characterSelectScroll.SelectSlot(((int)_currentCharacterCode - 1));
			
			SetCharacterInfo();
			SetModel();

			IsSetCharacterInfo = true;
			RePosition(direction);
			Invoke("DisableCenterOnChild", 0f);
		}
		
		/// <summary>
		/// Despite its name, this turns centring back on and snaps to the centre model, then clears
		/// IsSetCharacterInfo so swipes are handled again.
		/// </summary>
		private void DisableCenterOnChild()
		{
			if (centerOnChild != null)
			{
				centerOnChild.enabled = true;
				centerOnChild.CenterOn(centerModel.transform);
				IsSetCharacterInfo = false;
			}
		}
		
		private float width = 400.0f;
		/// <summary>
		/// Shifts all three models by direction times width, so the new model starts on the side it
		/// came from and the carousel slides it into the centre. Example: direction 1 puts the
		/// centre model at 400, the previous one at 0 and the next one at 800.
		/// </summary>
		private void RePosition(int idx)
		{
			
			float d = idx * width;
			centerModel.transform.localPosition = new Vector3(0 + d, 0, 0);
			preModel.transform.localPosition = new Vector3(-width + d, 0, 0);
			nextModel.transform.localPosition = new Vector3(width + d, 0, 0);
			
			scrollView.transform.localPosition = Vector3.zero;
			scrollView.clipOffset = Vector2.zero;
		}
		
		/// <summary>
		/// The same layout as RePosition with a direction of 0.
		/// </summary>
		private void ResetPosition()
		{
			
			centerModel.transform.localPosition = Vector3.zero;
			preModel.transform.localPosition = new Vector3(-width, 0, 0);
			nextModel.transform.localPosition = new Vector3(width, 0, 0);
			
			scrollView.transform.localPosition = Vector3.zero;
			scrollView.clipOffset = Vector2.zero;
		}
		
		
		private void OnChangeCharacter(GameObject centeredObject, Transform closet)
		{
		}
		
		/// <summary>
		/// Only one of the two scene managers can match the current scene, so at most one refresh
		/// runs.
		/// </summary>
		public void UpdateCharacterShopPage()
		{
			ShopSceneManager sceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as ShopSceneManager;
			if (sceneManager != null)
			{
				sceneManager.UpdateCharacterShopPage();
			}
			CharacterSceneManager charManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CharacterSceneManager;
			if(charManager != null)
			{
				charManager.UpdateModelSlide();
			}
		}
		
		private void OnFinishedSlideModel()
		{
			
		}

		/// <summary>
		/// The slot index is zero-based; SelectCharacterScroll turns it into the one-based
		/// character code.
		/// </summary>
		private void OnSelectCharacterSlot(GameObject sender)
		{
			CharacterSelectSlot slot = sender.GetComponent<CharacterSelectSlot>();
			if(slot != null)
			{
				SelectCharacterScroll(slot.slotIndex);
			}
		}
		
		
		private bool HasCurrentCharacter()
		{
			foreach (CharacterItem item in Singleton<Player>.Instance.CharList)
			{
				if (item == null)
					continue;
				else if (item.Code == _currentCharacterCode)
					return true;
			}
			return false;
		}
		
		private List<StaticSpecData> characterInfo;
		
		private List<StaticSpecData> shopCharacterPriceInfo;
		
		/// <summary>
		/// Returns the first price row whose count equals the number of owned characters, or null
		/// if there is none.
		/// </summary>
		private SpecShopCharacterPriceInfo GetShopCharacterPriceInfo(int characterCount)
		{
			if (shopCharacterPriceInfo == null)
				return null;
			
			foreach (StaticSpecData spec in shopCharacterPriceInfo)
			{
				SpecShopCharacterPriceInfo info = spec as SpecShopCharacterPriceInfo;
				if (info != null && info.count == characterCount)
				{
					return info;
				}
			}
			return null;
		}
		
		//BuyButton
		public void OnClickCharacterButton()
		{
			// Shows the base character info and model, using the character's default model rather
			// than one picked by skin code.
			SetCharacterSellInfo();
			if (centerModel != null)
			{
				SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(_currentCharacterCode);
				if (modelInfo != null)
				{
					centerModel.ModelName = modelInfo.model;
				}
			}
		}
		/// <summary>
		/// Stores the tapped icon's skin, refreshes the sale info, then shows that skin's model; a
		/// null skin leaves the panel blank.
		/// </summary>
		public void OnClickSkinButton(SpecSkinInfo _skinInfo)
		{
			selectSkinInfo = _skinInfo;

			SetSkinSellInfo();
			
			if(selectSkinInfo == null)
				return;
			
			if (centerModel != null)
			{
				
				SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfoBySkinCode(selectSkinInfo.code);
				if (modelInfo != null)
				{
					centerModel.ModelName = modelInfo.model;
				}
			}
		}
		
		/// <summary>
		/// buttonState is set only by the sell-info methods, so a press acts on whatever was
		/// displayed last; None does nothing.
		/// </summary>
		public void ProcessButtonState()
		{
			switch(buttonState)
			{
				case SkinShopButtonState.BuyCharacter:
				BuyCharacterProcess();
				break;
				case SkinShopButtonState.BuySkinByGold:
				BuyGoldSkin();
				break;
				case SkinShopButtonState.BuySkinByPackage:
				ShowPackageBuyDialog();
				break;
				case SkinShopButtonState.ChangeSkin:
				ChangeSkin();
				break;
			}
		}
		//Change Skin
			private void ChangeSkin()
			{
				// The cover stays up until OnChangeSkinCallback, which then clears the guard flag
				// so SetCharacterInfo can rebuild with the new equipped skin.
				CorgiClient client = Singleton<CorgiClient>.Instance;
	
				string characterId = Singleton<Player>.Instance.GetCharacterId(this._currentCharacterCode);
				client.Request(new SkinChange(characterId, _cachedSkinCode, OnChangeSkinCallback));
				Singleton<GamePhaseManager>.Instance.ShowCover(true);
			}
			
			public void OnChangeSkinCallback(CorgiRequest req)
			{
				Singleton<GamePhaseManager>.Instance.ShowCover(false);
				SkinChange skinChange = req as SkinChange;
				if (skinChange != null)
				{	
					IsSetCharacterInfo = false;
					SetCharacterInfo();
					Invoke("DisableCenterOnChild", 0f);
				}
			}

		//Buy Skin By Gold
			private void BuyGoldSkin()
			{
				Dialog DIALOG = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if(DIALOG != null)
				{
					string confirmText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseGoldBuySkin"), selectSkinInfo.goldAmount);
					DIALOG.ShowDialog(confirmText, DialogType.YesNo, BuySkinConfirmHandler, true, 0);
				}
			}
			private void BuySkinConfirmHandler(DialogAnswerType type)
			{
				if (type == DialogAnswerType.Yes)
				{
					CorgiClient client = Singleton<CorgiClient>.Instance;
					
					string characterId = Singleton<Player>.Instance.GetCharacterId(this._currentCharacterCode);
					client.Request(new SkinBuyGold(characterId, selectSkinInfo.code, OnBuySkinByGoldCallback));
					
					Singleton<GamePhaseManager>.Instance.ShowCover(true);
				}
			}
			public void OnBuySkinByGoldCallback(CorgiRequest req)
			{	
				Singleton<GamePhaseManager>.Instance.ShowCover(false);
				SkinBuyGold response = req as SkinBuyGold;
				if (response != null)
				{
					// The skin code comes from the server response, and ChangeSkin is called at
					// once so the bought skin is also equipped.
					this._cachedSkinCode = response.SkinCode;
					
					this.ChangeSkin();
				}
			}

		private void ShowPackageBuyDialog()
		{
			if(BuySkinConfirmDialog != null)
			{
				BuySkinConfirmDialog.Open();
				if(SkinPackageSubPage != null)
				{
					SkinPackageSubPage.SetActive(true);
					PackageShopScrollUnit _unit = SkinPackageSubPage.GetPackageShopUnit();
					if(_unit != null){						
						// The sub page shows the package stored in _info by SetPrice, so the
						// selected skin must have gone through SetPayType first.
						_unit.Set(_info);
						
						_unit.SetPortraitIcon(_info.IconName);
						string _desc = _unit.GetPackageShopItemList(_info.PackageItemList);
						if(selectSkinInfo.inventoryAdded > 0)
						{
							string inventoryDesc = CorgiString.Format(GameDataString.GetString("PackageItemInventoryInfo"), selectSkinInfo.inventoryAdded);
							_desc = CorgiString.Format("{0}\n{1}",_desc,inventoryDesc);
						}
						SkinPackageSubPage.SetItemListTextOnSkinShop(_desc);
					
					}
					// Korean language shows the subscription notice in place of the plain confirm
					// text.
					if(DefaultLanguage.Lang == LangType.ko)
					{
						SubscriptionInfo.SetActive(true);//for korean		
						BuySkinConfirmText.SetActive(false);	
					}else{
						SubscriptionInfo.SetActive(false);
						BuySkinConfirmText.SetActive(true);							
					}
				}
			}
		}
		public void ConfirmBuyHandler()
		{
			if(_info == null)
				return;
			int _productCode = _info.ProductCode;
			// With the store login the purchase goes through the in-app coroutine; otherwise the
			// package request is sent directly with no receipt.
			if(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
			{
				if(_info != null)
				{
					this.StartCoroutine("ProcessInAppPurchase",_productCode);	
				}
			}else{
				RequestBuyPackage(_productCode,null);
			}
		}
		/// <summary>
		/// Starts the store purchase, then polls each frame until the store finishes. An empty
		/// receipt counts as cancelled. Otherwise the receipt is sent and the coroutine waits for
		/// _isInAppPurchaseOk, which OnBuyPackageCallback sets whether or not the purchase
		/// succeeded, before finishing the transaction and hiding the cover.
		/// </summary>
		private IEnumerator ProcessInAppPurchase(int productCode)
		{
			Singleton<GamePhaseManager>.Instance.ShowHiveNetworkCover(true);
			yield return 0;
			
			string pid = Singleton<CorgiHiveHelper>.Instance.GetInAppItemId(productCode);
			Debug.Log("start ProcessInAppPurchase : "+pid);
			Singleton<CorgiHiveHelper>.Instance.InAppPuarchase(pid);
			
			while(Singleton<CorgiHiveHelper>.Instance._isProcessingInAppPurchase)
			{
				yield return 0;
			}
			
			if(Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt == string.Empty)
			{
				Debug.Log("cancel ProcessInAppPurchase");
				this.StopCoroutine("ProcessInAppPurchase");
				Singleton<GamePhaseManager>.Instance.ShowHiveNetworkCover(false);
				yield break;
			}
			//Request Buy
			RequestBuyPackage(productCode, Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt);
			while(Singleton<CorgiHiveHelper>.Instance._isInAppPurchaseOk == false)
			{
				yield return 0;
			}
			Debug.Log ("finish ProcessInAppPurchase");
			Singleton<CorgiHiveHelper>.Instance.InAppFinish();
			yield return 0;
			Singleton<GamePhaseManager>.Instance.ShowHiveNetworkCover(false);
		}
		/// <summary>
		/// On the store-login path nothing is sent without a receipt; on the other path the receipt
		/// is not used.
		/// </summary>
		private void RequestBuyPackage(int productCode, string receipt)
		{
			if(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
			{
				if(receipt != null)
				{
					Singleton<CorgiClient>.Instance.Request(new ShopBuyPackageProduct(productCode, receipt, OnBuyPackageCallback));
				}
			}else{
				Singleton<CorgiClient>.Instance.Request(new ShopBuyPackage(productCode, OnBuyPackageCallback));
			}
		}
		
		/// <summary>
		/// On success the purchase is recorded, and if the product is the one shown, the selected
		/// skin is equipped through ChangeSkin. Success or failure, the confirm dialog closes, the
		/// coroutine's wait flag is released and a result dialog is shown.
		/// </summary>
		private void OnBuyPackageCallback(CorgiRequest req)
		{
			if(req.IsOk)
			{
				if(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
				{
					ShopBuyPackageProduct response = req as ShopBuyPackageProduct;
					Singleton<PurchaseHistoryManager>.Instance.AddNewPurchaseHistory(response.ProductCode);
					// Equipping uses selectSkinInfo as it is when the response arrives.
					if(_info != null && _info.ProductCode == response.ProductCode)
					{
						_cachedSkinCode = selectSkinInfo.code;

						ChangeSkin();
					}
					if(response.HaveNewMailItem){
						Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.MailTab);
						Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.MailItem);
					}
				}else{
					ShopBuyPackage response = req as ShopBuyPackage;
					Singleton<PurchaseHistoryManager>.Instance.AddNewPurchaseHistory(response.ProductCode);					
					if(_info != null && _info.ProductCode == response.ProductCode)
					{
						_cachedSkinCode = selectSkinInfo.code;
						
						ChangeSkin();
					}
					if(response.HaveNewMailItem){
						Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.MailTab);
						Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.MailItem);
					}
				}

			}
			BuySkinConfirmDialog.Close();
			Singleton<CorgiHiveHelper>.Instance._isInAppPurchaseOk = true;
			Dialog DIALOG = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if(DIALOG != null)
			{
				string dialogText = null;
				if(req.IsOk)
				{
					string packageName = _info == null ? GameDataString.GetString("PackageItem") : _info.Desc;
					dialogText = CorgiString.Format(GameDataString.GetString("DialogTextSucceedToBuyPackageItem"), packageName);
				}
				else
				{
					dialogText = CorgiString.Format(GameDataString.GetString("DialogTextErrorBuyPackageItem"));
				}
				DIALOG.ShowDialog(dialogText, DialogType.OKOnly, null, true);
			}		
		}
		#region Buy Character
			public void BuyCharacterProcess()
			{
				SpecCharacterInfo charinfo = Singleton<CorgiStaticData>.Instance.GetData("characterInfo", _currentCharacterCode) as SpecCharacterInfo;
				if (charinfo == null)
					return;
				
				// Gem is the fallback whenever no gold cost was set by SetCharacterSellInfo.
				paymentType = goldCost != 0 ? PaymentType.Gold : PaymentType.Gem;		
				// During a forced tutorial, a gold purchase is confirmed without asking.
				if(paymentType == PaymentType.Gold && Singleton<TutorialManager>.Instance.IsForceProgressing == true)
				{
					BuyCharacterConfirmHandler(DialogAnswerType.Yes);
					return;
				}
				Dialog DIALOG = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				
				if(DIALOG != null)
				{
					string confirmText = string.Empty;
					if(paymentType == PaymentType.Gold)
					{
						confirmText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseGoldBuyChar"), goldCost, charinfo.Name);
					} 
					else if(paymentType == PaymentType.Gem)
					{
						confirmText = CorgiString.Format(GameDataString.GetString("ConfirmTextUseGemBuyChar"), gemCost, charinfo.Name);
					}
					DIALOG.ShowDialog(confirmText, DialogType.YesNo, BuyCharacterConfirmHandler, true, 0);
				}
			}
			
			private void BuyCharacterConfirmHandler(DialogAnswerType type)
			{
				if (type == DialogAnswerType.Yes)
				{
					RequestBuyCharacter(_currentCharacterCode.ToString(), paymentType);
				}
			}
			
			public void RequestBuyCharacter(string characterCode, PaymentType payment)
			{
				CorgiClient client = Singleton<CorgiClient>.Instance;
				
				client.Request(new ShopBuyCharacter(characterCode, payment, OnBuyCharacterCallback));

				Singleton<GamePhaseManager>.Instance.ShowCover(true);
			}
			
			public void OnBuyCharacterCallback(CorgiRequest req)
			{	
				Singleton<GamePhaseManager>.Instance.ShowCover(false);
				ShopBuyCharacter response = req as ShopBuyCharacter;
				if (response != null)
				{
					// The result dialog is skipped during a forced tutorial, but the panel is
					// still refreshed.
					if(!Singleton<TutorialManager>.Instance.IsForceProgressing)
					{
						Dialog DIALOG = Singleton<GamePhaseManager>.Instance.GetDialogUI();
						if(DIALOG != null)
						{
							string dialogText = req.IsOk ? GameDataString.GetString("DialogTextSucceedToBuyCharacter") : GameDataString.GetString("DialogTextErrorBuyCharacter");
							DIALOG.ShowDialog(dialogText, DialogType.OKOnly, null, true, 0.0f);
						}
					}
					IsSetCharacterInfo = false;
					SetCharacterInfo();
					Invoke("DisableCenterOnChild", 0f);
					// Rebuilds the slots so the newly bought character shows as owned, the same
					// loop as ResetScrollList.
					characterSelectScroll.Reset();
					for (int i = 0; i <= MaxPage; i++)
					{
						SpecCharacterInfo char_info = characterInfo[i] as SpecCharacterInfo;
						if (char_info == null)
							return;
						characterSelectScroll.AddSkinCharacterSlot(i, char_info, Singleton<Player>.Instance.HasCharacter(char_info.code));
					}
					
					characterSelectScroll.UpdateCharacterList();

					SoundHelper.PlayCharacterVoice(response.Character.Code, CharacterVoiceType.Flagship);

				}
			}
		#endregion
	}
}
