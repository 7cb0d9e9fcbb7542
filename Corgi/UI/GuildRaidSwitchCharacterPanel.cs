/*
 * Runs the in-combat guild raid switch that swaps a sub character into a main position. The switch
 * button expands the panel; the player picks a main position (step 0 to 1), then a sub character
 * (1 to 2), then confirms. Confirming calls CombatSceneManager and marks that sub as used.
 * stepIndex tracks progress and activates the matching StepArray object. IsCoroutine blocks clicks
 * while the expand or collapse animation plays. The switch button is disabled once every set sub
 * character has been used.
 */
using UnityEngine;
using System.Collections;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class GuildRaidSwitchCharacterPanel : MonoBehaviour
    {
        public GameObject CoverBG;
        public GameObject CharacterCircle;
        public GameObject ButtonBG;
        public GameObject ButtonSprite;
        public GameObject[] CharacterArrows;
        public UISprite[] ArrowSprite;
        public GameObject[] StepArray;
        public GameObject SwitchButton;
        public UIButton switchButtonCom;
        public SwitchCharacterContents[] switchCharacterArray;
        public SwitchMainCharacter[] switchMainCharacterArray;

        private bool IsOpen = false;
        public int stepIndex = 0;

        private Vector3 OriScale = new Vector3(1, 1, 0);
        private Vector3 CircleSmallScale = new Vector3(0.8f, 0.8f, 0);
        private Vector3 MarkSmallScale = new Vector3(0.85f, 0.85f, 0);

        /// <summary>
        /// Used both as the tween duration and as the coroutine wait, so the follow-up changes
        /// happen when the tween ends.
        /// </summary>
        private float ExpandTime = 0.5f;
        /// <summary>
        /// True while ExpandButton or ReduceButton is running; click handlers return early while it
        /// is set.
        /// </summary>
        private bool IsCoroutine = false;

        private int _selectedMainIdex;
        private int _selectedSubIndex;

        string ARROW_WHITE = "tuto_arrow";
        string ARROW_YELLOW = "tuto_arrow_yellow";

        // Use this for initialization
        public void Init()
        {
            // Binds sub characters to switchCharacterArray by index, so the array must be at least
            // as long as SubCharList. A sub already in the active CharList, or already used in
            // this raid, is marked used.
            for (int i = 0; i < Singleton<DungeonManager>.Instance.SubCharList.Count; i++)
            {
                var ch = Singleton<DungeonManager>.Instance.SubCharList[i];
                switchCharacterArray[i].SetCharacter(ch, this, i);
                if (Singleton<DungeonManager>.Instance.CharList.Contains(ch) || ch.IsUsedSwitchGuildRaid)
                {
                    switchCharacterArray[i].UseCharacter();
                }
            }
            // Collapses the panel (OnClickCancle does nothing if an animation is running) and
            // hides the switch button until StartUI shows it.
            OnClickCancle();
            SwitchButton.SetActive(false);
        }

        public void StartUI(bool isRaid)
        {
            SwitchButton.SetActive(isRaid);
        }

        /// <summary>
        /// CheckAllUse overrides the requested state, so the button stays disabled once all set
        /// subs are used.
        /// </summary>
        public void EnableSwitchButton(bool isEnable)
        {
            switchButtonCom.isEnabled = isEnable;
            if (CheckAllUse())
            {
                switchButtonCom.isEnabled = false;
            }
        }

        /// <summary>
        /// Returns every arrow to its tween start and turns it white, then plays and highlights
        /// only the chosen arrow in yellow.
        /// </summary>
        private void ArrowMove(int index)
        {
            for (int i = 0; i < CharacterArrows.Length; i++)
            {
                CharacterArrows[i].transform.localPosition = CharacterArrows[i].GetComponent<TweenPosition>().from;
                CharacterArrows[i].GetComponent<TweenPosition>().enabled = false;
                ArrowSprite[i].spriteName = ARROW_WHITE;

                if (index == i)
                {
                    CharacterArrows[index].GetComponent<TweenPosition>().PlayForward();
                    CharacterArrows[i].GetComponent<TweenPosition>().enabled = true;
                    ArrowSprite[i].spriteName = ARROW_YELLOW;

                }
            }
        }

        //단계 시작
        void StartStep()
        {
            // Only activates the current step object. Earlier step objects stay visible until
            // CompleteReset or ResetAll hides them.
            if (stepIndex >= StepArray.Length) return;
            StepArray[stepIndex].SetActive(true);

        }

        //스위치 시작 버튼
        public void OnClickSwitchButton()
        {
            // Ignores clicks during an animation or outside the PlayerAction state. A click while
            // the panel is open collapses it instead.
            if (IsCoroutine) return;
            if (Singleton<DungeonManager>.Instance.State != DungeonState.PlayerAction) return;
            if (IsOpen)
            {
                OnClickCancle();
                return;
            }
            StartStep();
            StartCoroutine(ExpandButton());

            FirstStep();
        }

        // 단계별 함수
        public void FirstStep()
        {
            // Shows an arrow and a main choice for every index except the current unit's
            // UnitIndex. switchMainCharacterArray must be at least as long as CharacterArrows.
            for (int i = 0; i < CharacterArrows.Length; i++)
            {
                if (i == Singleton<DungeonManager>.Instance.GetCurUnit().UnitIndex) continue;

                CharacterArrows[i].SetActive(true);
                switchMainCharacterArray[i].gameObject.SetActive(true);
                switchMainCharacterArray[i].Init(this, i);

            }
        }
        public void SelectMainCharacter(int index)
        {
            // Ignored only at step 2. At step 0 a pick advances to step 1; at other steps it only
            // moves the selection.
            if (stepIndex == 2)
                return;

            for (int i = 0; i < switchMainCharacterArray.Length; i++)
            {
                switchMainCharacterArray[i].ReleaseSelect();
                if (index == i)
                {
                    switchMainCharacterArray[i].SelectSprite.SetActive(true);
                    _selectedMainIdex = index;
                }
            }
            ArrowMove(index);
            if (stepIndex >= 1)
                return;

            stepIndex++;
            StartStep();
        }

        public void SelectSubCharacter(int index)
        {
            // Ignored at steps 0 and 3. At step 1 a pick advances to 2; at step 2 it only changes
            // the choice. Unset entries are skipped.
            if (stepIndex == 3 || stepIndex == 0)
                return;

            for (int i = 0; i < switchCharacterArray.Length; i++)
            {
                if (!switchCharacterArray[i].IsSet) continue;
                switchCharacterArray[i].ReleaseSelect();
                if (index == i)
                {
                    switchCharacterArray[i].Select(true);
                    _selectedSubIndex = index;
                }
            }

            if (stepIndex == 2)
                return;

            stepIndex++;
            StartStep();

        }
        public void OnClickSwitchComplete()
        {
			CombatSceneManager scene = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
			if (scene != null) {
				scene.GuildRaidSwitchCharacter (_selectedMainIdex, Singleton<DungeonManager>.Instance.SubCharList [_selectedSubIndex]);
			}
			// The sub is marked used right after the swap, so CheckAllUse below already counts it.
			switchCharacterArray[_selectedSubIndex].UseCharacter();

            StartCoroutine(OnCrtPlaySoundSwitchCharacter());
            
            if (CheckAllUse())
            {
                OnClickCancle();
                return;
            }
            // CompleteReset leaves stepIndex alone, so it moves from 2 to 3. At step 3 further sub
            // picks are ignored until OnClickContinue resets to 0.
            CompleteReset();
            stepIndex++;
            StartStep();
        }

        private IEnumerator OnCrtPlaySoundSwitchCharacter()
        {
            // Reads _selectedSubIndex. StartCoroutine runs the body up to its first yield at once,
            // so the voice and sound play during the click.
            Corgi.GameLogic.Character ch = Singleton<DungeonManager>.Instance.SubCharList[_selectedSubIndex];
            if (ch != null)
            {
                SoundHelper.PlayCharacterVoice(ch.ModelName, CharacterVoiceType.CHARACTER_VOICE_REVIVE);
            }

            SoundHelper.PlayUISound("sound_ui_character_levelup");

            yield return 0;
        }

        /// <summary>
        /// Returns to step 0 and shows the main choices again without collapsing the panel.
        /// </summary>
        public void OnClickContinue()
        {
            ResetAll();
            StartStep();
            FirstStep();

        }

        /// <summary>
        /// Only set entries count, so the result is true when no entry is set.
        /// </summary>
        bool CheckAllUse()
        {
            bool isUse = true;
            for (int i = 0; i < switchCharacterArray.Length; i++)
            {
                if (!switchCharacterArray[i].IsSet) continue;

                if (!switchCharacterArray[i].Use)
                {
                    isUse = false;
                }
            }
            return isUse;
        }

        void CompleteReset()
        {
            for (int i = 0; i < StepArray.Length; i++)
            {
                StepArray[i].SetActive(false);
            }

            for (int i = 0; i < switchCharacterArray.Length; i++)
            {
                if (!switchCharacterArray[i].IsSet) continue;

                switchCharacterArray[i].ReleaseSelect();
            }


            for (int i = 0; i < CharacterArrows.Length; i++)
            {
                CharacterArrows[i].SetActive(false);
                switchMainCharacterArray[i].Reset();
                switchMainCharacterArray[i].gameObject.SetActive(false);
                CharacterArrows[i].transform.localPosition = CharacterArrows[i].GetComponent<TweenPosition>().from;
                CharacterArrows[i].GetComponent<TweenPosition>().enabled = false;
                ArrowSprite[i].spriteName = ARROW_WHITE;

            }
        }

        /// <summary>
        /// Same visual reset as CompleteReset, plus returning stepIndex to 0.
        /// </summary>
        void ResetAll()
        {
            stepIndex = 0;
            for (int i = 0; i < CharacterArrows.Length; i++)
            {
                CharacterArrows[i].SetActive(false);
                switchMainCharacterArray[i].Reset();
                switchMainCharacterArray[i].gameObject.SetActive(false);
                CharacterArrows[i].transform.localPosition = CharacterArrows[i].GetComponent<TweenPosition>().from;
                CharacterArrows[i].GetComponent<TweenPosition>().enabled = false;
                ArrowSprite[i].spriteName = ARROW_WHITE;

            }


            for (int i = 0; i < StepArray.Length; i++)
            {
                StepArray[i].SetActive(false);
            }

            for (int i = 0; i < switchCharacterArray.Length; i++)
            {
                if (!switchCharacterArray[i].IsSet) continue;
                switchCharacterArray[i].ReleaseSelect();
            }
        }

        //취소 버튼
        public void OnClickCancle()
        {
            // Skipped while an animation is running, so the panel cannot start collapsing while it
            // is mid-expand.
            if (IsCoroutine) return;
            ResetAll();
            StartCoroutine(ReduceButton());

            if (CheckAllUse())
            {
                switchButtonCom.isEnabled = false;
            }


        }

        IEnumerator ExpandButton()
        {
            IsCoroutine = true;
            // IsOpen is set at once, but CharacterCircle appears only after the tween finishes.
            IsOpen = true;
            CoverBG.SetActive(true);
            TweenScale.Begin(ButtonBG, ExpandTime, OriScale);
            TweenScale.Begin(ButtonSprite, ExpandTime, OriScale);
            yield return new WaitForSeconds(ExpandTime);
            CharacterCircle.SetActive(true);
            IsCoroutine = false;
        }

        IEnumerator ReduceButton()
        {
            IsCoroutine = true;
            CharacterCircle.SetActive(false);
            TweenScale.Begin(ButtonBG, ExpandTime, CircleSmallScale);
            TweenScale.Begin(ButtonSprite, ExpandTime, MarkSmallScale);
            yield return new WaitForSeconds(ExpandTime);
            CoverBG.SetActive(false);
            // IsOpen clears only after the wait, so OnClickSwitchButton treats the panel as open
            // during the shrink; the IsCoroutine guard rejects those clicks anyway.
            IsOpen = false;
            IsCoroutine = false;
        }
    }
}
