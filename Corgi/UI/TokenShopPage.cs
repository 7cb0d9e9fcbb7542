/*
 * Shop page that lists token-priced equipment for one character and tier, then buys the chosen
 * piece through a server request. Open restores the last character and tier from OptionManager and
 * fills the character list, the tier list and the rows, in that order, because the tier list
 * depends on the chosen character's max tier. Rows are pooled TokenShopScrollUnitS2 instances, one
 * per equipment group. A row click reaches OnSelectTokenShopItem, which remembers the entry and
 * opens the item tooltip. The tooltip's buy button leads to a confirm dialog and then to
 * RequestBuyEquipByToken, whose callback refreshes the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;



namespace Corgi.UI
{
public class TokenShopPage : ShopPage
{
[SerializeField]
private UnitPortraitSprite unitPortrait;

[SerializeField]
private UIPopupList characterList;
[SerializeField]
private UIPopupList tierList;

[SerializeField]
private TokenShopPopup tokenShopPopup;

[SerializeField]
private TokenShopScrollUnitS2 m_prefabSlot;

[SerializeField]
private UITable m_rootTable;

[SerializeField]
private UIScrollView m_scrollView;	

/// <summary>
/// Index into the tier list. The tier list's entry i is tier i, starting from 0.
/// </summary>
private int _currentTier = 0;
/// <summary>
/// Code of the selected shop entry. It is what RequestBuyEquipByToken sends, not the equipment
/// code.
/// </summary>
private long _activeCode = 0;
private bool _init = false;
/// <summary>
/// Entry last chosen with OnSelectTokenShopItem. OnClickBuyButton reads it to build the confirm
/// message.
/// </summary>
private SpecShopTokenEquipInfo _selectShopTokenEquipInfo = null;

private CharacterType _currentCharType = CharacterType.WARRIOR;

/// <summary>
/// Row pool that grows but never shrinks. Rows not needed for the current tier and character are
/// only deactivated.
/// </summary>
private List<TokenShopScrollUnitS2> m_TokenShopScrollUnitS2 = new List<TokenShopScrollUnitS2>();


protected override void Awake()
{
	base.Awake();

	// Marks this page as the token page so that ShopSceneManager.GetShopPage(ShopPageType.Token)
	// can return it.
	_shopType = ShopPageType.Token;
}

protected override void Start()
{
	base.Start();
}

private void OnInit()
{
	_currentCharType = Singleton<OptionManager>.Instance.tokenShopCharacterType;
	_currentTier = Singleton<OptionManager>.Instance.tokenShopTier;
}

public override void Open()
{
	// Must run before SetCharacterList, which reads _currentCharType to pick the selected name and
	// portrait.
	OnInit();
	
	SetCharacterList();
	SetTierList();
	SetTokenItems();
	
	base.Open();
}

/// <summary>
/// Hides every pooled row, then activates one row per group from static data, instantiating a new
/// row under the table only when the pool is too short. Example: with 4 pooled rows and 6 groups,
/// rows 0–3 are reused and 2 are created. Afterwards it re-lays out the table, scrolls back to the
/// top and saves the tier and character so the next Open restores them.
/// </summary>
private void SetTokenItems()
{
	if(null == m_TokenShopScrollUnitS2)
		return;
	
	
	foreach( TokenShopScrollUnitS2 i_Info in m_TokenShopScrollUnitS2)
	{
		if(null != i_Info)
			i_Info.gameObject.SetActive(false);
	}
	
	
	List<int> groupList = Singleton<CorgiStaticData>.Instance.GetShopTokenEquipGroupList(_currentTier, _currentCharType);
	
	for (int i = 0; i < groupList.Count; ++i)
	{
		int group = groupList[i];
		
		if(i >= m_TokenShopScrollUnitS2.Count && null != m_rootTable && null != m_prefabSlot)
		{
			GameObject go = GameObject.Instantiate(m_prefabSlot.gameObject) as GameObject;
			if(null != go)
			{
				go.transform.parent = m_rootTable.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
				
				m_TokenShopScrollUnitS2.Add(go.GetComponent<TokenShopScrollUnitS2>());
			}
			
		}
		
		// Skips a pool entry whose instantiated object lacked the row component.
		if(null == m_TokenShopScrollUnitS2[i])
			continue;
		
		m_TokenShopScrollUnitS2[i].gameObject.SetActive(true);
		m_TokenShopScrollUnitS2[i].Set(_currentTier, _currentCharType, group);
	}
	
	if(null != m_rootTable)
	{
		m_rootTable.Reposition();
	}
	
	if(null != m_scrollView)
	{
		m_scrollView.ResetPosition();
	}
	
	Singleton<OptionManager>.Instance.tokenShopCharacterType = _currentCharType;
	Singleton<OptionManager>.Instance.tokenShopTier = _currentTier;
}

/// <summary>
/// Lists every non-null character by name. For the one matching _currentCharType, it selects that
/// name and updates the portrait.
/// </summary>
private void SetCharacterList()
{
	int index = 0;
	
	if(characterList != null)
	{
		characterList.items.Clear();
		
		foreach (CharacterItem item in Singleton<Player>.Instance.CharList)
		{
			if(item == null)
				continue;
			
			characterList.items.Add(item.Name);
			
			if(item.CharType == _currentCharType)
			{
				characterList.value = item.Name;
				
				SetCurrentCharacter(item);
			}		

			index++;
		}

		characterList.gameObject.SetActive(true);
	}
}

private void SetTierList()
{
	if(null == tierList)
		return;
	
	// The loop is inclusive: tierMax 3 gives the four entries for keys token_t0 to token_t3, so
	// tier i sits at list position i.
	int tierMax = Singleton<CorgiStaticData>.Instance.GetMaxTier(_currentCharType);
	
	tierList.items.Clear();

	for (int i = 0; i <= tierMax; ++i)
	{
		string tierName = GameDataString.GetString("token_t" + i);
		
		tierList.items.Add(tierName);
		
		if(i == _currentTier)
		{
			tierList.value = tierName;
		}		
	}
}

private void SetCurrentCharacter(CharacterItem character)
{
	if(character == null)
		return;

	_currentCharType = character.CharType;

	if(unitPortrait != null)
	{
		unitPortrait.PortraitName = character.PortraitName;
		unitPortrait.SetCharacterRoleType(character.CharRoleType, character.CharacterGrade);
	}
}

public void OnChangeCharacter()
{
	if(characterList != null)
	{
		foreach(CharacterItem character in Singleton<Player>.Instance.CharList)
		{
			if(character == null)
				continue;
			
			if(character.Name == characterList.value)
			{
				SetCurrentCharacter(character);
				// Clamps the tier to the new character's maximum. Example: tier 5 with a character
				// whose max is 3 becomes 3, before the tier list is rebuilt.
				_currentTier = Mathf.Min(_currentTier, Singleton<CorgiStaticData>.Instance.GetMaxTier(_currentCharType));
				SetTierList();
				SetTokenItems();
				break;
			}
		}
	}
}

/// <summary>
/// Maps the selected label back to a tier by scanning keys token_t0 to token_t99 for the same text,
/// so only tiers 0–99 can be chosen. There is no break, so every matching key reloads the rows and
/// the last match sets the tier.
/// </summary>
public void OnChangeTier()
{
	if(tierList != null)
	{
		for (int i = 0; i < 100; ++i)
		{
			string tierName = GameDataString.GetString("token_t" + i);
			if(!string.IsNullOrEmpty(tierName) && tierName == tierList.value)
			{
				_currentTier = i;
				SetTokenItems();
			}
		}
	}
}

/// <summary>
/// Looks up the entry by tier, equipment type and character, remembers it for buying, and shows the
/// equipment's tooltip in token-shop mode with the token cost and whether it is affordable. Nothing
/// happens when no entry exists.
/// </summary>
public void OnSelectTokenShopItem(int tier, EquipType equipType, CharacterType charType, bool canBuy)
{	
	SpecShopTokenEquipInfo specInfo = Singleton<CorgiStaticData>.Instance.GetShopTokenEquipData(tier, equipType, charType);
	if(specInfo != null)
	{
		_selectShopTokenEquipInfo = specInfo;
		_activeCode = specInfo.code;
		
		long equipCode = specInfo.equipCode;
		EquipItem item = new EquipItem();
		
		item.Load(equipCode);
		
		ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
		if(tooltip != null && item != null)
		{
			tooltip.Clear();
			tooltip.SetTooltip(item);
			tooltip.OpenTokenShopMode(specInfo.tokenCode, specInfo.tokenAmount, canBuy);
			
			// Routes the tooltip's buy button to this page's confirm flow.
			tooltip.onTokenBuyClick = OnClickBuyButton;
		}
		
		SetTokenItems();
	}
}

/// <summary>
/// Same as the overload above, except it picks the first entry in the list whose group matches. It
/// returns early on a null list, and does nothing when no group matches.
/// </summary>
public void OnSelectTokenShopItem(int tier, EquipType equipType, CharacterType charType, int group, bool canBuy)
{	
	List<SpecShopTokenEquipInfo> specInfoList = Singleton<CorgiStaticData>.Instance.GetShopTokenEquipDataList(tier, equipType, charType);
	
	if(specInfoList == null)
		return;
	
	
	
	SpecShopTokenEquipInfo specInfo = null;
	
	for (int i = 0; i < specInfoList.Count; ++i)
	{
		if(specInfoList[i].group == group)
		{
			specInfo = specInfoList[i];
			break;
		}
	}
	
	
	
	if(specInfo != null)
	{
		_selectShopTokenEquipInfo = specInfo;
		_activeCode = specInfo.code;
		
		long equipCode = specInfo.equipCode;
		EquipItem item = new EquipItem();
		
		item.Load(equipCode);
		
		ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
		if(tooltip != null && item != null)
		{
			tooltip.Clear();
			tooltip.SetTooltip(item);
			tooltip.OpenTokenShopMode(specInfo.tokenCode, specInfo.tokenAmount, canBuy);
			
			tooltip.onTokenBuyClick = OnClickBuyButton;
		}
		
		SetTokenItems();
	}
}

/// <summary>
/// Builds the confirm text from the token's name, the token amount and the equipment's name. It
/// stops quietly when no entry is selected or the token's item data is missing.
/// </summary>
public void OnClickBuyButton()
{
	if(_selectShopTokenEquipInfo == null)
		return;
	
	
	SpecItemInfo tokenItemInfo = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", _selectShopTokenEquipInfo.tokenCode);
	if(tokenItemInfo == null)
		return;
	
	SpecEquipInfo equipInfo = Singleton<CorgiStaticData>.Instance.GetData("equipInfo", _selectShopTokenEquipInfo.equipCode) as SpecEquipInfo;
	
	
	Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
	if(dialog != null)
	{
		string message = string.Empty;
		
		message = CorgiString.Format(GameDataString.GetString("ConfirmTextBuyTokenEquip"), tokenItemInfo.name, _selectShopTokenEquipInfo.tokenAmount, equipInfo.name);
		dialog.ShowDialog(message, DialogType.OKCancel, BuyConfirmHandler);
		
		
		dialog.Title = GameDataString.GetString("ConfirmTitleBuyTokenEquip");
	}
	
}

private void BuyConfirmHandler(DialogAnswerType type)
{
	if(type == DialogAnswerType.OK)
	{
		RequestBuyEquipByToken(_activeCode);
	}
}

/// <summary>
/// The cover shown here blocks the UI until OnBuyEquipByTokenCallback hides it.
/// </summary>
public void RequestBuyEquipByToken(long equiCode)
{
	CorgiClient client = Singleton<CorgiClient>.Instance;
	
	client.Request(new Protocol.ShopBuyEquipByToken(equiCode, OnBuyEquipByTokenCallback));
	
	Singleton<GamePhaseManager>.Instance.ShowCover(true);
}

public void OnBuyEquipByTokenCallback(CorgiRequest req)
{
	// The cover is hidden before anything else, so it goes away on both failure and success.
	Singleton<GamePhaseManager>.Instance.ShowCover(false);
	
	if (!req.IsOk)
	{
		Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
		if(dialog != null)
		{
			dialog.ShowDialog(GameDataString.GetString("DialogTextErrorBuyEquipByToken"));
		}
		return;
	}
	
	Protocol.ShopBuyEquipByToken req2 = req as Protocol.ShopBuyEquipByToken;
	if(req2 != null)
	{
		
		ItemChanges itemChanges = req2.ItemChanges;
		
		ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
		// Shows the first added item as the purchase result. The rows are then refreshed so that
		// held token counts and slot affordability reflect the spent tokens.
		if(tooltip != null && itemChanges.AddItems.Count >= 1)
		{
			tooltip.Clear();
			tooltip.SetTooltip(itemChanges.AddItems[0]);
			tooltip.Open();
		}
		SetTokenItems();
	}
	
}
}
}
