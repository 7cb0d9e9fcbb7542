/*
 * Lets the player pick heroes for an explore run on one dungeon group and then starts it on the
 * server. Awake builds sixteen hero slots under the table once. SetExploreDungeonInfoS2 stores the
 * explore and dungeon group codes, and LoadMyHeroList then fills the slots using that explore
 * code. The start button checks the inventory and the party, then sends ExploreStartS2. On
 * success, the callback closes the popup, updates the world map flag, opens the explore info popup
 * and refreshes the dungeon selection views.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    ///     탐험 파티 선택 팝업
    /// </summary>
    public class ExplorePartySelectPopupS2 : ExplorePartySelectPopup
    {
        [SerializeField]
        private SlotItemSubCharacter m_prefabSlot;

        [SerializeField]
        private UITable m_table;

        [SerializeField]
        private UILabel m_lbExplorenInfo;

        /// <summary>
        /// Fixed pool of sixteen hero slots; the Len constants in Awake and DropCharacter use the
        /// same count.
        /// </summary>
        private readonly SlotItemSubCharacter[] m_aSlot = new SlotItemSubCharacter[16];
        /// <summary>
        /// Set only by SetExploreDungeonInfoS2, then read by the slots, the start request and the
        /// label text.
        /// </summary>
        private long _exploreCode;

        public long ExploreCode
        {
            get
            {
                return _exploreCode;
            }
        }


        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.ExplorePartySelectDialogS2;

            base.Awake();

            currentPartyType = NewPartySelectPopup.ePartySelectType.eParty_Explore;

            // With no prefab, every entry of m_aSlot stays null, and every loop below skips null
            // slots.
            if (null != m_prefabSlot)
            {
                int a;
                const int Len = 16;
                for (a = 0; a < Len; a++)
                {
                    // A copy that fails to instantiate is skipped and leaves a null entry at that
                    // index.
                    GameObject go = Instantiate(m_prefabSlot.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    if (null == go)
                    {
                        continue;
                    }

                    if (null != m_table)
                    {
                        // 부모 설정
                        go.transform.parent = m_table.transform;
                    }

                    // Assigning transform.parent keeps the world scale, so the local scale is
                    // reset to one to match the table's scale.
                    go.transform.localScale = Vector3.one;

                    m_aSlot[a] = go.GetComponent<SlotItemSubCharacter>();
                }

                // The template is deactivated so that only the sixteen copies appear in the table.
                m_prefabSlot.gameObject.SetActive(false);
            }
        }


        public override void Open()
        {
            base.Open();

            if (null != m_table)
            {
                // The table stays hidden while the popup opens and is shown again in
                // OnOpenComplete.
                m_table.gameObject.SetActive(false);
            }
        }


        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();

            if (null != m_table)
            {
                m_table.gameObject.SetActive(true);
                // Reposition runs after the table is reactivated, so the layout is computed from
                // the slots that are active then.
                m_table.Reposition();
            }
        }


        public override void DropCharacter(CharacterItem characterItem)
        {
            if (characterItem == null)
            {
                return;
            }

            int a;
            const int Len = 16;
            // Matches by character Id and reactivates every matching slot, undoing a DisableSlot
            // from LoadMyHeroList.
            for (a = 0; a < Len; a++)
            {
                SlotItemSubCharacter slotChar = m_aSlot[a];
                if (null != slotChar && slotChar.CachedCharacter != null && slotChar.CachedCharacter.Id == characterItem.Id)
                {
                    slotChar.ActiveSlot();
                }
            }
        }


        public void LoadMyHeroList(List<CharacterItem> characterList)
        {
            // With SocialSortType.None, only the default ordering inside
            // SortCharacterListByDungeonStamina is applied.
            SocialSortType sortType = SocialSortType.None;

            // 기본 정렬
            characterList = SortCharacterListByDungeonStamina(characterList, sortType);


            // ① 슬롯 비우기
            int i;
            SlotItemSubCharacter pSlot = null;
            // All slots are hidden first, so slots beyond the new list length stay hidden.
            for (i = 0; i < m_aSlot.Length; i++)
            {
                pSlot = m_aSlot[i];
                if (null != pSlot)
                {
                    pSlot.gameObject.SetActive(false);
                }
            }


            // ② 순서대로 나열
            // 슬롯에 캐릭터 설정.
            int slotIndex = 0;
            foreach (CharacterItem child in characterList)
            {
                // The index advances even when a slot is null, so the n-th character always maps
                // to the n-th slot.
                pSlot = m_aSlot[slotIndex++];
                if (null != pSlot)
                {
                    // 슬롯 활성화.
                    pSlot.gameObject.SetActive(true);

                    // 캐릭터 정보 설정.
                    pSlot.owner = this;
                    // The slot receives the current _exploreCode, so SetExploreDungeonInfoS2 must
                    // run before this method to pass the right code.
                    pSlot.SetCharacterInfoS2(child, _exploreCode);
                }
            }


            // ③ 선택된 영웅은 비활성화.
            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                // For each filled party slot, only the first hero slot whose CachedCharacter
                // compares equal is disabled.
                if (null != slot && !slot.IsSlotEmpty())
                {
                    // 비활성.
                    for (i = 0; i < m_aSlot.Length; i++)
                    {
                        SlotItemSubCharacter slotChar = m_aSlot[i];
                        if (null != slotChar && slot.CachedCharacter == slotChar.CachedCharacter)
                        { // 캐릭터 기준으로 비활성화 시켜 줌.
                            slotChar.DisableSlot();
                            break;
                        }
                    }
                }
            }
        }


        public void OnClickExploreStartButton()
        {
            // 인벤토리 체크
            if (Player.Instance.IsInventoryFull())
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    string msg = GameDataString.GetString("DialogTextExploreStartErrorInventoryFull");
                    dialog.ShowDialog(msg, DialogType.OKOnly, null);
                    return;
                }
            }

            bool isAllNull = true;
            // Empty party positions appear as null entries, so the party counts as empty when
            // every entry is null or the list is empty.
            List<string> charIdList = GetPartyMemeberList();
            foreach (var v in charIdList)
            {
                if (v != null)
                {
                    isAllNull = false;
                    break;
                }
            }


            if (isAllNull == true)
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("ExploreNotSelectParty"), DialogType.OKOnly, null);
                    dialog.Title = GameDataString.GetString("DialogNotice");
                }

                return;
            }

            CorgiClient client = CorgiClient.Instance;
            // The party list is sent with its null entries, so positions match the party slots.
            client.Request(new ExploreStartS2(_exploreCode, DungeonGroupCode, charIdList, OnExploreStartCallback));
        }


        public void SetExploreDungeonInfoS2(long exploreCode, long dungeonGroupCode)
        {
            // The dungeon group code is kept for the callback, which uses it to find the world map
            // flag.
            _dungeonGroupCode = dungeonGroupCode;
            _exploreCode = exploreCode;

            SpecDungeonGroupInfo _pSpec = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);
            if (_pSpec == null)
            {
                // Falls back to the heroic dungeon table when the normal table has no group for
                // this code.
                _pSpec = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
            }

            _cachedDungeonInfo = _pSpec;


            SpecExploreInfo exploreInfo = CorgiStaticData.Instance.GetExploreInfo(_exploreCode);
            // The base Open's VIP time discount reads the cached explore time.
            _cachedExploreTime = exploreInfo != null ? exploreInfo.exploreTime : 0;
            if (exploreInfo != null && null != m_lbExplorenInfo)
            {
                // The text receives the level, the stamina cost and the computed explore time
                // divided by 60.
                m_lbExplorenInfo.text = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ExploreSelectDialog11"), exploreInfo.exploreLevel, exploreInfo.exploreStamina, CorgiLogicHelper.CalcExploreTime(exploreInfo.exploreTime) / 60);
            }
        }


        protected void OnExploreStartCallback(CorgiRequest req)
        {
            // A failed request leaves the popup open and changes nothing.
            if (!req.IsOk)
            {
                return;
            }

            this.Close();

            ExploreStartS2 exploreReq = req as ExploreStartS2;

            // The hero list is read back from the request, so the flag shows exactly the party
            // that was sent.
            List<string> charIdList = exploreReq.CharList;

            // 월드맵 플래그 처리.
            if (MonoSingleton<WorldmapBuilder>.instance != null && WorldmapBuilder.IsInit == true)
            {
                WorldmapDungeonFlag flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_dungeonGroupCode);
                if (flag != null)
                {
                    // #. 기존 탐험 정보를 리셋함.
                    flag.ResetAllExploreFlag();

                    // #. 기본 시간 설정.
                    flag.SetExploreTimeGauge(0.0f);

                    // #. 신청한 영웅 표시.
                    int i;
                    for (i = 0; i < charIdList.Count; i++)
                    {
                        // Null ids are empty party positions and get no flag icon.
                        if (charIdList[i] == null)
                        {
                            continue;
                        }

                        CharacterItem characterItem = Player.Instance.GetCharacter(charIdList[i]);
                        flag.AddExploreFlag(characterItem.CharType);
                    }
                }
            }

            // #. 탐험 정보 팝업을 표시함.
            ExploreInfoPopupS2 dialog = GamePhaseManager.Instance.GetExploreInfoDialogS2();
            if (dialog != null)
            {
                // The info popup is given the codes carried by the request rather than this
                // popup's fields.
                dialog.SetExploreInfoS2(exploreReq.ExploreCode, exploreReq.DungeonGroupCode);
                dialog.Open();
            }


            // #. 던젼 정보를 갱신 해줌.
            ExploreSelectDialog exploreDialog = GamePhaseManager.Instance.GetExploreSelectDialog();
            if (exploreDialog != null)
            {
                exploreDialog.Refresh();
            }


            // #. 월드맵의 던젼 선택창 정보를 갱신한다
            NewWorldmapSceneManager manager = GamePhaseManager.Instance.GetSceneManager() as NewWorldmapSceneManager;
            if (manager != null)
            {
                manager.UpdateDungeonGroupUI();
                manager.dugeonListPanelS2.UpdateExplore();
            }
        }
    }
}
