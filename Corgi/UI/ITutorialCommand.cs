/*
 * Describes one tutorial step, identified by code, chapter and step and loaded by code, carrying a
 * list of tutorial conditions. Execute and Rollback both take the popup type, and Clear resets the
 * command.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
    public interface ITutorialCommand
    {
        TutorialCommandType CommandType { get; }
        TutorialSceneType SceneType { get; }
        List<ITutorialCondition> ConditionList { get; }

        long Code { get; }
        int Chapter { get; }
        int Step { get; }

        string Name { get; }
        int StartChapter { get; }
        bool ShowSkipButton { get; }

        bool Load(long code);

        void Execute(TutorialPopupType popupType);
        void Rollback(TutorialPopupType popupType);
        void Clear();
    }
}
