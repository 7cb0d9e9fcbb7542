/*
 * Carries event data through the IEventParam interface, which every class here implements via an
 * Output property that may be null. EventParamNone is a shared singleton without data.
 * EventParamUnit carries a unit and no output. EventParamAction builds a SkillOutputAction from
 * its action and input at construction. EventParamSkillOutput wraps an existing output and adds
 * typed views of it.
 */
using UnityEngine;

using Corgi;
using Corgi.GameLogic;
using System;

namespace Corgi.GameLogic
{
        [Serializable]
    public class EventParamNone : IEventParam
    {
        /// <summary>
        /// The constructor is private, so _default is the only instance, and Instance always
        /// returns that same object.
        /// </summary>
        private EventParamNone() { }

        private static EventParamNone _default = new EventParamNone();

        public ISkillOutput Output
        {
            get { return null; }
        }

        public static EventParamNone Instance
        {
            get { return _default; }
        }
    }

    [Serializable]
    public class EventParamUnit : IEventParam
    {
        /// <summary>
        /// Stored as given, with no null check.
        /// </summary>
        private IUnit _unit;

        public EventParamUnit( IUnit unit )
        {
            _unit = unit;
        }

        /// <summary>
        /// Unit
        /// </summary>
        public IUnit Unit
        {
            get { return _unit; }
        }

        public ISkillOutput Output
        {
            get { return null; }
        }
    }

        [Serializable]
    public class EventParamAction : IEventParam
    {
        private IAction _action;
        private ISkillOutput _output;

        public EventParamAction( IAction action, ActionInput input )
        {
            _action = action;
            // Built once here, so every Output read returns the same SkillOutputAction.
            _output = new SkillOutputAction( action, input );
        }

        /// <summary>
        /// Action
        /// </summary>
        public IAction Action { get { return _action; } }

        public ISkillOutput Output
        {
            get { return _output; }
        }
    }
    
    [Serializable]
    public class EventParamSkillOutput : IEventParam
    {
        private ISkillOutput _output;

        public EventParamSkillOutput( ISkillOutput output )
        {
            _output = output;
        }

        public ISkillOutput Output
        {
            get { return _output; }
        }

        /// <summary>
        /// Null when the wrapped output is not a SkillOutputActive.
        /// </summary>
        public SkillOutputActive OutputActive
        {
            get { return _output as SkillOutputActive; }
        }

        /// <summary>
        /// A separate cast from OutputActive. It is null unless the wrapped output is a SkillInst.
        /// </summary>
        public SkillInst SkillInst
        {
            get { return _output as SkillInst; }
        }
    }

}
