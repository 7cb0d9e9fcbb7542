namespace Corgi.UI
{
    /// <summary>
    /// Builds the atlas sprite names for grades, classes, roles, ranks and shop tags, so every
    /// screen names the same sprite for the same value.
    /// </summary>
    public static class SpriteNameStringHelper
    {
        public static string CharacterFlag(CharacterType charType)
        {
            return "ui_flag_" + charType.ToString().ToLower();
        }

        public static string CharacterTypeIcon(CharacterType charType)
        {
            return "ui_class_" + charType.ToString().ToLower();
        }

        public static string CharacterTypeEquipIcon(CharacterType charType)
        {
            return "ui_class_equip_" + charType.ToString().ToLower();
        }

        /// <summary>
        /// Role mark by grade; isDisable gives the greyed mark (a dead unit).
        /// </summary>
        public static string CharacterRoleType(CharRoleType roleType, CharacterGrade grade, bool isDisable = false)
        {
            return "ui_pc_type" + ((int)roleType + 1) + "_" + (int)grade + (isDisable ? "_dis" : string.Empty);
        }

        public static string DefaultInventorySlotBG()
        {
            return "ui_inven_slot";
        }

        public static string DefaultRelicSlotBG()
        {
            return "ui_relic_slot";
        }

        /// <summary>
        /// isInventory: the bag slot frame; otherwise the combat slot frame.
        /// </summary>
        public static string GetRelicSlotBG(EquipGrade grade, bool isInventory)
        {
            return (isInventory ? "ui_relic_slot" : "ui_combat_relic_slot") + (int)grade;
        }

        public static string SkillGradeType(int skillGrade)
        {
            return "ui_skill_grade" + skillGrade;
        }

        /// <summary>
        /// A premium scroll gets the premium frame; isInventory picks the bag frame over the
        /// combat frame.
        /// </summary>
        public static string SkillGradeBG(int skillGrade, int premium = 0, bool isInventory = true)
        {
            return (isInventory ? "ui_skill_slot" : "ui_combat_skill_slot") + skillGrade + (premium > 0 ? "_premium" : string.Empty);
        }

        public static string GetRankBGSprite(bool isHighlighted)
        {
            return isHighlighted ? "bg_box_inner1" : "bg_box_inner2";
        }

        public static string GetRankBannerSprite(int rank)
        {
            return "icon_rank_banner" + rank;
        }

        public static string GetResourceSprite(ResourceType resourceType)
        {
            return "icon_" + resourceType.ToString().ToLower();
        }

        public static string GetEventTagSpriteBySchool(SkillSchoolType schoolType)
        {
            return "event_tag_school_" + schoolType.ToString().ToLower();
        }

        public static string GetShopEventTypeSprite(ShopEventType shopEventType)
        {
            if (shopEventType == ShopEventType.None)
                return string.Empty;
            return "tag_" + shopEventType.ToString().ToLower();
        }

        public static string GetShopEtcItemSprite(string productType)
        {
            return "shop_etc_" + productType;
        }

        public static string GetFeatTypeFlag(int grade)
        {
            return "deco_flag_feat" + grade;
        }

        public static string GetFeatBadgeSmallFlag(int grade)
        {
            return "deco_flag_feat_small" + grade;
        }

        public static string GetFeatBadgeIcon(int badge)
        {
            return "icon_feat_badge" + badge;
        }
    }
}
