using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public partial class ContinuousSortingManager
    {
        /// <summary>
        /// Appends a comparer; the order of the calls is the priority order of the chain.
        /// </summary>
        private void AddComparerList(System.Comparison<SkillInst> comparer)
        {
            if (_comparerList == null || comparer == null)
            {
                return;
            }
            _comparerList.Add(comparer);
        }
    }
}
