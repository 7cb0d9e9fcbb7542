namespace Corgi.Spec
{
    /// <summary>
    /// Holds one row of bonus stats as twenty-two settable int properties, level plus twenty-one
    /// stat amounts, with no validation or derived state. The serializer's Read fills them from
    /// protobuf fields 2 through 23 in declaration order. Every property starts at zero and stays
    /// zero when its field is absent.
    /// </summary>
    public sealed class SpecEquipBonusStatInfo
    {

        public int level { get; set; }

        public int critRating { get; set; }

        public int luckRating { get; set; }

        public int bitterRating { get; set; }

        public int counterRating { get; set; }

        public int physicalPenetrate { get; set; }

        public int magicalPenetrate { get; set; }

        public int parryRating { get; set; }

        public int physicalMastery { get; set; }

        public int elementalMastery { get; set; }

        public int marksmanshipMastery { get; set; }

        public int natureMastery { get; set; }

        public int shadowMastery { get; set; }

        public int holyMastery { get; set; }

        public int primalMastery { get; set; }

        public int spritMastery { get; set; }

        public int hpRegen { get; set; }

        public int powerConsumption { get; set; }

        public int toughness { get; set; }

        public int mezResist { get; set; }

        public int enhanceEarningExp { get; set; }

        public int enhanceEarningGold { get; set; }
    }
}
