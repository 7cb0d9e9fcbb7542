/*
 * Shows one character's portrait, name, level, role icon and stamina, and keeps the stamina
 * display current while the object is active. A CharacterItem given to SetCharacterInfo or
 * SetPreivewUseStamina is cached, and StartUpdatingInfomations then runs a coroutine that each
 * second calls UpdateStaminaInfo to redraw the bar, optionally compute the regen countdown and
 * alternate the label between current/max and that countdown. OnEnable restarts the loop in the
 * last requested mode and OnDisable stops it. Characters flagged IsFriend show their name instead
 * of a stamina bar.
 */
using UnityEngine;
using System.Collections;

using Corgi;
using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CharacterPortraitWidget : MonoBehaviour
    {
        private const int DEFAULT_STAMINA_DEPTH = 12;
        private const int OVRLAY_STAMINA_DEPTH = 35;
        /// <summary>
        /// Milliseconds; the coroutine divides by 1000 with integer division, so this gives a
        /// one-second wait and any value below 1000 would truncate to zero.
        /// </summary>
        private const int UPDATE_STAMINA_DELAY = 1000; // 1 second
        /// <summary>
        /// The label switches when the tick count exceeds this, which with 3 means on the fourth
        /// tick.
        /// </summary>
        private const int STAMINA_INFO_CHANGE_TICK = 3;

        public delegate void OnNotify();
        /// <summary>
        /// Invoked from ProcessStamina whenever a rise in stamina redraws the bar; cleared on
        /// destroy and by SetPreivewUseStamina.
        /// </summary>
        public OnNotify onUpdateStamina;

        public UILabel NameLabel;
        public UILabel LevelLabel;
        public UILabel PlusStatLabel;
        public UILabel StaminaLabel;
        public UISprite LevelLabelBG;
        public UISprite MaxLevelLabelBG;
        public UISprite CharacterPicSprite;
        public UISprite DisableCover;
        public UISprite characterRoleTypeSprite;
        public UISprite spriteStamina;
        public UISprite spriteStaminaBG;
        public UISprite spriteStaminaOrigin;
        public UISprite spriteNameBG;
        public UISprite honorFrame;

        /// <summary>
        /// Character the loop polls; while null, StartUpdatingInfomations does nothing and a
        /// running loop ends at its next tick.
        /// </summary>
        private CharacterItem cachedCharacterItem = null;

        /// <summary>
        /// _curStamina is the displayed value after subtracting the preview cost, and is the
        /// baseline ProcessStamina compares new stamina against.
        /// </summary>
        private int _curStamina = 0;
        private int _maxStamina = 0;
        /// <summary>
        /// Stamina a pending action would spend; only SetPreivewUseStamina writes it, so it keeps
        /// affecting every later SetStaminaBar call.
        /// </summary>
        private int _previewUseStamina = 0;
        /// <summary>
        /// _isShowStaminaRemainTime picks which string the label shows; _updateStaminaRemainTime
        /// records whether the loop computes and alternates to the countdown, and OnEnable reuses
        /// it.
        /// </summary>
        private bool _isShowStaminaRemainTime = false;
        private bool _updateStaminaRemainTime = false;

        private string _strStaminaRemainTime;
        private string _strCurMaxStamina;
        private int _switchCount = 0;

        void OnDestroy()
        {
            StopUpdatingInfomations();
            cachedCharacterItem = null;
            onUpdateStamina = null;
        }

        void Awake()
        {
            if(DisableCover != null)
            {
                DisableCover.gameObject.SetActive(false);
            }

            // Keeps stamina UI hidden until a character is assigned.
            ShowStaminaBar(false);
        }

        void OnEnable()
        {
            StartUpdatingInfomations(_updateStaminaRemainTime);
        }

        void OnDisable()
        {
            StopUpdatingInfomations();
        }

        void StartUpdatingInfomations(bool updateStaminaRemainTime)
        {
            if (cachedCharacterItem == null)
            {
                return;
            }

            // The mode flag is stored only after the null check, so a call with no character
            // leaves the previous mode in place.
            _switchCount = 0;
            _updateStaminaRemainTime = updateStaminaRemainTime;

            // Stopping first keeps a single loop when this runs repeatedly, for example from
            // SetCharacterInfo and then OnEnable; stopping by name works only because the
            // coroutine is also started by name.
            StopUpdatingInfomations();

            // A coroutine cannot start on an inactive object, and with neither label nor bar there
            // is nothing to keep refreshing, so those cases get one synchronous update instead.
            if (gameObject.activeInHierarchy && (StaminaLabel != null || spriteStamina != null))
            {
                StartCoroutine("CrtUpdateStaminaInfo");
            }
            else
            {
                UpdateStaminaInfo();
            }
        }

        void StopUpdatingInfomations()
        {
            StopCoroutine("CrtUpdateStaminaInfo");
        }

        IEnumerator CrtUpdateStaminaInfo()
        {
            // Both exit conditions are checked before every tick, so clearing the character ends
            // the loop within one second.
            while(true)
            {
                if(cachedCharacterItem == null)
                {
                    yield break;
                }

                if(StaminaLabel == null && spriteStamina == null)
                {
                    yield break;
                }

                UpdateStaminaInfo();
                yield return new WaitForSeconds(UPDATE_STAMINA_DELAY / 1000);
            }
        }

        void UpdateStaminaInfo()
        {
            // Stamina values are processed first and the countdown string second, so the label
            // text written last reflects both.
            ProcessStamina();

            if (_updateStaminaRemainTime)
            {
                ProcessStaminaRemainTime();

                _switchCount++;

                // The count runs 1, 2, 3, 4; at 4 it exceeds the limit, the label flips and the
                // count resets, so each view stays about four seconds.
                if (_switchCount > STAMINA_INFO_CHANGE_TICK)
                {
                    SwitchStaminaLabelType();
                    _switchCount = 0;
                }
            }

            UpdateStaminaText();
        }

        void SwitchStaminaLabelType()
        {
            _isShowStaminaRemainTime = !_isShowStaminaRemainTime;
        }

        void ProcessStamina()
        {
            if (cachedCharacterItem == null)
            {
                return;
            }

            // Only a rise above the shown value redraws and fires the callback, so a drop in the
            // item's stamina is not picked up here. With a preview cost the shown value is
            // CurStamina minus that cost, so this holds on every tick while the cost is positive.
            if (cachedCharacterItem.CurStamina > _curStamina)
            {
                SetStaminaBar(cachedCharacterItem.CurStamina, cachedCharacterItem.MaxStamina);
                if (onUpdateStamina != null)
                {
                    onUpdateStamina();
                }
            }
        }

        void ProcessStaminaRemainTime()
        {
            if (cachedCharacterItem == null)
            {
                return;
            }

            // No countdown is computed at full stamina, where UpdateStaminaText also falls back to
            // current/max.
            if (cachedCharacterItem.CurStamina >= cachedCharacterItem.MaxStamina)
            {
                return;
            }

            int remainTime = cachedCharacterItem.GetStaminaRemainTime();

            // A non-positive time keeps the previous string. Example: 125 seconds gives 2 minutes
            // and 5 seconds, formatted as 02:05.
            if (remainTime > 0)
            {
                int remainMin = remainTime / 60;
                int remainSec = remainTime - (remainMin * 60);

                _strStaminaRemainTime = CorgiString.Format("{0:D2}:{1:D2}", remainMin, remainSec);
            }
        }

        private void UpdateStaminaText()
        {
            if (StaminaLabel == null)
            {
                return;
            }

            if (cachedCharacterItem == null)
            {
                return;
            }

            // The countdown shows only while the toggle is on and stamina is below max.
            if (_isShowStaminaRemainTime && cachedCharacterItem.CurStamina < cachedCharacterItem.MaxStamina)
            {
                StaminaLabel.text = _strStaminaRemainTime;
            }
            else
            {
                StaminaLabel.text = _strCurMaxStamina;
            }
        }

        void ShowStaminaBar(bool isTrue)
        {
            if (spriteStamina != null)
            {
                spriteStamina.gameObject.SetActive(isTrue);
                spriteStaminaBG.gameObject.SetActive(isTrue);
            }

            if (spriteStaminaOrigin != null)
            {
                // The original-stamina bar is shown only when a preview cost is set; otherwise it
                // is hidden even when the rest of the bar is shown.
                if (_previewUseStamina > 0)
                {
                    spriteStaminaOrigin.gameObject.SetActive(isTrue);
                }
                else
                {
                    spriteStaminaOrigin.gameObject.SetActive(false);
                }
            }

            if (StaminaLabel != null)
            {
                StaminaLabel.gameObject.SetActive(isTrue);
            }
        }

        void SetStaminaBar(int stamina, int maxStamina)
        {
            if (cachedCharacterItem == null)
            {
                return;
            }

            // Friends keep their previous values and get no stamina bar.
            if (cachedCharacterItem.IsFriend)
            {
                return;
            }

            // Example: stamina 80, max 100, preview cost 30 gives a fill of 0.5, an original fill
            // of 0.8 behind it and the label 50/100.
            _curStamina = stamina - _previewUseStamina;
            _maxStamina = maxStamina;

            if (spriteStamina != null)
            {
                spriteStamina.fillAmount = (float)_curStamina / (float)maxStamina;
            }

            if (_previewUseStamina > 0 && spriteStaminaOrigin != null)
            {
                spriteStaminaOrigin.fillAmount = (float)stamina / (float)maxStamina;
            }

            _strCurMaxStamina = CorgiString.Format("{0}/{1}", _curStamina, _maxStamina);
        }

        void ShowName(bool isTrue)
        {
            if (NameLabel != null)
            {
                NameLabel.gameObject.SetActive(isTrue);
            }

            if (spriteNameBG != null)
            {
                spriteNameBG.gameObject.SetActive( isTrue );
            }
        }
        
        /// <summary>
        /// Fills the portrait from spec data without caching a character, so no stamina loop
        /// starts. A positive skin code replaces the default portrait with the skin's when its
        /// model info is found.
        /// </summary>
        public void SetCharacterInfo(SpecCharacterInfo charInfo,int level,int grade,long skinCode)
        {
            if (charInfo == null)
            {
                return;
            }

            if (LevelLabel != null)
                LevelLabel.text = level.ToString();

            if (CharacterPicSprite != null)
            {
                Singleton<UIAtlasManager>.Instance.SetUISprite(CharacterPicSprite, CorgiConst.UNIT_PORTRAIT, charInfo.PortraitName);
            }
            if (skinCode > 0)
            {
                SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(skinCode);
                if (modelInfo != null)
                {
                    Singleton<UIAtlasManager>.Instance.SetUISprite(CharacterPicSprite, CorgiConst.UNIT_PORTRAIT, modelInfo.portrait);
                }
            }
            SetCharacterRoleType(charInfo.type, (CharacterGrade)grade);
        }

        public void SetCharacterPortrait(string portraitName)
        {
            if (CharacterPicSprite != null)
            {
                Singleton<UIAtlasManager>.Instance.SetUISprite(CharacterPicSprite, CorgiConst.UNIT_PORTRAIT, portraitName);
            }
        }
        
        public void SetCharacterInfo(CharacterItem character)
        {
            // Cached before StartUpdatingInfomations, which returns early with no cached
            // character; passing null also ends a running loop at its next tick.
            cachedCharacterItem = character;

            if (character != null && character.IsFriend == false)
            {
                ShowStaminaBar(true);
                ShowName(false);
                StartUpdatingInfomations(true);
            }
            else
            {
                ShowStaminaBar(false);
                ShowName(true);
            }

            if (character != null)
            {
                if (NameLabel != null)
                {
                    NameLabel.text = character.Name;
                }

                if (LevelLabel != null)
                {
                    // The plus stat shows only at max level with additional levels enabled; the
                    // level text is the same in both branches, and only font size and backgrounds
                    // differ.
                    if (character.Level < character.MaxLevel || Singleton<CorgiStaticData>.Instance.UseAdditionalLevel() == false)
                    {
                        LevelLabel.text = character.Level.ToString();
                        LevelLabel.fontSize = 18;

                        if (PlusStatLabel != null)
                        {
                            PlusStatLabel.text = null;
                        }

                        if (LevelLabelBG != null)
                        {
                            LevelLabelBG.gameObject.SetActive(true);
                        }

                        if (MaxLevelLabelBG != null)
                        {
                            MaxLevelLabelBG.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        LevelLabel.text = character.Level.ToString();
                        LevelLabel.fontSize = 20;

                        if (PlusStatLabel != null)
                        {
                            PlusStatLabel.text = CorgiString.Format("(+{0})", character.PlusStat);
                        }

                        if (LevelLabelBG != null)
                        {
                            LevelLabelBG.gameObject.SetActive(false);
                        }

                        if (MaxLevelLabelBG != null)
                        {
                            MaxLevelLabelBG.gameObject.SetActive(true);
                        }
                    }
                }

                if (CharacterPicSprite != null)
                {
                    Singleton<UIAtlasManager>.Instance.SetUISprite(CharacterPicSprite, CorgiConst.UNIT_PORTRAIT, character.PortraitName);
                }

                SetCharacterRoleType(character.CharRoleType, character.CharacterGrade);

                // Sets the _curStamina baseline that later ticks compare against.
                SetStaminaBar(character.CurStamina, character.MaxStamina);
            }
            else
            {
                if (NameLabel != null)
                {
                    NameLabel.text = null;
                }

                if (LevelLabel != null)
                {
                    LevelLabel.text = null;
                }

                if (CharacterPicSprite != null)
                {
                    CharacterPicSprite.spriteName = CorgiConst.NULL_SPRITE;
                }

                // -1 is the invalid role value that SetCharacterRoleType turns into an empty
                // sprite.
                SetCharacterRoleType((CharRoleType)(-1), CharacterGrade.Grade_1);

                if(spriteStamina != null)
                {
                    spriteStamina.fillAmount = 0;
                }

                if (StaminaLabel != null)
                {
                    StaminaLabel.text = null;
                }
            }
        }

        public void SetFriendInfo(Partner friend)
        {
            if (NameLabel != null)
            {
                NameLabel.text = friend.Name;
            }
        }

        /// <summary>
        /// charItem is read directly, so it must be non-null. The callback is cleared and countdown
        /// switching is off, so the label stays on current/max less the preview cost.
        /// </summary>
        public void SetPreivewUseStamina(CharacterItem charItem, int useStamina)
        {
            cachedCharacterItem = charItem;
            onUpdateStamina = null;
            _isShowStaminaRemainTime = false;

            _previewUseStamina = useStamina;

            ShowStaminaBar(true);
            SetStaminaBar(charItem.CurStamina, charItem.MaxStamina);

            StartUpdatingInfomations(false);
        }

        void SetCharacterRoleType(CharRoleType charRoleType, CharacterGrade charGrade)
        {
            if (characterRoleTypeSprite != null)
            {
                // CRVT_INVALID(-1)일땐, 아래에서 업데이트 X
                if ((int)charRoleType == -1) // CRVT_INVALID
                {
                    characterRoleTypeSprite.spriteName = CorgiConst.NULL_SPRITE;
                }
                else
                {
                    characterRoleTypeSprite.spriteName = SpriteNameStringHelper.CharacterRoleType(charRoleType, charGrade);
                }
            }
        }

        public void SetHonorFrame(bool show)
        {
            if(null != honorFrame)
            {
                honorFrame.gameObject.SetActive(show);
            }
        }
    }
}
