/*
 * Scroll list row that shows a log entry's index and text. Set fills it from a ScrollUnitInfo and
 * Init resets it.
 */
using System;
using UnityEngine;

namespace Corgi.UI
{
	public class CombatLogScrollItem : ScrollUnit
	{
		public UILabel indexLabel;
		public UILabel logTextLabel;

        public UISprite itemBG;
		
		public int Index
		{
			set
			{
				if (indexLabel != null)
				{
					// An index of -1 leaves the index label blank instead of printing the number.
					if (value == -1)
						indexLabel.text = null;
					else
						indexLabel.text = value.ToString();
				}
			}
		}

		public string LogText
		{
			set
			{
				if (logTextLabel != null)
				{
					logTextLabel.text = value;
				}
			}
		}
		
		public override void Init()
		{			
			Index = 0;
			LogText = null;
		}
		
		public override void Set(ScrollUnitInfo info)
		{
			Index = info.Index;
			LogText = info.Text;
		}
		
		public override void UpdateUnit()
		{
            base.UpdateUnit();

            // Turning each assigned child off and back on makes Unity run its OnDisable and
            // OnEnable again.
            if(itemBG != null)
            {
                itemBG.gameObject.SetActive(false);
                itemBG.gameObject.SetActive(true);
            }

            if (indexLabel != null)
            {
                indexLabel.gameObject.SetActive(false);
                indexLabel.gameObject.SetActive(true);
            }

            if (logTextLabel != null)
            {
                logTextLabel.gameObject.SetActive(false);
                logTextLabel.gameObject.SetActive(true);
            }
		}
	}
}
