/*
 * Turns language enum values into the names shown in the options popups, picks a starting language
 * from the device's system language, and narrows a text language to one of the voice languages on
 * offer. Display names come from GameDataString under "LanguageName_" or "LanguageVoiceName_"
 * keys. When the table returns null, built-in English names are used instead. The support checks
 * feed both the name fallback and the voice mapping, so changing them changes what every caller
 * gets.
 */
using UnityEngine;

namespace Corgi.UI
{
    public static class OptionConst
    {
        /// <summary>
        /// Fallback display names, used only when the string table has no entry for a language.
        /// </summary>
        private const string DEFAULT_KOREAN     = "Korean";
        private const string DEFAULT_ENGLISH    = "English";
        private const string DEFAULT_JAPANESE   = "Japanese";
        private const string DEFAULT_CHINESE    = "Chinese";
        private const string DEFAULT_CHINESE_TW = "ChineseTw";
        private const string DEFAULT_SPANISH    = "Spanish";
        private const string DEFAULT_FRENCH     = "French";
        private const string DEFAULT_GERMAN     = "German";
        private const string DEFAULT_ITALIAN    = "Italian";
        private const string DEFAULT_RUSSIAN    = "Russian";
        private const string DEFAULT_PORTUGUESE = "Portuguese";
        
        // 설정에 표시할 언어 이름 얻기.
        // 아직 특정 언어가 설정 되지 않은 상태에서는 기본 언어 이름으로 얻는다.
        public static string GetLangString(LangType langType)
        {
            // The key is built from the enum member name, so LangType.tw looks up
            // "LanguageName_tw". If that lookup returns null, the built-in name "ChineseTw" is
            // used.
            string langString = GameDataString.GetString("LanguageName_" + langType.ToString());
            if (langString == null)
                langString = GetLangStringDefault(langType);

            return langString;
        }

        public static string GetLangVoiceString(LangType langType)
        {
            // A missing voice name falls back to the ordinary text name through GetLangString,
            // which can still use the string table, rather than going straight to the built-in
            // name.
            string langString = GameDataString.GetString("LanguageVoiceName_" + langType.ToString());
            if (langString == null)
                return GetLangString(langType);

            return langString;
        }

        private static string GetLangStringDefault(LangType langType)
        {
            switch (langType)
            {
                case LangType.ko:   return DEFAULT_KOREAN;
                case LangType.en:  return DEFAULT_ENGLISH;
                case LangType.ja: return DEFAULT_JAPANESE;
                // With SupportChinese returning true as written, zh and tw get their own names.
                // Otherwise both would show as English.
                case LangType.zh:       return SupportChinese() ? DEFAULT_CHINESE : DEFAULT_ENGLISH;
                case LangType.tw:       return SupportChinese() ? DEFAULT_CHINESE_TW : DEFAULT_ENGLISH;
                case LangType.es:       return DEFAULT_SPANISH;
                case LangType.fr:       return DEFAULT_FRENCH;
                case LangType.de:       return DEFAULT_GERMAN;
                case LangType.it:       return DEFAULT_ITALIAN;
                case LangType.ru:       return DEFAULT_RUSSIAN;
                case LangType.pt:       return DEFAULT_PORTUGUESE;
            }

            // Any enum value not listed above yields null, and GetLangString returns that null
            // unchanged.
            return null;
        }

		public static LangType GetDefaultLanguage(SystemLanguage systemLang)
		{
			// Any system language without a case below, such as Thai, ends up as English.
			LangType langType = LangType.en;

			switch(systemLang)
			{
				case SystemLanguage.Korean:
					langType = LangType.ko;
					break;
				case SystemLanguage.Japanese:
					langType = LangType.ja;
					break;
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional:
					{
						// Simplified and traditional device settings are not told apart here;
						// GamePhaseManager decides which Chinese variant the device gets.
						if (SupportChinese())
							langType = Singleton<GamePhaseManager>.Instance.GetDeviceLangForChinese();
						else
							langType = LangType.en;
					}
					break;
				case SystemLanguage.Spanish:
					langType = LangType.es;
					break;
				case SystemLanguage.German:
					langType = LangType.de;
					break;
				case SystemLanguage.French:
					langType = LangType.fr;
					break;
				case SystemLanguage.Italian:
					langType = LangType.it;
					break;
				case SystemLanguage.Russian:
					langType = LangType.ru;
					break;
				case SystemLanguage.Portuguese:
					langType = LangType.pt;
					break;
				default:
					langType = LangType.en;	// 영어 예비
					break;
			}

            return langType;
		}


        /// <summary>
        /// Maps a text language to a voice language: ko and ja keep their own voice, zh keeps zh,
        /// and everything else becomes en. For tw, SupportChineseVoice(tw) is false, so tw falls
        /// through to en rather than zh.
        /// </summary>
        public static LangType GetPossibleLangVoiceType(LangType langTextType)
        {
            if (langTextType == LangType.zh
                || langTextType == LangType.tw)
            {
                if (SupportChineseVoice(langTextType))
                {
                    return LangType.zh;
                }
            }
            else if (langTextType == LangType.ko
                || langTextType == LangType.ja)
            {
                return langTextType;
            }
            
            return LangType.en;
		}


        // 중국어 지원
        public static bool SupportChinese()
        {
            bool supported = true;
            return supported;
        }

        // 스페인어 지원
        public static bool SupportSpanish()
        {
            bool supported = true;
            return supported;
        }

        // 중국어 음성 지원
        public static bool SupportChineseVoice(LangType langTextType)
        {
            // Only simplified Chinese reports a Chinese voice; the traditional variant and every
            // other value return false.
            if (langTextType == LangType.zh)
				return true;
            else if (langTextType == LangType.tw)
				return false;

			return false;
		}
    }
}
