/*
 * Defines the client requests for store purchases, gacha draws, nickname and banner updates, boss
 * raid items and skill book operations, each built on CorgiRequest. Each constructor sets the
 * endpoint path in Url, fills Params, and calls validateParams as its final step. Most classes
 * also override PostProcess. That override calls the base first, then reads the "result" object
 * from Response and applies its parts to shared state through Player.Instance, ApiPostProcessor,
 * GamePhaseManager and RaidManager. Some of the parsed results are kept in private fields and
 * exposed through read-only properties, so the request's callback can read them. The gem and
 * package-product purchases also send device and app details and a Base64-encoded store receipt.
 */
using System;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Corgi.Protocol
{
    /// <summary>
    /// Sends an in-app gem purchase, with its store receipt and device and app details, and applies
    /// the rewards the server returns.
    /// </summary>
    public class ShopBuyGemProduct : CorgiRequest
    {
        /// <summary>
        /// productCode is sent as given and is also used to look up the store item id and name
        /// through CorgiHiveHelper. receipt must not be null, because Encoding.UTF8.GetBytes throws
        /// on a null string.
        /// </summary>
        public ShopBuyGemProduct(int productCode, string receipt, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/buyGemProduct";
            // Overrides the base Timeout with 30000. ShopGetMonthlyProduct and
            // ShopBuyPackageProduct set the same value, and the other requests here leave it
            // unchanged.
            Timeout = 30000;
            Params.AddField("productCode", productCode);

            // This check only logs an error. Construction continues, and the lines below still
            // read fields of CommonModuleDelegate.appInfo.
            if (CommonModuleDelegate.isLoadedAppInfo == false)
            {
                Debug.LogError("CommonModuleDelegate.appInfo == null");
            }
            Params.AddField("market", CommonModuleDelegate.InAppMarket);
            // CorgiVersion.BuildVersion is sent twice, under appversion and again under
            // clientVersion below.
            Params.AddField("appversion", CorgiVersion.BuildVersion);
            Params.AddField("device", CommonModuleDelegate.appInfo.deviceModel);
            Params.AddField("osversion", CommonModuleDelegate.appInfo.osVersion);
            Params.AddField("country", CommonModuleDelegate.appInfo.country);
            Params.AddField("language", CommonModuleDelegate.appInfo.language);
            Params.AddField("androidid", CommonModuleDelegate.appInfo.androidDID);
            Params.AddField("clientVersion", CorgiVersion.BuildVersion);
            Params.AddField("productId", Singleton<CorgiHiveHelper>.Instance.GetInAppItemId(productCode));
            Params.AddField("productName", Singleton<CorgiHiveHelper>.Instance.GetInAppItemName(productCode));
            Params.AddField("currency", CommonModuleDelegate.InAppCurrencyCode);
            // The receipt text is encoded as UTF-8 bytes and then as Base64, so the field holds
            // only ASCII. For example, the receipt "ab" becomes the bytes 0x61 0x62 and is sent as
            // "YWI=".
            var receiptBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(receipt));
            Params.AddField("receipt", receiptBase64);

            // Runs after every field has been added, as in each constructor in this file, so it
            // checks the full parameter set.
            validateParams(Params);
        }

        /// <summary>
        /// Stays null until PostProcess runs. The callback reads it through ResourceResult.
        /// </summary>
        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        /// <summary>
        /// The rewardResult part is parsed and applied on every call. The user part is optional;
        /// when present, it reloads the monthly reward state and the record of purchased gem
        /// products on Player.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;
            var reward = CorgiJson.ParseObject(data["result"], "rewardResult");
            _resourceResult = ApiPostProcessor.UpdateRewardResult(reward);

            if (CorgiJson.IsValid(data["result"], "user"))
            {
                var user = CorgiJson.ParseObject(data["result"], "user");
                Player.Instance.MonthlyReward.Load(user);
                Player.Instance.UpdatePurchasedGemProduct(user);
            }
            GamePhaseManager.Instance.InvalidateResource = true;
        }
    }

    /// <summary>
    /// Buys a character with either gems or gold and adds the new character to the player's local
    /// list.
    /// </summary>
    public class ShopBuyCharacter : CorgiRequest
    {
        public ShopBuyCharacter(string characterCode, PaymentType payment, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/buyCharacter";
            Params.AddField("characterCode", characterCode);

            // Maps payment to a useGem boolean: Gem sends true and Gold sends false. Any other
            // PaymentType reaches the assert, and no useGem field is added.
            switch (payment)
            {
                case PaymentType.Gem:
                    Params.AddField("useGem", true);
                    break;
                case PaymentType.Gold:
                    Params.AddField("useGem", false);
                    break;
                default:
                    {
                        DebugUtils.Assert(false);
                        break;
                    }
            }
            validateParams(Params);
        }
        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        private CharacterItem _cha;
        public CharacterItem Character { get { return _cha; } }

        private ItemChanges _itemChanges;
        public ItemChanges ItemChanges
        {
            get { return _itemChanges; }
        }

        /// <summary>
        /// Applies the spent currency and the item changes first. It then builds the new
        /// CharacterItem from the character and skillBook parts of the result.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);
            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);

            var character = CorgiJson.ParseObject(data["result"], "character");
            var skillbook = CorgiJson.ParseObject(data["result"], "skillBook");
            _cha = new CharacterItem(false);

            // Skill books are loaded into the new object before InitObject reads the character
            // data.
            _cha.SkillBooks.Load(skillbook);

            _cha.InitObject(character);
            // The same instance that Character returns is the one stored in
            // Player.Instance.CharList, so changes made through either are shared.
            Player.Instance.CharList.Add(_cha);
            GamePhaseManager.Instance.InvalidateCharacterList = true;
            GamePhaseManager.Instance.InvalidateResource = true;
            // Runs only after the new character has joined the list.
            ApiPostProcessor.CheckUpdateInventoryFull();
        }
    }

    /// <summary>
    /// Requests a gacha draw of the given item type, paid with gems or fp, and applies the
    /// resulting items, resources, achievements, feats and trinket mileage.
    /// </summary>
    public class ShopGatcha : CorgiRequest
    {
        /// <summary>
        /// Both cached fields keep the constructor arguments unchanged, so the callback can read
        /// what was requested. They are public and can be written.
        /// </summary>
        public PaymentType cachedPayment;
        public string cachedItemType;
        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;

        public ShopGatcha(PaymentType payment, string itemType, bool isContinue, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/gacha";
            cachedPayment = payment;
            cachedItemType = itemType;

            // Gem is sent as "gem" and Fp as "fp". PT_COUNT and any other value reach the assert,
            // and no payment field is added.
            switch (payment)
            {
                case PaymentType.Gem:
                    Params.AddField("payment", "gem");
                    break;
                case PaymentType.Fp:
                    Params.AddField("payment", "fp");
                    break;
                case PaymentType.PT_COUNT:
                default:
                    {
                        DebugUtils.Assert(false);
                        break;
                    }
            }

            Params.AddField("gachaType", itemType);
            // isContinue is passed through as a boolean without change.
            Params.AddField("isContinue", isContinue);
            validateParams(Params);
        }

        public ResourceResult ResourceResult { get { return _resourceResult; } }

        public ItemChanges ItemChanges
        {
            get { return _itemChanges; }
        }

        /// <summary>
        /// After the resources and items are applied, the whole result object is passed to the
        /// achievement, feat and trinket mileage updates, which each read their own keys from it.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);
            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            GamePhaseManager.Instance.InvalidateInventory = true;
            GamePhaseManager.Instance.InvalidateCharacterInfo = true;
            GamePhaseManager.Instance.InvalidateResource = true;
            ApiPostProcessor.UpdateAchievement(data["result"]);
            ApiPostProcessor.UpdateFeat(data["result"]);
            Player.Instance.UpdateTrinketMileage(data["result"]);
        }
    }

    /// <summary>
    /// Buys equipment paid with tokens. Only the item code is sent.
    /// </summary>
    public class ShopBuyEquipByToken : CorgiRequest
    {
        public ShopBuyEquipByToken(long code, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/buyEquipByToken";
            Params.AddField("code", code);

            validateParams(Params);
        }

        private ItemChanges _itemChanges;
        public ItemChanges ItemChanges
        {
            get { return _itemChanges; }
        }

        /// <summary>
        /// Only the item changes are applied here; this request exposes no resource result.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;
            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            GamePhaseManager.Instance.InvalidateInventory = true;
        }
    }

    /// <summary>
    /// Claims the monthly product reward. It sends no parameters beyond the base ones.
    /// </summary>
    public class ShopGetMonthlyProduct : CorgiRequest
    {
        public ShopGetMonthlyProduct(CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/getMonthlyProduct";
            Timeout = 30000;

            validateParams(Params);
        }

        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        /// <summary>
        /// Unlike ShopBuyGemProduct, this loads the monthly reward state from the optional user
        /// part before it applies rewardResult.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            if (CorgiJson.IsValid(data["result"], "user"))
            {
                var user = CorgiJson.ParseObject(data["result"], "user");
                Player.Instance.MonthlyReward.Load(user);
            }

            var reward = CorgiJson.ParseObject(data["result"], "rewardResult");
            _resourceResult = ApiPostProcessor.UpdateRewardResult(reward);
            GamePhaseManager.Instance.InvalidateResource = true;
        }
    }

    /// <summary>
    /// Buys gold with an empty parameter set. The amount comes back in the reward result.
    /// </summary>
    public class ShopBuyGold : CorgiRequest
    {
        public ShopBuyGold(CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/buyGold";
            validateParams(Params);
        }
        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        /// <summary>
        /// Starts at 1, so AmountModifier reads 1 before PostProcess runs. Afterwards it holds the
        /// server's amountModifier cast to int; for example, a result with amountModifier 2 gives
        /// 2.
        /// </summary>
        private int _amountModifier = 1;
        public int AmountModifier { get { return _amountModifier; } }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            // Here the optional user part refreshes the VIP state, not the monthly reward.
            if (CorgiJson.IsValid(data["result"], "user"))
            {
                var user = CorgiJson.ParseObject(data["result"], "user");
                Player.Instance.VipStateInfo.Update(user);
            }
            _amountModifier = (int)CorgiJson.ParseInt(data["result"], "amountModifier");
            var reward = CorgiJson.ParseObject(data["result"], "rewardResult");
            _resourceResult = ApiPostProcessor.UpdateRewardResult(reward);

            var consume = CorgiJson.ParseObject(data["result"], "consumeResult");
            // The consume result is applied through ApiPostProcessor. Its return value is not
            // stored, so only the reward result is exposed.
            ApiPostProcessor.UpdateConsumeResult(consume);
        }
    }

    /// <summary>
    /// Buys a package by product code, without a store receipt.
    /// </summary>
    public class ShopBuyPackage : CorgiRequest
    {
        /// <summary>
        /// Keeps the requested code so the callback can read it through ProductCode.
        /// </summary>
        private int _productCode;

        public ShopBuyPackage(int productCode, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/buyPackage";
            _productCode = productCode;
            Params.AddField("productCode", productCode);
            validateParams(Params);
        }

        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        public int ProductCode { get { return _productCode; } }

        /// <summary>
        /// False by default. It changes only when the result holds haveNewMailItem as a valid
        /// boolean.
        /// </summary>
        private bool _haveNewMailItem;
        public bool HaveNewMailItem { get { return _haveNewMailItem; } }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            // When the user part is present, it reloads the monthly stamina reward and passes the
            // user's skinList, read as an array of longs, to UpdateSkinList.
            if (CorgiJson.IsValid(data["result"], "user"))
            {
                var user = CorgiJson.ParseObject(data["result"], "user");

                Player.Instance.MonthlyStaminaReward.Load(user);

                // 스킨
                var skinList = CorgiJson.ParseArrayLong(user, "skinList");
                Player.Instance.UpdateSkinList(skinList);
            }

            var reward = CorgiJson.ParseObject(data["result"], "rewardResult");
            _resourceResult = ApiPostProcessor.UpdateRewardResult(reward);

            if (CorgiJson.IsValidBool(data["result"], "haveNewMailItem"))
            {
                _haveNewMailItem = CorgiJson.ParseBool(data["result"], "haveNewMailItem");
            }

            // Runs whether or not the user part was present, and reads the monthly product list
            // from the whole result object.
            Player.Instance.LoadMonthlyProductList(data["result"]);
        }
    }

    /// <summary>
    /// Purchases a package through the store with a receipt. The constructor sends the same device,
    /// app and Base64 receipt fields as ShopBuyGemProduct.
    /// </summary>
    public class ShopBuyPackageProduct : CorgiRequest
    {
        private int _productCode;

        public ShopBuyPackageProduct(int productCode, string receipt, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/store/buyPackageProduct";
            Timeout = 30000;
            _productCode = productCode;
            Params.AddField("productCode", productCode);

            // As in ShopBuyGemProduct, this only logs, and the lines below still read appInfo.
            if (CommonModuleDelegate.isLoadedAppInfo == false)
            {
                Debug.LogError("CommonModuleDelegate.appInfo == null");
            }
            Params.AddField("market", CommonModuleDelegate.InAppMarket);
            Params.AddField("appversion", CorgiVersion.BuildVersion);
            Params.AddField("device", CommonModuleDelegate.appInfo.deviceModel);
            Params.AddField("osversion", CommonModuleDelegate.appInfo.osVersion);
            Params.AddField("country", CommonModuleDelegate.appInfo.country);
            Params.AddField("language", CommonModuleDelegate.appInfo.language);
            Params.AddField("androidid", CommonModuleDelegate.appInfo.androidDID);
            Params.AddField("clientVersion", CorgiVersion.BuildVersion);
            Params.AddField("productId", Singleton<CorgiHiveHelper>.Instance.GetInAppItemId(productCode));
            Params.AddField("productName", Singleton<CorgiHiveHelper>.Instance.GetInAppItemName(productCode));
            Params.AddField("currency", CommonModuleDelegate.InAppCurrencyCode);
            // Same encoding as the gem purchase: the receipt "ab" is sent as "YWI=". A null
            // receipt throws here.
            var receiptBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(receipt));
            Params.AddField("receipt", receiptBase64);

            validateParams(Params);
        }

        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        public int ProductCode { get { return _productCode; } }

        private bool _haveNewMailItem;
        public bool HaveNewMailItem { get { return _haveNewMailItem; } }

        /// <summary>
        /// Post-processing matches ShopBuyPackage step for step: optional user data, then rewards,
        /// the mail flag and the monthly product list.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            if (CorgiJson.IsValid(data["result"], "user"))
            {
                var user = CorgiJson.ParseObject(data["result"], "user");

                Player.Instance.MonthlyStaminaReward.Load(user);

                // 스킨
                var skinList = CorgiJson.ParseArrayLong(user, "skinList");
                Player.Instance.UpdateSkinList(skinList);
            }

            var reward = CorgiJson.ParseObject(data["result"], "rewardResult");
            _resourceResult = ApiPostProcessor.UpdateRewardResult(reward);

            if (CorgiJson.IsValidBool(data["result"], "haveNewMailItem"))
            {
                _haveNewMailItem = CorgiJson.ParseBool(data["result"], "haveNewMailItem");
            }

            Player.Instance.LoadMonthlyProductList(data["result"]);
        }
    }

    /// <summary>
    /// Sends a new nickname and applies any cost and the updated name from the response.
    /// </summary>
    public class ShopChangeNickname : CorgiRequest
    {
        public ShopChangeNickname(string nickname, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "store/changeNickname";
            Params.AddField("nickname", nickname);
            validateParams(Params);
        }

        /// <summary>
        /// Both the consume result and the user part are optional and are applied only when
        /// present. A response with neither leaves local state unchanged.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            if (CorgiJson.IsValid(data["result"], "consumeResult")) 
            {
                var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
                ApiPostProcessor.UpdateConsumeResult(consumeResult);
            }

            if (CorgiJson.IsValid(data["result"], "user"))
            {
                var user = CorgiJson.ParseObject(data["result"], "user");
                Player.Instance.LoadNickname(user);
            }
        }
    }

    /// <summary>
    /// Sends the current list of banner ids and reloads the banner info from the response.
    /// </summary>
    public class ShopUpdateBannerer : CorgiRequest
    {
        /// <summary>
        /// bannerIdsList must not be null, because Count is read on it. An empty list still sends a
        /// bannerIds field holding a new empty JSONObject, so the key is always present.
        /// </summary>
        public ShopUpdateBannerer(List<string> bannerIdsList, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "store/updateBanner";
            if (bannerIdsList.Count > 0)
            {
                var bannerIds = new JSONObject();
                // Each id is passed to AddField one at a time, in list order.
                foreach (var id in bannerIdsList)
                {
                    bannerIds.AddField(id);
                }
                Params.AddField("bannerIds", bannerIds);
            }
            else
            {
                var bannerIds = new JSONObject();
                Params.AddField("bannerIds", bannerIds);
            }
            validateParams(Params);
        }

        /// <summary>
        /// Hands the whole result object to Player.LoadBannerInfo.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;
            Player.Instance.LoadBannerInfo(data["result"]);
        }
    }

    /// <summary>
    /// Buys a boss raid store item by product code.
    /// </summary>
    public class ShopBuyBossRaidItem : CorgiRequest
    {
        public ShopBuyBossRaidItem(long productCode, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "store/buyBossRaidItem";
            Params.AddField("productCode", productCode);
            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            // Raid info is reloaded from the result first. The cost is applied, and
            // InvalidateResource raised, only when a consumeResult part is present.
            RaidManager.Instance.LoadBossRaidInfo(data["result"]);

            if (CorgiJson.IsValid(data["result"], "consumeResult"))
            {
                var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
                Player.Instance.UpdateConsumeResult(consumeResult);
                GamePhaseManager.Instance.InvalidateResource = true;
            }
        }
    }

    /// <summary>
    /// 조직석 연구 시작
    /// </summary>
    public class SkillResearchStart : CorgiRequest
    {
        /// <summary>
        /// 조직석 연구 시작 api
        /// </summary>
        /// <param name="type">점화와 행동 활성중 선택</param>
        /// <param name="callback"></param>
        public SkillResearchStart(SkillType type, CorgiRequestCallback callback) :
            base(callback)
        {
            // The skill type is sent as its enum member name, produced by ToString. This class and
            // SkillResearchEnd have no PostProcess override, so neither changes local state here.
            Url = "/skill/researchStart";
            Params.AddField("skillType", type.ToString());
            validateParams(Params);
        }
    }

    /// <summary>
    /// 조직석 연구 종료
    /// </summary>
    public class SkillResearchEnd : CorgiRequest
    {
        /// <summary>
        /// 조직석 연구 종료
        /// </summary>
        /// <param name="callback"></param>
        public SkillResearchEnd(CorgiRequestCallback callback) :
            base(callback)
        {
            // Sends no fields of its own.
            Url = "/skill/researchEnd";
            validateParams(Params);
        }
    }

    /// <summary>
    /// 파츠 업그레이드 신청
    /// </summary>
    public class SkillEnhance : CorgiRequest
    {
        /// <summary>
        /// 파츠 업그레이드 신청
        /// </summary>
        /// <param name="itemId">대상 파츠 ItemId</param>
        /// <param name="sourceItemList">소비 파츠 아이템 목록</param>
        /// <param name="callback"></param>
        public SkillEnhance(string itemId, List<string> sourceItemList, 
            CorgiRequestCallback callback) :
            base(callback)
        {
            // itemId names the target. Each id in sourceItemList goes under sourceItemIds; a null
            // list throws in the foreach, and an empty list sends an empty object.
            Url = "/skill/enhance";
            Params.AddField("itemId", itemId);

            var sourceItems = new JSONObject();
            foreach (var id in sourceItemList)
            {
                sourceItems.AddField(id);
            }
            Params.AddField("sourceItemIds", sourceItems);

            validateParams(Params);
        }

        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        private ItemChanges _itemChanges;
        public ItemChanges ItemChanges { get { return _itemChanges; } }

        /// <summary>
        /// Item changes are applied before the consume result. The VIP state is then updated from
        /// the whole result object, not from a user part.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");

            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);

            Player.Instance.VipStateInfo.Update(data["result"]);

            GamePhaseManager.Instance.InvalidateResource = true;
            GamePhaseManager.Instance.InvalidateInventory = true;
        }
    }

    /// <summary>
    /// 파츠 장착 신청
    /// </summary>
    public class SkillLearn : CorgiRequest
    {
        /// <summary>
        /// The character id is both sent and kept, so PostProcess can find the character locally
        /// and the callback can read CharacterId.
        /// </summary>
        private string _characterId;
        private SkillBook _resultSkillbook;

        /// <summary>
        /// 파츠 장착 신청
        /// </summary>
        /// <param name="characterId">캐릭터 ID</param>
        /// <param name="itemId">대상 파츠 ItemId</param>
        /// <param name="callback"></param>
        public SkillLearn(string characterId, string itemId, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/skill/learn";

            _characterId = characterId;
            Params.AddField("characterId", characterId);
            Params.AddField("itemId", itemId);

            validateParams(Params);
        }

        public string CharacterId
        {
            get { return _characterId; }
        }

        public SkillBook Skillbook
        {
            get { return _resultSkillbook; }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            // Item changes are applied first, and the return value is discarded.
            var itemChange = CorgiJson.ParseObject(data["result"], "itemChanges");
            ApiPostProcessor.UpdateItemChanges(itemChange);

            var skillbook = CorgiJson.ParseObject(data["result"], "skillBook");

            // DATA UPDATE
            var character = Player.Instance.GetCharacter(_characterId);
            // If the character is not found locally, no skill book is updated, _resultSkillbook
            // stays null, and Skillbook returns null.
            if (character != null)
            {
                // 기존 파츠 교체
                var skillbookId = CorgiJson.ParseString(skillbook, "skillBookId");
                // The branch depends on whether the character already holds a book with this
                // skillBookId. For example, if id "A" is already on the character,
                // UpdateChangeSkillBook runs; for an id it lacks, UpdateAddSkillBook runs.
                if (character.SkillBooks.GetSkillBook(skillbookId) != null)
                {
                    _resultSkillbook = character.SkillBooks.UpdateChangeSkillBook(skillbook);
                }
                else
                {
                    _resultSkillbook = character.SkillBooks.UpdateAddSkillBook(skillbook);
                }
                // The returned book is marked new in both branches.
                _resultSkillbook.IsNew = true;
            }

            // UI UPDATE
            GamePhaseManager.Instance.InvalidateInventory = true;
            // The character scene manager may be absent, so it is checked for null. When present,
            // it receives the character looked up above.
            var characterSceneManager = (CharacterSceneManager)GamePhaseManager.Instance.GetSceneManager<CharacterSceneManager>();
            if (characterSceneManager != null)
                characterSceneManager.SetCharacterSlotIndex(character);

            // Achievements are updated from the whole result through Player.Instance.Achievement.
            Player.Instance.Achievement.UpdateAchievement(data["result"]);
        }
    }

    /// <summary>
    /// 조직석 결합(제련)
    /// </summary>
    public class SkillBookSynthesis : CorgiRequest
    {
        /// <summary>
        /// 조직석 결합(제련)
        /// </summary>
        /// <param name="targetSkillGrade">대사 대상 조직석 등급(결과물의 등급)</param>
        /// <param name="targetSkillType">육성 대상 조직석 타입(결과물의 타입)</param>
        /// <param name="sourceSkillId">대상 조직석 ID</param>
        /// <param name="callback"></param>
        public SkillBookSynthesis(int targetSkillGrade, 
            string targetSkillType, List<string> sourceSkillId, CorgiRequestCallback callback) :
            base(callback)
        {
            // Sends the grade and type wanted for the result, plus the source ids under
            // sourceSkillId. A null list throws in the foreach, and an empty one sends an empty
            // object.
            Url = "/skill/synthesis";

            Params.AddField("targetSkillGrade", targetSkillGrade);
            Params.AddField("targetSkillType", targetSkillType);

            var sourceSkillIds = new JSONObject();
            foreach (var id in sourceSkillId)
            {
                sourceSkillIds.AddField(id);
            }
            Params.AddField("sourceSkillId", sourceSkillIds);

            validateParams(Params);
        }

        private ResourceResult _resourceResult;
        public ResourceResult ResourceResult { get { return _resourceResult; } }

        private ItemChanges _itemChanges;
        public ItemChanges ItemChanges { get { return _itemChanges; } }

        /// <summary>
        /// Only the item changes and the consume result are applied. No invalidation flags are set
        /// here.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");

            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);
        }
    }

    /// <summary>
    /// 조직석 각성 신청
    /// </summary>
    public class SkillBookAwake : CorgiRequest
    {
        /// <summary>
        /// The character id is never sent. It is used only to find the character whose book is
        /// replaced in PostProcess.
        /// </summary>
        private string _characterId;
        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;
        private SkillBook _resultSkillbook;

        /// <summary>
        /// 조직석 각성 신청
        /// </summary>
        /// <param name="characterId"></param>
        /// <param name="skillbookId">조직석 아이템 ID</param>
        /// <param name="sourceItemList">소비템 리스트</param>
        /// <param name="callback"></param>
        public SkillBookAwake(string characterId, string skillbookId, List<string> sourceItemList, CorgiRequestCallback callback) :
            base(callback)
        {
            Url = "/skill/awake";
            _characterId = characterId;

            Params.AddField("skillBookId", skillbookId);

            var sourceItems = new JSONObject();
            foreach (var id in sourceItemList)
            {
                sourceItems.AddField(id);
            }
            // The consumed item ids go under the sourceSkillId key, the same key
            // SkillBookSynthesis uses.
            Params.AddField("sourceSkillId", sourceItems);

            validateParams(Params);
        }

        public ResourceResult ResourceResult { get { return _resourceResult; } }

        public ItemChanges ItemChanges { get { return _itemChanges; } }

        public string CharacterId { get { return _characterId; } }

        public SkillBook Skillbook
        {
            get { return _resultSkillbook; }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
            var skillbook = CorgiJson.ParseObject(data["result"], "skillBook");

            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);

            var character = Player.Instance.GetCharacter(_characterId);
            // Always takes the change path, never the add path. Without a local character,
            // _resultSkillbook stays null.
            if (character != null)
            {
                _resultSkillbook = character.SkillBooks.UpdateChangeSkillBook(skillbook);
            }

            GamePhaseManager.Instance.InvalidateInventory = true;
            GamePhaseManager.Instance.InvalidateCharacterInfo = true;
            GamePhaseManager.Instance.InvalidateResource = true;
            // The VIP state is updated from the whole result object, after the three invalidation
            // flags are set.
            Player.Instance.VipStateInfo.Update(data["result"]);
        }
    }

    /// <summary>
    /// 조직석 강화 신청
    /// </summary>
    public class SkillBookEnhance : CorgiRequest
    {
        private string _characterId;
        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;
        /// <summary>
        /// The reward and skill book parts are kept as raw JSON. This class does not apply the book
        /// to a character, so the callback reads them through RewardExp and SkillBook.
        /// </summary>
        private JSONObject _rewardExp;
        private JSONObject _skillbook;

        /// <summary>
        /// 조직석 강화 신청
        /// </summary>
        /// <param name="characterId"></param>
        /// <param name="skillbookId">조직석 아이템 ID</param>
        /// <param name="sourceItemList">소비템 리스트</param>
        /// <param name="callback"></param>
        public SkillBookEnhance(string characterId, string skillbookId, List<string> sourceItemList, bool useBoost, bool useBoostItem, CorgiRequestCallback callback) :
            base(callback)
        {
            // The request goes to the grinding path. Each source item id is added under
            // sourceItemIds, and a null list throws in the foreach.
            Url = "/skill/grinding";
            _characterId = characterId;

            Params.AddField("skillBookId", skillbookId);

            var sourceItems = new JSONObject();
            foreach (var id in sourceItemList)
            {
                sourceItems.AddField(id);
            }
            Params.AddField("sourceItemIds", sourceItems);

            // 부스터
            Params.AddField("useBoost", useBoost);
            // Both boost flags are sent exactly as passed.
            Params.AddField("useBoostItem", useBoostItem);

            validateParams(Params);
        }

        public ResourceResult ResourceResult { get { return _resourceResult; } }
        public ItemChanges ItemChanges { get { return _itemChanges; } }
        public string CharacterId { get { return _characterId; } }
        public JSONObject SkillBook { get { return _skillbook; } }
        public JSONObject RewardExp { get { return _rewardExp; } }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");

            // Parsed on each PostProcess run, before the item and consume updates are applied.
            _rewardExp = CorgiJson.ParseObject(data["result"], "skillBookReward");
            _skillbook = CorgiJson.ParseObject(data["result"], "skillBook");

            ApiPostProcessor.UpdateItemChanges(itemChanges);
            ApiPostProcessor.UpdateConsumeResult(consumeResult);

            GamePhaseManager.Instance.InvalidateInventory = true;
            GamePhaseManager.Instance.InvalidateResource = true;
            Player.Instance.VipStateInfo.Update(data["result"]);
        }

        /// <summary>
        /// After the base error handling, this invokes Callback with this request and then calls
        /// OnNtyEnd, so the caller's callback also runs on failure. RewardExp and SkillBook keep
        /// whatever they held, which is null if PostProcess never ran.
        /// </summary>
        public override void ProcessError(string msg)
        {
            base.ProcessError(msg);
            Callback.Invoke(this);
            OnNtyEnd(this);
        }
    }

    /// <summary>
    /// 조직석 등급업 신청
    /// </summary>
    public class SkillBookGradeUp : CorgiRequest
    {
        private string _characterId;
        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;
        private SkillBook _resultSkillbook;

        /// <summary>
        /// 조직석 등급업 신청
        /// </summary>
        /// <param name="characterId"></param>
        /// <param name="skillbookId">조직석 아이템 ID</param>
        /// <param name="callback"></param>
        public SkillBookGradeUp(string characterId, string skillbookId, CorgiRequestCallback callback) :
            base(callback)
        {
            // Uses the same path as SkillEnhance but sends only skillBookId, with no itemId or
            // sourceItemIds.
            Url = "/skill/enhance";
            _characterId = characterId;
            Params.AddField("skillBookId", skillbookId);
            validateParams(Params);
        }

        public ResourceResult ResourceResult { get { return _resourceResult; } }

        public ItemChanges ItemChanges { get { return _itemChanges; } }

        public string CharacterId { get { return _characterId; } }

        public SkillBook Skillbook
        {
            get { return _resultSkillbook; }
        }

        /// <summary>
        /// Same shape as SkillBookAwake: it applies the items and cost, replaces the book on the
        /// local character if that character is found, then raises the flags and updates the VIP
        /// state.
        /// </summary>
        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var data = req.Response;

            var itemChanges = CorgiJson.ParseObject(data["result"], "itemChanges");
            var consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
            var skillbook = CorgiJson.ParseObject(data["result"], "skillBook");

            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);

            var character = Player.Instance.GetCharacter(_characterId);
            if (character != null)
            {
                _resultSkillbook = character.SkillBooks.UpdateChangeSkillBook(skillbook);
            }

            GamePhaseManager.Instance.InvalidateInventory = true;
            GamePhaseManager.Instance.InvalidateCharacterInfo = true;
            GamePhaseManager.Instance.InvalidateResource = true;
            Player.Instance.VipStateInfo.Update(data["result"]);
        }
    }

}
