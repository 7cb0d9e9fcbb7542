/*
 * Runs a staged aggro tutorial as one coroutine driven by _phase. At -1 it waits for Init. At 0 it
 * shows one arrow per available monster, placed at its aggro target's meter and pointing at the
 * monster. At 1 it shows the aggro info with two animators, and at 2 it resets the animators,
 * hides the info and advances the tutorial. Button clicks move the phase forward through SetPhase,
 * while phase 0 also ends by itself after three seconds.
 */
using Corgi.GameLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialAssetAggro : TutorialAsset
    {
        private int _phase = -1;
        [SerializeField] private GameObject aggroInfoGO;
        [SerializeField] private Animator aggroAnimator0;
        [SerializeField] private Animator aggroAnimator1;
        [SerializeField] public List<TutorialAssetAggroArrow> aggroArrowList = new List<TutorialAssetAggroArrow>();

        long startTimeStamp;
        long endTimeStamp;

        /// <summary>
        /// Hides the arrows and the info panel at once, so nothing shows before the coroutine
        /// places them.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            foreach (var arrow in aggroArrowList)
            {
                if (arrow != null)
                {
                    arrow.gameObject.SetActive(false);
                }
            }

            if (aggroInfoGO != null)
            {
                aggroInfoGO.SetActive(false);
            }
        }

        // Use this for initialization
        void Start()
        {
            // The coroutine starts here whether or not Init has run, and idles in its first loop
            // until Init raises the phase to 0.
            StartCoroutine("CrtTutorialAssetAggro");
        }

        public override void Init(TutorialPopupType tutorialPopupType)
        {
            // Repeat calls return early, keeping the first popup type.
            if (_init == true)
            {
                return;
            }

            base.Init(tutorialPopupType);

            SetPhase(0);
        }

        IEnumerator CrtTutorialAssetAggro()
        {
            // 1. 화살표 출력 및 클릭 대기. 화살표는 준비가 완료된 다음에 출력한다.
            while (_phase < 0)
            {
                // Logs on every frame spent waiting, so a step that never receives Init keeps
                // logging.
                Debug.LogWarning("CrtTutorialAssetAggro - _phase : " + _phase);
                yield return 0;
            }
            yield return 0;

            // AggroInfo는 클릭할때까지 출력하지 않는다. ( 어그로와 계산을 위해 EditSummary 에서 플레이 중인 씬이라..... 강제로 꺼줌 )
            if (aggroInfoGO != null)
            {
                aggroInfoGO.SetActive(false);
            }

            DungeonManager DM = Singleton<DungeonManager>.Instance;
            if (DM != null && DM.MonsterList != null)
            {
                int index = 0;
                foreach (var arrow in aggroArrowList)
                {
                    if (arrow != null)
                    {
                        // Arrows are matched to monsters by list position. An arrow beyond the
                        // monster count, or for a monster that is not available, is hidden, as is
                        // one whose Set fails. A null arrow does not use up an index.
                        Corgi.GameLogic.Monster monster = index >= DM.MonsterList.Count ? null : DM.MonsterList[index];
                        if (monster != null && monster.IsAvailable())
                        {
                            bool isActive = arrow.Set(monster);
                            arrow.gameObject.SetActive(isActive);
                        }
                        else
                        {
                            arrow.gameObject.SetActive(false);
                        }
                        ++index;
                    }
                }
            }

            // TutorialPopup을 클릭하지 않으면 다음으로 안간다. ( 혹시 모르니 3초 정도 기다림 )
            startTimeStamp = endTimeStamp = CorgiTime.GetUtcNowMillisOffset();
            while (_phase < 1)
            {
                yield return 0;

                endTimeStamp = CorgiTime.GetUtcNowMillisOffset();
                // Three seconds after the arrows appear, the phase moves to 1 even without a
                // click. The cover button can do this sooner, but only from one second on.
                if (endTimeStamp - startTimeStamp >= 3000L)
                {
                    SetPhase(1);
                }
            }
            yield return 0;

            // 2. AggroInfo 출력 및 클릭 대기
            if (aggroInfoGO != null)
            {
                aggroInfoGO.SetActive(true);
            }

            if (aggroAnimator0 != null)
            {
                aggroAnimator0.gameObject.SetActive(true);
            }
            if (aggroAnimator1 != null)
            {
                aggroAnimator1.gameObject.SetActive(true);
            }
            yield return 0;

            if (aggroAnimator0 != null)
            {
                aggroAnimator0.SetInteger("AggroState", 2);
            }
            if (aggroAnimator1 != null)
            {
                aggroAnimator1.SetInteger("AggroState", 1);
            }

            // AggroInfo가 출력됐으니 화살표는 가린다.
            foreach (var arrow in aggroArrowList)
            {
                if (arrow != null)
                {
                    arrow.gameObject.SetActive(false);
                }
            }

            // Aggro Info 알림 창을 클릭하지 않으면 다음으로 안간다.
            while (_phase < 2)
            {
                yield return 0;
            }
            yield return 0;

            // SetDone comes before the cleanup, so later button clicks can no longer change the
            // phase.
            SetDone();

            if (aggroAnimator0 != null)
            {
                aggroAnimator0.SetInteger("AggroState", 0);
            }
            if (aggroAnimator1 != null)
            {
                aggroAnimator1.SetInteger("AggroState", 0);
            }

            // The animators are disabled only after this wait, so they spend 0.25 s with
            // AggroState 0 first.
            yield return new WaitForSeconds(0.25f);

            // 비활성화 한번 시켜줌
            if (aggroInfoGO != null)
            {
                aggroInfoGO.SetActive(false);
            }
            if (aggroAnimator0 != null)
            {
                aggroAnimator0.enabled = false;
            }
            if (aggroAnimator1 != null)
            {
                aggroAnimator1.enabled = false;
            }
            // Advancing comes last, after this step's own visuals are hidden.
            NextTutorial();
        }


        void SetPhase(int phase)
        {
            // 이미 완료된 경우에는 더이상 상태 체크를 하지 않음.
            if (_done == true)
            {
                return;
            }

            // Phases only move forward; for example, at phase 1 a request for 1 or 0 is dropped.
            if (phase <= _phase)
            {
                return;
            }

            _phase = phase;
        }

        public void OnClickCoverButton()
        {
            endTimeStamp = CorgiTime.GetUtcNowMillisOffset();
            // The cover click counts only in phase 0 and only from one second after the arrows
            // appeared, so an immediate tap is ignored.
            if (_phase == 0 && endTimeStamp - startTimeStamp >= 1000L)
            {
                SetPhase(1);
            }
        }

        public void OnClickOkButton()
        {
            // OK counts only once the info is showing, in phase 1.
            if (_phase == 1)
            {
                SetPhase(2);
            }
        }
    }
}
