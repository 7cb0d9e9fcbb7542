namespace Corgi.UI
{
    using Corgi.GameLogic;
    using UnityEngine;

    /// <summary>
    /// Founds a guild from a name, a language cycled through spec language codes and one base mark.
    /// Its cost is the guildPromotionGold config value.
    /// </summary>
    public class GuildCreateDialog : DialogBase
    {
        /// <summary>
        /// InitCreateGuild indexes these arrays by base mark position, so there must be no more
        /// than three base mark codes.
        /// </summary>
        public UILabel[] baseMarkLabel = new UILabel[3];
        public UISprite[] baseMarkSprite = new UISprite[3];
        public UIInput guildName;
        public UILabel languageLabel;
        public ResourceButton CreateButton;
        public GameObject CreateConfirmPopup;
        public ResourceButton CreateConfirmButton;
        private int languageIndex;
        private int markIndex;
        private long[] languageCodes;
        private long[] baseMarkCodes;

        protected override void Awake()
        {
            this.CorgiWidgetType = UIWidgetType.GuildCreatePopup;
            base.Awake();
        }

        /// <summary>
        /// The confirm popup starts hidden, and the create button gets its cost from config.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            if (CreateConfirmPopup != null)
            {
                this.CreateConfirmPopup.SetActive(false);
            }
            
            SetButton();
        }

        private void OnSetIcon(long i_iconCode, UISprite sprite)
        {
            string iconName = GuildManager.Instance.GetGuildMarkIconName(i_iconCode);
            UIAtlasManager.Instance.SetUISprite(sprite, CorgiConst.UI_GUILD_MARK, iconName);
        }

        /// <summary>
        /// Must run before the language or mark controls or creation are used, since it fills both
        /// code arrays. languageCodes must not be empty because element 0 is read. The default mark
        /// is the second base mark.
        /// </summary>
        public void InitCreateGuild()
        {
            baseMarkCodes = GuildManager.Instance.GetGuildBaseMarkCodes();
            languageCodes = GuildManager.Instance.GetSpecGuildLanguageCodes();

            SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(languageCodes[0]).name);

            for (int i = 0; i < baseMarkCodes.Length; ++i)
            {
                baseMarkLabel[i].text = GuildManager.Instance.GetGuildFeatString(baseMarkCodes[i]);
                this.OnSetIcon(baseMarkCodes[i], this.baseMarkSprite[i]);
            }

            languageIndex = 0;
            markIndex = 1;

            CheckButton();
            CloseConfirmPopup();
        }

        private void CheckButton()
        {
            // Creation is enabled only when IsGuildPromotionGold is true.
            this.CreateButton.IsEnabled = GuildManager.Instance.IsGuildPromotionGold();
        }

        public void SetLanguageLabel(string name)
        {
            languageLabel.text = name;
        }

        /// <summary>
        /// Wraps around: with 4 codes, index 3 goes to 0, and PrePolicy takes 0 to 3.
        /// </summary>
        public void NextPolicy()
        {
            this.languageIndex++;
            if (this.languageIndex >= this.languageCodes.Length)
            {
                this.languageIndex = 0;
            }

            this.SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(this.languageCodes[this.languageIndex]).name);
        }

        public void PrePolicy()
        {
            this.languageIndex--;
            if (this.languageIndex < 0)
            {
                this.languageIndex = this.languageCodes.Length - 1;
            }

            this.SetLanguageLabel(GuildManager.Instance.GetSpecGuildLanguage(this.languageCodes[this.languageIndex]).name);
        }

        /// <summary>
        /// Not range-checked. The index must be valid in baseMarkCodes when the guild is created.
        /// </summary>
        public void SetBasicMark(int index)
        {
            this.markIndex = index;
        }

        public void ShowConfirmPopup()
        {
            // Only a null or empty name is rejected, so a name of spaces passes to the confirm
            // step.
            if (string.IsNullOrEmpty(guildName.value))
            {
                string str = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildFoundNameEmpty");
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(str, DialogType.OKOnly, null, true, 0f);
            }
            else
            {
                if (this.CreateConfirmPopup == null)
                {
                    return;
                }

                this.CreateConfirmPopup.SetActive(true);

                if (CreateConfirmButton != null)
                {
                    this.CreateConfirmButton.FormerText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "Create");
                    // The price shown and the price required come from the same config key the
                    // create button uses.
                    this.CreateConfirmButton.LatterText = GuildManager.Instance.GetGuildConfig("guildPromotionGold").ToString();
                    this.CreateConfirmButton.RequiredResource = GuildManager.Instance.GetGuildConfig("guildPromotionGold");
                }
            }
        }

        public void CloseConfirmPopup()
        {
            CreateConfirmPopup.SetActive(false);
        }

        /// <summary>
        /// The confirm popup closes before the request is sent. The name and a notice built from
        /// the basicNotice format with that name are both sent Base64-encoded. The country code
        /// comes from the selected language.
        /// </summary>
        public void OnClickGuildCreateButton()
        {
            this.CloseConfirmPopup();

            string basicFormat = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "basicNotice");
            string basic = CorgiString.Format(basicFormat, this.guildName.value);
            string messageString = Crypt.EncodeBase64(basic);
            string nameString = Crypt.EncodeBase64(guildName.value);
            string contryCode = GuildManager.Instance.GetSpecGuildLanguage(this.languageCodes[this.languageIndex]).contryCode;

            GuildManager.Instance.RequestGuildFound(
                nameString,
                "11",
                this.baseMarkCodes[this.markIndex].ToString(),
                messageString,
                contryCode,
                OnCallbackGuildFound);
        }

        /// <summary>
        /// Only SUCCESS is handled, and other results leave the dialog open without a message.
        /// </summary>
        private void OnCallbackGuildFound(CodeType resultCode, GuildInfo guildInfo)
        {
            if (resultCode == CodeType.Ok)
            {
                GuildManager.Instance.RequestGuildInfo(null);
                string strGuildName = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "GuildFoundConfirmText");
                string userString = CorgiString.Format(strGuildName, GuildManager.Instance.MyGuildInfo.name);
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(userString, DialogType.OKOnly, new Dialog.DialogHandler(this.OKHandler), true, 0f);

                if (GuildMainPanel.instance != null)
                {
                    GuildMainPanel.instance.SetMyGuild();
                }

                Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
            }
        }
        
        /// <summary>
        /// Pressing OK on the founding message closes this dialog.
        /// </summary>
        protected void OKHandler(DialogAnswerType dialogAnser)
        {
            Close();
        }

        private void SetButton()
        {
            if (this.CreateButton != null)
            {
                this.CreateButton.FormerText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "Create");
                this.CreateButton.LatterText = GuildManager.Instance.GetGuildConfig("guildPromotionGold").ToString();
                this.CreateButton.RequiredResource = GuildManager.Instance.GetGuildConfig("guildPromotionGold");
            }
        }
    }
}
