/*
 * Shows the detail popup for one guild shop entry and sends its purchase request.
 * SetDetailShopItem copies display data from the list prefab, then runs SetSellType, CheckResource
 * and CheckShopItem in that order. SetSellType draws the price button. CheckResource enables the
 * button only when the player holds enough of the price currency and stores that verdict in
 * IsCanBuy. CheckShopItem may then lock the button or redraw it from the purchase records in
 * GuildManager's GuildStoreInfo. OnClickBuyButton picks the personal or guild request by category,
 * and either callback refreshes the shop dialog's list and closes this popup.
 */
using System;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class GuildShopItemDetailPopup : DialogBase
	{
		public UISprite ItemIcon;
		public GameObject EventTag;
		public UISprite ItemFlag;
		public UILabel Name;
		public UILabel ItemDesc;
		public UILabel FreeRemainTime;
		public GameObject RemainTimeObj;
		public UISprite RemainFillSprite;
		public UILabel Status;

		public UIButton BuyButton;
		public UISprite ButtonIcon;
		public UILabel ButtonPrice;
		public GameObject ButtonFreeText;

		/// <summary>
		/// Spec row of the shown entry; set by SetDetailShopItem and read by every check and by the
		/// buy request.
		/// </summary>
		public SpecGuildShop _cachedShopInfo;
		/// <summary>
		/// Reset time of the matched purchase record, converted from its millisecond timestamp;
		/// only meaningful inside CheckShopItem.
		/// </summary>
		private DateTime resetDateTime;
		/// <summary>
		/// Decides which purchase record list CheckShopItem searches and which request
		/// OnClickBuyButton sends.
		/// </summary>
		private GuildShopCategory _tempCategory;
		/// <summary>
		/// Holds true when CheckResource found the price unaffordable; CheckShopItem writes
		/// !IsCanBuy back to the button to reapply that verdict.
		/// </summary>
		private bool IsCanBuy = false;

		/// <summary>
		/// Every visibility is reset first so the Free or countdown layout of a previously shown
		/// entry does not carry over.
		/// </summary>
		public void SetDetailShopItem(GuildShopItemPrefab item)
		{
			RemainTimeObj.SetActive(false);
			ButtonIcon.gameObject.SetActive(true);
			EventTag.gameObject.SetActive(false);
			ButtonPrice.gameObject.SetActive(true);
			FreeRemainTime.gameObject.SetActive(false);
			ButtonFreeText.SetActive(false);

			// Starts enabled so Free entries, which CheckResource has no case for, stay buyable
			// unless CheckShopItem locks them.
			BuyButton.isEnabled = true;

			Singleton<UIAtlasManager>.Instance.SetIconSprite(ItemIcon, item.ItemIcon.spriteName);
			Name.text = item.Name.text;
			ItemDesc.text = item.StrDesc;
			EventTag.SetActive(item.EventTag.activeSelf);
			ItemFlag.spriteName = item.ItemFlag.spriteName;
			this._tempCategory = item._cachedShopInfo.category;
			this._cachedShopInfo = item._cachedShopInfo;
			this.Status.text = Singleton<CorgiStaticStringData>.Instance.GetString(
				LangStringType.guildSystem,"guildShopPopBuy");
			// CheckResource must run before CheckShopItem, because CheckShopItem reads the
			// IsCanBuy value it sets.
			this.SetSellType(item._cachedShopInfo);
			this.CheckResource();
			this.CheckShopItem();
		}

		private void SetSellType(SpecGuildShop info)
		{
			switch (info.sellType)
			{
				case GuildShopSellType.Gold:
					Singleton<UIAtlasManager>.Instance.SetIconSprite(this.ButtonIcon, "icon_gold_btn");
					// Prices above 99999 are shown in thousands with a k suffix, e.g. 150000
					// becomes 150k, while 99999 shows in full. A price of zero or less leaves the
					// previous ButtonPrice text.
					if (info.goldPrice > 0)
					{
						if (info.goldPrice > 99999)
						{
							this.ButtonPrice.text = (info.goldPrice / 1000).ToString() +"k";
						}
						else
						{
							this.ButtonPrice.text = info.goldPrice.ToString();
						}
					}
					break;
				case GuildShopSellType.Gem:
					Singleton<UIAtlasManager>.Instance.SetIconSprite(this.ButtonIcon, "icon_gem_btn");
					if (info.gemPrice > 0)
					{
						if (info.gemPrice > 99999)
						{
							this.ButtonPrice.text = (info.gemPrice / 1000).ToString() + "k";
						}
						else
						{
							this.ButtonPrice.text = info.gemPrice.ToString();
						}
					}
					break;
				case GuildShopSellType.GuildGold:
					Singleton<UIAtlasManager>.Instance.SetIconSprite(this.ButtonIcon, "icon_guild_gold");
					if (info.guildGoldPrice > 0)
					{
						if (info.guildGoldPrice > 99999)
						{
							this.ButtonPrice.text = (info.guildGoldPrice / 1000).ToString() + "k";
						}
						else
						{
							this.ButtonPrice.text = info.guildGoldPrice.ToString();
						}
					}
					break;
				// Each itemPrice entry is a pair of item code and count. The code at index 0 of
				// the pair is looked up in itemInfo for the icon, and the count is shown as the
				// price; an unknown code leaves icon and price unchanged.
				case GuildShopSellType.Item:
				case GuildShopSellType.TicketSetOrPotion:
					for (int i = 0; i < info.itemPrice.Count; i++)
					{
						var item = info.itemPrice[0];
						var specItemInfo =
							Singleton<CorgiStaticData>.Instance.GetData("itemInfo",
								item[0]) as SpecItemInfo;

						if (specItemInfo != null)
						{
							Singleton<UIAtlasManager>.Instance.SetIconSprite(
								this.ButtonIcon, specItemInfo.iconName);
							this.ButtonPrice.text = item[1].ToString();
						}
					}
					break;
				// Free entries swap the icon and price for the free label.
				case GuildShopSellType.Free:
					this.ButtonIcon.gameObject.SetActive(false);
					this.ButtonPrice.gameObject.SetActive(false);
					this.ButtonFreeText.SetActive(true);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Applies purchase limits: finds the record whose guildStoreCode matches the shown entry
		/// and locks the button with a countdown while the limit holds; entries with no matching
		/// record keep the state CheckResource left.
		/// </summary>
		private void CheckShopItem()
		{
			if (Singleton<GuildManager>.Instance.GuildStoreInfo.guildPersonalItem != null)
			{
				// Only Special and SPECIAL1 entries are matched against the per-player
				// guildPersonalItem records.
				if (this._tempCategory == GuildShopCategory.Special ||
				    this._tempCategory == GuildShopCategory.SPECIAL1)
				{
					for (int i = 0;
						i < Singleton<GuildManager>.Instance.GuildStoreInfo.guildPersonalItem.Length;
						i++)
					{
						if (this._cachedShopInfo.code ==
						    Singleton<GuildManager>.Instance.GuildStoreInfo.guildPersonalItem[i].
							    guildStoreCode)
						{
							this.resetDateTime = CorgiTime.ConvertToDatetime(
								Singleton<GuildManager>.Instance.GuildStoreInfo.
									guildPersonalItem[i].purchaseResetTimestamp);

							var cDatetime = CorgiTime.ConvertToDatetime(
								CorgiTime.GetUtcNowMillisOffset());

							// Locked only while the current millisecond time is before the reset
							// timestamp and at least one purchase is recorded; an expired
							// timestamp or a zero count falls through to the buyable branch.
							if (CorgiTime.GetUtcNowMillisOffset() <
							    Singleton<GuildManager>.Instance.GuildStoreInfo.
								    guildPersonalItem[i].purchaseResetTimestamp &&
							    Singleton<GuildManager>.Instance.GuildStoreInfo.
								    guildPersonalItem[i].purchaseCount != 0)
							{
								this.BuyButton.isEnabled = false;
								ButtonFreeText.SetActive(false);
								// A locked Free entry shows its gem price and icon instead of the
								// free label.
								if (this._cachedShopInfo.sellType == GuildShopSellType.Free)
								{
									ButtonFreeText.SetActive(false);
									this.ButtonPrice.gameObject.SetActive(true); 
									this.FreeRemainTime.gameObject.SetActive(true);
									this.ButtonIcon.gameObject.SetActive(true);
									
									Singleton<UIAtlasManager>.Instance.SetIconSprite(
										this.ButtonIcon, "icon_gem_btn");

									if (this._cachedShopInfo.gemPrice > 0)
									{
										if (this._cachedShopInfo.gemPrice > 99999)
										{
											this.ButtonPrice.text =
												(this._cachedShopInfo.gemPrice / 1000).ToString() +
												"k";
										}
										else
										{
											this.ButtonPrice.text =
												this._cachedShopInfo.gemPrice.ToString();
										}
									}
								}
								if (this._cachedShopInfo.itemType == GuildShopItemType.Blessing)
								{
									var str = Singleton<CorgiStaticStringData>.Instance.GetString(
										LangStringType.guildSystem, "guildShopBlessTime2");

									// Hours and Minutes are components of the span, so a reset 1
									// day 2 hours 5 minutes away formats as 2 and 5.
									var span = this.resetDateTime.Subtract(cDatetime);
									this.Status.text =
										Corgi.CorgiString.Format(str, span.Hours, span.Minutes);
								}
								else
								{
									var str = Singleton<CorgiStaticStringData>.Instance.GetString(
										LangStringType.guildSystem, "guildShopLimitTime2");

									var span = this.resetDateTime.Subtract(cDatetime);
									this.Status.text =
										Corgi.CorgiString.Format(str, span.Hours, span.Minutes);
								}
							}
							else
							{
								// Reapplies CheckResource's verdict: enabled only when the price
								// was affordable.
								this.BuyButton.isEnabled = !IsCanBuy;
								ButtonFreeText.SetActive(false);
								if (this._cachedShopInfo.sellType == GuildShopSellType.Free)
								{
									// Before the first reset timestamp a Free entry shows its gem
									// price and a countdown; after it, the free label returns.
									if (CorgiTime.GetUtcNowMillisOffset() <
									    Singleton<GuildManager>.Instance.GuildStoreInfo.
										    guildPersonalItem[i].purchaseFirstResetTimestamp)
									{
										ButtonFreeText.SetActive(false);
										this.ButtonPrice.gameObject.SetActive(true); 
										this.FreeRemainTime.gameObject.SetActive(true);
										this.ButtonIcon.gameObject.SetActive(true);
										
										Singleton<UIAtlasManager>.Instance.SetIconSprite(
											this.ButtonIcon, "icon_gem_btn");

										if (this._cachedShopInfo.gemPrice > 0)
										{
											if (this._cachedShopInfo.gemPrice > 99999)
											{
												this.ButtonPrice.text =
													(this._cachedShopInfo.gemPrice / 1000).ToString() +
													"k";
											}
											else
											{
												this.ButtonPrice.text =
													this._cachedShopInfo.gemPrice.ToString();
											}
										}
										
										var remainDate = CorgiTime.ConvertToDatetime(
											Singleton<GuildManager>.Instance.GuildStoreInfo.
												guildPersonalItem[i].purchaseFirstResetTimestamp);

										var span = remainDate.Subtract(cDatetime);
										this.RemainTimeObj.SetActive(true);

										var str = Singleton<CorgiStaticStringData>.Instance.GetString(
											LangStringType.guildSystem, "guildShopPopTime");

										// Countdown text gets the days, hours and minutes left
										// until the first reset.
										this.FreeRemainTime.text =
											Corgi.CorgiString.Format(str, span.Days, span.Hours,
												span.Minutes);

										// Fill grows toward 1 as the first reset nears, e.g.
										// firstBuyTimeMin 60 with 15 minutes left gives (60 - 15)
										// / 60 = 0.75.
										this.RemainFillSprite.fillAmount =
											(float)(this._cachedShopInfo.firstBuyTimeMin -
											        span.TotalMinutes) /
											this._cachedShopInfo.firstBuyTimeMin;
									}
									else
									{
										ButtonFreeText.SetActive(true);
										this.ButtonPrice.gameObject.SetActive(false);
										this.RemainTimeObj.SetActive(false);
									}
								}
							}
						}
					}
				}
			}

			// STORE entries are matched against the guild-wide guildItems records with the same
			// lock rule but without the Free layout.
			if (Singleton<GuildManager>.Instance.GuildStoreInfo.guildItems != null)
			{
				if (this._tempCategory == GuildShopCategory.STORE)
				{
					for (int i = 0;
						i < Singleton<GuildManager>.Instance.GuildStoreInfo.guildItems.Length;
						i++)
					{
						if (this._cachedShopInfo.code ==
						    Singleton<GuildManager>.Instance.GuildStoreInfo.guildItems[i].
							    guildStoreCode)
						{
							this.resetDateTime = CorgiTime.ConvertToDatetime(
								Singleton<GuildManager>.Instance.GuildStoreInfo.guildItems[i].
									purchaseResetTimestamp);

							var cDatetime = CorgiTime.ConvertToDatetime(
								CorgiTime.GetUtcNowMillisOffset());

							if (CorgiTime.GetUtcNowMillisOffset() <
							    Singleton<GuildManager>.Instance.GuildStoreInfo.guildItems[i].
								    purchaseResetTimestamp &&
							    Singleton<GuildManager>.Instance.GuildStoreInfo.guildItems[i].
								    purchaseCount != 0)
							{
								this.BuyButton.isEnabled = false;
								ButtonFreeText.SetActive(false);
								if (this._cachedShopInfo.itemType == GuildShopItemType.Blessing)
								{
									var str = Singleton<CorgiStaticStringData>.Instance.GetString(
										LangStringType.guildSystem, "guildShopBlessTime2");

									var span = this.resetDateTime.Subtract(cDatetime);
									this.Status.text =
										Corgi.CorgiString.Format(str, span.Hours, span.Minutes);
								}
								else
								{
									var str = Singleton<CorgiStaticStringData>.Instance.GetString(
										LangStringType.guildSystem, "guildShopLimitTime2");

									var span = this.resetDateTime.Subtract(cDatetime);
									// Unlike the personal branch, the limit text here is also
									// given the seconds component.
									this.Status.text = Corgi.CorgiString.Format(str, span.Hours,
										span.Minutes, span.Seconds);
								}
							}
							else
							{
								this.BuyButton.isEnabled = !IsCanBuy;
							}
						}
					}
				}
			}
			
		}

		/// <summary>
		/// Sets BuyButton.isEnabled from the balance that matches sellType, then records the
		/// inverse in IsCanBuy. Free has no case, so the button keeps whatever state it already
		/// had.
		/// </summary>
		void CheckResource()
		{
			switch (this._cachedShopInfo.sellType)
			{
				case GuildShopSellType.Gem:
					if (this._cachedShopInfo.gemPrice > Singleton<Player>.Instance.Gem)
					{
						this.BuyButton.isEnabled = false;
					}
					else
					{
						this.BuyButton.isEnabled = true;
					}

					break;
				case GuildShopSellType.Gold:
					if (this._cachedShopInfo.goldPrice > Singleton<Player>.Instance.Gold)
					{
						this.BuyButton.isEnabled = false;
					}
					else
					{
						this.BuyButton.isEnabled = true;
					}

					break;
				case GuildShopSellType.Item:
				case GuildShopSellType.TicketSetOrPotion:
					// Every itemPrice pair must be covered by the inventory count: the first
					// shortfall disables the button and stops the loop. Pairs with unknown codes
					// are skipped, and an empty list leaves the button unchanged.
					for (int i = 0; i < this._cachedShopInfo.itemPrice.Count; i++)
					{
						var item = this._cachedShopInfo.itemPrice[i];
						var specItemInfo =
							Singleton<CorgiStaticData>.Instance.GetData("itemInfo",
								item[0]) as SpecItemInfo;

						if (specItemInfo != null)
						{
							var count = Singleton<Player>.Instance.Inventory.GetInventoryItemCount(
								specItemInfo.itemType, specItemInfo.Code);

							if (item[1] > count)
							{
								this.BuyButton.isEnabled = false;
								break;
							}
							else
							{
								this.BuyButton.isEnabled = true;
							}
						}
					}

					break;
				case GuildShopSellType.GuildGold:
					// Guild gold is compared with the guild's balance in MyGuildInfo, not the
					// player's.
					if (this._cachedShopInfo.guildGoldPrice >
					    Singleton<GuildManager>.Instance.MyGuildInfo.guildGold)
					{
						this.BuyButton.isEnabled = false;
					}
					else
					{
						this.BuyButton.isEnabled = true;
					}

					break;
			}

			IsCanBuy = !this.BuyButton.isEnabled;
		}
		/// <summary>
		/// Special and SPECIAL1 go through the personal purchase request, every other category
		/// through the guild purchase request; both send only the spec code.
		/// </summary>
		public void OnClickBuyButton()
		{
			if (this._tempCategory == GuildShopCategory.Special ||
			    this._tempCategory == GuildShopCategory.SPECIAL1)
			{
				Singleton<GuildManager>.Instance.RequestGuildBuyGuildPersonalItem(this._cachedShopInfo.code,
					OnCallbackGuildBuyGuildPersonalItem);
			}
			else
			{
				Singleton<GuildManager>.Instance.RequestGuildBuyGuildItem(this._cachedShopInfo.code,
					OnCallbackGuildBuyGuildItem);
			}
		}

		/// <summary>
		/// resultCode, store and blessing are not read. The shop list is refreshed and the popup
		/// closed on any result; if no shop dialog is found, the popup stays open.
		/// </summary>
		void OnCallbackGuildBuyGuildItem(CodeType resultCode, GuildStoreInfo store,
			BlessingInfo blessing)
		{
			var dialog = Singleton<GamePhaseManager>.Instance.GetGuildShopDialog();

			if (dialog == null)
			{
				return;
			}

			dialog.SetShopList();
			this.Close();
		}

		/// <summary>
		/// Same handling as the guild purchase callback, for personal purchases.
		/// </summary>
		void OnCallbackGuildBuyGuildPersonalItem(CodeType resultCode, GuildStoreInfo store,
			BlessingInfo blessing)
		{
			var dialog = Singleton<GamePhaseManager>.Instance.GetGuildShopDialog();

			if (dialog == null)
			{
				return;
			}

			dialog.SetShopList();
			this.Close();
		}
	}
}
