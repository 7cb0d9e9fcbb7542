/*
 * Keeps every status effect added to a unit and shows them one page at a time through the base
 * list's slots. Each SetContinous call stores the entry and also fills a base slot. SetAlignment
 * stacks the filled slots vertically until a height or line cap is hit, hides the rest, and
 * records which entries that page covered. SetNextPage refills slots starting from the entry after
 * the last one shown, while SetPrevPage replays a recorded page range. Both paging methods end by
 * calling SetAlignment, which is what moves _lastShowIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 战斗角色详情中 角色队列你所属状态列表
    /// 支持角色状态分页
    /// </summary>
    public class UnitInfoDialogContinousList : ContinousList
    {

        /// <summary>
        /// Holds all entries in the order they were added. Page ranges refer to positions in this
        /// list, not to the index passed by the caller.
        /// </summary>
        private List<UnitContinousInfo> _unitContinousInfoList = new List<UnitContinousInfo>();
        /// <summary>
        /// A snapshot of one SetContinous call, so that an entry can be redrawn later through the
        /// base class.
        /// </summary>
        protected struct UnitContinousInfo
        {
            public UnitContinousInfo(int index, string iconName, SkillContinuousType continousType, int duration, int stackCount, bool canDispel, string desc)
            {
                this.index = index;
                this.iconName = iconName;
                this.continousType = continousType;
                this.duration = duration;
                this.stackCount = stackCount;
                this.canDispel = canDispel;
                this.desc = desc;
            }

            public int index {
                get;
                private set;
            }
            public string iconName {
                get;
                private set;
            }
            public SkillContinuousType continousType {
                get;
                private set;
            }
            public int duration {
                get;
                private set;
            }
            public int stackCount {
                get;
                private set;
            }
            public bool canDispel {
                get;
                private set;
            }
            public string desc {
                get;
                private set;
            }

        }
        /// <summary>
        /// Total height and line count of the current page, recomputed by each SetAlignment call.
        /// GetHeight returns the height.
        /// </summary>
        private float _height = 0;
        private int _line = 0;

        public override int TotalCount { get { return _unitContinousInfoList == null ? 0 : _unitContinousInfoList.Count; } }
        private int _currentPage = 0;
        private List<PageInfo> _pageInfoList = new List<PageInfo>();

        /// <summary>
        /// List position of the last entry shown. HasNextPage and SetNextPage continue from the
        /// entry after it.
        /// </summary>
        private int _lastShowIndex = 0;

        /// <summary>
        /// Inclusive range of list positions shown on one page, stored at that page's number in
        /// _pageInfoList.
        /// </summary>
        protected struct PageInfo
        {
            public PageInfo(int from, int to)
            {
                this.from = from;
                this.to = to;
            }

            public int from {
                get;
                private set;
            }

            public int to {
                get;
                private set;
            }
        }

        /// <summary>
        /// Page caps. The height cap applies only when positive, so it is off at -1. A page stops
        /// once it reaches 10 lines.
        /// </summary>
        private int _maxHeight = -1;
        private int _maxLine = 10;

        private void OnDestroy()
        {
            _unitContinousInfoList.Clear();
            _pageInfoList.Clear();
        }

        public override void Clear()
        {
            // Resets paging so the next fill starts at page 0 with no recorded ranges.
            _currentPage = 0;
            _lastShowIndex = 0;

            _unitContinousInfoList.Clear();
            _pageInfoList.Clear();

            base.Clear();
        }

        public override void SetContinous(int index, string iconName, SkillContinuousType continousType, int duration, int stackCount, bool canDispel, string desc = null)
        {
            if (!_initialzied)
            {
                Init();
            }

            UnitContinousInfo info = new UnitContinousInfo(index, iconName, continousType, duration, stackCount, canDispel, desc);
            _unitContinousInfoList.Add(info);
            // Also fills the base slot at the caller's index, so entries appear as they are added.
            base.SetContinous(index, iconName, continousType, duration, stackCount, canDispel, desc);
        }

        public override bool HasMultiPage()
        {
            if (_currentPage > 0 || HasNextPage())
                return true;


            return false;
        }
        public override bool HasPrevPage()
        {
            return _currentPage > 0 ? true : false;
        }
        public override bool HasNextPage()
        {
            // True when entries remain after _lastShowIndex. For example, with 12 entries and
            // position 7 last shown, 4 remain.
            return TotalCount - (_lastShowIndex + 1) > 0 ? true : false;
        }
        public override int SetPrevPage()
        {
            if (HasPrevPage())
            {
                _currentPage = Mathf.Max(_currentPage - 1, 0);
                // A page with no recorded range cannot be rebuilt, so 0 slots are reported as
                // filled.
                if (_pageInfoList.Count <= _currentPage)
                    return 0;//failed

                PageInfo pageInfo = _pageInfoList[_currentPage];
                int index = 0;
                // Replays the stored range into slots starting at 0. For example, range 0..4
                // refills slots 0 to 4 and returns 5.
                for (int i = pageInfo.from; i <= pageInfo.to; i++)
                {
                    UnitContinousInfo info = _unitContinousInfoList[i];
                    base.SetContinous(index, info.iconName, info.continousType, info.duration, info.stackCount, info.canDispel, info.desc);
                    index++;
                }
                // Re-running the layout moves _lastShowIndex back to the end of this page.
                SetAlignment(pageInfo.from, index);

                return index;
            }
            else
            {
                return 0;
            }
        }
        public override int SetNextPage()
        {
            //在保证剩余数量大于0
            if (HasNextPage())
            {
                _currentPage = _currentPage + 1;
                int index = 0;
                // Fills slots with every remaining entry; SetAlignment then trims the page to what
                // fits.
                for (int i = _lastShowIndex + 1; i < TotalCount; i++)
                {
                    UnitContinousInfo info = _unitContinousInfoList[i];
                    base.SetContinous(index, info.iconName, info.continousType, info.duration, info.stackCount, info.canDispel, info.desc);
                    index++;

                }
                // The new page's range starts at the entry after the previous page's last one.
                SetAlignment(_lastShowIndex + 1, index);
                return index;
            }
            else
            {
                return 0;
            }
        }

        public override float GetHeight()
        {
            return _height;
        }

        private void SetPageInfo(int pageIndex, int from, int to)
        {
            Debug.LogWarning("SetPageInfo : " + pageIndex + " / " + from + " ~ " + to);
            // Updated on every call, so the next page starts after the most recent layout.
            _lastShowIndex = to;
            // Ranges are only appended, so a revisited page keeps its first range. Page N lands at
            // position N only when pages are recorded in order.
            if (_pageInfoList.Count <= pageIndex)
            {
                PageInfo pageInfo = new PageInfo(from, to);
                _pageInfoList.Add(pageInfo);
            }
        }

        public override void SetAlignment(int startIndex, int count)
        {
            _line = 0;
            _height = 0;
            int showcount = 0;
            for (int i = 0; i < count; i++)
            {
                UILabel label = GetContinousDesc(i);
                ContinousIcon icon = GetContinousIcon(i);
                // Slots are walked from 0, and a missing icon or label ends the page.
                if (icon == null || label == null)
                    break;
                else
                {
                    float pre_y = icon.transform.localPosition.y;
                    float div_h = 0;
                    // Row height depends on label height in font sizes. Under two font sizes gives
                    // a fixed 40 and one line (e.g. fontSize 20, height 30). Under three adds 8
                    // padding and counts two lines; anything taller counts three.
                    if (label.height < label.fontSize * 2)
                    {
                        div_h = 40;
                        _line += 1;
                    }
                    else if (label.height < label.fontSize * 3)
                    {
                        div_h = label.height + 8;
                        _line += 2;
                    }
                    else
                    {
                        div_h = label.height + 8;
                        _line += 3;
                    }
                    _height += div_h;
                    showcount += 1;
                    // The row that crosses a cap still counts as shown before layout stops. For
                    // example, four three-line rows reach 12 lines at the fourth, so four rows are
                    // shown.
                    if (_maxHeight > 0 && _height >= _maxHeight
                        || _line >= _maxLine)
                    {
                        break;
                    }
                    else
                    {
                        //设置下一个icon的位置
                        ContinousIcon nextIcon = GetContinousIcon(i + 1);
                        if (nextIcon != null)
                        {
                            // Places the next icon directly below this one, offset by this row's
                            // height.
                            nextIcon.transform.SetLocalPositionY(pre_y - div_h);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // Hides slots past those laid out, including filled slots that did not fit under the
            // caps.
            HideContinousFrom(showcount);

            // Records the page as startIndex through startIndex+showcount-1. With showcount 0, the
            // end falls one before the start.
            SetPageInfo(_currentPage, startIndex, startIndex + showcount - 1);
        }

    }
}
