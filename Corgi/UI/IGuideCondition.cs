/*
 * Guide condition contract: parsed from a type and string parameters, then tested on its own or
 * against a required condition, and checked for whether it can replace an older condition.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
    public interface IGuideCondition
    {
        GuideConditionType GuideConditionType { get; }
        string Param { get; }

        /// <summary>
        /// Parse returns a bool, so a caller can reject a parameter list that fails to parse.
        /// </summary>
        bool Parse(GuideConditionType guideConditionType, List<string> paramList);
        bool IsSatisfying();
        bool IsSatisfyingCondition(IGuideCondition necessaryCondition);
        bool CanReplace(IGuideCondition oldCondition);
    }
}
