using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Holds the offset of a model from the point it follows; MonsterCombatComponent sets it to
    /// the touch position.
    /// </summary>
    public class UIFollowerOffset : MonoBehaviour
    {
        public Vector3 Offset { get; set; }
    }
}
