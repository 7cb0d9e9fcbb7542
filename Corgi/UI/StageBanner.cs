/*
 * An animated banner whose write-only StageNumber puts the number as plain text on the stage
 * label, doing nothing if no label is assigned.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class StageBanner : AnimationBanner
    {
        [SerializeField]
        private UILabel stageLabel;
        
        public int StageNumber
        {
            set
            {
                if(null != stageLabel)
                {
                    stageLabel.text = value.ToString();
                }
            }
        }
    }
}
