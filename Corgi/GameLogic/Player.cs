/*
 * Holds the signed-in player's client-side account state as a singleton. That state covers
 * currencies, VIP rank and bonuses, characters, relics, inventory, skins, dungeon progress,
 * banners and gem purchase flags. Load takes the login JSON and fills nearly every field in a
 * fixed order, because later steps read what earlier steps set. The Update* methods then apply
 * later server responses: they overwrite absolute values and return ResourceResult records that
 * carry the deltas. Currency changes reach listeners through weakly referenced
 * IResourceUpdateObserver lists keyed by ResourceType, and trinket mileage changes through two
 * events. Caps such as the inventory and friend limits are recomputed on every read from the
 * stored base and the current VIP, character and skin state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public class Player : Singleton<Player>, IGameObject
    {
        /// <summary>
        /// Subscribers get the mileage pair each time UpdateTrinketMileage loads the mileage info
        /// successfully; Load fills the same info object directly and raises nothing.
        /// </summary>
        public delegate void UpdateTrinketMileageDelegate(int nowMileage, int maxMileage);
        public event UpdateTrinketMileageDelegate UpdateTrinketMileageEvent;
        /// <summary>
        /// Fires from UpdateTrinketMileage only when the response holds a valid mileageGet set to
        /// true and a valid itemCode, and it passes that item code through unchanged.
        /// </summary>
        public delegate void TrinketMileageMaxDelegate(long itemCode);
        public event TrinketMileageMaxDelegate TrinketMileageMaxEvent;

        private string _id;
        private string _nickname;
        private int _titleCode;
        private int _inventoryMaxCount;
        private int _friendMaxCount;
        private int _gold;
        private int _gem;
        private int _fp;
        private int _vipPoint;
        private VipRankType _vipType;
        private string _dungeonId;
        private int _myRankLimit;

        /// <summary>
        /// Overwritten by Load only when the user object holds a valid maxCS, so a login response
        /// without it keeps the earlier value; the setter can also change it.
        /// </summary>
        private int _maxCS;
        private List<long> _skinList = new List<long>();
        /// <summary>
        /// Counts the skin codes in _skinList that match no owned character's Code.
        /// RefreshBoughtSkin keeps it current, and it is added, multiplied by a config value, to
        /// the inventory cap.
        /// </summary>
        private int _boughtSkinCount;

        /// <summary>
        /// Load replaces this with a new FpResult, and UpdateFpResult then fills it in place, so a
        /// reference handed out earlier keeps seeing updates until the next Load.
        /// </summary>
        private FpResult _fpResult;

        private bool _newMail;
        private string _statusMessage;
        private VipStateInfo _vipStateInfo = new VipStateInfo();
        private List<CharacterItem> _charList = new List<CharacterItem>();
        /// <summary>
        /// Once SortedCharList has been read, this refers to the very same list object as _charList
        /// and has no separate contents.
        /// </summary>
        private List<CharacterItem> _sortedList = new List<CharacterItem>();
        private List<RelicItem> _relicList = new List<RelicItem>();
        /// <summary>
        /// Set only by SetFlagShipCharacter, so it is either an entry of _charList or null when no
        /// character has the requested id.
        /// </summary>
        private CharacterItem _flagshipChar;
        private Inventory _inventory = new Inventory();
        private List<int> _friendList = new List<int>();
        private Mailbox _mailbox = new Mailbox();
        private List<DungeonProcess> _dungeonProcessList = new List<DungeonProcess>();
        private List<TermDungeonInfo> _termDungeonList = new List<TermDungeonInfo>();
        private List<PeriodicDungeonInfo> _periodicDungeonList = new List<PeriodicDungeonInfo>();
        private SkillAlmanac _skillAlmanac = new SkillAlmanac();
        private Achievement _achievement = new Achievement();
        private UpdateAccomplishFeats m_UpdateAccomplishFeats = new UpdateAccomplishFeats();
        /// <summary>
        /// Filled from dungeonInfo by LoadDungeonInfo; CheckResetHeroicDungeon measures its
        /// one-week window back from this value.
        /// </summary>
        private long _heroicDungeonResetTimestamp;

        /// <summary>
        /// Rebuilt from _vipType by UpdateVipBonusInfo whenever the rank is set; HasVipBonus reads
        /// it when computing the inventory and friend caps.
        /// </summary>
        private List<VipBonusType> _vipBonusList = new List<VipBonusType>();
        
        private MonthlyRewardInfo _monthlyReward = new MonthlyRewardInfo();
        private MonthlyStaminaInfo _monthlyStaminaReward = new MonthlyStaminaInfo();
        
        /// <summary>
        /// Product codes read from the user's firstBuyGem field. Codes are added without duplicates
        /// and are never removed while the player object lives.
        /// </summary>
        private List<int> _purchasedGemProductList = new List<int>();

        /// <summary>
        /// Raw integer from the login response; needChangeNickname treats only the value 1 as true
        /// and every other value as false.
        /// </summary>
        private int _needChangeNickname;
        
        /// <summary>
        /// Keeps observers per resource type behind WeakReference, so registering does not keep an
        /// observer alive. Entries whose target is gone are dropped during notify passes and on
        /// detach.
        /// </summary>
        private Dictionary<ResourceType, List<WeakReference>> resourceUpdateObserverDict
            = new Dictionary<ResourceType, List<WeakReference>>();

        private TrinketMileageInfo m_trinketMileageInfo = new TrinketMileageInfo();

        private AbyssInfo m_abyssInfo = new AbyssInfo();

        private List<PackageProductTime> _packageProductTimeList = new List<PackageProductTime>();

        private VidDuplicationInfo _VidDuplicationInfo = new VidDuplicationInfo();

        /// <summary>
        /// Starts at 1 and changes only when a response passed to LoadEquipGachaLevel carries a
        /// valid equipGachaLevel.
        /// </summary>
        private int _equipGachaLevel = 1;
        
        /// <summary>
        /// Replaced as a whole by LoadBannerInfo when a non-empty banners array arrives; searched
        /// linearly by GetBannerInfo.
        /// </summary>
        private List<BannerInfo> _listBannerInfo = new List<BannerInfo>(); 

        private MonthlyProductList m_MonthlyProductList = new MonthlyProductList();

        public string Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Returns -1 on every call; the player is filled from JSON, and the code-based Load
        /// overload never succeeds.
        /// </summary>
        public long Code
        {
            get
            {
                return -1;
            }
        }

        public string Nickname
        {
            get
            {
                return _nickname;
            }
        }

        /// <summary>
        /// Load overwrites whatever the setter stored here at the next login payload.
        /// </summary>
        public int TitleCode
        {
            get
            {
                return _titleCode;
            }
            set
            {
                _titleCode = value;
            }
        }

        public int Gold
        {
            get
            {
                return _gold;
            }
        }

        public int Gem
        {
            get
            {
                return _gem;
            }
        }

        /// <summary>
        /// UpdateFpResult, UpdateRewardResult and UpdateConsumeResult also write the backing field
        /// directly, and none of the writes through this setter notifies observers.
        /// </summary>
        public int Fp
        {
            get
            {
                return _fp;
            }
            set
            {
                _fp = value;
            }
        }

        public int VipPoint
        {
            get
            {
                return _vipPoint;
            }
        }

        public VipRankType VipType
        {
            get
            {
                return _vipType;
            }
        }

        public AbyssInfo AbyssInfo
        {
            get { return m_abyssInfo; }
        }

        public MonthlyProductList monthlyProductList
        {
            get
            {
                return m_MonthlyProductList;
            }
        }

        public TrinketMileageInfo trinketMileageInfo
        {
            get
            {
                return m_trinketMileageInfo;
            }
        }

        /// <summary>
        /// Yields -1 when no VIP state object exists; otherwise it returns the count that the state
        /// object loaded from the user JSON.
        /// </summary>
        public int CurrentGoldGachaCount
        {
            get
            {
                return _vipStateInfo == null ? -1 : _vipStateInfo.goldGachaCount;
            }
        }

        /// <summary>
        /// Looks the cap up from the VIP bonus spec for the current rank on every read, and yields
        /// -1 when that rank has no spec entry.
        /// </summary>
        public int MaxGoldGachaCount
        {
            get
            {
                SpecVipBonusInfo vipBonus = CorgiLogicHelper.GetVipBonusInfo(_vipType);
                return vipBonus == null ? -1 : vipBonus.goldGachaCount;
            }
        }

        /// <summary>
        /// Scans in load order and returns the first non-null banner whose bannerType matches
        /// exactly; it returns null when nothing matches or the list is null.
        /// </summary>
        public BannerInfo GetBannerInfo( string bannerType )
        {
            if( _listBannerInfo == null )
                return null;

            foreach( BannerInfo info in _listBannerInfo )
            {
                if( info == null )
                    continue;

                if( info.bannerType == bannerType )
                    return info;
            }

            return null;
        }

        /// <summary>
        /// Keeps load order and skips null banners, but a banner whose bannerId is null still
        /// contributes a null entry to the result.
        /// </summary>
        public List<string> GetBannerIds()
        {
            List<string> list = new List<string>();

            foreach( BannerInfo info in _listBannerInfo )
            {
                if( info == null )
                    continue;

                list.Add( info.bannerId );
            }

            return list;
        }

        /// <summary>
        /// A missing or empty banners array returns early and leaves the banners from the previous
        /// load in place; only a non-empty array clears and replaces them.
        /// </summary>
        public void LoadBannerInfo(JSONObject json)
        {
            List<JSONObject> jsonInventoryItems = CorgiJson.ParseArray(json, "banners");
            if (null == jsonInventoryItems)
            {
                return;
            }

            if (jsonInventoryItems.Count == 0)
            {
                return;
            }

            _listBannerInfo.Clear();

            foreach (JSONObject jsonInventoryItem in jsonInventoryItems)
            {
                // Null array elements are dropped. The result of BannerInfo.Load is not checked,
                // so every non-null element is kept even if its fields failed to parse.
                if (null != jsonInventoryItem)
                {
                    BannerInfo _item = new BannerInfo();
                    _item.Load(jsonInventoryItem);
                    _listBannerInfo.Add(_item);
                }
            }
        }

        /// <summary>
        /// Linear scan over the owned skin codes; the cost grows with the number of skins owned.
        /// </summary>
        public bool HasSkin(long skinCode)
        {
            for (int i = 0; i < _skinList.Count; i++)
            {
                if (_skinList[i] == skinCode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends without checking for an existing entry and then recounts. A code added twice
        /// with no matching character therefore counts twice toward the bought-skin total.
        /// </summary>
        public void AddSkin(long skinCode)
        {
            _skinList.Add(skinCode);
            RefreshBoughtSkin();
        }

        /// <summary>
        /// Keeps the caller's list object itself, not a copy. Later edits the caller makes to it
        /// change _skinList, though the bought count only moves at the next refresh.
        /// </summary>
        public void UpdateSkinList(List<long> skinList)
        {
            _skinList = skinList;
            RefreshBoughtSkin();
        }

        /// <summary>
        /// Nested scan that counts skin codes with no character of the same Code. Example: skins
        /// [101, 102, 103] and one character coded 102 give a count of 2. It reads _charList, so
        /// Load calls UpdateSkinList only after the character loop has filled the list.
        /// </summary>
        private void RefreshBoughtSkin()
        {
            _boughtSkinCount = 0;
            bool hasCharacter = false;
            for (int i = 0; i < _skinList.Count; i++)
            {
                hasCharacter = false;
                for (int j = 0; j < _charList.Count; j++)
                {
                    if (_charList[j].Code == _skinList[i])
                    {
                        hasCharacter = true;
                    }
                }
                if (!hasCharacter)
                {    
                    _boughtSkinCount++;
                }
            }
        }

        public string DungeonId
        {
            get
            {
                return _dungeonId;
            }
            set
            {
                _dungeonId = value;
            }
        }

        public List<VipBonusType> VipBonusList
        {
            get
            {
                return _vipBonusList;
            }
        }

        public VipStateInfo VipStateInfo
        {
            get
            {
                return _vipStateInfo;
            }
        }

        /// <summary>
        /// Linear presence test over the list that UpdateVipBonusInfo last built; a rank that was
        /// never resolved leaves the list empty, and every check then returns false.
        /// </summary>
        public bool HasVipBonus(VipBonusType type)
        {
            foreach (VipBonusType vipBonus in _vipBonusList)
            {
                if (vipBonus == type)
                {
                    return true;
                }
            }

            return false;
        }
        
        public MonthlyRewardInfo MonthlyReward
        {
            get
            {
                return _monthlyReward;
            }
        }

        /// <summary>
        /// Mirrors the flag on the monthly reward info loaded from the user JSON in Load.
        /// </summary>
        public bool HasMonthlyReward
        {
            get
            {
                return _monthlyReward.hasMonthlyProduct ? true : false;
            }
        }

        public MonthlyStaminaInfo MonthlyStaminaReward
        {
            get
            {
                return _monthlyStaminaReward;
            }
        }

        /// <summary>
        /// Mirrors the flag on the monthly stamina info loaded from the user JSON in Load.
        /// </summary>
        public bool HasMonthlyStaminaReward
        {
            get
            {
                return _monthlyStaminaReward.hasMonthlyStaminaProduct ? true : false;
            }
        }

        public List<TermDungeonInfo> TermDungeonList
        {
            get
            {
                return _termDungeonList;
            }
        }

        public List<PeriodicDungeonInfo> PeriodDungeonList
        {
            get
            {
                return _periodicDungeonList;
            }
        }

        public FpResult FpResult
        {
            get
            {
                return _fpResult;
            }
        }

        public List<DungeonProcess> DungeonProcessList
        {
            get
            {
                return _dungeonProcessList;
            }
        }

        public bool NewMail
        {
            get
            {
                return _newMail;
            }
            set
            {
                _newMail = value;
            }
        }

        public string StatusMessage
        {
            get
            {
                return _statusMessage;
            }
            set
            {
                _statusMessage = value;
            }
        }

        /// <summary>
        /// Counts inventory entries, not stacked quantities; GetInventoryItemStack gives summed
        /// stacks.
        /// </summary>
        public int InventoryCount
        {
            get
            {
                return _inventory.Count;
            }
        }

        /// <summary>
        /// Recomputed on every read as the base plus three optional terms. Example: base 100, a
        /// rank whose spec gives inventoryBonus 20, five characters with
        /// additionalInventoryByCharacter 10 (adds (5-3)*10 = 20), and two bought skins with
        /// additionalInventoryBySkin 5 (adds 10) give 150.
        /// </summary>
        public int InventoryMaxCount
        {
            get
            {
                int maxInventoryCount = _inventoryMaxCount;

                if (HasVipBonus(VipBonusType.MaxInventory))
                {
                    SpecVipBonusInfo vipBonus = CorgiLogicHelper.GetVipBonusInfo(_vipType);
                    maxInventoryCount += vipBonus.inventoryBonus;
                }

                // Only characters beyond the third add slots; with three or fewer characters this
                // term contributes nothing.
                if (_charList.Count > 3)
                {
                    int perInventoryCount = Singleton<CorgiStaticData>.Instance.GetConfig("additionalInventoryByCharacter");
                    maxInventoryCount += (_charList.Count - 3 ) * perInventoryCount;
                }

                if (_boughtSkinCount > 0)
                {
                    int perInventoryCountBySkin = Singleton<CorgiStaticData>.Instance.GetConfig("additionalInventoryBySkin");
                    maxInventoryCount += _boughtSkinCount * perInventoryCountBySkin;
                }

                return maxInventoryCount;
            }
            // The setter stores only the base value; the VIP, character and skin terms are still
            // added on the next read of the getter.
            set
            {
                _inventoryMaxCount = value;
            }
        }

        public int BaseInventoryMaxCount
        {
            get
            {
                return _inventoryMaxCount;
            }
        }

        /// <summary>
        /// Builds one localized line per cap term, joined with newlines, using the same conditions
        /// and arithmetic as InventoryMaxCount. A change to either one must be copied to the other,
        /// or the shown breakdown stops matching the cap.
        /// </summary>
        public string InventoryMaxCountDetailInfo
        {
            get
            {
                string message = null;

                message = CorgiString.Format(GameDataString.GetString("InventoryCountBase"), _inventoryMaxCount);

                if (HasVipBonus(VipBonusType.MaxInventory))
                {
                    message += "\n";
                    SpecVipBonusInfo vipBonus = CorgiLogicHelper.GetVipBonusInfo(_vipType);
                    message += CorgiString.Format(GameDataString.GetString("InventoryCountVIP"), vipBonus.name, vipBonus.inventoryBonus);
                }

                if (_charList.Count > 3)
                {
                    message += "\n";
                    int perInventoryCount = Singleton<CorgiStaticData>.Instance.GetConfig("additionalInventoryByCharacter");
                    int inventoryCount = (_charList.Count - 3 ) * perInventoryCount;
                    message += CorgiString.Format(GameDataString.GetString("InventoryCountCharacter"), inventoryCount);
                }

                if (_boughtSkinCount > 0)
                {
                    message += "\n";
                    int perInventoryCountBySkin = Singleton<CorgiStaticData>.Instance.GetConfig("additionalInventoryBySkin");
                    int skinInventoryBonus = _boughtSkinCount * perInventoryCountBySkin;
                    message += CorgiString.Format(GameDataString.GetString("InventoryCountSkin"), skinInventoryBonus);
                }

                return message;
            }
        }

        /// <summary>
        /// Compares the live entry count against the cap recomputed through InventoryMaxCount on
        /// every call.
        /// </summary>
        public bool IsInventoryFull()
        {
            if (_inventory.Count > InventoryMaxCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int FriendCount
        {
            get
            {
                return _friendList.Count;
            }
        }

        public int BaseFriendMaxCount
        {
            get
            {
                return _friendMaxCount;
            }
        }

        /// <summary>
        /// Adds the rank's friendSlotBonus only while the MaxFriend bonus is in the list; the
        /// setter stores just the base value.
        /// </summary>
        public int FriendMaxCount
        {
            get
            {
                if (HasVipBonus(VipBonusType.MaxFriend))
                {
                    SpecVipBonusInfo vipBonus = CorgiLogicHelper.GetVipBonusInfo(_vipType);
                    return _friendMaxCount + vipBonus.friendSlotBonus;
                }

                return _friendMaxCount;
            }
            set
            {
                _friendMaxCount = value;
            }
        }

        public List<CharacterItem> CharList
        {
            get
            {
                return _charList;
            }
        }

        /// <summary>
        /// Assigns _charList itself to _sortedList and sorts it, so reading this property reorders
        /// the list that CharList returns as well.
        /// </summary>
        public List<CharacterItem> SortedCharList
        {
            get
            {
                _sortedList = _charList;
                _sortedList.Sort(CompareByCS);
                return _sortedList;
            }
        }

        public CharacterItem FlagShipChar
        {
            get
            {
                return _flagshipChar;
            }
        }

        public Mailbox Mailbox
        {
            get
            {
                return _mailbox;
            }
        }

        public SkillAlmanac SkillAlmanac
        {
            get
            {
                return _skillAlmanac;
            }
        }

        public Achievement Achievement
        {
            get
            {
                return _achievement;
            }
        }

        public UpdateAccomplishFeats UpdateAccomplishFeats
        {
            get
            {
                return m_UpdateAccomplishFeats;
            }
        }

        public List<IInventoryItem> InventoryItemList
        {
            get
            {
                return _inventory.InventoryItemList;
            }
        }

        public Inventory Inventory
        {
            get
            {
                return _inventory;
            }
        }

        public List<PackageProductTime> PackageProductTimeList
        {
            get
            {
                return _packageProductTimeList;
            }
        }

        public int MyRankLimit
        {
            get
            {
                return _myRankLimit;
            }
            set
            {
                _myRankLimit = value;
            }
        }

        public int MaxCS
        {
            get
            {
                return _maxCS;
            }
            set
            {
                _maxCS = value;
            }
        }

        /// <summary>
        /// Stays false until Load sees a valid needChangeNickname equal to 1 in the login JSON.
        /// </summary>
        public bool needChangeNickname
        {
            get
            {
                return _needChangeNickname == 1;
            }
        }

        public VidDuplicationInfo vidDuplicationInfo
        {
            get
            {
                return _VidDuplicationInfo;
            }
        }

        public int equipGachaLevel
        {
            get
            {
                return _equipGachaLevel;
            }
        }

        /// <summary>
        /// Orders by CharacterScore from high to low, and breaks ties by Code from high to low.
        /// Example: scores 900 and 700 put the 900 character first; two characters at 800 with
        /// codes 5 and 3 put code 5 first.
        /// </summary>
        private static int CompareByCS(CharacterItem a, CharacterItem b)
        {
            if (a.CharacterScore > b.CharacterScore)
            {
                return -1;
            }
            else if (a.CharacterScore == b.CharacterScore)
            {
                if (a.Code > b.Code)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Runs Load and then InitState, and stops at the first step that fails; InitState always
        /// succeeds, so the result equals Load's result.
        /// </summary>
        public bool InitObject(JSONObject json)
        {
            if (!Load(json))
            {
                return false;
            }

            if (!InitState())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always ends up false, because the code-based Load overload returns false for any code.
        /// </summary>
        public bool InitObject(long code)
        {
            if (!Load(code))
            {
                return false;
            }

            if (!InitState())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears only the id; currencies, characters, dungeon progress and the other lists stay as
        /// they were until the next Load overwrites or appends to them.
        /// </summary>
        public void Reset()
        {
            _id = null;
        }

        public void LoadMonthlyProductList(JSONObject json)
        {
            // The list object is created with the player, so this forwards the whole login JSON to
            // MonthlyProductList.Load.
            if(m_MonthlyProductList != null)
                m_MonthlyProductList.Load(json);
        }

        /// <summary>
        /// Appends to _relicList without clearing it first and skips any relic whose Load fails. It
        /// returns true for any input list.
        /// </summary>
        public bool LoadRelics(List<JSONObject> jsonList)
        {
            foreach (JSONObject relic in jsonList)
            {
                RelicItem item = new RelicItem();
                if (!item.Load(relic))
                    continue;
                _relicList.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Merges one relic by Code. When a stored relic has the same Code, only its Stack is
        /// copied over and the freshly built item is returned, not the stored one; otherwise the
        /// new item is appended and returned.
        /// </summary>
        public RelicItem LoadRelic( JSONObject relic )
        {
            if (null == relic)
                return null;

            RelicItem item = new RelicItem();
            item.Load(relic);

            bool isFind = false;
            for( int i = 0; i < _relicList.Count; i++ )
            {
                if( item.Code == _relicList[i].Code )
                {
                    isFind = true;
                    _relicList[i].Stack = item.Stack;                    
                    break;
                }
            }

            if( false == isFind )
            {
                _relicList.Add(item);
            }

            return item;
        }

        /// <summary>
        /// Reloads the inventory from the same JSON, then rebuilds _charList from scratch. It
        /// returns false only when the inventory load fails; characters that fail to load are just
        /// left out.
        /// </summary>
        public bool LoadCharacters(JSONObject json)
        {
            if (!_inventory.Load(json))
            {
                return false;
            }

            _charList.Clear();

            foreach (JSONObject character in CorgiJson.ParseArray(json, "characters"))
            {
                string characterId = CorgiJson.ParseString(character, "characterId");
                long characterCode = CorgiJson.ParseLong(character, "characterCode");

                if (characterCode > 0)
                {
                    CharacterItem charItem = new CharacterItem(false);
                    // For each character, every skill book in the payload is scanned for a
                    // matching characterId. The first book whose SkillBooks.Load fails ends the
                    // scan for that character, so books listed after it are not applied.
                    foreach (JSONObject skillBook in CorgiJson.ParseArray(json, "skillBooks"))
                    {
                        string characterId2 = CorgiJson.ParseString(skillBook, "characterId");
                        if (characterId2 == characterId)
                        {
                            if (!charItem.SkillBooks.Load(skillBook))
                            {
                                break;
                            }
                        }
                    }

                    // A character whose InitObject fails is skipped, so it never reaches
                    // _charList.
                    if (!charItem.InitObject(character))
                    {
                        continue;
                    }

                    _charList.Add(charItem);
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the nickname with whatever ParseString yields and reports success for any
        /// input.
        /// </summary>
        public bool LoadNickname(JSONObject json)
        {
            _nickname = CorgiJson.ParseString(json, "nickname");
            return true;
        }

        /// <summary>
        /// Returns false and keeps the previous level when the key is missing or not a valid int.
        /// </summary>
        public bool LoadEquipGachaLevel(JSONObject json)
        {
            if (CorgiJson.IsValidInt(json, "equipGachaLevel"))
            {
                _equipGachaLevel = CorgiJson.ParseInt(json, "equipGachaLevel");
                return true;
            }
            return false;
        }


        /// <summary>
        /// Reads a full login payload in a fixed order. Scalars from user come first, then VIP rank
        /// and bonuses, relics, events and currency notifications, then validation, inventory,
        /// characters, flagship, friends, dungeons, skins and raid info. Later steps read what
        /// earlier steps set, so keep that order when inserting new steps.
        /// </summary>
        public bool Load(JSONObject json)
        {
            // 중복 로그인 확인 하는 프로토콜에서 Player.Instance.Load(json) 을 이용하여 로딩
            // 불필요한 Key 검사와 DBError 처리를 피하기 위해 먼저 vidDuplicated 검사를 한다.
            if (vidDuplicationInfo.Load(json))
            {
                // When the duplication info recognises the payload, Load returns true at once and
                // every other part of the player state stays as it was.
                return true;
            }

            // Without a user object nothing is overwritten, and Load fails.
            if (!json.HasField("user"))
            {
                return false;
            }

            JSONObject user = json.GetField("user");
            // Each scalar is overwritten from the payload; a missing key leaves whatever
            // ParseString or ParseInt yields in place of the old value.
            _id = CorgiJson.ParseString(user, "userId");
            _nickname = CorgiJson.ParseString(user, "nickname");
            _titleCode = CorgiJson.ParseInt(user, "titleCode"); ;
            _inventoryMaxCount = CorgiJson.ParseInt(user, "inventoryMaxCount");
            _friendMaxCount = CorgiJson.ParseInt(user, "friendMaxCount");
            _gold = CorgiJson.ParseInt(user, "gold");
            _gem = CorgiJson.ParseInt(user, "gem");
            _vipPoint = CorgiJson.ParseInt(user, "vip");
            // Loaded from the user object, not the top-level JSON, and without raising the mileage
            // events that UpdateTrinketMileage raises.
            if (m_trinketMileageInfo != null)
            {
                m_trinketMileageInfo.Load(user);
            }

            LoadEquipGachaLevel(user);
            // Merges the firstBuyGem product codes into the purchased list; repeated logins never
            // remove earlier codes.
            UpdatePurchasedGemProduct(user);
            
            LoadMonthlyProductList(json);
            
            if (json.HasField("abyss"))
            {
                JSONObject abyss = json.GetField("abyss");
                m_abyssInfo.Load(abyss);
            }

            // Derives the rank from the freshly read VIP points. If no spec entry matches,
            // _vipType and the bonus list keep their previous values.
            SpecVipBonusInfo vipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(_vipPoint);
            if (vipBonusInfo != null)
            {
                _vipType = (VipRankType)vipBonusInfo.vipRank;
                UpdateVipBonusInfo();
            }

            _vipStateInfo.Load(user);
            _monthlyReward.Load(user);
            _monthlyStaminaReward.Load(user);
            // Falls back to the localized default status text when ParseString yields null.
            _statusMessage = CorgiJson.ParseString(user, "statusMsg");
            if (_statusMessage == null)
            {
                _statusMessage = GameDataString.GetString("DefaultPlayerStatusMsg");
            }

            // relic
            List<JSONObject> relicjsons = CorgiJson.ParseArray(json, "relics");
            // Relics are appended, not replaced, so a second Load on the same instance adds the
            // relics again.
            LoadRelics(relicjsons);

            _newMail = CorgiJson.ParseBool(json, "newMail");
            _dungeonId = CorgiJson.ParseString(json, "dungeonId");

            _myRankLimit = CorgiJson.ParseInt(json, "myRankLimit");

            JSONObject fpResultJson = CorgiJson.ParseObject(json, "fpResult");
            // A fresh FpResult must exist before UpdateFpResult, which writes into it and also
            // sets _fp; the FP notification further down depends on that.
            _fpResult = new FpResult();
            UpdateFpResult(fpResultJson);

            List<JSONObject> purchaseHistoryJson = CorgiJson.ParseArray(json, "purchaseHistory");

            Singleton<PurchaseHistoryManager>.Instance.Load(purchaseHistoryJson);
            
            // The operation and sales event objects are both handed to the same manager's Load,
            // one after the other.
            Singleton<OperationEventManager>.Instance.Load(CorgiJson.ParseObject(json, "operationEvent"));
            Singleton<OperationEventManager>.Instance.Load(CorgiJson.ParseObject(json, "salesEvent"));

            List<JSONObject> packageProductTimeJson;
            // Package product times are read only when the key is valid, and they are appended to
            // the existing list.
            if (CorgiJson.IsValid(json, "packageProductTime") )
            {
                packageProductTimeJson = CorgiJson.ParseArray(json, "packageProductTime");
                LoadPackageProductTime(packageProductTimeJson);
            }
            

            // Each pushes from == to to the live observers. These fire before the id and nickname
            // checks below, so observers see the new values even when Load then returns false.
            NotifyResourceUpdate(ResourceType.Gem, _gem, _gem);
            NotifyResourceUpdate(ResourceType.Gold, _gold, _gold);
            NotifyResourceUpdate(ResourceType.VIP, _vipPoint, _vipPoint);
            NotifyResourceUpdate(ResourceType.FP, _fp, _fp);

            // The flagship id is only read here; it is applied after the character loop, because
            // SetFlagShipCharacter searches _charList.
            string flagshipCharacterId = CorgiJson.ParseString(user, "flagShipCharacter");

            // Fails only after currencies, VIP state, relics and events have already been
            // overwritten; those changes stay in place.
            if (_id == null)
            {
                return false;
            }

            if (_nickname == null)
            {
                return false;
            }

            // The inventory has to load before characters, since a failure here ends Load before
            // any character is added.
            if (!_inventory.Load(json))
            {
                return false;
            }

            // Same per-character parsing as LoadCharacters, but this loop adds to _charList
            // without clearing it first.
            foreach (JSONObject character in CorgiJson.ParseArray(json, "characters"))
            {
                string characterId = CorgiJson.ParseString(character, "characterId");
                long characterCode = CorgiJson.ParseLong(character, "characterCode");

                if (characterCode > 0)
                {
                    CharacterItem charItem = new CharacterItem(false);
                    foreach (JSONObject skillBook in CorgiJson.ParseArray(json, "skillBooks"))
                    {
                        string characterId2 = CorgiJson.ParseString(skillBook, "characterId");
                        if (characterId2 == characterId)
                        {
                            if (!charItem.SkillBooks.Load(skillBook))
                            {
                                break;
                            }
                        }
                    }

                    if (!charItem.InitObject(character))
                    {
                        continue;
                    }

                    _charList.Add(charItem);
                }
            }

            // Runs after the loop so that the flagship lookup finds the characters just added.
            SetFlagShipCharacter(flagshipCharacterId);

            List<JSONObject> friends = CorgiJson.ParseArray(json, "friends");
            // Both the accepted friends and the pending requests go through the same LoadFriends
            // call.
            Singleton<FriendManager>.Instance.LoadFriends(friends);
            List<JSONObject> friendsRequested = CorgiJson.ParseArray(json, "friendsRequested");
            Singleton<FriendManager>.Instance.LoadFriends(friendsRequested);

            // dungeonInfo is guarded by IsValid, while dungeonProcess is passed straight on;
            // LoadDungeonProcess then checks each of its own keys with IsValid.
            if (CorgiJson.IsValid(json, "dungeonInfo"))
            {
                JSONObject jsonDungeonInfo = json.GetField("dungeonInfo");
                LoadDungeonInfo(jsonDungeonInfo);
            }

            JSONObject jdungeonProcess = json.GetField("dungeonProcess");
            LoadDungeonProcess(jdungeonProcess);

            _skillAlmanac.Load();

            if (CorgiJson.IsValid(user, "skinList"))
            {
                // Runs after the characters are loaded, so the bought-skin count that feeds the
                // inventory cap sees them.
                UpdateSkinList(CorgiJson.ParseArrayLong(user, "skinList"));
            }

            if (CorgiJson.IsValid(user, "maxCS"))
            {
                _maxCS = CorgiJson.ParseInt(user, "maxCS");
            }

            if (CorgiJson.IsValidInt(json, "needChangeNickname"))
            {
                _needChangeNickname = CorgiJson.ParseInt(json, "needChangeNickname");
            }

			// Boss raid info is read from the top-level JSON by the raid manager as the last step
			// before success.
			Singleton<RaidManager>.Instance.LoadBossRaidInfo(json);

            return true;
        }

        /// <summary>
        /// Loading by code is not supported for the player; every call returns false.
        /// </summary>
        public bool Load(long code)
        {
            return false;
        }

        public bool InitState()
        {
            return true;
        }

        /// <summary>
        /// Returns false if the same observer object is already registered for the type. Otherwise
        /// it stores a weak reference and at once pushes the current value to that observer. Dead
        /// entries are skipped during the duplicate check but not removed here.
        /// </summary>
        public bool AttachResourceUpdateObserver(ResourceType resType, IResourceUpdateObserver observer)
        {
            if (!resourceUpdateObserverDict.ContainsKey(resType))
            {
                resourceUpdateObserverDict.Add(resType, new  List<WeakReference>());
            }

            List<WeakReference> list = resourceUpdateObserverDict[resType];
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                   
                    // Compares by reference, so only the very same object counts as already
                    // registered.
                    IResourceUpdateObserver _item = list[i] != null ? list[i].Target as IResourceUpdateObserver : null;
                  
                    if (_item != null)
                    {
                        if (_item == observer)
                        {
                            return false;
                        }

                    }
                }

                list.Add(new WeakReference(observer));
                // This push goes only to the new observer and covers only Gold, Gem and FP; a VIP
                // observer gets nothing until the next full notify.
                NotifyResourceUpdate(resType, observer);
            }

            return true;
        }

        /// <summary>
        /// Removes the given observer and also prunes entries whose target is gone; an unknown type
        /// or an unregistered observer does nothing.
        /// </summary>
        public void DetachResourceUpdateObserver(ResourceType resType, IResourceUpdateObserver observer)
        {
            if (!resourceUpdateObserverDict.ContainsKey(resType))
            {
                return;
            }

            List<WeakReference> list = resourceUpdateObserverDict[resType];
            if (list != null)
            {
                // Walks from the end so that RemoveAt does not shift entries the loop has yet to
                // visit.
                for (int i = list.Count; i-- > 0;)
                {
                    
                    IResourceUpdateObserver temp = list[i] != null ? list[i].Target as IResourceUpdateObserver : null;
                  
                    if (temp == null || temp == observer)
                    {
                        list.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a missing reference, a collected target, or a target whose ToString
        /// yields "null". Callers treat any of these as a dead entry to drop.
        /// </summary>
        protected IResourceUpdateObserver GetIResourceUpdateObserver(WeakReference weakRef)
        {
            if (weakRef == null)
            {
                return null;
            }

            if (weakRef.Target == null || weakRef.Target.ToString() == "null")
            {
                return null;
            }

            return weakRef.Target as IResourceUpdateObserver;
        }

        /// <summary>
        /// Turns a result into per-type notifications and skips any type whose delta is zero. The
        /// old value is rebuilt as the new value minus the delta. Example: Gold 500 with GoldDelta
        /// 120 notifies 380 to 500.
        /// </summary>
        protected void NotifyResourceUpdate(ResourceResult resourceResult)
        {
            if (resourceResult == null)
            {
                return;
            }

            if (resourceResult.GoldDelta != 0)
            {
                NotifyResourceUpdate(ResourceType.Gold, resourceResult.Gold - resourceResult.GoldDelta, resourceResult.Gold);
            }

            if (resourceResult.GemDelta != 0)
            {
                NotifyResourceUpdate(ResourceType.Gem, resourceResult.Gem - resourceResult.GemDelta, resourceResult.Gem);
            }

            if (resourceResult.VipDelta != 0)
            {
                NotifyResourceUpdate(ResourceType.VIP, resourceResult.Vip - resourceResult.VipDelta, resourceResult.Vip);
            }

            // FP is notified only when the nested FP result exists and its Delta is non-zero.
            if (resourceResult.FpRet != null && resourceResult.FpRet.Delta != 0)
            {
                NotifyResourceUpdate(ResourceType.FP, resourceResult.FpRet.Fp - resourceResult.FpRet.Delta, resourceResult.FpRet.Fp);
            }
        }

        /// <summary>
        /// Calls every live observer for the type with the given pair and removes dead ones in the
        /// same backward pass; a type with no registrations returns quietly.
        /// </summary>
        public void NotifyResourceUpdate(ResourceType resType, int from, int to)
        {
            if (!resourceUpdateObserverDict.ContainsKey(resType))
            {
                return;
            }

            List<WeakReference> list = resourceUpdateObserverDict[resType];
            if (list == null)
            {
                return;
            }

            for (int i = list.Count; i-- > 0;)
            {              
                IResourceUpdateObserver temp = GetIResourceUpdateObserver(list[i]);

                if (temp != null)
                {
                    temp.OnResourceUpdate(resType, from, to);
                }
                else
                {
                    list.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Pushes the stored current value as both from and to. Only Gold, Gem and FP are handled.
        /// </summary>
        public void NotifyResourceUpdate(ResourceType resType, IResourceUpdateObserver resUpdateObserver)
        {
            if (resUpdateObserver != null)
            {
                switch (resType)
                {
                    case ResourceType.Gold:
                    resUpdateObserver.OnResourceUpdate(resType, _gold, _gold);
                    break;
                    case ResourceType.Gem:
                    resUpdateObserver.OnResourceUpdate(resType, _gem, _gem);
                    break;
                    case ResourceType.FP:
                    resUpdateObserver.OnResourceUpdate(resType, _fp, _fp);
                    break;
                    // VIP and any other type fall through here, so this overload sends those
                    // observers nothing.
                    default:
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes every live observer of the type with the current stored value and drops dead
        /// entries as it goes.
        /// </summary>
        public void NotifyResourceUpdate(ResourceType resType)
        {
            if (!resourceUpdateObserverDict.ContainsKey(resType))
            {
                return;
            }

            List<WeakReference> list = resourceUpdateObserverDict[resType];
            if (list == null)
            {
                return;
            }

            for (int i = list.Count; i-- > 0;)
            {                                
                IResourceUpdateObserver temp = GetIResourceUpdateObserver(list[i]);
                
                if (temp != null)
                {
                    NotifyResourceUpdate(resType, temp);
                }
                else
                {
                    list.RemoveAt(i);
                }
            }
        }

        public FortuneCoinItem GetFortuneCoinItem(long code)
        {
            // Looks the item up by type and code, then checks the reported type again before the
            // cast; a mismatch yields null.
            IInventoryItem item = _inventory.GetInventoryItem(InventoryItemType.FortuneCoin, code);
            if (item != null)
            {
                if (item.ItemType == InventoryItemType.FortuneCoin)
                {
                    return item as FortuneCoinItem;
                }
            }

            return null;
        }

		public SkillItem GetSkillItem(string id)
		{
            // Looks the item up by id and returns it only when its reported type is Skill.
            IInventoryItem item = _inventory.GetInventoryItem(id);
			if (item != null)
			{
				if (item.ItemType == InventoryItemType.Skill)
				{
					return item as SkillItem;
				}
			}
			
			return null;
		}

        public SkillItem GetSkillItem(long code)
		{
            // Looks the item up by type and code; the result comes only from the as-cast, with no
            // separate type check.
            IInventoryItem item = _inventory.GetInventoryItem(InventoryItemType.Skill, code);

            return item as SkillItem;
		}

        // 현재 운석 장착
        public EquipItem GetEquip(string id)
        {
            // Looks the item up by id and returns it only when its reported type is Equip; null
            // otherwise.
            IInventoryItem item = _inventory.GetInventoryItem(id);
            if (item != null)
            {
                if (item.ItemType == InventoryItemType.Equip)
                {
                    return item as EquipItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear search by relic Id; returns the first match or null.
        /// </summary>
        public RelicItem GetRelic(string id)
        {
            foreach (RelicItem item in _relicList)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a new list on each call, possibly empty, so callers may change it without
        /// touching _relicList.
        /// </summary>
        public List<RelicItem> GetCharacterRelic(CharacterType type)
        {
            List<RelicItem> relicItems = new List<RelicItem>();
            foreach (RelicItem item in _relicList)
            {
                if (item.characterType == type)
                {
                    relicItems.Add(item);
                }
            }
            return relicItems;
        }

        /// <summary>
        /// Counts skill items of the given grade. TEST skills are always excluded, and locked ones
        /// are excluded when onlyUnlocked is true. Non-skill entries make GetSkillItem return null
        /// and are skipped.
        /// </summary>
        public int GetSkillItemCountByGrade(int grade, bool onlyUnlocked)
        {
            int cnt = 0;

            SkillItem item = null;
            for (int i = 0; i < InventoryCount; i++)
            {
                // Each inventory entry is looked up again by its Id to get it as a SkillItem, so
                // the cost per entry includes a second inventory search.
                item = GetSkillItem(InventoryItemList[i].Id);

                if (item == null)
                {
                    continue;
                }

                // 테스트 스킬 직계에는 안나오도록
                if( item.SkillType == SkillType.TEST )
                {
                    continue;
                }

                if (item.IsLocked && onlyUnlocked == true)
                {
                    continue;
                }

                if (item.SkillGrade == grade)
                {
                    cnt++;
                }
            }

            return cnt;
        }

        /// <summary>
        /// True when any non-null character reports the item id through HasEquip.
        /// </summary>
        public bool IsEquippedItem(string id)
        {
            foreach (CharacterItem character in CharList)
            {
                if (character != null)
                {
                    if (character.HasEquip(id))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first character holding the item, or null; the name reads as a test, but the
        /// result is the character.
        /// </summary>
        public CharacterItem IsEquipedCharacter(string itemId)
        {
            foreach (CharacterItem character in CharList)
            {
                if (character != null)
                {
                    if (character.HasEquip(itemId))
                        return character;
                }
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive id comparison over the inventory list; returns the first match or
        /// null.
        /// </summary>
        public IInventoryItem FindItem(string id)
        {
            foreach(IInventoryItem item in InventoryItemList)
            {
                if(string.Equals(item.Id, id))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// The first inventory item with the code decides the result. If that item is not a
        /// SoulStoneItem the call returns null, even when a later item with the same code is one.
        /// </summary>
        public SoulStoneItem GetSoulStone(long Code)
        {
            foreach (IInventoryItem item in InventoryItemList)
            {
                if(item.Code == Code )
                {
                    SoulStoneItem soulstone = item as SoulStoneItem;
                    return soulstone;
                }
            }

            return null;
        }

        /// <summary>
        /// 영혼석의 Code와 그것이 Bind된 BindTrinket 을 넘겨줘서
        /// 해당 반지에 장착된 소울스톤을 가져옴
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="trinketId"></param>
        /// <returns></returns>
        public SoulStoneItem GetEquipedSoulStone(long Code, string trinketId)
        {
            // Skips null entries, other item types, other codes and failed casts, then returns the
            // first soul stone whose BindTrinket equals the trinket id.
            foreach (IInventoryItem item in InventoryItemList)
            {
                if (item == null)
                    continue;

                if (item.ItemType != InventoryItemType.SoulStone)
                    continue;

                if (item.Code != Code )
                    continue;

                SoulStoneItem soulstone = item as SoulStoneItem;

                if (soulstone == null)
                    continue;

                if (string.Equals(soulstone.BindTrinket, trinketId))
                {
                    return soulstone;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds up CurStack over every inventory entry with the code, so split stacks are combined;
        /// a code with no entries sums to 0.
        /// </summary>
        public int GetInventoryItemStack(long code)
        {
            int sum = _inventory.InventoryItemList.Where(item => item.Code == code).Select(item => item.CurStack).Sum();
            return sum;
        }

        /// <summary>
        /// Adds up CurStack over every entry of the item type; no entries gives 0.
        /// </summary>
        public int GetInventoryItemStackType(InventoryItemType itemType)
        {
            int sum = _inventory.InventoryItemList.Where(item => item.ItemType == itemType ).Select(item => item.CurStack).Sum();
            return sum;
        }

        // 현재 운석 존재 여부 확인
        public bool FindInventoryEquipItemType(EquipType itemType)
        {
            // Returns false at once when the inventory or its list is null; otherwise it looks for
            // any equip item of the requested EquipType.
            if (_inventory == null || _inventory.InventoryItemList == null)
                return false;

            for (int i = 0; i < _inventory.InventoryItemList.Count; i++)
            {
                IInventoryItem item = _inventory.InventoryItemList[i];
                if (item != null && item.ItemType == InventoryItemType.Equip)
                {
                    EquipItem equip = item as EquipItem;
                    if (equip != null && equip.EquipType == itemType)
                        return true;
                }
            }

            return false;
        }


        // 요조각 리스트 반환
        public List<IInventoryItem> GetInventoryItemListByType(InventoryItemType itemType)
        {
            // Builds a new list on each call, in inventory order, leaving out null entries and
            // other types.
            List<IInventoryItem> itemList = new List<IInventoryItem>();

            foreach (IInventoryItem item in InventoryItemList)
            {
                if (item == null)
                    continue;

                if (item.ItemType != itemType) 
                    continue;

                itemList.Add(item);
            }

            return itemList;
        }

        /// <summary>
        /// Passes -1, which GetRelicStackCode treats as matching every relic, giving the total
        /// stack over all relics.
        /// </summary>
        public int GetRelicStack()
        {
            return GetRelicStackCode(-1);
        }

        /// <summary>
        /// Sums Stack over relics with the code, or over all relics when the code is -1. Example:
        /// relics with stacks 2, 5 and 1 give 8 for -1.
        /// </summary>
        public int GetRelicStackCode(long code)
        {
            int nRelicStack = 0;

            if (_relicList != null)
            {
                for (int i = 0; i < _relicList.Count; i++)
                {
                    if (_relicList[i] != null)
                    {
                        if (code == _relicList[i].Code || code == -1)
                            nRelicStack += _relicList[i].Stack;
                    }
                }
            }
            return nRelicStack;
        }

        /// <summary>
        /// Returns the id of the first character with the code, or null when none matches.
        /// </summary>
        public string GetCharacterId(long charCode)
        {
            foreach (CharacterItem i in _charList)
            {
                if (i.Code == charCode)
                {
                    return i.Id;
                }
            }

            return null;
        }

        public CharacterItem GetCharacter(long charCode)
        {
            foreach (CharacterItem i in _charList)
            {
                if (i.Code == charCode)
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear search by Code; presence only, with the same matching rule as GetCharacter(long).
        /// </summary>
        public bool HasCharacter(long charCode)
        {
            foreach(CharacterItem i in _charList)
            {
                if(i.Code == charCode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True as soon as any non-null character has Level equal to its MaxLevel.
        /// </summary>
        public bool HasMaxLevelCharacter()
        {
            if (_charList == null)
                return false;

            foreach (var charItem in _charList)
            {
                if (charItem == null) 
                    continue;

                if (charItem.Level == charItem.MaxLevel)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Scans the whole list without stopping, so with duplicate ids the last match wins. It
        /// asserts a match was found but still returns null when there is none.
        /// </summary>
        public CharacterItem GetCharacter(string characterId)
        {
            CharacterItem Character = null;

            foreach (CharacterItem id in _charList)
            {
                if (id.Id == characterId)
                {
                    Character = id;

                }
            }
            DebugUtils.Assert(Character != null);
            return Character;
        }

        public void SetFlagShipCharacter(string characterId)
        {
            // A null or unknown id leaves the flagship null, after tripping the assert in
            // GetCharacter.
            _flagshipChar = GetCharacter(characterId);
        }

        public ItemChanges UpdateItemChanges(JSONObject itemChanges)
        {
            // Inventory changes are applied by the inventory itself; the player only passes the
            // result through.
            ItemChanges ret = _inventory.UpdateItemChanges(itemChanges);
            return ret;
        }

        /// <summary>
        /// For each currency, an absolute value in the JSON replaces the stored one, and a reward
        /// field supplies the delta. A missing absolute keeps the stored value in the result, and a
        /// missing delta becomes 0. Observers are notified at the end through
        /// NotifyResourceUpdate(ResourceResult).
        /// </summary>
        public ResourceResult UpdateRewardResult(JSONObject rewardResult)
        {
            ResourceResult ret = new ResourceResult();

            if (CorgiJson.IsValidInt(rewardResult, "gold"))
            {
                int gold = CorgiJson.ParseInt(rewardResult, "gold");
                DebugUtils.Assert(gold != -1);
                _gold = gold;
                ret.Gold = gold;
            }
            else
            {
                ret.Gold = _gold;
            }

            // The delta is only recorded in the result; stored currency comes solely from the
            // absolute field above.
            if (CorgiJson.IsValidInt(rewardResult, "rewardGold"))
            {
                int rewardGold = CorgiJson.ParseInt(rewardResult, "rewardGold");
                DebugUtils.Assert(rewardGold != -1);
                ret.GoldDelta = rewardGold;
            }
            else
            {
                ret.GoldDelta = 0;
            }

            if (CorgiJson.IsValidInt(rewardResult, "gem"))
            {
                int gem = CorgiJson.ParseInt(rewardResult, "gem");
                DebugUtils.Assert(gem != -1);
                _gem = gem;
                ret.Gem = gem;
            }
            else
            {
                ret.Gem = _gem;
            }

            if (CorgiJson.IsValidInt(rewardResult, "rewardGem"))
            {
                int rewardGem = CorgiJson.ParseInt(rewardResult, "rewardGem");
                DebugUtils.Assert(rewardGem != -1);
                ret.GemDelta = rewardGem;
            }
            else
            {
                ret.GemDelta = 0;
            }

            if (CorgiJson.IsValidInt(rewardResult, "fp"))
            {
                int fp = CorgiJson.ParseInt(rewardResult, "fp");
                DebugUtils.Assert(fp != -1);
                _fp = fp;
                ret.FpRet.Fp = fp;
            }
            else
            {
                ret.FpRet.Fp = _fp;
            }

            if (CorgiJson.IsValidInt(rewardResult, "rewardFp"))
            {
                int rewardFp = CorgiJson.ParseInt(rewardResult, "rewardFp");
                DebugUtils.Assert(rewardFp != -1);
                ret.FpRet.Delta = rewardFp;
            }
            else
            {
                ret.FpRet.Delta = 0;
            }

            // Unlike the other currencies, VIP values are not asserted against -1.
            if (CorgiJson.IsValidInt(rewardResult, "vip"))
            {
                int vip = CorgiJson.ParseInt(rewardResult, "vip");
                _vipPoint = vip;
                ret.Vip = vip;

                SpecVipBonusInfo vipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(vip);

                // A point total that matches no spec entry keeps the current rank.
                VipRankType newVipType = vipBonusInfo != null ? (VipRankType)vipBonusInfo.vipRank : _vipType;
                // Only a real rank change rebuilds the bonus list and makes every character
                // recompute its max stamina, since stamina bonuses depend on the rank.
                if (_vipType != newVipType)
                {
                    _vipType = newVipType;
                    UpdateVipBonusInfo();

                    foreach (CharacterItem character in _charList)
                        character.UpdateMaxStamina();
                }
            }
            else
            {
                ret.Vip = _vipPoint;
            }

            if (CorgiJson.IsValidInt(rewardResult, "rewardVip"))
            {
                int rewardVip = CorgiJson.ParseInt(rewardResult, "rewardVip");
                ret.VipDelta = rewardVip;
            }
            else
            {
                ret.VipDelta = 0;
            }

            // Delta-based notify, so only currencies whose reward field was non-zero reach the
            // observers.
            NotifyResourceUpdate(ret);

            return ret;
        }

        /// <summary>
        /// Mirrors UpdateRewardResult but turns the consume amounts into negative deltas, and it
        /// does not handle VIP. Example: gold 300 after consumeGold 50 gives GoldDelta -50 and
        /// notifies 350 to 300.
        /// </summary>
        public ResourceResult UpdateConsumeResult(JSONObject consumeResult)
        {
            ResourceResult ret = new ResourceResult();

            if (CorgiJson.IsValidInt(consumeResult, "gold"))
            {
                int gold = CorgiJson.ParseInt(consumeResult, "gold");
                DebugUtils.Assert(gold != -1);
                _gold = gold;
                ret.Gold = gold;
            }
            else
            {
                ret.Gold = _gold;
            }

            if (CorgiJson.IsValidInt(consumeResult, "consumeGold"))
            {
                int consumeGold = CorgiJson.ParseInt(consumeResult, "consumeGold");
                DebugUtils.Assert(consumeGold != -1);
                // Negated so that the shared notify step can rebuild the old value as new minus
                // delta.
                ret.GoldDelta = -1 * consumeGold;
            }
            else
            {
                ret.GoldDelta = 0;
            }

            if (CorgiJson.IsValidInt(consumeResult, "gem"))
            {
                int gem = CorgiJson.ParseInt(consumeResult, "gem");
                DebugUtils.Assert(gem != -1);
                _gem = gem;
                ret.Gem = gem;
            }
            else
            {
                ret.Gem = _gem;
            }

            if (CorgiJson.IsValidInt(consumeResult, "consumeGem"))
            {
                int consumeGem = CorgiJson.ParseInt(consumeResult, "consumeGem");
                DebugUtils.Assert(consumeGem != -1);
                ret.GemDelta = -1 * consumeGem;
            }
            else
            {
                ret.GemDelta = 0;
            }

            if (CorgiJson.IsValidInt(consumeResult, "fp"))
            {
                int fp = CorgiJson.ParseInt(consumeResult, "fp");
                DebugUtils.Assert(fp != -1);
                _fp = fp;
                ret.FpRet.Fp = fp;
            }
            else
            {
                ret.FpRet.Fp = _fp;
            }

            if (CorgiJson.IsValidInt(consumeResult, "consumeFp"))
            {
                int consumeFp = CorgiJson.ParseInt(consumeResult, "consumeFp");
                DebugUtils.Assert(consumeFp != -1);
                ret.FpRet.Delta = -1 * consumeFp;
            }
            else
            {
                ret.FpRet.Delta = 0;
            }

            NotifyResourceUpdate(ret);

            return ret;
        }

        /// <summary>
        /// Builds one result per reward entry whose character is found; entries for unknown
        /// characters are skipped and are missing from the returned list.
        /// </summary>
        public List<CharacterExpResult> UpdateCharacterReward(List<JSONObject> characterRewards)
        {
            List<CharacterExpResult> ret = new List<CharacterExpResult>();

            foreach (JSONObject characterReward in characterRewards)
            {
                string characterId = CorgiJson.ParseString(characterReward, "characterId");
                DebugUtils.Assert(characterId != null);
                CharacterItem character = GetCharacter(characterId);
                if (character == null)
                {
                    continue;
                }

                CharacterExpResult characterExpResult = new CharacterExpResult();
                characterExpResult.CharacterId = characterId;

                // Every field comes from the nested rewardExp object, and each parsed value is
                // asserted not to be -1.
                JSONObject rewardExp = CorgiJson.ParseObject(characterReward, "rewardExp");
                DebugUtils.Assert(rewardExp != null);

                int characterExp = CorgiJson.ParseInt(rewardExp, "rewardExp");
                DebugUtils.Assert(characterExp != -1);
                characterExpResult.ExpDelta = characterExp;

                int characterLevelUp = CorgiJson.ParseInt(rewardExp, "levelUp");
                DebugUtils.Assert(characterLevelUp != -1);
                characterExpResult.LevelUp = characterLevelUp;

                int characterAfterExp = CorgiJson.ParseInt(rewardExp, "exp");
                DebugUtils.Assert(characterAfterExp != -1);
                characterExpResult.Exp = characterAfterExp;

                int characterAfterLv = CorgiJson.ParseInt(rewardExp, "level");
                DebugUtils.Assert(characterAfterLv != -1);
                characterExpResult.Level = characterAfterLv;
                
                int characterAdditionalLv = CorgiJson.ParseInt(rewardExp, "additionalLevel");
                DebugUtils.Assert(characterAdditionalLv != -1);
                characterExpResult.AddtionalLevel = characterAdditionalLv;

                int characterAdditionalExp = CorgiJson.ParseInt(rewardExp, "additionalExp");
                DebugUtils.Assert(characterAdditionalExp != -1);
                characterExpResult.AdditionalExp = characterAdditionalExp;
                
                int characterAddLevelUp = CorgiJson.ParseInt(rewardExp, "levelAddUp");
                DebugUtils.Assert(characterAddLevelUp != -1);
                characterExpResult.LevelAddUp = characterAddLevelUp;

                // A base or additional level-up goes through LevelUp and then refreshes stats and
                // equipment; otherwise only the two experience values are overwritten.
                if (characterLevelUp > 0 || characterAddLevelUp > 0)
                {
                    character.LevelUp(characterAfterLv, characterAfterExp, characterAdditionalLv, characterAdditionalExp);
                    character.OnUpdateStat(false);
                    character.OnUpdateEquip();
                }
                else
                {
                    character.Exp = characterAfterExp;
                    character.AdditionalExp = characterAdditionalExp;
                }


                ret.Add(characterExpResult);
            }

            return ret;
        }

        /// <summary>
        /// Writes the delta, help count and FP into the shared _fpResult and copies FP into _fp. It
        /// does not notify observers, so callers that need a UI update must notify separately.
        /// </summary>
        public FpResult UpdateFpResult(JSONObject fpResult)
        {
            _fpResult.Delta = CorgiJson.ParseInt(fpResult, "delta");
            _fpResult.HelpCount = CorgiJson.ParseInt(fpResult, "count");
            _fpResult.Fp = CorgiJson.ParseInt(fpResult, "fp");
            _fp = _fpResult.Fp;

            return _fpResult;
        }

        /// <summary>
        /// Applies each entry's stamina and last consume timestamp to the matching character
        /// through the singleton instance; entries whose character is missing are skipped.
        /// </summary>
        public void UpdateStminaResult(JSONObject json)
        {
            List<JSONObject> staminaResult = CorgiJson.ParseArray(json, "staminaResult");
            foreach (JSONObject characterResultJson in staminaResult)
            {
                string charId = CorgiJson.ParseString(characterResultJson, "characterId");
                int currentStamina = CorgiJson.ParseInt(characterResultJson, "currentStamina");
                long lastConsumeTimestamp = CorgiJson.ParseLong(characterResultJson, "lastConsumeTimestamp");
                CharacterItem character = Singleton<Player>.Instance.GetCharacter(charId);
                if (character != null)
                {
                    character.UpdateStamina(currentStamina, lastConsumeTimestamp);
                }
            }
        }

        /// <summary>
        /// Hands each entry to the matching character's UpdateExploreState; unknown character ids
        /// are skipped.
        /// </summary>
        public void UpdateExploreCharacterState(List<JSONObject> jsonCharacters )
        {
            foreach( JSONObject jsonChar in jsonCharacters )
            {
                string charId = CorgiJson.ParseString(jsonChar, "characterId");

                CharacterItem character = GetCharacter(charId);
                if( character != null)
                {
                    character.UpdateExploreState(jsonChar);
                }
            }
        }

        /// <summary>
        /// Appends one DungeonProcess per entry for each of four keys: normal, heroic, tier and
        /// subStory. Nothing is cleared first, so calling it twice duplicates entries, and lookups
        /// then return the earliest one.
        /// </summary>
        public void LoadDungeonProcess( JSONObject json )
        {
            if( CorgiJson.IsValid( json, "normal"))
            {
                List<JSONObject> processList = CorgiJson.ParseArray(json, "normal");

                if (processList != null)
                {
                    foreach (JSONObject process in processList)
                    {
                        if (process == null)
                            continue;

                        DungeonProcess dungeonProcess = new DungeonProcess();
                        dungeonProcess.Type = "normal";
                        // Normal entries read the code as a long and carry no lastDoneTimestamp;
                        // the other three kinds read it as an int and also record
                        // lastDoneTimestamp.
                        dungeonProcess.dungeonCode = CorgiJson.ParseLong(process, "dungeonCode");
                        dungeonProcess.clearState = CorgiJson.ParseString(process, "clearState");
                        dungeonProcess.processState = CorgiJson.ParseString(process, "processState");

                        _dungeonProcessList.Add(dungeonProcess);
                    }
                }
            }
            if( CorgiJson.IsValid( json, "heroic"))
            {
                List<JSONObject> processList = CorgiJson.ParseArray(json, "heroic");

                if (processList != null)
                {
                    foreach (JSONObject process in processList)
                    {
                        if (process == null)
                            continue;

                        DungeonProcess dungeonProcess = new DungeonProcess();
                        dungeonProcess.Type = "heroic";
                        dungeonProcess.dungeonCode = CorgiJson.ParseInt(process, "dungeonCode");
                        dungeonProcess.clearState = CorgiJson.ParseString(process, "clearState");
                        dungeonProcess.processState = CorgiJson.ParseString(process, "processState");
                        dungeonProcess.lastDoneTimestamp = CorgiJson.ParseLong(process, "lastDoneTimestamp");
                        _dungeonProcessList.Add(dungeonProcess);
                    }
                }
            }
            if( CorgiJson.IsValid( json, "tier"))
            {
                List<JSONObject> processList = CorgiJson.ParseArray(json, "tier");

                if (processList != null)
                {
                    foreach (JSONObject process in processList)
                    {
                        if (process == null)
                            continue;

                        DungeonProcess dungeonProcess = new DungeonProcess();
                        dungeonProcess.Type = "tier";
                        dungeonProcess.dungeonCode = CorgiJson.ParseInt(process, "dungeonCode");
                        dungeonProcess.clearState = CorgiJson.ParseString(process, "clearState");
                        dungeonProcess.processState = CorgiJson.ParseString(process, "processState");
                        dungeonProcess.lastDoneTimestamp = CorgiJson.ParseLong(process, "lastDoneTimestamp");
                        _dungeonProcessList.Add(dungeonProcess);
                    }
                }
            }
            if (CorgiJson.IsValid(json, "subStory"))
            {
                List<JSONObject> processList = CorgiJson.ParseArray(json, "subStory");

                if (processList != null)
                {
                    foreach (JSONObject process in processList)
                    {
                        if (process == null)
                            continue;

                        DungeonProcess dungeonProcess = new DungeonProcess();
                        dungeonProcess.Type = "subStory";
                        dungeonProcess.dungeonCode = CorgiJson.ParseInt(process, "dungeonCode");
                        dungeonProcess.clearState = CorgiJson.ParseString(process, "clearState");
                        dungeonProcess.processState = CorgiJson.ParseString(process, "processState");
                        dungeonProcess.lastDoneTimestamp = CorgiJson.ParseLong(process, "lastDoneTimestamp");
                        _dungeonProcessList.Add(dungeonProcess);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only entries whose PackageProductTime.Load succeeds and appends them to the
        /// existing list.
        /// </summary>
        private void LoadPackageProductTime(List<JSONObject> packageProductTimeJsonList)
        {
            foreach (var jsonPackageProductTime in packageProductTimeJsonList)
            {
                PackageProductTime packageProductTime = new PackageProductTime();
                if(packageProductTime.Load(jsonPackageProductTime))
                    _packageProductTimeList.Add(packageProductTime);
            }
        }
        
        /// <summary>
        /// Clears the clear state of heroic entries done before a threshold equal to the stored
        /// reset timestamp minus seven times the value CorgiTime.Get24HourTimestamp returns. Only
        /// entries marked clear change; the rest stay as they are.
        /// </summary>
        public void CheckResetHeroicDungeon()
        {
            long nowWeekTimestamp = CorgiTime.Get24HourTimestamp() * 7;
            long lastWeekTimestamp = _heroicDungeonResetTimestamp - nowWeekTimestamp;
            
            foreach (var dungeonProcess in _dungeonProcessList)
            {
                if (dungeonProcess.Type == "heroic")
                {
                    if (dungeonProcess.lastDoneTimestamp < lastWeekTimestamp)
                    {
                        if (dungeonProcess.clearState == "clear")
                        {
                            dungeonProcess.clearState = string.Empty;
                        }
                    }
                }
            }
        }

        public DungeonProcess GetNormalDungeonProcess(long dungeonCode)
        {
            // Returns the first normal entry with the code; the Type string must match exactly.
            foreach (var dungeonProcess in _dungeonProcessList)
            {
                if (dungeonProcess.Type == "normal" && dungeonProcess.dungeonCode == dungeonCode)
                {
                    return dungeonProcess;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks in normal entries first, then heroic, then tier. SubStory entries are never
        /// returned here.
        /// </summary>
        public DungeonProcess GetDungeonProcess(long dungeonCode)
        {
            DungeonProcess dungeonProcess = GetNormalDungeonProcess(dungeonCode);

            if (null == dungeonProcess)
            {
                dungeonProcess = GetHeroicDungeonProcess(dungeonCode);
            }

            if (null == dungeonProcess)
            {
                dungeonProcess = GetTierDungeonProcess(dungeonCode);
            }

            return dungeonProcess;
        }

        public DungeonProcess GetSubStoryDungeonProcess(long dungeonCode)
        {
            foreach (var process in _dungeonProcessList)
            {
                if (process.Type == "subStory" && process.dungeonCode == dungeonCode)
                {
                    return process;
                }
            }

            return null;
        }

        public DungeonProcess GetHeroicDungeonProcess(long dungeonCode)
        {
            foreach (var process in _dungeonProcessList)
            {
                if (process.Type == "heroic" && process.dungeonCode == dungeonCode)
                {
                    return process;
                }
            }

            return null;
        }

        public DungeonProcess GetTierDungeonProcess(long dungeonCode)
        {
            foreach (var process in _dungeonProcessList)
            {
                if (process.Type == "tier" && process.dungeonCode == dungeonCode)
                {
                    return process;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns -1 when no normal dungeon is cleared; otherwise the largest cleared normal code.
        /// </summary>
        public long GetBiggestClearedNormalDungeonCode()
        {
            long dungeonCode = -1;

            foreach (var process in _dungeonProcessList)
            {
                if (process.Type == "normal" && process.clearState == "clear" && process.dungeonCode > dungeonCode)
                {
                    dungeonCode = process.dungeonCode;
                }
            }

            return dungeonCode;
        }
        
        /// <summary>
        /// Resolves the group from the normal spec, falling back to the heroic spec, then takes its
        /// tier group's first dungeon. The answer is the clear state looked up with that dungeon's
        /// sequence value as the code, and any missing link returns false.
        /// </summary>
        public bool IsActiveTierDungeon(long dungeonGroupInfoCode)
        {
            SpecDungeonGroupInfo specDungeonGroupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupInfoCode);
            if (null == specDungeonGroupInfo)
            {
                specDungeonGroupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupInfoCode);
            }

            if (null != specDungeonGroupInfo)
            {
                SpecDungeonGroupInfo specTierGroupInfo = CorgiLogicHelper.GetSpecTierDungeonGroupInfo(specDungeonGroupInfo.tierDungeonGroupCode);
                if (null != specTierGroupInfo)
                {
                    if (null != specTierGroupInfo.dungeonCodeList && specTierGroupInfo.dungeonCodeList.Count > 0)
                    {
                        SpecDungeonInfo specTierDungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(specTierGroupInfo.dungeonCodeList[0]);
                        if (null != specTierDungeonInfo)
                        {
                            return Singleton<Player>.Instance.IsClearDungeon(specTierDungeonInfo.sequence);
                        }
                    }
                }
            }

            return false;
        }
        
        public bool IsOpenSpecialDungeon()
        {
            // Depends only on whether this fixed normal dungeon code is cleared.
            if (IsClearNormalDungeon(10023))
            {
                return true;
            }

            return false;
        }

        public bool IsClearNormalDungeon(long dungeonCode)
        {
            DungeonProcess process = GetNormalDungeonProcess(dungeonCode);
            if (process != null && process.clearState == "clear")
            {
                return true;
            }
            return false;
        }
        
        public bool IsClearHeroicDungeon(long dungeonCode)
        {
            DungeonProcess process = GetHeroicDungeonProcess(dungeonCode);
            if (process != null && process.clearState == "clear")
            {
                return true;
            }
            return false;
        }

        public bool IsClearTierDungeon(long dungeonCode)
        {
            DungeonProcess process = GetTierDungeonProcess(dungeonCode);
            if (process != null && process.clearState == "clear")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when the code is cleared as a normal, heroic or tier dungeon; subStory is not
        /// considered.
        /// </summary>
        public bool IsClearDungeon(long dungeonCode)
        {
            return (IsClearNormalDungeon(dungeonCode)||IsClearHeroicDungeon(dungeonCode)||IsClearTierDungeon(dungeonCode));
        }

        public bool IsClearSubStoryDungeon(long dungeonCode)
        {
            DungeonProcess process = GetSubStoryDungeonProcess(dungeonCode);
            if (process != null && process.clearState == "clear")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks the first entry of any of the four types with the code as clear. When no entry
        /// exists, it picks the type by looking the code up in the normal, heroic, subStory and
        /// tier spec tables in that order, then appends a new cleared entry.
        /// </summary>
        public void UpdateDungeonProcess(long clearDungeonCode)
        {
            bool find = false;

            foreach (var dungeonProcess in _dungeonProcessList)
            {
                if (dungeonProcess.Type == "normal" && dungeonProcess.dungeonCode == clearDungeonCode)
                {
                    dungeonProcess.clearState = "clear";
                    find = true;
                    break;
                }
                if (dungeonProcess.Type == "heroic" && dungeonProcess.dungeonCode == clearDungeonCode)
                {
                    dungeonProcess.clearState = "clear";
                    find = true;
                    break;
                }
                if (dungeonProcess.Type == "tier" && dungeonProcess.dungeonCode == clearDungeonCode)
                {
                    dungeonProcess.clearState = "clear";
                    find = true;
                    break;
                }
                if (dungeonProcess.Type == "subStory" && dungeonProcess.dungeonCode == clearDungeonCode)
                {
                    dungeonProcess.clearState = "clear";
                    find = true;
                    break;
                }
            }

            if (!find)
            {
                DungeonProcess dungeonProcess = new DungeonProcess();
                SpecDungeonInfo specDungeonInfo;

                specDungeonInfo = (SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", clearDungeonCode);
                if (specDungeonInfo != null)
                {
                    dungeonProcess.Type = "normal";
                }
                else
                {
                    specDungeonInfo = (SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonInfo", clearDungeonCode);
                    if (specDungeonInfo != null)
                    {
                        dungeonProcess.Type = "heroic";
                    }
                    else
                    {
                        specDungeonInfo = (SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonInfo", clearDungeonCode);
                        if (specDungeonInfo != null)
                        {
                            dungeonProcess.Type = "subStory";
                        }
                        else
                        {
                            // If no spec table has the code, the new entry is added without a Type
                            // assigned here, so the type-specific lookups will not find it.
                            specDungeonInfo = (SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("tierDungeonInfo", clearDungeonCode);
                            if (specDungeonInfo != null)
                            {
                                dungeonProcess.Type = "tier";
                            }
                        }
                    }
                }

                dungeonProcess.dungeonCode = clearDungeonCode;
                dungeonProcess.clearState = "clear";

                _dungeonProcessList.Add(dungeonProcess);
            }
        }

        /// <summary>
        /// Uses &gt;= so that, among cleared normal entries with equal codes, the one later in the
        /// list wins; returns null when none is cleared.
        /// </summary>
        public DungeonProcess GetLastClearNormalDungeonProcess()
        {
            long dungeonCode = -1;
            DungeonProcess lastClearNormalDungeonProcess = null;

            foreach (var dungeonProcess in _dungeonProcessList)
            {
                if (dungeonProcess.Type == "normal"
                    && dungeonProcess.dungeonCode >= dungeonCode
                    && dungeonProcess.clearState == "clear")
                {
                    dungeonCode = dungeonProcess.dungeonCode;
                    lastClearNormalDungeonProcess = dungeonProcess;
                }
            }

            return lastClearNormalDungeonProcess;
        }
        
        /// <summary>
        /// Walks the helper's code list in order and returns the first code not cleared as normal,
        /// or -1 when the list is null or everything is cleared.
        /// </summary>
        public int GetNextPlayNormalDungeonCode()
        {
            int dungeonCode = -1;
            List<long> nextDungeonCodeList = CorgiLogicHelper.GetMakeDungeonCodeList();
            if( null == nextDungeonCodeList )
            {
                return dungeonCode;
            }

            foreach (int code in nextDungeonCodeList)
            {
                if ( false == IsClearNormalDungeon(code) )
                {
                    dungeonCode = code;
                    break;
                }
            }

            return dungeonCode;
        }

        /// <summary>
        /// Same walk as the normal version, but checks heroic clear state over the heroic code
        /// list.
        /// </summary>
        public int GetNextPlayHeroicDungeonCode()
        {
            int dungeonCode = -1;
            List<long> nextDungeonCodeList = CorgiLogicHelper.GetMakeHeroicDungeonCodeList();
            if (null == nextDungeonCodeList)
            {
                return dungeonCode;
            }

            foreach (int code in nextDungeonCodeList)
            {
                if (false == IsClearHeroicDungeon(code))
                {
                    dungeonCode = code;
                    break;
                }
            }

            return dungeonCode;
        }

        /// <summary>
        /// Same walk over the last-dungeon code list, checking normal clear state.
        /// </summary>
        public int GetNextPlayNormalLastDungeonCode()
        {
            int dungeonCode = -1;
            List<long> nextDungeonCodeList = CorgiLogicHelper.GetMakeLastDungeonCodeList();
            if (null == nextDungeonCodeList)
            {
                return dungeonCode;
            }

            foreach (int code in nextDungeonCodeList)
            {
                if (false == IsClearNormalDungeon(code))
                {
                    dungeonCode = code;
                    break;
                }
            }

            return dungeonCode;
        }

        /// <summary>
        /// Same walk over the last heroic code list, checking heroic clear state.
        /// </summary>
        public int GetNextPlayHeroicLastDungeonCode()
        {
            int dungeonCode = -1;
            List<long> nextDungeonCodeList = CorgiLogicHelper.GetMakeLastHeroicDungeonCodeList();
            if (null == nextDungeonCodeList)
            {
                return dungeonCode;
            }

            foreach (int code in nextDungeonCodeList)
            {
                if (false == IsClearHeroicDungeon(code))
                {
                    dungeonCode = code;
                    break;
                }
            }

            return dungeonCode;
        }

        /// <summary>
        /// Reads four configured boundary codes and tests them from the furthest progress
        /// backwards, so the first satisfied test decides. Example: with the S1 normal boundary
        /// cleared but not the S1 heroic one, the answer is the next uncleared heroic code.
        /// </summary>
        public int GetNextPlayDungeonCode()
        {
            int lastNextPlayDungeonCodeS1        = Singleton<CorgiStaticData>.Instance.GetConfig("lastNormalDungeonCodeS1");
            int lastHeroicNextPlayDungeonCodeS1  = Singleton<CorgiStaticData>.Instance.GetConfig("lastHeroicDungeonCodeS1");
            int lastNextPlayDungeonCodeS2        = Singleton<CorgiStaticData>.Instance.GetConfig("lastNormalDungeonCodeS2");
            int lastHeroicNextPlayDungeonCodeS2  = Singleton<CorgiStaticData>.Instance.GetConfig("lastHeroicDungeonCodeS2");

            // S2 극한 게임 시작
            if( true == IsClearHeroicDungeon(lastHeroicNextPlayDungeonCodeS2) )
            {
                return lastHeroicNextPlayDungeonCodeS2;
            }
            
            // S2 극한 4-15 클리어
            if (true == IsClearNormalDungeon(lastNextPlayDungeonCodeS2))
            { 
                return GetNextPlayHeroicDungeonCode();
            }
            
            // S1 극한 4-15 클리어
            if ( true == IsClearHeroicDungeon(lastHeroicNextPlayDungeonCodeS1) )
            {
                return GetNextPlayNormalDungeonCode();
            }
            
            // S1 4-15 클리어
            if( true == IsClearNormalDungeon(lastNextPlayDungeonCodeS1) )
            {
                return GetNextPlayHeroicDungeonCode();
            }
            
            return GetNextPlayNormalLastDungeonCode();
        }
        
        /// <summary>
        /// Same order of tests as GetNextPlayDungeonCode, but each branch returns a code from the
        /// last-dungeon lists; both S2 branches go to the heroic last list.
        /// </summary>
        public int GetNextPlayLastDungeonCode()
        {
            int lastNextPlayDungeonCodeS1        = Singleton<CorgiStaticData>.Instance.GetConfig("lastNormalDungeonCodeS1");
            int lastHeroicNextPlayDungeonCodeS1  = Singleton<CorgiStaticData>.Instance.GetConfig("lastHeroicDungeonCodeS1");
            int lastNextPlayDungeonCodeS2        = Singleton<CorgiStaticData>.Instance.GetConfig("lastNormalDungeonCodeS2");
            int lastHeroicNextPlayDungeonCodeS2  = Singleton<CorgiStaticData>.Instance.GetConfig("lastHeroicDungeonCodeS2");

            // 극한 게임 시작
            if( true == IsClearHeroicDungeon(lastHeroicNextPlayDungeonCodeS2) )
            {
                return GetNextPlayHeroicLastDungeonCode();
            }

            // 4-15 클리어
            if (true == IsClearNormalDungeon(lastNextPlayDungeonCodeS2))
            { 
                return GetNextPlayHeroicLastDungeonCode();
            }

            if ( true == IsClearHeroicDungeon(lastHeroicNextPlayDungeonCodeS1) )
            {
                return GetNextPlayNormalLastDungeonCode();
            }

            if( true == IsClearNormalDungeon(lastNextPlayDungeonCodeS1) )
            {
                return GetNextPlayHeroicLastDungeonCode();
            }

            return GetNextPlayNormalLastDungeonCode();
        }

        /// <summary>
        /// Finds the first code in the last-dungeon list that is above the last cleared normal
        /// code, and returns the background of that dungeon's first stage. With no such code it
        /// returns the all-clear name; with no list or nothing cleared it returns the default name.
        /// </summary>
        public string GetProcessingDungeonBGName()
        {
            List<long> makeDungeonCodeList = CorgiLogicHelper.GetMakeLastDungeonCodeList();
            if (null != makeDungeonCodeList)
            {
                if (makeDungeonCodeList.Count > 0)
                {
                    DungeonProcess dungeonProcess = GetLastClearNormalDungeonProcess();

                    // 캐릭터 생성 이후 첫 로그인이라 남은 스테이지가 없는 경우
                    if (null != dungeonProcess)
                    {
                        // A candidate whose dungeon or stage spec is missing is skipped and the
                        // search moves on; a missing background spec returns null right away.
                        foreach (long dungeonCode in makeDungeonCodeList)
                        {
                            if (dungeonCode > dungeonProcess.dungeonCode)
                            {
                                SpecDungeonInfo dungeonSpecInfo = CorgiLogicHelper.GetSpecDungeonInfo(dungeonCode);
                                if (null != dungeonSpecInfo)
                                {
                                    if (null != dungeonSpecInfo.stages)
                                    {
                                        if (dungeonSpecInfo.stages.Count > 0)
                                        {
                                            SpecStageInfo stageSpecInfo = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.STAGE_INFO, dungeonSpecInfo.stages[0]) as SpecStageInfo;
                                            if (null != stageSpecInfo)
                                            {
                                                SpecDungeonBGInfo dungeonBGSpecInfo = (SpecDungeonBGInfo)Singleton<CorgiStaticData>.Instance.GetData( CorgiSheet.DUNGEON_BG_INFO, stageSpecInfo.dungeonBGInfoCode);
                                                return( null == dungeonBGSpecInfo ? null : dungeonBGSpecInfo.background);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        return CorgiConst.ALL_CLEAR_MAIN_BG_NAME;
                    }
                }
            }

            return CorgiConst.DEFAULT_MAIN_BG_NAME;
        }

        /// <summary>
        /// Appends periodic and term dungeon entries to the existing lists, so repeated loads
        /// accumulate them; each entry's own Load result is not checked.
        /// </summary>
        public void LoadDungeonInfo(JSONObject json)
        {
            _heroicDungeonResetTimestamp = CorgiJson.ParseLong(json, "heroicDungeonResetTimestamp"); ;

            List<JSONObject> periodicDungeons = CorgiJson.ParseArray(json, "periodicDungeons");
            foreach (JSONObject periodicDungeotJson in periodicDungeons)
            {
                PeriodicDungeonInfo periodicDungeonInfo = new PeriodicDungeonInfo();
                periodicDungeonInfo.Load(periodicDungeotJson);
                _periodicDungeonList.Add(periodicDungeonInfo);
            }

            List<JSONObject> termDungeons = CorgiJson.ParseArray(json, "termDungeons");
            foreach (JSONObject termDungeonJson in termDungeons)
            {
                TermDungeonInfo termDungeonInfo = new TermDungeonInfo();
                termDungeonInfo.Load(termDungeonJson);
                _termDungeonList.Add(termDungeonInfo);
            }
        }

        /// <summary>
        /// Returns the first term dungeon with the group code, or null when none matches.
        /// </summary>
        public TermDungeonInfo GetTermDungeonInfo(long dungeonGroupCode)
        {
            foreach (TermDungeonInfo termDungeonInfo in _termDungeonList)
            {
                if (termDungeonInfo.dungeonGroupCode == dungeonGroupCode)
                {
                    return termDungeonInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first periodic dungeon with the id, or null when none matches.
        /// </summary>
        public PeriodicDungeonInfo GetPeriodicDungeonInfo(int dungeonId)
        {
            foreach (PeriodicDungeonInfo periodicDungeonInfo in _periodicDungeonList)
            {
                if (periodicDungeonInfo.id == dungeonId)
                {
                    return periodicDungeonInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is loaded, so callers must check for
        /// null.
        /// </summary>
        public List<PeriodicDungeonInfo> GetPeriodicDungeonList()
        {
            if(_periodicDungeonList.Count > 0)
            {
                return _periodicDungeonList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True only when every code in the group has a normal entry marked clear. An unknown group
        /// gives false, and a group with an empty code list gives true.
        /// </summary>
        public bool HaveExploreDungeonNormal(long dungeonGroupCode)
        {
            bool bFlag = true;

            SpecDungeonGroupInfo spDungeonGroupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);
            if (null == spDungeonGroupInfo)
            {
                return false;
            }

            foreach (long dungeonCode in spDungeonGroupInfo.dungeonCodeList)
            {
                DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetNormalDungeonProcess(dungeonCode);
                if (null == dungeonProcess )
                {
                    bFlag = false;
                    break;
                }

                if( null != dungeonProcess && dungeonProcess.clearState != "clear")
                {
                    bFlag = false;
                    break;
                }
            }

            return bFlag;
        }

        /// <summary>
        /// Same rule as the normal version using heroic entries and the heroic group spec; it keeps
        /// scanning after a failure, but the result is the same.
        /// </summary>
        public bool HaveExploreHeroicDungeon(long heroicDungeonGroupCode)
        {
            bool bFlag = true;

            SpecDungeonGroupInfo spHeroicDungeonGroupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(heroicDungeonGroupCode);
            if (null == spHeroicDungeonGroupInfo)
            {
                return false;
            }

            if (null != spHeroicDungeonGroupInfo)
            {
                foreach (long dungeonCode in spHeroicDungeonGroupInfo.dungeonCodeList)
                {
                    DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetHeroicDungeonProcess(dungeonCode);
                    if (null == dungeonProcess)
                    {
                        bFlag = false;
                    }

                    if (null != dungeonProcess && dungeonProcess.clearState != "clear")
                    {
                        bFlag = false;
                    }
                }
            }

            return bFlag;
        }

        /// <summary>
        /// Checks the code as a normal group first and then as a heroic group, so a group fully
        /// cleared in either table counts.
        /// </summary>
        public bool HaveExploreDungeon(long dungeonGroupCode)
        {
            if (HaveExploreDungeonNormal(dungeonGroupCode))
            {
                return true;
            }

            if (HaveExploreHeroicDungeon(dungeonGroupCode))
            {
                return true;
            }

            return false;
        }

        public List<long> GetProcessExploreDungeonGroupList()
        {
            // 한번에 2개 이상 학습이 진행되는 구조가 아니라서..
            List<long> dungeonGroupList = new List<long>();

            // Collects distinct ExploreDungeonGroupCode values other than -1; returns null when no
            // character is exploring.
            foreach (CharacterItem charItem in _charList)
            { 
                if (-1 != charItem.ExploreDungeonGroupCode )
                {
                    if( false == dungeonGroupList.Contains( charItem.ExploreDungeonGroupCode) )
                    {
                        dungeonGroupList.Add( charItem.ExploreDungeonGroupCode );
                    }
                }
            }

            if (dungeonGroupList.Count > 0)
            {
                return dungeonGroupList;
            }

            return null;
        }

        public List<long> GetProcessExploreInfoCodeList()
        {
            // 한번에 2개 이상 학습이 진행되는 구조가 아니라서..
            List<long> exploreInfoList = new List<long>();

            // Only characters whose ExploreDungeonGroupType parses as a long are considered. A
            // parsed 0 is dropped and duplicates are kept once. This method returns an empty list,
            // never null.
            foreach (CharacterItem charItem in _charList)
            {
                long exploreInfoCode = 0;

                // 문자열 '0' 확인
                if (false == long.TryParse(charItem.ExploreDungeonGroupType, out exploreInfoCode))
                {
                    // 숫자 파싱 불가능할 때
                    continue;
                }

                // 숫자 파싱 가능할 때
                exploreInfoCode = long.Parse(charItem.ExploreDungeonGroupType);

                if (exploreInfoCode != 0)
                {
                    if (false == exploreInfoList.Contains(exploreInfoCode))
                    {
                        exploreInfoList.Add(exploreInfoCode);
                    }
                }
            }

            return exploreInfoList;
        }

        /// <summary>
        /// Matches characters by comparing the code's decimal text with ExploreDungeonGroupType and
        /// returns the first match's start stamp, or -1 when none matches.
        /// </summary>
        public long ExploreStartTimeStamp(long exploreInfoCode)
        {
            foreach (CharacterItem charItem in _charList)
            {
                if (null != charItem && exploreInfoCode.ToString() == charItem.ExploreDungeonGroupType)
                {
                    return charItem.ExploreStartStamp;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same text match as ExploreStartTimeStamp; returns the end stamp of the first match, or
        /// -1.
        /// </summary>
        public long ExploreEndTimeStamp(long exploreInfoCode)
        {
            foreach (CharacterItem charItem in _charList)
            {
                if (null != charItem && exploreInfoCode.ToString() == charItem.ExploreDungeonGroupType)
                {
                    return charItem.ExploreEndStamp;
                }
            }

            return -1;
        }


        /// <summary>
        /// Steps the enum value by one; a value past the ranks listed in GetVipBonusTypeList yields
        /// an empty list.
        /// </summary>
        public List<VipBonusType> GetNextVipBonusList()
        {
            VipRankType nextVipType = _vipType + 1;
            return GetVipBonusTypeList(nextVipType);
        }

        /// <summary>
        /// Clears the list object that VipBonusList handed out earlier and then swaps in a new one,
        /// so a caller holding the old reference sees it empty.
        /// </summary>
        public List<VipBonusType> UpdateVipBonusInfo()
        {
            _vipBonusList.Clear();
            _vipBonusList = GetVipBonusTypeList(_vipType);
            return _vipBonusList;
        }

        /// <summary>
        /// Maps each rank group to a fixed bonus set, with higher groups adding GACHA_LUCKY,
        /// MaxFriend, restore and reset bonuses. Ranks not listed get an empty list. Some entries
        /// appear twice; HasVipBonus only tests presence, so repeats do not change results.
        /// </summary>
        public List<VipBonusType> GetVipBonusTypeList(VipRankType vipType)
        {
            List<VipBonusType> vipBonusList = new List<VipBonusType>();
            switch (vipType)
            {
                case VipRankType.Bronze:
                    vipBonusList.Add(VipBonusType.MaxStamina);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.GEM);
                    break;
                case VipRankType.Silver:
                    vipBonusList.Add(VipBonusType.MaxStamina);
                    vipBonusList.Add(VipBonusType.MaxInventory);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_WINGS_COUNT);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_GOLD_GET_RATIO);
                    vipBonusList.Add(VipBonusType.WAVE_PROPERTY);
                    vipBonusList.Add(VipBonusType.WAVE_GOLD);
                    vipBonusList.Add(VipBonusType.RAID_COUNT);
                    vipBonusList.Add(VipBonusType.AUTO_BATTLE);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.GEM);
                    break;
                case VipRankType.Gold:
                case VipRankType.Diamond:
                    vipBonusList.Add(VipBonusType.MaxStamina);
                    vipBonusList.Add(VipBonusType.MaxInventory);
                    vipBonusList.Add(VipBonusType.MaxFriend);
                    vipBonusList.Add(VipBonusType.GACHA_LUCKY);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_WINGS_COUNT);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_GOLD_GET_RATIO);
                    vipBonusList.Add(VipBonusType.WAVE_PROPERTY);
                    vipBonusList.Add(VipBonusType.WAVE_GOLD);
                    vipBonusList.Add(VipBonusType.RAID_COUNT);
                    vipBonusList.Add(VipBonusType.AUTO_BATTLE);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.GEM);
                    break;
                case VipRankType.CROWN:
                case VipRankType.JEWEL:
                case VipRankType.DRAGON:
                    vipBonusList.Add(VipBonusType.MaxStamina);
                    vipBonusList.Add(VipBonusType.MaxInventory);
                    vipBonusList.Add(VipBonusType.MaxFriend);
                    vipBonusList.Add(VipBonusType.GACHA_LUCKY);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_WINGS_COUNT);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_GOLD_GET_RATIO);
                    vipBonusList.Add(VipBonusType.WAVE_PROPERTY);
                    vipBonusList.Add(VipBonusType.WAVE_GOLD);
                    vipBonusList.Add(VipBonusType.RAID_COUNT);
                    vipBonusList.Add(VipBonusType.AUTO_BATTLE);
                    vipBonusList.Add(VipBonusType.GachaDiscount);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.GEM);
                    vipBonusList.Add(VipBonusType.EXP_RESTORE);
                    vipBonusList.Add(VipBonusType.GOLD_RESTORE);
                    vipBonusList.Add(VipBonusType.STAMINA_RESTORE);
                    break;
                case VipRankType.ROYAL:
                case VipRankType.DIVINITY:
                case VipRankType.DRAGONARMS:
                case VipRankType.BLACKMAGIC:
                case VipRankType.GODMAGIC:
                case VipRankType.TORPEDO:
                case VipRankType.LASER:
                case VipRankType.MEMORY:
                case VipRankType.MASTERCODE:
                case VipRankType.CORGI:
                case VipRankType.LEGEND:
                    vipBonusList.Add(VipBonusType.MaxStamina);
                    vipBonusList.Add(VipBonusType.MaxInventory);
                    vipBonusList.Add(VipBonusType.MaxFriend);
                    vipBonusList.Add(VipBonusType.GACHA_LUCKY);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_WINGS_COUNT);
                    vipBonusList.Add(VipBonusType.DUNGEON_BATTLE_GOLD_GET_RATIO);
                    vipBonusList.Add(VipBonusType.WAVE_PROPERTY);
                    vipBonusList.Add(VipBonusType.WAVE_GOLD);
                    vipBonusList.Add(VipBonusType.RAID_COUNT);
                    vipBonusList.Add(VipBonusType.AUTO_BATTLE);
                    vipBonusList.Add(VipBonusType.GachaDiscount);
                    vipBonusList.Add(VipBonusType.DUNGEON_JUMP);
                    vipBonusList.Add(VipBonusType.GEM);
                    vipBonusList.Add(VipBonusType.EXP_RESTORE);
                    vipBonusList.Add(VipBonusType.GOLD_RESTORE);
                    vipBonusList.Add(VipBonusType.RAID_TICKET_RESET);
                    vipBonusList.Add(VipBonusType.GOLD_GACHA_RESET);
                    vipBonusList.Add(VipBonusType.STAMINA_RESTORE);
                    break;
            }

            return vipBonusList;
        }

        /// <summary>
        /// Needs the enhance spec for the relic's level. The relic's own Stack plus the owned
        /// material of its grade must reach the grade's required count. Example: Stack 2, 3 owned
        /// and 6 required gives 5 &lt; 6, so false.
        /// </summary>
        public bool CheckRelicLevelUp(RelicItem item)
        {
            SpecRelicEnhanceInfo spRelicEnhanceInfo = CorgiLogicHelper.GetRelicEnhanceInfo(item.Level);
            if (null == spRelicEnhanceInfo)
                return false;

            // A spec entry reporting level 10 always blocks the check.
            if (spRelicEnhanceInfo.level == 10)
            {
                return false;
            }

            // 강화소재 코드
            int materialCode = 0;
            // 강화에 필요한 강화석 수.
            int requireCount = 0;
            // 플레이어가 가진 강화석 수. 
            int ownMaterialCount = 0;
            
            // 일단 강화시 소재가 필요한지 체크 
            switch (item.EquipGrade)
            {
                case EquipGrade.Common:
                    materialCode = 2090100000;
                    requireCount = spRelicEnhanceInfo.common;
                    break;
                case EquipGrade.Rare:
                    materialCode = 2090200000;
                    requireCount = spRelicEnhanceInfo.rare;
                    break;
                case EquipGrade.Epic:
                    materialCode = 2090300000;
                    requireCount = spRelicEnhanceInfo.epic;
                    break;
                case EquipGrade.Fabled:
                    materialCode = 2090400000;
                    requireCount = spRelicEnhanceInfo.fabled;
                    break;
                case EquipGrade.Legendary:
                    materialCode = 2090500000;
                    requireCount = spRelicEnhanceInfo.legendary;
                    break;
                default:
                    // A grade outside the five listed keeps material code 0 and required count 0,
                    // so the stack test passes for any non-negative stack.
                    break;
            }

            // 강화소재를 보유한 수  =  null 확인 내부에서 진행
            ownMaterialCount = Singleton<Player>.Instance.GetInventoryItemStack(materialCode);

            //소재가 없을 때  
            if (item.Stack + ownMaterialCount < requireCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails when the scroll spec is missing, the grade is already 4 or higher, or no enhancer
        /// list exists. Otherwise every enhancer code must be owned in at least its paired count
        /// from enhancerCount, matched by index.
        /// </summary>
        public bool CheckSkillGradeUp(long skillbookCode)
        {
            SpecSkillScrollInfo spSkillScrollInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(skillbookCode);
            if (null == spSkillScrollInfo)
                return false;

            // 이미 에픽 스킬 이면, 더이상 강화 불가능
            if (spSkillScrollInfo.skillGrade >= 4)
            {
                return false;
            }

            if (null == spSkillScrollInfo.enhancerCodes)
            {
                return false;
            }

            int ownMaterialCount = 0;

            for (int i = 0; i < spSkillScrollInfo.enhancerCodes.Count; i++)
            {

                // 강화연구소에 필요한 강화 요조각 코드
                long materialCode = spSkillScrollInfo.enhancerCodes[i];
                // Reads the count at the same index as the code, so enhancerCount must be at least
                // as long as enhancerCodes.
                int requireCount = (int)spSkillScrollInfo.enhancerCount[i];

                // 본인이 가지고 있는 요조각 갯수
                ownMaterialCount = Singleton<Player>.Instance.GetInventoryItemStack(materialCode);


                //소재가 없을 때  
                if (ownMaterialCount < requireCount)
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Does nothing when the mileage info fails to load. Otherwise it raises the update event
        /// with the new pair, and then the max event when the response marks the mileage as
        /// received.
        /// </summary>
        public void UpdateTrinketMileage( JSONObject json )
        {
            if (m_trinketMileageInfo.Load(json))
            {
                int nowMileage  = m_trinketMileageInfo.nowMileage;
                int maxMileage  = m_trinketMileageInfo.maxMileage;

                if (null != UpdateTrinketMileageEvent)
                {
                    UpdateTrinketMileageEvent(nowMileage, maxMileage);
                }

                if (CorgiJson.IsValidBool(json, "mileageGet"))
                {
                    bool mileageGet = CorgiJson.ParseBool(json, "mileageGet");

                    if (null != TrinketMileageMaxEvent)
                    {
                        if (mileageGet == true)
                        {
                            if (CorgiJson.IsValidLong(json, "itemCode") == true)
                            {
                                long itemCode = CorgiJson.ParseLong(json, "itemCode");
                                TrinketMileageMaxEvent(itemCode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// firstBuyGem holds a JSON array encoded as a string, so it is parsed a second time into a
        /// JSONObject. New codes are merged in without duplicates, and existing codes are never
        /// removed.
        /// </summary>
        public void UpdatePurchasedGemProduct(JSONObject json)
        {
            string firstBuyGem = CorgiJson.ParseString(json, "firstBuyGem");
            JSONObject firsyBuyJson = new JSONObject(firstBuyGem);

            List<int> firstBuyList = CorgiJson.ParseArrayInt(firsyBuyJson);

            if (null != firstBuyList)
            { 
                for (int i = 0; i < firstBuyList.Count; ++i)
                {
                    int productCode = firstBuyList[i];
                    if (-1 == _purchasedGemProductList.IndexOf(productCode))
                    {
                        _purchasedGemProductList.Add(productCode);
                    }
                }
            }
        }

        /// <summary>
        /// True when the code was merged in by UpdatePurchasedGemProduct during this object's
        /// lifetime.
        /// </summary>
        public bool IsPurchasedGemProduct(int productCode)
        {
            return ( -1 == _purchasedGemProductList.IndexOf(productCode) ? false : true);
        }
        
        /// <summary>
        /// Empty; overriders can add teardown.
        /// </summary>
        public virtual void OnDestroy()
        {
        }
    }
}
