/*
 * Tracks the current action input, its target and the results it produced. The first result added
 * becomes CurResult, and every result, the first included, is appended to ResultList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [System.Serializable()]
    public class ActionResultManager
    {
        private ActionInput _curInput;
        private IUnit _curTarget;
        private ActionResult _curResult = null;

        // 해외판 버그 오버킬 예방을 위해 기존 result 값 덮어씌우지 형태에서 list에 저장하는 형태로 변경
        private List<ActionResult> _resultList = new List<ActionResult>();

        public ActionInput CurInput {
            get { return _curInput; }
        }

        public IUnit CurTarget {
            get { return _curTarget; }
        }

        public ActionResult CurResult {
            get { return _curResult; }
        }

        public List<ActionResult> ResultList
        {
            get { return _resultList; }
        }

        public void SetInput(ActionInput input) {
            _curInput = input;
        }

        public void SetTarget(IUnit unit) {
            _curTarget = unit;
        }

        /// <summary>
        /// Adding results A and then B leaves CurResult at A and the list as [A, B]; nothing here
        /// clears either one.
        /// </summary>
        public void AddResult(ActionResult actionResult) {
            if (_curResult == null)
            {
                _curResult = actionResult;
            }
            _resultList.Add(actionResult);
        }
    }
}
