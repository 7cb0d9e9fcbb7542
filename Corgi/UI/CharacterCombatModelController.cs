/*
 * Combat version of the character model controller: it holds a grayscale flag and a stop time, and
 * passes changes of the current-action state to the base SpecialAnimation. Character sets
 * CurrentAction from its turn handling.
 */
using System.Collections;
using UnityEngine;

namespace Corgi.UI
{
    public class CharacterCombatModelController : CharacterModelController
    {
        private bool _grayScale;
        /// <summary>
        /// Starts true, so a first assignment of true changes nothing, while false updates
        /// SpecialAnimation.
        /// </summary>
        private bool _currentAction = true;
        private int _stopTime;

        //----------------------------------------------------------------------
        // Properties - Getter
        //----------------------------------------------------------------------
        public bool GrayScale
        {
            get { return _grayScale; }
            set { _grayScale = value; }
        }

        /// <summary>
        /// Write-only. SpecialAnimation is assigned only when the value changes, so repeated calls
        /// with the same state do not reapply it.
        /// </summary>
        public bool CurrentAction
        {
            set
            {
                if (_currentAction != value)
                {
                    _currentAction = value;
                    SpecialAnimation = value;
                }
            }
        }

        public int StopTime
        {
            get { return _stopTime; }
            set { _stopTime = value; }
        }

        public void PlayCharacterModelOnEditor()
        {
            
        }

        public void PlayCharacterModelOnEditor(float stopTime)
        {
            
        }

        public void StopCharacterModelOnEditor(float stopTime)
        {
            
        }

        IEnumerator UpdateCombatCharacterAnimation()
        {
            yield break;            
        }

        IEnumerator StopCombatCharacterAnimation(float stopTime)
        {
            yield break;
        }

        IEnumerator PlayCombatCharacterAnimation(float stopTime)
        {
            yield break;
        }
    }
}
