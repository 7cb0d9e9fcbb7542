/*
 * Shows a level number as text on its assigned LevelLabel.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class SoulStoneSlot : MonoBehaviour
    {
        public UILabel LevelLabel;

        public void SetLevel(int level)
        {
            LevelLabel.text = level.ToString();
        }
    }
}
