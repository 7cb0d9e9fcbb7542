/*
 * Fills a guild detail panel from a GuildInfo and a GuildMemberInfo. Awake blanks the mark sprite,
 * the exp bar and every label, and SetDetailInfo later writes each assigned element. Captions and
 * format strings come from the guildSystem localized string table. Level-based exp values,
 * language specs, the mark icon name and the player's own guild id come from the GuildManager
 * singleton. OnSetIcon turns the icon code into a sprite name and applies it through the atlas
 * manager. No state is kept between calls, so each SetDetailInfo call rewrites what it can
 * resolve, but the language label keeps earlier text when no spec matches.
 */
using System;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Panel showing a guild's details. Every label is optional and skipped when unassigned.
    /// </summary>
    public class UI_GuildInfo : MonoBehaviour
    {
        // Reference Member
        public UISprite GuildMarkSprite;
        public UILabel GuildLevelLabel;
        public UILabel GuildLanguageLabel;
        public UILabel GuildNameLabel;
        public UILabel GuildRankLabel;
        public UILabel GuildMasterLabel;
        public UILabel GuildNotifyLabel;
        public UILabel GuildMemberCountLabel;
        public UILabel GuildExpLabel;
        public UILabel GuildMoneyLabel;
        public UISprite ExpSprite;

        // MonoBehaviour
        private void Awake()
        {
            // Cleared on wake so that no placeholder text or icon shows before SetDetailInfo fills
            // the panel.
            if (GuildMarkSprite != null)
            {
                GuildMarkSprite.spriteName = string.Empty;
            }

            if (GuildLevelLabel != null)
            {
                GuildLevelLabel.text = string.Empty;
            }

            if (GuildNameLabel != null)
            {
                GuildNameLabel.text = string.Empty;
            }

            if (ExpSprite != null)
            {
                ExpSprite.fillAmount = 0.0f;
            }

            if (GuildLanguageLabel != null)
            {
                GuildLanguageLabel.text = string.Empty;
            }

            if (GuildMasterLabel != null)
            {
                GuildMasterLabel.text = string.Empty;
            }

            if (GuildMemberCountLabel != null)
            {
                GuildMemberCountLabel.text = string.Empty;
            }

            if (GuildRankLabel != null)
            {
                GuildRankLabel.text = string.Empty;
            }

            if (GuildNotifyLabel != null)
            {
                GuildNotifyLabel.text = string.Empty;
            }

            if (GuildExpLabel != null)
            {
                GuildExpLabel.text = string.Empty;
            }

            if (GuildMoneyLabel != null)
            {
                GuildMoneyLabel.text = string.Empty;
            }
        }

        /// <summary>
        /// info and members must be non-null. The member line pairs members.count with
        /// info.memberMaxCount, e.g. "Member - 18/30".
        /// </summary>
        public void SetDetailInfo(GuildInfo info, GuildMemberInfo members)
        {
            if (GuildMarkSprite != null)
            {
                // OnSetIcon writes into GuildMarkSprite without checking it, so this null check is
                // what guards that method.
                OnSetIcon(info.iconCode);
            }

            if (GuildLevelLabel != null)
            {
                // The level is shown after a fixed prefix, so level 7 gives "Lv.7".
                GuildLevelLabel.text = "Lv." + info.level.ToString();
            }

            if (GuildNameLabel != null)
            {
                GuildNameLabel.text = info.name;
            }

            if (ExpSprite != null)
            {
                // The expected percent is 0 to 100, scaled to the bar's 0 to 1 fill, e.g. 45 gives
                // 0.45.
                ExpSprite.fillAmount = Singleton<GuildManager>.Instance.GetGuildExpInfo(info.level, info.exp).percent * 0.01f;
            }

            if (GuildExpLabel != null)
            {
                // GetGuildExpInfo is called a second time with the same level and exp. The label
                // pairs the current exp with that level's maxExp, e.g. 120 exp and a max of 300
                // give "120 / 300".
                GuildExpLabel.text = CorgiString.Format("{0} / {1}", info.exp, Singleton<GuildManager>.Instance.GetGuildExpInfo(info.level, info.exp).maxExp);
            }

            // These three captions are fetched even when the labels that use them are unassigned.
            string strPolicy = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "GuildPolicy");
            string strCaptain = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "Captain");
            string strMember = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "Member");

            int count = info.memberMaxCount;
            int curCount = members.count;

            if (GuildLanguageLabel != null)
            {
                // With no guild language, the device's system language is mapped to a LangType.
                // The label keeps its text if no spec matches.
                if (info.lang == null)
                {
                    LangType langType = OptionConst.GetDefaultLanguage(Application.systemLanguage);
                    SpecGuildLanguage guildLangInfo = Singleton<GuildManager>.Instance.GetSpecGuildLanguage(langType.ToString());

                    if (guildLangInfo != null)
                    {
                        GuildLanguageLabel.text = CorgiString.Format("{0} - {1}", strPolicy, guildLangInfo.name);
                    }
                }
                else
                {
                    // The stored info.lang is passed as the spec key unchanged, while the fallback
                    // path above uses the name of the mapped LangType.
                    SpecGuildLanguage guildLangInfo = Singleton<GuildManager>.Instance.GetSpecGuildLanguage(info.lang);    
                    if (guildLangInfo != null)
                    {
                        GuildLanguageLabel.text = CorgiString.Format("{0} - {1}", strPolicy, guildLangInfo.name);  
                    }
                }
            }
            

            if (GuildMasterLabel != null)
            {
                // The captain is shown as stored in info, after the localized caption.
                GuildMasterLabel.text = CorgiString.Format("{0} - {1}", strCaptain, info.captain);
            }

            if (GuildMemberCountLabel != null)
            {
                GuildMemberCountLabel.text = CorgiString.Format("{0} - {1}/{2}", strMember, curCount, count);
            }

            // guildRankNum is a localized format string. Slot 0 receives guildRank and slot 1
            // receives rankingPoint, so the translation decides their order and wording.
            string strGuildRank = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildRankNum");

            if (GuildRankLabel != null)
            {
                GuildRankLabel.text = CorgiString.Format(strGuildRank, info.guildRank, info.rankingPoint);
            }

            if (GuildNotifyLabel != null)
            {
                string result = string.Empty;
                // The description is decoded as Base64. If decoding throws any exception, the raw
                // text is shown instead.
                try
                {
                    // The label is assigned only after decoding returns, so a throw reaches the
                    // catch before any decoded text is written. The catch then shows info.desc
                    // unchanged.
                    result = Crypt.DecodeBase64(info.desc);
                    GuildNotifyLabel.text = result;
                }
                catch (Exception e)
                {
                    GuildNotifyLabel.text = info.desc;
                }
            }

            string strGuildGold = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildGold");

            // The gold amount is shown only for the player's own guild. Other guilds show just the
            // caption.
            if (GuildMoneyLabel != null)
            {
                // Comparing the player's guild id with the shown guild's id decides whether the
                // gold figure appears. Any other guild gets only the caption.
                if (Singleton<GuildManager>.Instance.MyGuildID == info.guildId)
                {
                    GuildMoneyLabel.text = CorgiString.Format("{0} - {1}", strGuildGold, info.guildGold);
                }
                else
                {
                    GuildMoneyLabel.text = strGuildGold;
                }
            }

        }


        private void OnSetIcon(int i_iconCode)
        {
            // The icon code is resolved to a sprite name by GuildManager, and the sprite is then
            // taken from the guild mark atlas named by CorgiConst.UI_GUILD_MARK.
            string iconName = Singleton<GuildManager>.Instance.GetGuildMarkIconName(i_iconCode);
            Singleton<UIAtlasManager>.Instance.SetUISprite(GuildMarkSprite, CorgiConst.UI_GUILD_MARK, iconName);
        }
    }
}
