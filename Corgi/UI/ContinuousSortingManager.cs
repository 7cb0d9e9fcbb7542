/*
 * Sorts SkillInst lists with a chain of comparers. A list fixes their order and a dictionary maps
 * each comparer to the one after it, so a tie in one comparer is settled by the next. Sort
 * rebuilds both before every sort and starts from the first comparer in the list. The resulting
 * order is higher VisiblePriority first, then debuffs before other types, then shorter Duration,
 * then lower Code, with null entries placed last.
 */
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public partial class ContinuousSortingManager : Singleton<ContinuousSortingManager>
    {
        private List<System.Comparison<SkillInst>> _comparerList = new List<System.Comparison<SkillInst>>();
        private Dictionary<System.Comparison<SkillInst>, System.Comparison<SkillInst>> _comparerOrderMapDict = new Dictionary<System.Comparison<SkillInst>, System.Comparison<SkillInst>>();

        public void Sort(List<SkillInst> skillInstList)
        {
            SetComparerList();
            SetcComparerOrderMapDict();
            if (_comparerList != null && _comparerList.Count > 0)
            {
                var comparer = _comparerList[0];
                // Only the head comparer is passed to Sort. The others run through NextComparison
                // when it reports a tie.
                skillInstList.Sort(comparer);
            }
        }

        private bool SetcComparerOrderMapDict()
        {
            if (_comparerList == null || _comparerOrderMapDict == null)
            {
                return false;
            }
            _comparerOrderMapDict.Clear();
            // Each comparer maps to its successor, and the last one, ComparerFinal, gets no entry,
            // so the four comparers yield three entries.
            for (int i = 0; i < _comparerList.Count - 1; i++)
            {
                var currentComparer = _comparerList[i];
                var nextComparer = _comparerList[i + 1];
                // Lookups work because delegates made from the same method on the same instance
                // compare equal, even though each use of the method name creates a new delegate.
                if (!_comparerOrderMapDict.ContainsKey(currentComparer))
                {
                    _comparerOrderMapDict.Add(currentComparer, nextComparer);
                }
            }
            return true;
        }

        void SetComparerList()
        {
            ClearComparerList();

            AddComparerList(ComparerVisiblePriority);
            AddComparerList(ComparerBenefitType);
            AddComparerList(ComparerDuration);
            AddComparerList(ComparerFinal);
        }

        int ComparerVisiblePriority(SkillInst a, SkillInst b)
        {
            if (a == null)
            {
                return 1;
            }
            else if (b == null)
            {
                return -1;
            }
            // Higher priority sorts earlier: a with priority 3 against b with priority 1 returns
            // -1, which puts a first.
            if (a.VisiblePriority > b.VisiblePriority)
            {
                return -1;
            }
            else if (a.VisiblePriority < b.VisiblePriority)
            {
                return 1;
            }
            return NextComparison(ComparerVisiblePriority, a, b);
        }

        int ComparerBenefitType(SkillInst a, SkillInst b)
        {
            if (a == null)
            {
                return 1;
            }
            else if (b == null)
            {
                return -1;
            }
            // When exactly one side is a Debuff, that side comes first. Two debuffs or two
            // non-debuffs fall through to the duration comparer.
            if (a.BenefitType == SkillContinuousType.Debuff && b.BenefitType != SkillContinuousType.Debuff)
            {
                return -1;
            }
            else if(a.BenefitType != SkillContinuousType.Debuff && b.BenefitType == SkillContinuousType.Debuff)
            {
                return 1;
            }
            return NextComparison(ComparerBenefitType, a, b);
        }

        int ComparerDuration(SkillInst a, SkillInst b)
        {
            if (a == null)
            {
                return 1;
            }
            else if (b == null)
            {
                return -1;
            }
            if (a.Duration < b.Duration)
            {
                return -1;
            }
            else if (a.Duration > b.Duration)
            {
                return 1;
            }
            return NextComparison(ComparerDuration, a, b);
        }

        int ComparerFinal(SkillInst a, SkillInst b)
        {
            if (a == null)
            {
                return 1;
            }
            else if (b == null)
            {
                return -1;
            }
            if (a.Code < b.Code)
            {
                return -1;
            }
            else if (a.Code > b.Code)
            {
                return 1;
            }
            // Equal Code ends the chain with 0, and List.Sort is not stable, so those two items
            // have no guaranteed order.
            return 0;
        }

        private int NextComparison(System.Comparison<SkillInst> comparer, SkillInst a, SkillInst b)
        {
            System.Comparison<SkillInst> nextComparer = GetNexComparer(comparer);
            // If a comparer has no successor in the map, ComparerFinal decides instead.
            return (nextComparer != null) ? nextComparer(a, b) : ComparerFinal(a, b);
        }

        private void ClearComparerList()
        {
            if (_comparerList == null)
            {
                return;
            }
            _comparerList.Clear();
        }

        private System.Comparison<SkillInst> GetNexComparer(System.Comparison<SkillInst> comparer)
        {
            if (_comparerOrderMapDict == null)
            {
                return null;
            }
            if (_comparerOrderMapDict.ContainsKey(comparer))
            {
                return _comparerOrderMapDict[comparer];
            }
            return null;
        }
    }
}
