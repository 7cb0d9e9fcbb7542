/*
 * Pairs a sub type with two lists created at construction; their getters cannot replace them.
 */
using System.Collections.Generic;

namespace Corgi.Spec
{
    public sealed class SpecEquipSubTypeInfo
    {

        public EquipSubType subType { get; set; }

        public List<float> statValueList { get; } = new List<float>();

        public List<StatType> statTypeList { get; } = new List<StatType>();
    }
}
