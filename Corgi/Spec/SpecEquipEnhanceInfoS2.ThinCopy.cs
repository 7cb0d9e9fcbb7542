/*
 * Two plain properties, serialized as fields 2 and 3, both default zero.
 */
namespace Corgi.Spec
{
    public sealed class SpecEquipEnhanceInfoS2
    {

        public float dustRatio { get; set; }

        public int enhanceExp { get; set; }
    }
}
