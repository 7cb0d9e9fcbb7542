/*
 * Shows a one-line skill description: a colored title, optional cooltime and power tags, a
 * no-action tag and a body text, laid out left to right and centered as a group. Each Set call
 * rewrites every part, redoes the layout and restarts a timer. Update clears the line once that
 * many seconds pass, unless paused or the duration is zero or less. Clear is Set with nulls and
 * -1, so the cleared line never times out. Both Set overloads call the same helpers in the same
 * order, with SetAlign last because it reads the visibility the others set.
 */
using UnityEngine;
using System.Text;

namespace Corgi.UI
{
    public class OneLineExplanation : MonoBehaviour
    {
        /// <summary>
        /// Horizontal gap, in local units, placed after the title and after each visible tag.
        /// </summary>
        private const float LABEL_UNIT_POSX_GAP = 22f;
        
        public Transform CenterAlignUnit;
        public UILabel titleLabel;
        public LabelUnit cooltimeLabelUnit;
        public LabelUnit powerLabelUnit;
        public LabelUnit noActionUnit;
        public UILabel explanationLabel;
        
        /// <summary>
        /// While true the timer stops counting but keeps its value, and it resumes from there on
        /// false.
        /// </summary>
        public bool Pause
        {
            get
            {
                return _pause;
            }
            set
            {
                _pause = value;
            }
        }
        
        public float updateDelay = 0.3f;
        
        private float _updateTimeCount;
        private bool _pause;
        /// <summary>
        /// Any value of zero or less turns off the auto-clear in Update.
        /// </summary>
        private float _duration = -1;
        /// <summary>
        /// Shared by SetCooltime and SetPower; each empties it before formatting.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        void Start()
        {
			Clear ();
		}

		public void Clear()
		{
			Set (null, null, null, -1);
		}

        /// <summary>
        /// Short form: hides the cooltime and power tags and passes true for action waste, which
        /// hides the no-action tag.
        /// </summary>
        public void Set(string skillOwnerName, string skillName, string explanation, float duration)
        {
            SetTitle(skillOwnerName, skillName);
            SetExplanation(explanation);
            SetCooltime(-1);
            SetPower(-1);
            SetActionWaste(true);
            SetAlign();

            // The timer restarts on every Set, so each new line gets its full duration.
            _updateTimeCount = 0f;
            _duration = duration;
        }
        
        public void Set(
            string skillOwnerName, 
            string skillName, 
            string explanation, 
            float duration, 
            int cooltime, 
            int power, 
            bool actionWaste
            )
        {
            SetTitle(skillOwnerName, skillName);
            SetExplanation(explanation);
            SetCooltime(cooltime);
            SetPower(power);
            SetActionWaste(actionWaste);
            SetAlign();

            _updateTimeCount = 0f;
            _duration = duration;
        }
        
        private void SetTitle(string skillOwnerName, string skillName)
        {
            if(null != titleLabel)
            {
				string titleText = null;
				// A null owner gives only the skill name in mustard; otherwise the quoted owner in
				// near-white comes first, and each [-] closes the preceding color tag.
				if(skillOwnerName == null)
				{
					titleText = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_MUSTARD, skillName);
				}
				else
				{
	                titleText = CorgiString.Format(
	                        "{0}'{1}'[-] {2}{3}[-]", 
	                        CorgiColor.BBC_COLOR_ALMOST_WHITE, 
	                        skillOwnerName,
	                        CorgiColor.BBC_COLOR_MUSTARD, 
	                        skillName
	                        );
				}
                titleLabel.text = titleText;
            }
        }
        
        private void SetExplanation(string explanation)
        {
            if(null != explanationLabel)
            {
                explanationLabel.text = explanation;
            }
        }
        
        private void SetCooltime(int cooltime)
        {
            if(null != cooltimeLabelUnit)
            {
                // Zero or negative hides the tag, as with the -1 passed by the short Set.
                if(0 >= cooltime)
                {
                    cooltimeLabelUnit.SetVisible(false);
                }
                else
                {
                    sb.Remove(0, sb.Length);
                    // The number followed directly by the localized Turn text.
                    sb.AppendFormat("{0}{1}", 
                        cooltime, 
                        GameDataString.GetString("Turn")
                    );
                    cooltimeLabelUnit.Label = sb.ToString();
                    cooltimeLabelUnit.SetVisible(true);
                }
            }
        }
        
        private void SetPower(int power)
        {
            if(null != powerLabelUnit)
            {
                if(0 >= power)
                {
                    powerLabelUnit.SetVisible(false);
                }
                else
                {
                    sb.Remove(0, sb.Length);
                    sb.AppendFormat("{0}", 
                        power
                    );
                    powerLabelUnit.Label = sb.ToString();
                    powerLabelUnit.SetVisible(true);
                }
            }
        }
        
        private void SetActionWaste(bool actionWaste)
        {
            if(null != noActionUnit)
            {
                // The tag is shown only when the action is not wasted.
                noActionUnit.SetVisible(!actionWaste);
            }
        }
        
        private void SetAlign()
        {
            if(null != titleLabel)
            {
                // Resizes the label to its current text before its width is read, so the layout
                // uses the new title.
                titleLabel.AssumeNaturalSize();
                float titleWidth = titleLabel.width;
                float totalWidth = titleWidth;
                
                // All three tags are needed; if any is missing, no tag is placed and the group is
                // not re-centered.
                if(null != cooltimeLabelUnit && null != powerLabelUnit && null != noActionUnit)
                {
                    // Every tag starts just after the title, and each visible tag pushes the later
                    // ones right, e.g. title at x 0 with width 100 puts cooltime at 122, and a
                    // visible 40-wide cooltime puts power at 184.
                    float powerPosX = cooltimeLabelUnit.LocalX = titleLabel.transform.localPosition.x + titleWidth + LABEL_UNIT_POSX_GAP;
                    powerLabelUnit.LocalX = noActionUnit.LocalX = powerPosX;
                    if(cooltimeLabelUnit.GetVisible())
                    {
                        powerLabelUnit.LocalX = cooltimeLabelUnit.LocalX + cooltimeLabelUnit.Width + LABEL_UNIT_POSX_GAP;
                        noActionUnit.LocalX = cooltimeLabelUnit.LocalX + cooltimeLabelUnit.Width + LABEL_UNIT_POSX_GAP;
                        totalWidth += cooltimeLabelUnit.Width + LABEL_UNIT_POSX_GAP;
                    }
                    if(powerLabelUnit.GetVisible())
                    {
                        noActionUnit.LocalX = powerLabelUnit.LocalX + powerLabelUnit.Width + LABEL_UNIT_POSX_GAP;
                        totalWidth += powerLabelUnit.Width + LABEL_UNIT_POSX_GAP;
                    }
                    if(noActionUnit.GetVisible())
                    {
                        totalWidth += noActionUnit.Width + LABEL_UNIT_POSX_GAP;
                    }
                    if(null != CenterAlignUnit)
                    {
                        // Shifts the group left by half its width to center it, e.g. a total of
                        // 200 gives x -100; the total includes the gap after the last visible tag.
                        CenterAlignUnit.localPosition = new Vector3(-totalWidth / 2f, 0f, 0f);
                    }
                }
            }
        }
       
        void Update()
        {
            if(!_pause && 0 < _duration)
            {
                _updateTimeCount += Time.deltaTime;
                if(_updateTimeCount >= _duration)
                {
                    // Clear sets the duration to -1, which stops further counting.
                    Clear();
                }
            }
        }
    }
}
