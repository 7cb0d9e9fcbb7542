
/*
 * An empty subclass; everything it does comes from MonsterPositionEditor.
 */
namespace Corgi.UI
{
    public class SkillEffectVectorEditor : MonsterPositionEditor
    {
    }
}
