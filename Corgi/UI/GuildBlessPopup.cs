using Corgi.GameLogic;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.UI
{
    using UnityEngine;

    /// <summary>
    /// Lists active blessings, with guild blessings first and then user blessings. Each row is a
    /// clone of BlessPrefab under BlessListRoot.
    /// </summary>
    public class GuildBlessPopup : DialogBase
    {
        public UIScrollView BlessScrollView;
        public UITable BlessListRoot;
        public GameObject BlessPrefab;  // 기본은 비활성화01
        private List<GuildBlessPrefab> _slotGuildBlessList = new List<GuildBlessPrefab>();
        
        /// <summary>
        /// The template is hidden so it never shows as a row itself. Clones are activated one by
        /// one.
        /// </summary>
        protected override void Awake()
        {
            if (BlessPrefab != null)
            {
                BlessPrefab.SetActive(false);
            }

            base.Awake();
        }

        /// <summary>
        /// Clones are destroyed on close so a reopened popup starts empty.
        /// </summary>
        public override void Close()
        {
            ClearList();
            base.Close();
        }

        public void ClearList()
        {
            foreach (GuildBlessPrefab prefab in _slotGuildBlessList)
            {
                Destroy(prefab.gameObject);
            }

            _slotGuildBlessList.Clear();
        }

        /// <summary>
        /// Rebuilds from scratch, and ClearList first keeps repeated calls from stacking duplicate
        /// rows. Null arrays give no rows. Null entries and entries with isVaild false are skipped.
        /// </summary>
        public void SetBlessList()
        {
            ClearList();
            
            GuildBlessing[] guildBlessing = GuildManager.Instance.BlessingInfo.guildBlessing;
            Blessing[] userBlessing = GuildManager.Instance.BlessingInfo.userBlessing;
 
            if (guildBlessing != null)
            {
                for (int i = 0; i < guildBlessing.Length; ++i)
                {
                    if (guildBlessing[i] == null)
                    {
                        continue;
                    }
                    
                    if (guildBlessing[i].isVaild == false)
                    {
                        continue;
                    }
                    
                    GuildBlessPrefab guildBlessPrefab = NGUITools.AddChild(BlessListRoot.gameObject, BlessPrefab).GetComponent<GuildBlessPrefab>();
                    guildBlessPrefab.gameObject.SetActive(true);
                    
                    // true picks the guild blessing spec table. User entries pass false below.
                    guildBlessPrefab.SetBlessInfo(guildBlessing[i], true);
                    _slotGuildBlessList.Add(guildBlessPrefab);
                }
            }

            if (userBlessing != null)
            {
                for (int i = 0; i < userBlessing.Length; ++i)
                {
                    if (userBlessing[i] == null)
                    {
                        continue;
                    }
                    
                    if (userBlessing[i].isVaild == false)
                    {
                        continue;
                    }
                    
                    GuildBlessPrefab guildBlessPrefab = NGUITools.AddChild(BlessListRoot.gameObject, BlessPrefab).GetComponent<GuildBlessPrefab>();
                    guildBlessPrefab.gameObject.SetActive(true);
                    
                    guildBlessPrefab.SetBlessInfo(userBlessing[i], false);
                    _slotGuildBlessList.Add(guildBlessPrefab);
                }
            }
            
            // Runs after all rows are added, so the table lays out the full list and scrolling
            // starts from the top.
            if (BlessScrollView != null)
            {
                BlessScrollView.ResetPosition();
            }
            
            if (BlessListRoot != null)
            {
                BlessListRoot.Reposition();
            }
        }
    }
}
