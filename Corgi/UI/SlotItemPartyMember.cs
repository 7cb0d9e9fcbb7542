/*
 * Manages one party slot linked to one of the player's characters; the slot is empty exactly when
 * linkedCharacter is null. AddCharacter drops any current character back to the owner, links the
 * new one, enables the drop button's press handler, shows the portrait and previews a stamina cost
 * from whichever party-select popup is open. DropCharacter reverses these steps and also hides the
 * suggest icon. Taps open the character info dialog. The drop button empties the slot and then
 * asks the owner to recheck duplicate covers.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class SlotItemPartyMember : MonoBehaviour
    {
        [HideInInspector]
        public NewPartySelectPopup owner = null;

        public GameObject suggestIcon;
        public UISprite duplicatedCharacterCover;
        public CharacterPortraitWidget characterPortrait;

        Corgi.GameLogic.CharacterItem linkedCharacter;
        /// <summary>
        /// The setter assigns directly and skips the portrait, owner and press-handler updates that
        /// AddCharacter and DropCharacter perform.
        /// </summary>
        public Corgi.GameLogic.CharacterItem LinkedCharacter
        {
            get { return linkedCharacter; }
            set { linkedCharacter = value; }
        }

        [SerializeField]
        GameObject dropPartyBoxButton = null;
        UIButtonIDEx pressingHandler;

        void Awake()
        {
            if (characterPortrait != null)
            {
                characterPortrait.gameObject.SetActive(false);
            }
            if (suggestIcon != null)
            {
                suggestIcon.SetActive(false);
            }
            if (duplicatedCharacterCover != null)
            {
                duplicatedCharacterCover.enabled = false;
            }
            if(dropPartyBoxButton != null)
            {
                pressingHandler = dropPartyBoxButton.GetComponent<UIButtonIDEx>();

                if(pressingHandler != null)
                {
                    pressingHandler.enabled = false;
                }
            }
        }

        public string GetCharacterID()
        {
            if (IsSlotEmpty())
                return null;

            return linkedCharacter.Id;
        }

        /// <summary>
        /// -1 marks an empty slot.
        /// </summary>
        public long GetCharacterCode()
        {
            if (IsSlotEmpty())
                return -1;
            if (linkedCharacter == null)
                return -1;

            return linkedCharacter.Code;
        }

        public Corgi.GameLogic.CharacterItem CachedCharacter { get { return linkedCharacter; } }

        public bool IsSlotEmpty()
        {
            if (linkedCharacter == null)
                return true;

            return false;
        }

        public void ShowDuplicatedCharacterCover(bool show)
        {
            if (duplicatedCharacterCover != null)
            {
                duplicatedCharacterCover.enabled = show;
            }
        }

        public void DropCharacter()
        {
            if (IsSlotEmpty())
                return;

            characterPortrait.gameObject.SetActive(false);

            if (owner != null)
            {
                // The owner receives the character before the link is cleared.
                owner.DropCharacter(linkedCharacter);
            }      

            linkedCharacter = null;
            
            if (suggestIcon != null)
            {
                suggestIcon.SetActive(false);
            }
            if(pressingHandler != null)
            {
                pressingHandler.enabled = false;
            }
        }

        /// <summary>
        /// Does nothing; characters enter the slot through AddCharacter.
        /// </summary>
        public void SetCharacter(Corgi.GameLogic.CharacterItem character)
        {
            // no operation.
        }

        public void AddCharacter(Corgi.GameLogic.CharacterItem subCharacter, bool isTweenScale)
        {
            // Dropping first hands the previous character back to the owner.
            if (linkedCharacter != null)
            {
                // Need to call Drop function before you add another portrait.
                DropCharacter();
            }

            linkedCharacter = subCharacter;
            if (pressingHandler != null)
            {
                pressingHandler.enabled = true;
            }

            if (characterPortrait != null)
            {
                characterPortrait.gameObject.SetActive(true);
                characterPortrait.SetCharacterInfo(subCharacter);
            }
            // Stops any scale tween on the portrait itself; the slot's own tween is configured
            // separately below.
            if (characterPortrait.GetComponent<TweenScale>() != null)
            {
                characterPortrait.GetComponent<TweenScale>().enabled = false;
            }

            // 탐색, RAID, 레이드 탐색의 경우 미리보기를 해준다
            if (false == subCharacter.IsFriend)
            {
                Corgi.GameLogic.CharacterItem character = subCharacter;
                int originalStamina = character.CurStamina;
                // The cost stays 0 outside the world map or when no popup is open, and 0 is still
                // previewed.
                int useStamina = 0;
                SceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager();
                if (sceneManager is NewWorldmapSceneManager)
                {
                    // 미리보기 할 스테이지가 하나라도 열려있으면 미리보기를 한다
                    NewWorldmapSceneManager worldmapSceneManager = sceneManager as NewWorldmapSceneManager;
                    long selectedDungeonCode = GamePhaseManager.Instance.ActiveDungeonCode;
                    NewPartySelectPopup partySelectPopup = GamePhaseManager.Instance.GetPartySelectDialog();
                    if (partySelectPopup == null) return;
                    NewPartySelectPopup raidPartySelectPopup = GamePhaseManager.Instance.GetRaidPartySelectDialog();
                    if (raidPartySelectPopup == null) return;
                    ExplorePartySelectPopup explorePartySelectPopup = GamePhaseManager.Instance.GetExplorePartySelectDialog();
                    if (explorePartySelectPopup == null) return;
                    // Besides the other three popups, the season-two explore popup must exist too,
                    // or AddCharacter returns before the preview and the tween.
                    ExplorePartySelectPopupS2 explorePartySelectPopupS2 = GamePhaseManager.Instance.GetExplorePartySelectDialogS2();
                    if (explorePartySelectPopupS2 == null) return;
                    // Popups are checked in the order adventure, raid, explore, season-two
                    // explore, and the first open one decides the cost.
                    if (partySelectPopup.IsOpen) // 모험
                    {
                        Corgi.Spec.SpecDungeonInfo dungeonInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonInfo(selectedDungeonCode);
                        if (dungeonInfo == null)
                            Debug.LogError("dungeonInfo == null : " + selectedDungeonCode);

                        // The dungeon lookup only logs a miss; the cost comes from the owner.
                        useStamina = owner.CurrentSelectedDungeonStamina;
                    }
                    else if (raidPartySelectPopup.IsOpen) // raid
                    {
                        // Opening a raid costs the spec stamina of the raid dungeon tied to the
                        // selected summon item; joining costs the selected raid's Stamina.
                        if (raidPartySelectPopup.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_RaidOpen)
                        {
                            Corgi.GameLogic.SummonItem selectSummonItem = Corgi.GameLogic.RaidManager.Instance.SelectSummonItem;
                            if (selectSummonItem != null)
                            {
                                Corgi.Spec.SpecRaidDungeonInfo raidInfo = Corgi.GameLogic.CorgiLogicHelper.GetRaidDungeonInfoBySummonItem(selectSummonItem.Code);
                                if (raidInfo == null)
                                    Debug.LogError("raidInfo == null");

                                useStamina = raidInfo.stamina;
                            }
                        }
                        else if (raidPartySelectPopup.PartySelectType == NewPartySelectPopup.ePartySelectType.eParty_RaidJoin)
                        {
                            Corgi.GameLogic.RaidInfo raidInfo = Corgi.GameLogic.RaidManager.Instance.SelectRaidInfo;
                            if (raidInfo != null)
                            {
                                useStamina = raidInfo.Stamina;
                            }
                        }

                    }
                    else if (explorePartySelectPopup.IsOpen) // explore
                    {
                        Corgi.Spec.SpecDungeonGroupInfo dungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonGroupInfo(selectedDungeonCode);
                        // Falls back to the heroic group table when the normal one has no entry
                        // for the code.
                        if (dungeonGroupInfo == null) dungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(selectedDungeonCode);
                        if (dungeonGroupInfo == null)
                            Debug.LogError("dungeonGroupInfo == null : " + selectedDungeonCode);

                        Corgi.Spec.SpecExploreInfo exploreInfo = Corgi.GameLogic.CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(dungeonGroupInfo.code);

                        if (exploreInfo != null)
                            useStamina = exploreInfo.exploreStamina;
                    }
                    else if (explorePartySelectPopupS2.IsOpen) // explore
                    {
                        // The season-two popup resolves its cost through the same season-one
                        // lookup as the explore branch above.
                        Corgi.Spec.SpecDungeonGroupInfo dungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonGroupInfo(selectedDungeonCode);
                        if (dungeonGroupInfo == null) dungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(selectedDungeonCode);
                        if (dungeonGroupInfo == null)
                            Debug.LogError("dungeonGroupInfo == null : " + selectedDungeonCode);

                        Corgi.Spec.SpecExploreInfo exploreInfo = Corgi.GameLogic.CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(dungeonGroupInfo.code);

                        if (exploreInfo != null)
                            useStamina = exploreInfo.exploreStamina;
                    }
                }
                // CachedCharacter is the subCharacter linked at the start of this method.
                characterPortrait.SetPreivewUseStamina(CachedCharacter, useStamina);
            }

            // tween scale
            if (isTweenScale == true)
            {
                // The tween component is attached on first use and reused on later calls.
                TweenScale tween = this.gameObject.GetComponent<TweenScale>();
                if (tween == null)
                {
                    this.gameObject.AddComponent<TweenScale>();
                    tween = this.gameObject.GetComponent<TweenScale>();
                }

                if (tween != null)
                {
                    // Scales from 1.5 down to 1 once over 0.3 seconds; ResetToBeginning before
                    // enabling restarts a run already in progress.
                    tween.from = new Vector3(1.5f, 1.5f, 1.5f);
                    tween.to = Vector3.one;
                    tween.duration = 0.3f;
                    tween.steeperCurves = true;
                    tween.style = UITweener.Style.Once;
                    tween.method = UITweener.Method.EaseInOut;
                    tween.ResetToBeginning();
                    tween.enabled = true;
                }
            }
        }

        /// <summary>
        /// Opens the effect-layer character info dialog for the linked character when that dialog
        /// exists.
        /// </summary>
        public void OnPressingCharacterCallback(int buttonId)
        {
            if (IsSlotEmpty())
                return;

            if(linkedCharacter != null)
            {
                CharacterInfoDialog infoDialog = GamePhaseManager.Instance.GetCharacterInfoDialogEffectLayer();

                if (infoDialog != null)
                {
                    infoDialog.Active = true;
                    infoDialog.SetSubStoryCharacterInfo(linkedCharacter);
                    infoDialog.Open();
                }
            }
        }

        public void OnClickDropPartyButton()
        {
            if (IsSlotEmpty())
                return;

            // The owner rechecks duplicate covers after the slot is empty, so this slot no longer
            // counts.
            DropCharacter();

            if (owner != null)
            {
                owner.CheckDuplicatedCharacter();
            }
        }
    }
}
