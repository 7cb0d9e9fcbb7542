/*
 * Lays out the combat scene's side buttons (drop info, combat log, raid talk, speed, chat and
 * guild blessing) according to guild membership and active blessings. It also keeps the speed
 * button sprite in step with the option manager. The component attaches itself as an option
 * observer in Awake and detaches in OnDestroy, and meanwhile UpdateOptionChange repaints the
 * sprite. Init and ShowAllButtons both use IsHaveBless, so the blessing button takes the speed
 * button's place whenever any blessing entry is valid.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using UnityEngine;

namespace Corgi.UI
{
	public class CombatSceneInteraction : MonoBehaviour,IOptionObserver
	{
		/// <summary>
		/// Button index 0 sits at y 578 and each later index is 85 lower, so index 2 is at 408 and
		/// index 3 at 323.
		/// </summary>
		private const int TOP_POSITION_Y = 578;
		private const int POSITION_GAP_Y = 85;

		[SerializeField]
		private UIButton dropInfoButton;
        [SerializeField]
        private UIButtonIDEx combatLogToggleButton;
        [SerializeField]
        private RaidTalkButton raidTalkButton;
        [SerializeField]
        private UIButton combatSpeedButton;
        [SerializeField]
        private UIButton chatingButton;

        [SerializeField]
        private UIButton guildBlessbutton;

        [SerializeField]
        private UILabel guildBlessNumLabel;

        private bool _isRaid=false;

        protected void Awake()
		{
            Singleton<OptionManager>.Instance.Attach(this);
        }

        private void OnDestroy()
        {
            // Detaches only while the option manager instance still exists.
            if (Singleton<OptionManager>.Instance != null)
            {
                Singleton<OptionManager>.Instance.Detach(this);
            }
        }

        private void SetLocalPositionYWithIndex(Transform trans, int posIndex)
        {
            if (trans != null)
            {
                trans.SetLocalPositionY(TOP_POSITION_Y - (POSITION_GAP_Y * posIndex));
            }
        }

        public void Init(bool isRaid)
        {
            _isRaid = isRaid;

            if (raidTalkButton != null)
            {
                // The raid talk button starts hidden whatever the isRaid value is.
                raidTalkButton.gameObject.SetActive(false);
            }

			bool hasGuild = Singleton<Corgi.GameLogic.GuildManager>.Instance.HasGuild;
			if(hasGuild)
			{
				if (chatingButton != null)
				{
					chatingButton.gameObject.SetActive(true);
				}

				if (combatSpeedButton != null)
				{
					// With a guild the chat button takes a slot, so the speed button moves to
					// index 3. Without a guild it uses index 2.
					SetLocalPositionYWithIndex(combatSpeedButton.transform, 3);
				}
                if (IsHaveBless())
                {
					combatSpeedButton.gameObject.SetActive(false);
					guildBlessbutton.gameObject.SetActive(true);
                    // Counts valid entries across both arrays, so 1 valid guild blessing and 2
                    // valid user blessings show "3".
                    int blessCount = 0;
                    for (int i = 0; i < Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.guildBlessing.Length;i++)
                    {
                        if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.guildBlessing[i].isVaild)
                        {
                            blessCount++;
                        }
                    }
                    for (int i = 0; i < Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.userBlessing.Length; i++)
                    {
                        if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.userBlessing[i].isVaild)
                        {
                            blessCount++;
                        }
                    }
                    guildBlessNumLabel.text = blessCount.ToString();                    
                }
                else
                {
                    combatSpeedButton.gameObject.SetActive(true);
                    guildBlessbutton.gameObject.SetActive(false);
                }
            }
			else
			{
                guildBlessbutton.gameObject.SetActive(false);
                if (chatingButton != null)
				{
					chatingButton.gameObject.SetActive(false);
				}

				if (combatSpeedButton != null)
				{
					SetLocalPositionYWithIndex(combatSpeedButton.transform, 2);
				}
			}

			// The speed sprite is refreshed whichever branch ran.
			SetCombatSpeedButtonSprite();
		}

		/// <summary>
		/// Returns true at the first valid entry in either array. Returns false when there is no
		/// guild, or when BlessingInfo or either array is null.
		/// </summary>
		private bool IsHaveBless()
		{
			if (!Singleton<Corgi.GameLogic.GuildManager>.Instance.HasGuild)
            {
                return false;
            }
            if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo == null)
            {
                return false;
            }
            if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.guildBlessing == null)
            {
                return false;
            }
            if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.userBlessing == null)
            {
                return false;
            }
            for (int i = 0; i < Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.guildBlessing.Length; i++)
            {
                if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.guildBlessing[i].isVaild)
                {
                    return true;
                }
            }
            for (int i = 0; i < Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.userBlessing.Length; i++)
            {
                if (Singleton<Corgi.GameLogic.GuildManager>.Instance.BlessingInfo.userBlessing[i].isVaild)
                {
                    return true;
                }
            }

            return false;
        }

		public void ShowAllButtons(bool visible)
		{
			if (dropInfoButton != null)
			{
				dropInfoButton.gameObject.SetActive(visible);
			}
			if (combatLogToggleButton != null)
			{
				combatLogToggleButton.gameObject.SetActive(visible);
			}
			if (combatSpeedButton != null)
			{
				// The speed and blessing buttons are never shown together.
				combatSpeedButton.gameObject.SetActive(visible && !IsHaveBless());
			}
            if (chatingButton != null)
            {
                chatingButton.gameObject.SetActive(visible && Singleton<Corgi.GameLogic.GuildManager>.Instance.HasGuild);
            }

            if (guildBlessbutton != null)
            {
                guildBlessbutton.gameObject.SetActive(visible && Singleton<Corgi.GameLogic.GuildManager>.Instance.HasGuild && IsHaveBless());
            }
        }

		public UIButton GetDropInfoButton()
		{
			return dropInfoButton;
		}

		public RaidTalkButton GetRaidTalkButton()
		{
			return raidTalkButton;
		}

		public void OnClickCombatSpeedButton()
		{
			var optionValues = Singleton<OptionManager>.Instance.CombatOptionValues;
			// Toggles between speeds: any value above 1 resets to 0, otherwise it becomes 2. So 0
			// or 1 becomes 2, and 2 becomes 0. The result is assigned back through the property
			// and then applied.
			optionValues.combatSpeed = optionValues.combatSpeed > 1 ? 0 : 2;
			Singleton<OptionManager>.Instance.CombatOptionValues = optionValues;
			Singleton<OptionManager>.Instance.SetCombatSpeed(optionValues.combatSpeed);
			SetCombatSpeedButtonSprite();
		}

		public void UpdateOptionChange()
		{
			SetCombatSpeedButtonSprite();
		}

		private void SetCombatSpeedButtonSprite()
		{
			if (combatSpeedButton == null)
			{
				return;
			}

			// Speeds 0 and 1 both show the x1 sprite.
			if (Singleton<OptionManager>.Instance.CombatOptionValues.combatSpeed <= 1)
			{
				combatSpeedButton.normalSprite = "btn_battle_speed_x1";
			}
			else
			{
				combatSpeedButton.normalSprite = "btn_battle_speed_x2";
			}
		}
	}
}
