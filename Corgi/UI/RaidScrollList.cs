/*
 * Fills one scrolling raid list from a list of RaidInfo. At most maxSlot slot objects are created,
 * and an NGUI UIWrapContent recycles them across any number of entries. SetLoadList caches the
 * list and starts a coroutine that, one frame later, adds raids hosted by the player before all
 * others. Each AddSlotItem widens the wrap range, and OnWrapContentInitializeItem fills recycled
 * slots from _addedInfoList by their absolute real index. _processLoad marks a load in progress;
 * Clear resets it along with all the caches and slots.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class RaidScrollList : MonoBehaviour
    {
        public delegate void OnInitilizeSlotCallback(GameObject go);

        private List<SlotItemRaidBoss> _slotList = new List<SlotItemRaidBoss>();
        public RaidListPopup owner;
        public OnInitilizeSlotCallback onInitilizeSlot;
        public UIScrollView scrollview;
        public SlotItemRaidBoss baseSlot;

        /// <summary>
        /// Number of entries added so far, including those with no slot of their own; it also sets
        /// the wrap range.
        /// </summary>
        private int _addedSlotNum;


        public int maxSlot = 6;
        private UIWrapContent _wrapContent;
        /// <summary>
        /// _cachedInfoList is the list last given to SetLoadList, kept for the unchanged-data
        /// check. _addedInfoList is in display order, with the player's own raids first, and is
        /// indexed by wrap position.
        /// </summary>
        private List<RaidInfo> _cachedInfoList = new List<RaidInfo>();
        private List<RaidInfo> _addedInfoList = new List<RaidInfo>();

        private bool _processLoad;
        public bool IsProcessLoadFriends
        {
            get { return _processLoad; }
        }

        void OnDestroy()
        {
            _cachedInfoList.Clear();
        }

        void Awake()
        {
            if (baseSlot != null)
            {
                baseSlot.gameObject.SetActive(false);
            }

            _wrapContent = GetComponentInChildren<UIWrapContent>();
            if (_wrapContent != null)
            {
                _wrapContent.onInitializeItem = OnWrapContentInitializeItem;
            }
        }

        /// <summary>
        /// Creates a real slot only while fewer than maxSlot exist. After that it just records the
        /// info and extends the wrap range, leaving WrapContent to rebind existing slots through
        /// OnWrapContentInitializeItem.
        /// </summary>
        private void AddSlotItem(RaidInfo info)
        {
            _addedSlotNum++;
            _addedInfoList.Add(info);
            if (_slotList.Count < maxSlot)
            {
                GameObject go = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
                // The name is the 1-based add count, which SortAlphabetically uses to order the
                // children.
                go.name = _addedSlotNum.ToString();

                go.transform.parent = _wrapContent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

                SlotItemRaidBoss slot = go.GetComponent<SlotItemRaidBoss>();
                slot.owner = owner;
                slot.SetRaidInfo(info);
                _slotList.Add(slot);

                SetWrapMinMax(_addedSlotNum - 1, 0);

                _wrapContent.SortAlphabetically();
            }
            else
            {
                SetWrapMinMax(_addedSlotNum - 1, 0);
                _wrapContent.WrapContent();
            }

            // The reset is deferred through Invoke with a 0 delay rather than called directly.
            Invoke("ScrollviewReposition", 0.0f);            
        }

        void ScrollviewReposition()
        {
            if (scrollview != null)
            {
                scrollview.ResetPosition();
            }
        }

        /// <summary>
        /// Ignored while a load is running. When the data is unchanged it only resets the scroll;
        /// otherwise it clears, caches the new list and starts the build coroutine. The coroutine
        /// starts only if the object is active in the hierarchy.
        /// </summary>
        public void SetLoadList(List<RaidInfo> raidList)
        {
            if (_processLoad)
            {
                Debug.Log("Already Processing");
                return;
            }

            if (_cachedInfoList.Count == raidList.Count && IsSameRaidList(raidList))
            {
                //개수와 내용이 모두 같을 때만 기존 슬롯을 그대로 쓴다.
                Invoke("ScrollviewReposition", 0.0f);
                return;
            }

            Clear();
            _cachedInfoList.AddRange(raidList);

            StopCoroutine(CrtSetLoadList(raidList));
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CrtSetLoadList(raidList));
                // Setting the flag after StartCoroutine still works, because the coroutine's first
                // yield pauses it before it can clear the flag.
                _processLoad = true;
            }
        }

        /// <summary>
        /// Reads _cachedInfoList rather than its parameter, making two passes: first raids whose
        /// host is the current player, then every other raid. Null entries are skipped in both
        /// passes.
        /// </summary>
        private IEnumerator CrtSetLoadList(List<RaidInfo> raidList)
        {
            yield return 0;
            foreach (RaidInfo raid in _cachedInfoList)
            {
                if (raid != null && Singleton<Corgi.GameLogic.Player>.Instance.Id == raid.hostUserId)
                {
                    AddSlotItem(raid);
                }
            }

            foreach (RaidInfo raid in _cachedInfoList)
            {
                if (raid != null && Singleton<Corgi.GameLogic.Player>.Instance.Id != raid.hostUserId)
                {
                    AddSlotItem(raid);
                }
            }

            _processLoad = false;

            if (scrollview != null)
            {
                scrollview.ResetPosition();
            }

            yield break;
        }

        public void Clear()
        {
            _processLoad = false;
            _addedSlotNum = 0;
            _cachedInfoList.Clear();
            _addedInfoList.Clear();

            foreach( SlotItemRaidBoss slot in _slotList )
            {
                Destroy(slot.gameObject);
            }
            _slotList.Clear();
        }

        /// <summary>
        /// Compares positions with object.Equals and assumes the counts already match, which
        /// SetLoadList checks first.
        /// </summary>
        private bool IsSameRaidList(List<RaidInfo> raidList)
        {
            for (int i = 0; i < raidList.Count; i++)
            {
                if (!object.Equals(_cachedInfoList[i], raidList[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The wrap range runs from -min up to max. For example, 3 entries give min 2 and a range
        /// of -2 to 0, while a single entry would give -0, so it is forced to -1.
        /// </summary>
        private void SetWrapMinMax(int min, int max)
        {
            _wrapContent.maxIndex = max;
            _wrapContent.minIndex = min;
            _wrapContent.minIndex *= -1;

            if (min == 0)
            {
                //-0 인게 되는 경우
                _wrapContent.minIndex = -1;
            }
        }

        /// <summary>
        /// Real indices are zero or negative here, so their absolute value is the position in
        /// _addedInfoList. Positions at or past _addedSlotNum, such as the extra -1 slot, are left
        /// unchanged.
        /// </summary>
        protected void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            SlotItemRaidBoss slot = go.GetComponent<SlotItemRaidBoss>();
            int convertedRealIndex = Math.Abs(realIndex);

            if (_addedSlotNum <= convertedRealIndex)
            {
                return;
            }

            RaidInfo info = _addedInfoList[convertedRealIndex];


            slot.gameObject.SetActive(true);
            slot.owner = owner;
            slot.SetRaidInfo(info);
        }
    }
}
