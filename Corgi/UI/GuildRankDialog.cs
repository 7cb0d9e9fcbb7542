/*
 * Drives a two-tab guild dialog: a ranking tab, and a search tab that shows recommended guilds
 * plus a popup of name or language search results. Each list follows the same path. A GuildManager
 * request returns to a callback that clears the old cache and slot objects, copies the returned
 * array into a cache, spawns one slot per entry under a grid root and asks the grid to reposition.
 * IsGetRank and IsGetRecommend make each tab fetch only on its first opening. Close clears every
 * list and resets both flags, so the next opening fetches again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class GuildRankDialog : DialogBase
    {
        // TabToggle
        public UIToggle RankToggle;
        public UIToggle SearchToggle;

        // TabObj
        public GameObject RankTab;
        public GameObject SearchTab;

        // rankTab
        //// Prefab
        public GameObject GuildRankPrefab;
        public GameObject GuildSearchPrefab;
        public GuildRankPrefab MyGuildRankInfo;
        public GameObject GuildRankListRoot;
        public UIScrollView GuildRankScrollView;

        // recommendTab
        public GameObject RecommendListRoot;
        public UIScrollView recommendScrollView;

        // searchTab
        public UIInput nameSearch;
        public UILabel LanguageLabel;
        public GameObject nameSearchFocus;
        public GameObject policySearchFocus;

        public GameObject GuildSearchPopup;
        public GameObject GuildSearchListRoot;
        public UIScrollView searchScrollView;

        //Popups
        public GuildRankRewardPopup RankRewardPopup;

        // List
        private List<GuildRankPrefab> _slotGuildRankList = new List<GuildRankPrefab>();
        private List<GuildSearchPrefab> _slotGuildList = new List<GuildSearchPrefab>();
        private List<GuildSearchPrefab> _slotSearchGuildList = new List<GuildSearchPrefab>();
        /// <summary>
        /// Entries from the last server reply, one per slot; the callbacks fill these before the
        /// matching Set method reads them.
        /// </summary>
        private List<GuildRankingInfo> _cachedRankList = new List<GuildRankingInfo>();
        private List<GuildInfo> _cachedRecommendList = new List<GuildInfo>();
        private List<GuildInfo> _cachedSearchList = new List<GuildInfo>();
        /// <summary>
        /// Codes from the guild language spec, walked by NextPolicy and PrePolicy; langIndex starts
        /// at -1, so OnClickPolicySearchButton does nothing until one of them has run.
        /// </summary>
        private long[] languageCodes;
        private int langIndex = -1;

        private int timeLimit;
        private int resetTime;
        private bool IsResetTime = true;

        //랭크 탭을 몇번이나 보냈는지 확인
        private bool IsGetRecommend = false;
        private bool IsGetRank = false;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GuildRankPopup;

            timeLimit = GuildManager.Instance.GetGuildConfig("appellationRecommendedGuild"); //추천길드자동갱신시간
            resetTime = 0;

            // Both search markers start hidden; SetNameSearch or SetLanguageLabel lights one of
            // them later.
            nameSearchFocus.SetActive(false);
            policySearchFocus.SetActive(false);

            languageCodes = GuildManager.Instance.GetSpecGuildLanguageCodes();
            base.Awake();
        }
        private IEnumerator TimeCheck()
        {
            if (IsResetTime)
                yield break;

            if (resetTime < timeLimit)
            {
                resetTime++;
                yield return new WaitForSeconds(1f);
            }

            if (resetTime > timeLimit)
                IsResetTime = true;
        }

        protected override void Start()
        {
            base.Start();
        }

        public override void Close()
        {
            SearchClear();
            ClearRankList();
            ClearRecommendList();
            // Resetting the fetch flags together with the clears makes the next opening of either
            // tab request fresh data instead of showing an empty list.
            IsGetRecommend = false;
            IsGetRank = false;
            base.Close();
        }

        /// <summary>
        /// Sets both toggles so the tab buttons match the tab being opened, then fetches
        /// recommendations if they have not been fetched since the last Close.
        /// </summary>
        public void StartGuildSearch()
        {
            RankToggle.value = false;
            SearchToggle.value = true;
            OpenSearchTab();
        }

        public void StartGuildRank()
        {
            RankToggle.value = true;
            SearchToggle.value = false;
            OpenRankTab();
        }

        //Rank Part
        private void ClearRankList()
        {
            _cachedRankList.Clear();
            foreach (var each in _slotGuildRankList)
                GameObject.Destroy(each.gameObject);
            _slotGuildRankList.Clear();
        }

        private void RequestGuildRankList()
        {
            GuildManager.Instance.RequestGuildRankingList(1, 20, OnCallbackGuildRankingList);
        }

        /// <summary>
        /// Clearing first lets a repeated reply replace the list rather than add duplicate slots
        /// next to the old ones.
        /// </summary>
        private void OnCallbackGuildRankingList(CodeType resultCode, GuildRankingInfoList info)
        {
            //리스트 입력
            ClearRankList();

            for (int i = 0; i < info.aGuildRankingInfo.Length; i++)
                _cachedRankList.Add(info.aGuildRankingInfo[i]);

            // Set only when data arrives, so switching back to the rank tab while a request is
            // still pending sends another request.
            IsGetRank = true;
            // The player's own entry goes to the fixed MyGuildRankInfo slot, not the scrolled
            // list; SetMyGuild shows a no-guild message instead when the player has no guild.
            MyGuildRankInfo.SetMyGuild(info.myGuildRankingInfo);
            SetGuildRankList();
        }

        /// <summary>
        /// Appends one slot per cached entry without clearing, so callers clear first;
        /// SetActive(true) makes each clone visible even if the template object is inactive.
        /// </summary>
        public void SetGuildRankList()
        {
            for (int i = 0; i < _cachedRankList.Count; i++)
            {
                var slot = NGUITools.AddChild(GuildRankListRoot, GuildRankPrefab).GetComponent<GuildRankPrefab>();
                slot.gameObject.SetActive(true);
                slot.SetGuildRankInfo(_cachedRankList[i]);
                _slotGuildRankList.Add(slot);
            }

            GuildRankScrollView.ResetPosition();
            // repositionNow makes the grid lay out its children on its next update rather than
            // right away.
            GuildRankListRoot.GetComponent<UIGrid>().repositionNow = true;
        }

        //Recommend Part
        public void RequestRecommendGuildList()
        {
            GuildManager.Instance.RequestGuildSuggestGuildList(10, 
                OnCallbackGuildSuggestGuildList);
        }

        private void OnCallbackGuildSuggestGuildList(CodeType resultCode, 
            GuildInfoSearchGuildList info)
        {
            IsResetTime = false;
            StartCoroutine(TimeCheck());

            ClearRecommendList(); //instance list clear

            for (int i = 0; i < info.aGuildInfo.Length; i++)
                _cachedRecommendList.Add(info.aGuildInfo[i]);

            // As with the rank flag, this stays false while the request is pending, so reopening
            // the search tab in that time requests again.
            IsGetRecommend = true;
            SetRecommendList();
        }

        private void SetRecommendList()
        {
            for (int i = 0; i < _cachedRecommendList.Count; i++)
            {
                var slot = NGUITools.AddChild(RecommendListRoot, GuildSearchPrefab).GetComponent<GuildSearchPrefab>();
                slot.gameObject.SetActive(true);
                slot.SetGuildInfo(_cachedRecommendList[i]);
                _slotGuildList.Add(slot);
            }

            recommendScrollView.ResetPosition();
            RecommendListRoot.GetComponent<UIGrid>().repositionNow = true;
        }

        public void ClearRecommendList()
        {
            _cachedRecommendList.Clear();
            foreach (var each in _slotGuildList)
                GameObject.Destroy(each.gameObject);
            _slotGuildList.Clear();
        }

        //Tab Part
        public void OpenRankTab()
        {
            RankTab.SetActive(true);
            SearchTab.SetActive(false);
            // Fetches only on the first opening after Close; later tab switches reuse the slots
            // already built.
            if (!IsGetRank)
                RequestGuildRankList();
        }

        public void OpenSearchTab()
        {
            RankTab.SetActive(false);
            SearchTab.SetActive(true);
            if (!IsGetRecommend)
                RequestRecommendGuildList();
        }

        //Guild Search Popup Part
        public void OpenGuildSearchPopup()
        {
            GuildSearchPopup.SetActive(true);
        }
        public void CloseGuildSearchPopup()
        {
            // Result slots are destroyed when the popup closes, so reopening it shows no results
            // until a new search returns.
            SearchClear();
            GuildSearchPopup.SetActive(false);
        }

        public void OnClickGuildSearchButton()
        {
            OpenGuildSearchPopup();
        }

        /// <summary>
        /// Keeps at most one search marker lit, name or language, by hiding both before a caller
        /// turns one on.
        /// </summary>
        private void ResetFocus()
        {
            nameSearchFocus.SetActive(false);
            policySearchFocus.SetActive(false);
        }

        //Search by guild name Part
        public void SetNameSearch()
        {
            ResetFocus();
            nameSearchFocus.SetActive(true);
        }

        public void OnClickNameSearchButton()
        {
            string name;
            // An empty field shows the localized empty-name message in an OK-only dialog and sends
            // no request.
            if (nameSearch.value == string.Empty)
            {
                name = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildFoundNameEmpty");
                GamePhaseManager.Instance.GetDialogUI().ShowDialog(
                name, DialogType.OKOnly, null, true);
                return;
            }
            var eachName = string.Empty;
            // Only the text before the first CRLF is searched: for Wolves followed by CRLF and
            // more text, index is 6 and only Wolves is sent; a break at index 0 means an empty
            // first line and gets the empty-name message.
            if (nameSearch.value.Contains("\r\n"))
            {
                int index = nameSearch.value.IndexOf("\r\n");
                if (index == 0)
                {
                    name = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildFoundNameEmpty");
                    GamePhaseManager.Instance.GetDialogUI().ShowDialog(
                    name, DialogType.OKOnly, null, true);
                    return;
                }
                eachName = nameSearch.value.Substring(0, index);
            }
            else
            {
                eachName = nameSearch.value;
            }
            GuildManager.Instance.RequestGuildSearchByName(eachName, OnCallbackGuildSearchByName);
        }

        private void OnCallbackGuildSearchByName(CodeType resultCode, GuildInfoSearchGuildList info)
        {
            // The popup opens before it is filled, and SearchClear drops earlier results, because
            // name and language searches share one result list.
            OpenGuildSearchPopup();
            SearchClear();

            for (int i = 0; i < info.aGuildInfo.Length; i++)
                _cachedSearchList.Add(info.aGuildInfo[i]);

            SetSearchResultList();
        }

        /// <summary>
        /// Same spawn pattern as the rank and recommend lists, using the search popup's grid and
        /// scroll view.
        /// </summary>
        private void SetSearchResultList()
        {
            for (int i = 0; i < _cachedSearchList.Count; i++)
            {
                var slot = NGUITools.AddChild(GuildSearchListRoot, GuildSearchPrefab).GetComponent<GuildSearchPrefab>();
                slot.gameObject.SetActive(true);
                slot.SetGuildInfo(_cachedSearchList[i]);
                _slotSearchGuildList.Add(slot);
            }

            searchScrollView.ResetPosition();
            GuildSearchListRoot.GetComponent<UIGrid>().repositionNow = true;
        }

        public void SearchClear()
        {
            _cachedSearchList.Clear();
            foreach (var each in _slotSearchGuildList)
                GameObject.Destroy(each.gameObject);
            _slotSearchGuildList.Clear();
        }

        //Search by guild policy Part
        public void NextPolicy()
        {
            // Wraps forward: from the initial -1 the first call picks index 0, and stepping past
            // the last code returns to 0.
            langIndex++;
            if (langIndex >= languageCodes.Length)
                langIndex = 0;

            SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(languageCodes[langIndex]).name);
        }

        public void PrePolicy()
        {
            // Wraps backward: from the initial -1 or from 0 it jumps to the last code, so with 4
            // codes the first call picks index 3.
            langIndex--;
            if (langIndex < 0)
                langIndex = languageCodes.Length - 1;

            SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(languageCodes[langIndex]).name);
        }

        /// <summary>
        /// Showing a language also lights the language marker and hides the name marker.
        /// </summary>
        public void SetLanguageLabel(string lang)
        {
            ResetFocus();
            policySearchFocus.SetActive(true);
            LanguageLabel.text = lang;
        }

        public void OnClickPolicySearchButton()
        {
            // -1 means no language has been picked with NextPolicy or PrePolicy yet.
            if (langIndex < 0) 
                return;

            var langSpec = GuildManager.Instance.GetSpecGuildLanguage(languageCodes[langIndex]);
            // A code with no language spec sends no request.
            if (langSpec == null)
                return;

            // The request carries the spec's country code, not the language code stored in
            // languageCodes.
            GuildManager.Instance.RequestGuildSearchByLang(langSpec.contryCode, OnCallbackGuildSearchByolicy);
        }

        private void OnCallbackGuildSearchByolicy(CodeType resultCode, GuildInfoSearchGuildList info)
        {
            // Handles results the same way as the name search: the popup opens and earlier results
            // are replaced.
            OpenGuildSearchPopup();
            SearchClear();

            for (int i = 0; i < info.aGuildInfo.Length; i++)
                _cachedSearchList.Add(info.aGuildInfo[i]);

            SetSearchResultList();
        }

        public void OnClickRankRewardButton()
        {
            RankRewardPopup.Open();
        }
    }
}
