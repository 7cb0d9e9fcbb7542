/*
 * Shows a scrollable list of ranking rewards for one reward set. Each Set method picks the help
 * text, loads the spec rows for its source, resizes a pool of row objects, fills each row from the
 * matching reward-set data, then repositions the table and scroll view. The pool only grows:
 * surplus rows are deactivated and reused when the dialog is filled again. Opening hides the table
 * until the open finishes, then re-enables it so layout is recalculated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class RankRewardDialog : DialogBase
    {
		[SerializeField] protected GameObject            rankRewardScrollItemGo;
		[SerializeField] protected UIScrollView          scrollView;
		[SerializeField] protected UITable               scrollItemTable;
		public BalloonGuideOwner ballonGuide;

        private string _dungeonName;
        /// <summary>
        /// Row pool, in display order; entries are never removed, and index i shows spec row i.
        /// </summary>
        private List<RankRewardScrollItem> _rankRewardScrollItemList = new List<RankRewardScrollItem>();

		/// <summary>
		/// Replaces the balloon guide's keys with one entry; the other-reward text depends on
		/// whether the client is on the global server.
		/// </summary>
		private RankRewardType RewardType{
			set	{
				ballonGuide.balloonGuideKeyList.Clear();
				if (value == RankRewardType.OthertReward) {
					if (Singleton<CorgiClient>.Instance.IsGlobalServer)
						ballonGuide.balloonGuideKeyList.Add ("OtherRankRewardTextPST");
					else
						ballonGuide.balloonGuideKeyList.Add ("OtherRankRewardTextKST");
				} else {
					ballonGuide.balloonGuideKeyList.Add ("TermRankRewardText");
				}
			}
		}

        public string DungeonName { 
            get { return _dungeonName; }
            set { _dungeonName= value; }
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.RankRewardDialog;
            base.Awake();
        }

		public override void Open()
		{
			base.Open();

			// Hidden during the open so its layout is done again once the dialog has finished
			// opening.
			if (scrollItemTable != null)
				scrollItemTable.gameObject.SetActive(false);
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			// ItemTable을 다시 활성해서 위치를 재정렬한다.
			if (scrollItemTable != null)
				scrollItemTable.gameObject.SetActive(true);

			if (scrollView != null)
			{
				// ResetPosition is deferred through Invoke instead of called directly.
				scrollView.Invoke("ResetPosition", 0.0f);
			}
		}

		public void SetRankingReward(string rankingRewardSet)
        {
			// Any set name that contains "RewardT" is treated as a term reward; every other name
			// is an other reward.
			if (rankingRewardSet.Contains ("RewardT")) {
				RewardType = RankRewardType.TermReward;
			} else {
				RewardType = RankRewardType.OthertReward;
			}

            List<SpecRankingRewardInfo> rankingRewardInfoList
                = CorgiLogicHelper.GetRankingRewardInfoList(rankingRewardSet);

            int itemCount = rankingRewardInfoList.Count;
			SetScrollItemCount(itemCount);

            // If the pool could not grow (no row prefab), nothing is filled.
            if (_rankRewardScrollItemList.Count < rankingRewardInfoList.Count)
                return;

            for (int i = 0; i < rankingRewardInfoList.Count; ++i)
            {
                SpecRankingRewardInfo specRankingRewardInfo = rankingRewardInfoList[i];

                RankRewardScrollItem item = _rankRewardScrollItemList[i];
                if (item != null && specRankingRewardInfo != null)
                {
                    int rewardSet = specRankingRewardInfo.rewardSet;
                    SpecRewardSetInfo specRewardSetInfo =
                        Singleton<CorgiStaticData>.Instance.GetData("rewardSetInfo", rewardSet)
                            as SpecRewardSetInfo;

                    item.SetRankRewardInfo(specRankingRewardInfo, specRewardSetInfo);
                }
            }

			// 스크롤 뷰에 대한 것 추가
			if (scrollItemTable != null)
            {
                // 정렬재조정
                scrollItemTable.Reposition();
            }

			if (scrollView != null)
			{
				scrollView.Invoke("ResetPosition", 0.0f);
			}
        }
		/// <summary>
		/// Same flow as SetRankingReward, but uses the weekly spec list, and reward sets are looked
		/// up in tRankingRewardSetInfo with a long key.
		/// </summary>
		public void SetWeeklyRankingReward(string rankingRewardSet)
		{
			RewardType = RankRewardType.OthertReward;

			List<SpecTermRankingRewardInfo> weeklyRankingRewardInfoList
				= CorgiLogicHelper.GetWeeklyRankingRewardInfoList(rankingRewardSet);
			
			int itemCount = weeklyRankingRewardInfoList.Count;
			SetScrollItemCount (itemCount);			

			if(_rankRewardScrollItemList.Count < weeklyRankingRewardInfoList.Count)
				return;

			for(int i=0; i < weeklyRankingRewardInfoList.Count; ++i)
			{					
				SpecTermRankingRewardInfo specRankingRewardInfo = weeklyRankingRewardInfoList[i];

				RankRewardScrollItem item = _rankRewardScrollItemList[i];
				if(item != null && specRankingRewardInfo != null)
				{
					long rewardSet = specRankingRewardInfo.rewardSet;
					SpecRankingRewardSetInfo specRewardSetInfo = 
						Singleton<CorgiStaticData>.Instance.GetData("tRankingRewardSetInfo", rewardSet) 
							as SpecRankingRewardSetInfo;
					
					item.SetRankRewardInfo(specRankingRewardInfo, specRewardSetInfo);
				}
			}

			// 스크롤 뷰에 대한 것 추가
			if(scrollItemTable != null)
			{
				// 정렬 재조정
				scrollItemTable.Reposition();
			}

			if (scrollView != null)
			{
				scrollView.Invoke("ResetPosition", 0.0f);
			}
		}

        /// <summary>
        /// Same flow again, with no set name: the abyss list is used and reward sets come from
        /// abyssRewardSetInfo.
        /// </summary>
        public void SetAbyssRankingReward()
        {
			RewardType = RankRewardType.OthertReward;

            List<SpecRankingRewardInfo> rankingRewardInfoList
                = CorgiLogicHelper.GetAbyssRankingRewardInfoList();

            int itemCount = rankingRewardInfoList.Count;
			SetScrollItemCount(itemCount);

            if (_rankRewardScrollItemList.Count < rankingRewardInfoList.Count)
				return;

            for (int i = 0; i < rankingRewardInfoList.Count; ++i)
            {
                SpecRankingRewardInfo specRankingRewardInfo = rankingRewardInfoList[i];

                RankRewardScrollItem item = _rankRewardScrollItemList[i];
                if (item != null && specRankingRewardInfo != null)
                {
                    int rewardSet = specRankingRewardInfo.rewardSet;
                    SpecRewardSetInfo specRewardSetInfo =
                        Singleton<CorgiStaticData>.Instance.GetData("abyssRewardSetInfo", rewardSet)
                            as SpecRewardSetInfo;

                    item.SetRankRewardInfo(specRankingRewardInfo, specRewardSetInfo);
                }
            }

            // 스크롤 뷰에 대한 것 추가
            if (scrollItemTable != null)
            {
                // 정렬재조정
                scrollItemTable.Reposition();
            }

			if (scrollView != null)
			{
				scrollView.Invoke("ResetPosition", 0.0f);
			}
        }

		/// <summary>
		/// Example: with 5 pooled rows and 8 needed, 3 are created and all 8 are active; a later
		/// call for 4 keeps 8 rows but deactivates indices 4 to 7.
		/// </summary>
		void SetScrollItemCount(int itemCount)
		{
			// 보상 리스트의 갯수보다 화면에 출력할 수 있는 컨트롤의 갯수가 적을 경우.. 스크롤 아이템을 추가로 생성한다.
			if (itemCount > _rankRewardScrollItemList.Count)
			{
				CreateScrollItem(itemCount - _rankRewardScrollItemList.Count);
			}

			// 전체 스크롤 아이템을 순환. 받아온 itemCount값만큼만 Active.
			for (int i = 0; i < _rankRewardScrollItemList.Count; ++i)
			{
				RankRewardScrollItem item = _rankRewardScrollItemList[i];
				if (item != null)
				{
					item.gameObject.SetActive(i < itemCount);
				}
			}
		}

        /// <summary>
        /// Returns false with no rows created when the prefab is missing; the callers then stop at
        /// their pool-size check.
        /// </summary>
        private bool CreateScrollItem(int itemCount)
        {
            if (rankRewardScrollItemGo == null)
                return false;

            for (int i = 0; i < itemCount; ++i)
            {
                GameObject go = (GameObject)Instantiate(rankRewardScrollItemGo, Vector3.zero, Quaternion.identity);
                go.transform.parent = scrollItemTable.transform;
                // Reparenting through transform.parent keeps the world scale, so the local scale
                // is set back to one under the table.
                go.transform.localScale = Vector3.one;

                // A created object without the row component stays under the table but is not
                // added to the pool.
                RankRewardScrollItem rsli = go.GetComponent<RankRewardScrollItem>();
                if (rsli != null)
                {
                    _rankRewardScrollItemList.Add(rsli);
                }
            }

            return true;
        }
    } 
}
