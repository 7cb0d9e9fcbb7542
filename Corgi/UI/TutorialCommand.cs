/*
 * Wraps one tutorial step loaded from static spec data and exposes its fields together with the
 * conditions built from it. Load looks the code up in the regular tutorial sheet, falls back to
 * the instant tutorial sheet, and then turns each parameter row into an ITutorialCondition through
 * TutorialConditionFactory. Execute and Rollback are empty virtual hooks for subclasses. Clear
 * empties the condition list that Load appends to.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class TutorialCommand : GameObject<SpecTutorialInfo>, ITutorialCommand
    {
        private List<ITutorialCondition> _tutorialConditionList = new List<ITutorialCondition>();

        public TutorialCommandType CommandType { get { return _spec.commandType; } }
        public TutorialSceneType SceneType { get { return _spec.sceneType; } }
        public List<ITutorialCondition> ConditionList { get { return _tutorialConditionList; } }
        public long Code { get { return _spec.code; } }
        public int Chapter { get { return _spec.chapter; } }
        public int Step { get { return _spec.step; } }
        public string Name { get { return _spec.name; } }
        public int StartChapter { get { return _spec.startChapterWhenInterrupted; } }
        public bool ShowSkipButton { get { return _spec.showSkipButton; } }

        // 튜토리얼 Command
        public virtual void Execute(TutorialPopupType popupType) { }
        public virtual void Rollback(TutorialPopupType popupType) { }
        public virtual void Clear() { _tutorialConditionList.Clear(); }

        public override bool InitState() { return true; }

        public override bool Load(long code)
        {
            _spec = Singleton<CorgiStaticData>.Instance.GetData<SpecTutorialInfo>(CorgiSheet.TUTORIAL_INFO, code);
            if (null == _spec)
            {
                _spec = Singleton<CorgiStaticData>.Instance.GetData<SpecTutorialInfo>(CorgiSheet.INSTANT_TUTORIAL_INFO, code);
                if (null == _spec)
                {
                    // Load fails only when the code is missing from both sheets; a bad condition
                    // row below still lets it return true.
                    Debug.LogError("An invalid tutorialInfo spec : " + code);
                    return false;
                }
            }

            if (null != _spec.tutorialConditionParamList && _spec.tutorialConditionParamList.Count > 0)
            {
                for (int i = 0 ; i < _spec.tutorialConditionParamList.Count ; i++)
                {
                    List<string> oneTutorialConditionParam = _spec.tutorialConditionParamList[i];
                    if (null == oneTutorialConditionParam)
                    {
                        continue;
                    }

                    // Each row holds the condition type name first and its arguments after it. For
                    // example, {type, "1001"} passes {"1001"} to the factory, and a one-entry row
                    // passes an empty list.
                    int cnt = oneTutorialConditionParam.Count;
                    if(cnt > 0)
                    {
                        TutorialConditionType tutorialConditionType = (TutorialConditionType)CorgiSpecHelper.ParseEnum(typeof(TutorialConditionType), oneTutorialConditionParam[0]);
                        ITutorialCondition tutorialCondition = TutorialConditionFactory.Create(tutorialConditionType, 
                                                                                               oneTutorialConditionParam.GetRange(1, cnt-1));
                        // A condition the factory cannot build is logged and dropped, which leaves
                        // the step with fewer conditions.
                        if(null == tutorialCondition)
                        {
                            Debug.LogError("Failed to add a tutorial condition : " + Chapter + " / " + Code + " / " + tutorialConditionType);
                        }
                        else
                        {
                            _tutorialConditionList.Add(tutorialCondition);
                        }
                    }
                }
            }
            
            return true;
        }
    }
}
