/*
 * Lets the player edit combat options (music and effect volume, combat speed, monster-name and
 * percent display) and commit them. Widget callbacks write each change into _tempOptionValues.
 * Apply hands those values to OptionManager, saves through OptionManager and UserDataManager, and
 * redraws the widgets. Open, Close and the one-time setup in Awake reload _tempOptionValues from
 * OptionManager and push them back into the widgets, so edits that were not applied are dropped
 * when the popup opens or closes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class CombatOptionPopup : DialogBase
    {
        [SerializeField]
        private UIToggle dropItemTab;
        [SerializeField]
        private UISlider bgmSlider;
        [SerializeField]
        private UISlider sfxSlider;
        [SerializeField]
        private List<UIToggle> combatSpeedButtons = new List<UIToggle>();
		[SerializeField]
		private UIOnOff nameDisplayOption;
		[SerializeField]
		private UIOnOff percentDisplayOption;
		
		private CombatOptionValues _tempOptionValues;
		
		/// <summary>
		/// Guards InitOptionValues so that repeated Awake calls load the values only once.
		/// </summary>
		private bool _initialized = false;

        #region Init
        protected override void Awake()
        {
            base.Awake();
            if (!_initialized)
            {
                _initialized = true;
                InitOptionValues();
            }
            this.SetCloseBasePopup(false);
        }

        public void ActiveDropItemTab()
        {
            if (dropItemTab != null)
            {
                dropItemTab.value = true;
            }
        }
        #endregion

        #region Open/Close
        public override void Open()
        {
            // Reloads before base.Open so the widgets start from the stored options.
            RollbackOptionValues();
            base.Open();
        }

        public override void Close()
        {
            RollbackOptionValues();
            base.Close();
        }
        #endregion

        #region OptionValue
		public void InitOptionValues()
		{
            RollbackOptionValues();
		}

		public void Apply()
		{
            ApplyOptionValues();
            
            DropInfoDialog dropInfoDialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.DropInfoDialog) as DropInfoDialog;
            if (dropInfoDialog != null)
            {
                dropInfoDialog.Close();
            }
		}
		
        private void ApplyOptionValues()
        {
            Singleton<OptionManager>.Instance.CombatOptionValues = _tempOptionValues;

            Singleton<OptionManager>.Instance.Save();
            // Save(false) ends in SaveNow, which gathers each registered handler's GetUserData,
            // OptionManager's included, and sends it to the server when the player has an Id.
            Singleton<UserDataManager>.Instance.Save(false);

            SetOptionValues(_tempOptionValues);
        }

        private void RollbackOptionValues()
        {
            _tempOptionValues = Singleton<OptionManager>.Instance.CombatOptionValues;
            SetOptionValues(_tempOptionValues);
        }

		private void SetOptionValues(CombatOptionValues optionValues)
		{
            bgmSlider.value = optionValues.bgmVolume;
            sfxSlider.value = optionValues.sfxVolume;
            // combatSpeed is used directly as an index, so it must lie within combatSpeedButtons;
            // the toggle at that index is switched on.
            combatSpeedButtons[optionValues.combatSpeed].value = true;
            nameDisplayOption.bIsOn = optionValues.displayMonsterName;
            percentDisplayOption.bIsOn = optionValues.displayPercent;
		}
        #endregion
		
        #region UI Event
        public void OnChangeBGM()
        {		
            // UIProgressBar.current is the NGUI slider whose change event is being handled, so
            // this handler gives the right value only when called from that event.
            _tempOptionValues.bgmVolume = UIProgressBar.current.value;
        }

        public void OnChangeSFX()
        {		
            _tempOptionValues.sfxVolume = UIProgressBar.current.value;
        }
        
		public void OnDisplayName()
		{		
			_tempOptionValues.displayMonsterName = UIOnOff.current.bIsOn;
		}
		
		public void OnDisplayPercent()
		{
			_tempOptionValues.displayPercent = UIOnOff.current.bIsOn;
		}
		
        public void OnClickCombatSpeedOption(int optionIndex)
        {
            _tempOptionValues.combatSpeed = optionIndex;
        }
		#endregion
    }
}
