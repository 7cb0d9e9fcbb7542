/*
 * Tutorial condition contract: parsed from a type and string parameters, then asked whether it is
 * currently satisfied.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
    public interface ITutorialCondition
    {
        TutorialConditionType TutorialConditionType { get; }
        string Param { get; }

        bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList);
        bool IsSatisfying();
    }
}
