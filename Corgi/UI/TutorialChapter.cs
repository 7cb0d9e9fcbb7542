/*
 * Holds the ordered steps of one tutorial chapter, numbered by the chapter value given at
 * construction. Steps are appended with AddStep and fetched by zero-based index through GetStep,
 * which returns null instead of throwing when the index is out of range. Clear calls each step's
 * own Clear before emptying the list.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
    public class TutorialChapter
    {
        private int _chapter;
        private List<TutorialStep> _tutorialStepList;

        public TutorialChapter(int chapter)
        {
            _chapter = chapter;
            _tutorialStepList = new List<TutorialStep> ();
        }

        public int Chapter {
            get {
                return _chapter;
            }
        }

        public int StepCount {
            get {
                return _tutorialStepList.Count;
            }
        }

        public List<TutorialStep> TutorialStepList {
            get {
                return _tutorialStepList;
            }
            set {
                _tutorialStepList = value;
            }
        }

        public void AddStep(TutorialStep tutorialStep)
        {
            _tutorialStepList.Add(tutorialStep);
        }

        /// <summary>
        /// Returns null for an index below zero or at or past StepCount; with three steps,
        /// GetStep(3) gives null and GetStep(2) gives the last step.
        /// </summary>
        public TutorialStep GetStep(int step)
        {

            if (step < 0) {
                return null;
            }

            if (StepCount <= step) {
                return null;
            }
            return _tutorialStepList [step];
        }

        public bool HaveStep(int step)
        {
            return !(StepCount <= step);
        }

        public void Clear()
        {
            int length = _tutorialStepList.Count;
            for (int i = 0; i < length; ++i) {

                if (_tutorialStepList [i] != null) {
                    _tutorialStepList [i].Clear();
                }
                _tutorialStepList [i] = null;
            }
            _tutorialStepList.Clear();
        }
    }
}
