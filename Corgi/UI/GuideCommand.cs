/*
 * Builds one guide entry from a GUIDE_INFO sheet row. Load fetches the row and turns its event
 * parameter list into one IGuideEvent and each condition parameter list into an IGuideCondition.
 * In each list the first string names the enum value and the rest go to the factory as arguments.
 * The remaining getters pass spec fields straight through, and IsSatisfying checks the built
 * conditions, so it only reflects the row after a successful Load.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class GuideCommand : GameObject<SpecGuideInfo>
    {
        protected IGuideEvent _guideEvent;
        protected GuideCommandType _guideCommand;
        protected List<IGuideCondition> _guideConditionList = new List<IGuideCondition>();

        public GuideSceneType GuideSceneType
        {
            get { return _spec.GuideSceneType; }
        }

        public List<IGuideCondition> GuideConditionList
        {
            get { return _guideConditionList; }
        }

        public IGuideEvent GuideEvent
        {
            get { return _guideEvent; }
        }

        public GuideCommandType GuideCommandType
        {
            get { return _spec.GuideCommandType; }
        }

        public string Message
        {
            get { return _spec.Message; }
        }

        public bool Repeat
        {
            get { return _spec.Repeat; }
        }

        public long StageCode
        {
            get { return _spec.StageCode; }
        }

        public bool IsStory
        {
            get { return _spec.IsStoryGuide; }
        }

        /// <summary>
        /// Load fails when the row is missing, when no event is built (including a null or empty
        /// event list), or when any non-empty condition list fails to build. On a condition
        /// failure, conditions already added stay in the list. Null or empty condition lists are
        /// skipped, so a guide may end up with zero conditions.
        /// </summary>
        public override bool Load(long code)
        {
            _spec = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUIDE_INFO, code) as SpecGuideInfo;
            if (_spec == null)
            {
                return false;
            }

            if (_spec.guideEventParams != null && _spec.guideEventParams.Count > 0)
            {
                GuideEventType type = (GuideEventType)CorgiSpecHelper.ParseEnum(typeof(GuideEventType), _spec.guideEventParams[0]);
                // GetRange(1, Count - 1) drops the leading type name: a list of [type, a, b] gives
                // [a, b], and a one-element list gives an empty list.
                List<string>   parms = _spec.guideEventParams.GetRange(1, _spec.guideEventParams.Count - 1);

                _guideEvent = GuideEventFactory.Create(type, parms);
            }

            if (_guideEvent == null)
            {
                return false;
            }

            if (_spec.guideConditionParamsList != null && _spec.guideConditionParamsList.Count > 0)
            {
                for (int k = 0; k < _spec.guideConditionParamsList.Count; k++)
                {
                    List<string> conditionParams = _spec.guideConditionParamsList[k];
                    if (conditionParams != null && conditionParams.Count > 0)
                    {
                        GuideConditionType type = (GuideConditionType)CorgiSpecHelper.ParseEnum(typeof(GuideConditionType), conditionParams[0]);
                        List<string>       parms = conditionParams.GetRange(1, conditionParams.Count - 1);

                        IGuideCondition condition = GuideConditionFactory.Create(type, parms);
                        if (condition == null)
                        {
                            return false;
                        }

                        _guideConditionList.Add(condition);
                    }
                }
            }

            return true;
        }

        public override bool InitState()
        {
            return true;
        }

        /// <summary>
        /// This is a logical AND over the conditions. It is true for an empty list, null entries
        /// are skipped, and the first unsatisfied condition ends the scan.
        /// </summary>
        public virtual bool IsSatisfying()
        {
            foreach (IGuideCondition condition in _guideConditionList)
            {
                if (condition != null && !condition.IsSatisfying())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
