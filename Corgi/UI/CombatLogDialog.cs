/*
 * Collects combat log text into a scroll list whose view is placed at the bottom. AddLog trims and
 * splits each entry into lines. The first line of each entry gets a new rising group id from
 * _mainLogIndex, and every other line gets -1.
 */
namespace Corgi.UI
{
    using UnityEngine;

    public class CombatLogDialog : ScrollUnitDialog
    {
        #region ::Data::

        private int _mainLogIndex = 0; // 징검 다리 출력을 위한 메인 로그 반영 시점.

        #endregion ::Data::

        public CombatLogDialog()
        {
        }

        protected override void Awake()
        {
            this.CorgiWidgetType = UIWidgetType.CombatLogDialog;
            
            // Set before base.Awake, presumably so the base setup sees it.
            this.setBottomPosition = true;
            
            base.Awake();
            Title = GameDataString.GetString("CombatLog");
        }
        
        public override void Open()
        {
            this.Active = true;
            
            base.Open();
            
            SetScrollViewPosition();
        }
        
        public void AddLog(string logTexts)
        {
            if (logTexts == null) return ;

            logTexts = logTexts.Trim();
            if (string.IsNullOrEmpty(logTexts)) return ;

            // For example, "A\nB" gives the unit ids 1 and -1, the next single-line call gets 2,
            // and so on.
            string[] _split = logTexts.Split('\n');
            for (int i = 0 ; i < _split.Length; ++i)
            {
                AddCombatLogText(_split[i], (i==0));
            }
        }
        
        private void AddCombatLogText(string logText, bool isFirstLogOfGroup)
        {
            if (logText == null) return ;
            
            logText = logText.Trim();
            // If no wrap content exists yet, the line is dropped without being queued.
            if (logText == null || wrapContent == null) return ;

            int scrollUnitId = -1;
            if (isFirstLogOfGroup)
            {
                scrollUnitId = ++_mainLogIndex;
            }

            ScrollUnitInfo scrollUnitInfo = new ScrollUnitInfo(scrollUnitId, logText);
            AddScrollUnitInfo<CombatLogScrollItem>(scrollUnitInfo);
        }
    }
}
