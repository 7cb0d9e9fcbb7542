/*
 * Manages one party slot that holds either a friend's partner character or one of the player's own
 * characters, never both at once. AddFriend and AddCharacter first drop the current occupant,
 * which re-enables a friend in the owner's friend list or hands a character back to the owner.
 * They then fill the portrait and enable the drop collider. For the player's characters,
 * AddCharacter also previews a stamina cost taken from whichever party-select popup is open. Taps
 * open user info for a friend or character info otherwise, and the drop button empties the slot
 * and has the owner recheck duplicate covers.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class SlotItemPartyFriend : MonoBehaviour
    {
        /// <summary>
        /// Assigned from outside; DropCharacter, AddFriend and OnClickDropPartyButton skip their
        /// owner notifications while it is null.
        /// </summary>
        [HideInInspector]
        public NewPartySelectPopup owner = null;

        public UISprite duplicatedCharacterCover;
        public CharacterPortraitWidget Portrait;

        /// <summary>
        /// Enabled when a friend or character is added so the drop button can be hit; Awake, Clear
        /// and OnClickDropPartyButton disable it.
        /// </summary>
        [SerializeField]
        BoxCollider m_dropPartyBoxCollider = null;

        Corgi.GameLogic.Partner _friend = null;
        Corgi.GameLogic.CharacterItem _subCharacter = null;

        void OnDestroy()
        {
            _friend = null;
        }

        void Awake()
        {
            if (Portrait != null)
            {
                Portrait.gameObject.SetActive(false);
            }
            if (duplicatedCharacterCover != null)
            {
                duplicatedCharacterCover.enabled = false;
            }
            if (null != m_dropPartyBoxCollider)
            {
                m_dropPartyBoxCollider.enabled = false;
            }
        }

        public string GetCharacterID()
        {
            // A friend occupant wins and reports its CharId; otherwise the player's character
            // reports its Id.
            if (IsSlotEmpty())
                return null;

            if (_friend != null)
                return _friend.CharId;

            if (_subCharacter != null)
                return _subCharacter.Id;

            return null;
        }

        /// <summary>
        /// Returns -1 whenever no friend is present, including when the slot holds one of the
        /// player's characters.
        /// </summary>
        public long GetCharacterCode()
        {
            if (null == _friend)
                return -1;

            return _friend.CharacterCode;
        }

        public Corgi.GameLogic.Partner Friend { get { return _friend; } }
        public Corgi.GameLogic.CharacterItem SubCharacter { get { return _subCharacter; } }
        /// <summary>
        /// Reads through _friend, so it needs a friend occupant.
        /// </summary>
        public Corgi.GameLogic.CharacterItem CachedCharacter { get { return _friend.Character; } }

        public bool IsSlotEmpty()
        {
            if (_friend != null || _subCharacter != null)
                return false;

            return true;
        }

        /// <summary>
        /// Empties the slot without notifying the owner, unlike DropCharacter, so a friend's list
        /// entry is not re-enabled here.
        /// </summary>
        public void Clear()
        {
            if (null != m_dropPartyBoxCollider)
            {
                m_dropPartyBoxCollider.enabled = false;
            }
            Portrait.gameObject.SetActive(false);
            _friend = null;
            _subCharacter = null;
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
            if( IsSlotEmpty() )
                return;

            if (Portrait != null)
            {
                Portrait.gameObject.SetActive(false);
            }

            // Pairs with DisableSlot in AddFriend, making the friend selectable in the list again.
            if (owner != null && _friend != null)
            {
                // user's character
                owner.friendScrollList.ActiveSlot(_friend);
            }

            // The owner is told this character left the slot.
            if (owner != null && _subCharacter != null)
            {
                owner.DropCharacter( _subCharacter );
            }   

           // Both fields are cleared only after the notifications above have read them.
           _subCharacter = null;
           _friend = null;
        }

        public void AddFriend(Corgi.GameLogic.Partner friend)
        {
            if (null != m_dropPartyBoxCollider)
            {
                m_dropPartyBoxCollider.enabled = true;
            }
            // Dropping first returns the previous occupant; DropCharacter leaves the collider
            // enabled as set just above.
            DropCharacter();

            _friend = friend;
            _subCharacter = null;
            if (Portrait != null)
            {
                Portrait.gameObject.SetActive(true);
                Portrait.SetCharacterInfo(friend.Character);
                Portrait.SetFriendInfo(friend);
            }

            if(owner != null)
            {
                // Marks the friend unavailable in the list while it occupies this slot.
                owner.friendScrollList.DisableSlot(_friend);
            }
        }

        public void AddCharacter(Corgi.GameLogic.CharacterItem subCharacter, bool isTweenScale)
        {
            if (null != m_dropPartyBoxCollider)
            {
                m_dropPartyBoxCollider.enabled = true;
            }
            DropCharacter();

            _friend = null;
            _subCharacter = subCharacter;
            
            if (Portrait != null)
            {
                Portrait.gameObject.SetActive(true);
                Portrait.SetCharacterInfo(subCharacter);
            }

            // 탐색, RAID, 레이드 탐색의 경우 미리보기를 해준다
            if(false == subCharacter.IsFriend)
            {
                Corgi.GameLogic.CharacterItem character = subCharacter;
                int originalStamina = character.CurStamina;
                int useStamina = 0;
                // The cost stays 0 when the scene is not the world map or no popup is open, and 0
                // is still passed to the preview.
                SceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager();
                if (sceneManager is NewWorldmapSceneManager)
                {
                    // 미리보기 할 스테이지가 하나라도 열려있으면 미리보기를 한다
                    NewWorldmapSceneManager worldmapSceneManager = sceneManager as NewWorldmapSceneManager;
                    long selectedDungeonCode = GamePhaseManager.Instance.ActiveDungeonCode;
                    NewPartySelectPopup partySelectPopup = GamePhaseManager.Instance.GetPartySelectDialog();
                    // A missing popup returns from AddCharacter before both the preview and the
                    // tween.
                    if (partySelectPopup == null) return;
                    NewPartySelectPopup raidPartySelectPopup = GamePhaseManager.Instance.GetRaidPartySelectDialog();
                    if (raidPartySelectPopup == null) return;
                    ExplorePartySelectPopup explorePartySelectPopup = GamePhaseManager.Instance.GetExplorePartySelectDialog();
                    if (explorePartySelectPopup == null) return;
                    // Popups are checked in the order adventure, raid, explore, and the first open
                    // one decides the cost.
                    if (partySelectPopup.IsOpen) // 모험
                    {                        
                        Corgi.Spec.SpecDungeonInfo dungeonInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonInfo(selectedDungeonCode);
                        if (dungeonInfo == null)
                            Debug.LogError("dungeonInfo == null : " + selectedDungeonCode);

                        // The dungeon lookup only logs a miss; the cost itself comes from the
                        // owner.
                        useStamina = owner.CurrentSelectedDungeonStamina;
                    }
                    else if (raidPartySelectPopup.IsOpen) // raid
                    {
                        // Opening a raid costs the spec stamina of the raid dungeon tied to the
                        // selected summon item; joining costs the selected raid's own Stamina.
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
                        // Falls back to the heroic group table when the normal table has no entry
                        // for the code.
                        if (dungeonGroupInfo == null) dungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(selectedDungeonCode);
                        if (dungeonGroupInfo == null)
                            Debug.LogError("dungeonGroupInfo == null : " + selectedDungeonCode);

                        Corgi.Spec.SpecExploreInfo exploreInfo = Corgi.GameLogic.CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(dungeonGroupInfo.code);

                        if (exploreInfo != null)
                            useStamina = exploreInfo.exploreStamina;
                    }
                }
                Portrait.SetPreivewUseStamina(subCharacter, useStamina);
            }

            // tween scale
            if (isTweenScale == true)
            {
                // The tween component is attached on first use and reused afterwards.
                TweenScale tween = this.gameObject.GetComponent<TweenScale>();
                if (tween == null)
                {
                    this.gameObject.AddComponent<TweenScale>();
                    tween = this.gameObject.GetComponent<TweenScale>();
                }

                if (tween != null)
                {
                    // Scales from 1.5 down to 1 once over 0.3 seconds; ResetToBeginning before
                    // enabling restarts it even when an earlier run is mid-way.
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
        /// A friend triggers RequestUserInfo with the partner's Id, but only when the friend info
        /// dialog exists; the player's character opens the character info dialog on the effect
        /// layer.
        /// </summary>
        public void OnPressingCharacterCallback(int buttonId)
        {
            if( IsSlotEmpty() )
                return;

            if (_friend != null)
            {
                FriendInfoDialog infoDialog = GamePhaseManager.Instance.GetFriendInfoDialog();
                if (infoDialog != null)
                {
                    // Open only if character is your friend.
                    GamePhaseManager.Instance.RequestUserInfo(_friend.Id, null);
                }
            }
            else if (_subCharacter != null)
            {
                CharacterInfoDialog infoDialog = GamePhaseManager.Instance.GetCharacterInfoDialogEffectLayer();
                if (infoDialog != null)
                {
                    infoDialog.Active = true;
                    infoDialog.SetSubStoryCharacterInfo(_subCharacter);
                    infoDialog.Open();
                }
            }
        }

        /// <summary>
        /// The collider is disabled first, and the duplicate check runs after the slot is empty so
        /// this slot no longer counts.
        /// </summary>
        public void OnClickDropPartyButton()
        {
            if (IsSlotEmpty())
                return;

            if (null != m_dropPartyBoxCollider)
            {
                m_dropPartyBoxCollider.enabled = false;
            }

            DropCharacter();

            if (owner != null)
            {
                owner.CheckDuplicatedCharacter();
            }
        }

    }
}
