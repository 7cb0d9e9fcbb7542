namespace Corgi {
    /// <summary>
    /// 가이드 튜토리얼 Tag 값
    /// </summary>
    public static class CorgiTutorialTag {
        /// <summary>
        /// 월드맵 파티리스트 포트레이트 태그 prefix
        /// </summary>
        public static string WORLDMAP_PARTY_LIST_PORTRAIT_PREFIX = "WORLDMAP_PARTY_LIST_PORTRAIT";
        /// <summary>
        /// 월드맵 파티리스트 상세버튼 태그 prefix
        /// </summary>
        public static string WORLDMAP_PARTY_LIST_DETAIL_BUTTON_PREFIX = "WORLDMAP_PARTY_LIST_DETAIL_BUTTON";
        /// <summary>
        /// 입장버튼 태그
        /// </summary>
        public static string WORLDMAP_ENTER_DUNGEON_BUTTON = "WORLDMAP_ENTER_DUNGEON_BUTTON";
        /// <summary>
        /// 1위치 그룹 던전 버튼 태그
        /// </summary>
        public static string WORLDMAP_DUNGEON_GROUP_BUTTON0 = "WORLDMAP_DUNGEON_GROUP_BUTTON0";
        /// <summary>
        /// 던전아이템 태그 prefix(동일하다면 index만 붙이면 됨 ex) WORLDMAP_DUNGEON_BUTTON_1)
        /// </summary>
        public static string WORLDMAP_DUNGEON_BUTTON_PREFIX = "WORLDMAP_DUNGEON_BUTTON";
        /// <summary>
        /// 특수던전리스트 그룹아이템 태그 prefix(동일하다면 index만 붙이면 됨 ex) WORLDMAP_SPECIAL_DUNGEON_GROUP_BUTTON_1)
        /// </summary>
        public static string WORLDMAP_SPECIAL_DUNGEON_GROUP_BUTTON_PREFIX = "WORLDMAP_SPECIAL_DUNGEON_GROUP_BUTTON";
         /// <summary>
        /// 동일 위치 여러던전(그룹) 선택 다이얼로그 (던전똥파리 클릭해서 오픈되는 다이얼로그)
        /// </summary>
        public static string S2_WORLDMAP_DUNGEON_GROUP_BUTTON_PREFIX = "S2_WORLDMAP_DUNGEON_GROUP_BUTTON";
        /// <summary>
        /// 탐험버튼 태그
        /// </summary>
        public static string WORLDMAP_EXPLORE_BUTTON = "WORLDMAP_EXPLORE_BUTTON";
        /// <summary>
        /// 숏툴팁 아이템착용 버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_ITEM_EQUIP_BUTTON = "SHORT_TOOLTIP_ITEM_EQUIP_BUTTON";
        /// <summary>
        /// 숏툴팁 스킬배우기 버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SKILL_LEARN_BUTTON = "SHORT_TOOLTIP_SKILL_LEARN_BUTTON";
        /// <summary>
        /// 숏툴팁 스킬 착용(장착) 버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SKILL_EQUIP_BUTTON = "SHORT_TOOLTIP_SKILL_EQUIP_BUTTON";
        /// <summary>
        /// 숏툴팁 스킬 강화버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SKILL_ENHANCE_BUTTON = "SHORT_TOOLTIP_SKILL_ENHANCE_BUTTON";
        /// <summary>
        /// 숏툴팁 장비 강화버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_EQUIP_ENHANCE_BUTTON = "SHORT_TOOLTIP_EQUIP_ENHANCE_BUTTON";
        /// <summary>
        /// 숏툴팁 스킬 각성/진화 버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SKILL_AWAKE_BUTTON = "SHORT_TOOLTIP_SKILL_AWAKE_BUTTON";
        /// <summary>
        /// 숏툴팁 장비 젬 합성버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_EQUIP_JEWELFUSION_BUTTON = "SHORT_TOOLTIP_EQUIP_JEWELFUSION_BUTTON";
        /// <summary>
        /// 스킬 도감 버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SKILL_ALMANAC_BUTTON = "SHORT_TOOLTIP_SKILL_ALMANAC_BUTTON";
        /// <summary>
        /// 숏툴팁 장비 해체버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_EQUIP_SMELT_BUTTON = "SHORT_TOOLTIP_EQUIP_SMELT_BUTTON";
        /// <summary>
        /// 숏툴팁 유물 장착버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_RELIC_EQUIP_BUTTON = "SHORT_TOOLTIP_RELIC_EQUIP_BUTTON";
        /// <summary>
        /// 숏툴팁 유물 강화버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_RELIC_ENHANCE_BUTTON = "SHORT_TOOLTIP_RELIC_ENHANCE_BUTTON";
        /// <summary>
        /// 숏툴팁 럭셔리아이템 합성 튜토리얼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_LUXURY_COMBINE_BUTTON = "SHORT_TOOLTIP_LUXURY_COMBINE_BUTTON";
        /// <summary>
        /// 숏툴팁 소울스톤 강화버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SOULSTONE_ENHANCE_BUTTON = "SHORT_TOOLTIP_SOULSTONE_ENHANCE_BUTTON";
        /// <summary>
        /// 숏툴팁 소울스톤 장착버튼 태그
        /// </summary>
        public static string SHORT_TOOLTIP_SOULSTONE_EQUIP_BUTTON = "SHORT_TOOLTIP_SOULSTONE_EQUIP_BUTTON";
        /// <summary>
        /// 캐릭터-장비 슬롯 태그명 prefix
        /// </summary>
        public static string CHARACTER_EQUIP_SLOT_PREFIX = "CHARACTER_EQUIP_SLOT";
        /// <summary>
        /// 캐릭터-스킬 슬롯 태그명 prefix
        /// </summary>
        public static string CHARACTER_SKILL_SLOT_PREFIX = "CHARACTER_SKILL_SLOT";
        /// <summary>
        /// 전투 스킬 슬롯 태그명 prefix
        /// </summary>
        public static string COMBAT_SKILL_SLOT_PREFIX = "COMBAT_SKILL_SLOT";
        /// <summary>
        /// 장비장착 다이얼로그 인벤토리 슬롯 태그명 prefix
        /// </summary>
        public static string EQUIPDIALOG_INVEN_SLOT_PREFIX = "EQUIPDIALOG_INVEN_SLOTS";
    }
}
