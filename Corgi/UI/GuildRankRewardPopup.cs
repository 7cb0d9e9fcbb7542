/*
 * Shows a popup listing guild ranking rewards, with one scroll item per reward code from
 * GuildRaidManager. Awake picks the balloon guide text key by whether the client is on the global
 * server, then fills the items once. SetScrollItemCount instantiates missing items and hides
 * extras, and each item then receives its reward spec. Open hides the item table; OnOpenComplete
 * shows it again and resets the scroll position once opening has finished.
 */
using Corgi.Spec;
using Corgi.GameLogic;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildRankRewardPopup : DialogBase
    {
        [SerializeField]
        protected GameObject rankRewardScrollItemGo;

        [SerializeField]
        protected UIScrollView scrollView;

        [SerializeField]
        protected UITable scrollItemTable;

        public BalloonGuideOwner ballonGuide;

        private List<RankRewardScrollItem> _rankRewardScrollItemList
            = new List<RankRewardScrollItem>();

        protected override void Awake()
        {
            base.Awake();

            if (ballonGuide != null)
            {
                // Clearing first leaves exactly one guide key, chosen by IsGlobalServer.
                ballonGuide.balloonGuideKeyList.Clear();
                if (CorgiClient.Instance.IsGlobalServer)
                    ballonGuide.balloonGuideKeyList.Add("OtherGuildRankRewardTextPST");
                else
                    ballonGuide.balloonGuideKeyList.Add("OtherGuildRankRewardTextKST");
            }

            SetRankingReward();
        }

        public override void Open()
        {
            base.Open();

            if (scrollItemTable != null)
                scrollItemTable.gameObject.SetActive(false);
        }

        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();

            if (scrollItemTable != null)
                scrollItemTable.gameObject.SetActive(true);

            if (scrollView != null)
                scrollView.Invoke("ResetPosition", 0f);
        }

        public void SetRankingReward()
        {
            var codes = GuildRaidManager.Instance.GetSpecGuildRankingRewardInfoCodes();
            SetScrollItemCount(codes.Length);

            // If CreateScrollItem could not make enough items, for example because no item
            // template is assigned, no item is filled.
            if (_rankRewardScrollItemList.Count < codes.Length)
                return;

            for (int i = 0; i < codes.Length; i++)
            {
                SpecGuildRankingRewardInfo spec 
                    = GuildRaidManager.Instance.GetSpecGuildRankingRewardInfo(codes[i]);

                var scollItem = _rankRewardScrollItemList[i];
                // An item whose spec lookup returns null keeps whatever it showed before.
                if (scollItem != null && spec != null)
                    scollItem.SetGuildRankingReward(spec);
            }

            if (scrollItemTable != null)
                scrollItemTable.Reposition();

            if (scrollView != null)
                scrollView.Invoke("ResetPosition", 0f);
        }

        private void SetScrollItemCount(int itemCount)
        {
            // Grows the pool to itemCount, then shows only the first itemCount items: with 5 items
            // and 3 codes, items 3 and 4 are hidden and kept for reuse.
            if (itemCount > _rankRewardScrollItemList.Count)
                CreateScrollItem(itemCount - _rankRewardScrollItemList.Count);

            for (int i = 0; i < _rankRewardScrollItemList.Count; i++)
            {
                var guildMemberItem = _rankRewardScrollItemList[i];
                if (guildMemberItem != null)
                    guildMemberItem.gameObject.SetActive(i < itemCount);
            }
        }

        private bool CreateScrollItem(int itemCount)
        {
            if (rankRewardScrollItemGo == null)
                return false;

            for (int i = 0; i < itemCount; i++)
            {
                var itemGameObject
                    = GameObject.Instantiate(
                        rankRewardScrollItemGo, Vector3.zero, Quaternion.identity) as GameObject;

                // Setting transform.parent keeps the world scale, so localScale is reset to one
                // under the table.
                itemGameObject.transform.parent = scrollItemTable.transform;

                itemGameObject.transform.localScale = Vector3.one;

                var guildMemberItem = itemGameObject.GetComponent<RankRewardScrollItem>();
                // Clones without a RankRewardScrollItem are not added, so the list can stay
                // shorter than requested.
                if (guildMemberItem != null)
                    _rankRewardScrollItemList.Add(guildMemberItem);
            }

            return true;
        }

    }
}
