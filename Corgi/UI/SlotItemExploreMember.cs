/*
 * Shows one character's portrait, level label and experience bar, and animates experience gained
 * afterwards. SetCharacter caches the character and records a starting level, exp and maxExp,
 * choosing either the normal level track or the additional-level track used at max level.
 * SetAddExp then packs that recorded state, plus the cached character's current level, into an int
 * array and starts ProcessAddExp. ProcessAddExp fills the overlay bar frame by frame and moves the
 * thumb through SetExpBarPos. SetCharacter has to run first, since SetAddExp reads
 * cachedCharacterItem and the stored fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class SlotItemExploreMember : MonoBehaviour
    {
        public CharacterPortraitWidget characterPortrait;
        public UISprite spriteExpBar;
        public UISprite spriteExpAddBar;
        public UILabel labelLevel;
        public Transform expBarThumb;

        string characterId;
        public string CharacterId { get { return characterId; } }

        /// <summary>
        /// ProcessAddExp reassigns the field maxExp after a level-up, but its own exp is a local
        /// copy, so the field exp keeps the value set by SetCharacter.
        /// </summary>
        int exp;
        int maxExp;
        /// <summary>
        /// Level or additional level at SetCharacter time; SetAddExp compares it with the cached
        /// item's current level to count the level-ups to animate.
        /// </summary>
        int _savedLevel = 0;
        bool _isAdditionalLevel = false;

        Corgi.GameLogic.CharacterItem cachedCharacterItem = null;

        void OnDestroy()
        {
            cachedCharacterItem = null;
        }

        void Awake()
        {
            // The thumb stays hidden until SetExpBarPos first moves it.
            SetExpBarEffectVisible(false);
        }

        public void SetCharacter(Corgi.GameLogic.CharacterItem character)
        {
            cachedCharacterItem = character;
            if (character == null)
                return;

            characterId = character.Id;

            spriteExpAddBar.enabled = false;
            characterPortrait.SetCharacterInfo(character);

            float expRatio = 0;
            // Additional-level mode applies when the character sits at MaxLevel and static data
            // enables additional levels; the bar then tracks AdditionalExp within AdditionalLevel
            // instead of Exp.
            _isAdditionalLevel = (character.Level == character.MaxLevel && CorgiStaticData.Instance.UseAdditionalLevel());
            if(_isAdditionalLevel)
            {
                _savedLevel = character.AdditionalLevel;
                exp = (int)AdditionalLevelExpBar.GetPartialExp(_savedLevel, character.AdditionalExp);
                maxExp = (int)AdditionalLevelExpBar.GetPartialMaxExp(_savedLevel);
                expRatio = AdditionalLevelExpBar.GetExpPercent(_savedLevel, character.AdditionalExp);
            }
            else
            {
                _savedLevel = character.Level;
                exp = character.Exp;
                maxExp = character.MaxExp;
                // At max level outside additional mode the bar is drawn full; otherwise, for
                // example, exp 30 of maxExp 120 fills 0.25.
                expRatio = (character.Level != character.MaxLevel) ? (float)exp / (float)maxExp : 1f;
            }

            spriteExpBar.fillAmount = expRatio;
        }

        public void SetAddExp(int addExp)
        {
            // Unity cannot start a coroutine on an inactive GameObject, and a zero or negative
            // gain has nothing to animate.
            if (!this.gameObject.activeSelf || addExp <= 0)
            {
                return;
            }
            if(_isAdditionalLevel)
            {
                List<int> param = new List<int>();
                param.Add(_savedLevel);
                param.Add(cachedCharacterItem.AdditionalLevel);
                param.Add(exp);
                param.Add(addExp);

                // The string overload of StartCoroutine passes one argument, so the four values
                // travel as one array in the order ProcessAddExp reads them: start level, current
                // level, start exp, gained exp.
                StartCoroutine("ProcessAddExp", param.ToArray());
            }
            else
            {
                List<int> param = new List<int>();
                param.Add(_savedLevel);
                param.Add(cachedCharacterItem.Level);
                param.Add(exp);
                param.Add(addExp);

                StartCoroutine("ProcessAddExp", param.ToArray());
            }
        }

        IEnumerator ProcessAddExp(int[] param)
        {
            int level = param[0];
            int nextLevel = param[1];
            int exp = param[2];
            int addExp = param[3];

            if (spriteExpAddBar != null)
            {
                spriteExpAddBar.enabled = true;

                // Number of level-ups to animate; saved level 5 and current level 7 give two
                // full-bar passes.
                int stepLevelUp = nextLevel - level;

                if (stepLevelUp > 0)
                {
                    for (int i = 0; i < stepLevelUp; i++)
                    {
                        for (int k = 0; k < 10; ++k)
                        {
                            // Each of ten frames fills toward the top of the current bar while the
                            // base bar is zeroed: with exp 40 and maxExp 100 the overlay shows 46,
                            // 52, … 100.
                            float expVal = (maxExp - exp);
                            float stepExp = expVal * 0.1f * (k + 1);

                            spriteExpBar.fillAmount = 0;
                            SetExpBarPos(stepExp + exp, maxExp);

                            // WaitForSeconds(0f) resumes on a later frame, so each step gets
                            // drawn.
                            yield return new WaitForSeconds(0f);
                        }

                        // Every later level in the loop starts from an empty bar.
                        exp = 0;
                        level++;

                        // The label text changes on the normal track only; the scale pulse plays
                        // on both tracks.
                        if (!_isAdditionalLevel)
                        {
                            labelLevel.text = level.ToString();
                        }
                        labelLevel.GetComponent<TweenScale>().ResetToBeginning();
                        labelLevel.GetComponent<TweenScale>().enabled = true;

                        yield return new WaitForSeconds(0.3f);
                    }

                    // The end point is read from the cached character at the reached level, not
                    // derived from addExp.
                    if(_isAdditionalLevel)
                    {
                        exp = (int)AdditionalLevelExpBar.GetPartialExp(nextLevel, cachedCharacterItem.AdditionalExp);
                        maxExp = (int)AdditionalLevelExpBar.GetPartialMaxExp(nextLevel);
                    }
                    else
                    {
                        exp = cachedCharacterItem.Exp;
                        maxExp = cachedCharacterItem.MaxExp;
                    }

                    for (int k = 0; k < 10; ++k)
                    {
                        // Fills from empty up to the final exp in ten steps.
                        float stepExp = exp * 0.1f * (k + 1);

                        SetExpBarPos(stepExp, maxExp);

                        yield return new WaitForSeconds(0f);
                    }
                }
                else
                {
                    // Without a level-up the gain is added in tenths: exp 20 plus addExp 30 shows
                    // 23, 26, … 50.
                    for (int i = 0; i < 10; ++i)
                    {
                        float stepExp = addExp * 0.1f * (i + 1);

                        SetExpBarPos((float)(exp + stepExp), (float)maxExp);

                        yield return new WaitForSeconds(0f);
                    }
                }
            }

            // The thumb is hidden at the end, including when spriteExpAddBar is missing and
            // nothing was animated.
            SetExpBarEffectVisible(false);
            yield return 0;
        }

        /// <summary>
        /// Thumb x is the overlay's local x plus its width times the fill: x -100, width 200 and
        /// fill 0.5 put it at 0; each call also makes the thumb visible.
        /// </summary>
        void SetExpBarPos(float exp, float maxExp)
        {
            float fillRatio = (float)exp / (float)maxExp;

            spriteExpAddBar.fillAmount = fillRatio;

            if (expBarThumb != null)
            {
                float pos = this.spriteExpAddBar.transform.localPosition.x + spriteExpAddBar.width * spriteExpAddBar.fillAmount;

                SetExpBarEffectVisible(true);
                expBarThumb.SetLocalPositionX(pos);
            }
        }

        public void SetExpBarEffectVisible(bool visible)
        {
            if (expBarThumb != null)
            {
                expBarThumb.gameObject.SetActive(visible);
            }
        }
    }
}
