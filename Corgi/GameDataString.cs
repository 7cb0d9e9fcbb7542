/*
 * Game-specific helpers on top of the localized string tables. Most methods build a key from their
 * arguments and read it through GetString, which looks in the gameDataString table of
 * CorgiStaticStringData.Instance and returns a default when the key is absent. A few fixed
 * messages are kept as per-language fields and chosen by DefaultLanguage.Lang, so they do not go
 * through the string table. System and label lookups read their own tables and return null when a
 * key is missing. Grade-based names are wrapped in color tags taken from CorgiColor.
 */
using System;
using Corgi.UI;

namespace Corgi {
    public static class GameDataString {
        /// <summary>
        /// Fixed network-error texts, one field per language; GetNetworkConnectionErrorText reads
        /// these fields directly instead of the string table.
        /// </summary>
        public static string TextNetworkConnectionErr_ko = "서버와의 연결이 끊어졌습니다.\n 인터넷 연결상태를 확인해주세요.";
        public static string TextNetworkConnectionErr_en = "Could not connect to server.\n Please check your internet connection.";
        public static string TextNetworkConnectionErr_ja = "サーバとの接続が切れました、電波状態を確認してください。";
        public static string TextNetworkConnectionErr_zh = "服务器断开连接\n请确认网络连接状况";
		public static string TextNetworkConnectionErr_tw = "伺服器斷開連接\n請確認網路連接狀況";

        /// <summary>
        /// Title and body of the storage error, followed by the update notice, in the same
        /// one-field-per-language layout.
        /// </summary>
        public static string TextAndroidPermissionStorageTitle_ko = "설치 오류";
        public static string TextAndroidPermissionStorageTitle_en = "Installation Error";
        public static string TextAndroidPermissionStorageTitle_ja = "設置エラー";
        public static string TextAndroidPermissionStorageTitle_zh = "安装出错";
		public static string TextAndroidPermissionStorageTitle_tw = "安裝出錯";

        public static string TextAndroidPermissionStorage_ko = "기기의 용량이 부족해 게임을 설치 할 수 없습니다.\n SD 카드와 같은 외부 기억장치를 사용한다면 수정 권한이 있는지 확인해주세요.";
        public static string TextAndroidPermissionStorage_en = "There is not enough space on your device to install game.\n If you are using external storage like an SD card, please ensure you have write permissions.";
        public static string TextAndroidPermissionStorage_ja = "ストレージの空き容量が不足しています。\n外付きストレージをお使いの場合、権限設定を確認してください。";
        public static string TextAndroidPermissionStorage_zh = "内存不足无法安装游戏";
		public static string TextAndroidPermissionStorage_tw = "記憶體不足無法安裝遊戲";

        public static string TextNewVersionAvailable_ko = "새 버전의 클라이언트 배포가 확인되었습니다. 'OK' 버튼을 누르면 스토어로 이동합니다.";
        public static string TextNewVersionAvailable_en = "A new version of client is available. Press 'OK' to move to the Store.";
        public static string TextNewVersionAvailable_ja = "新しいバージョンがあります。'OK'ボタンをタップするとストアへ移動します。";
        public static string TextNewVersionAvailable_zh = "请更新至最新版本。点击OK将跳转至Store。";
		public static string TextNewVersionAvailable_tw = "請更新至最新版本。點擊OK將跳轉至Store。";

        #region ItemEnhance

        /// <summary>
        /// 아티팩트 강화 다이얼로그 문자열
        /// </summary>
        public static string GetDialogTextEquipEnhance(bool isOK, bool isSuccess) {
            // isOK takes precedence: when it is false, the error text is returned whatever
            // isSuccess holds.
            if (isOK) {
                if (isSuccess) {
                    return GetString("DialogTextSucceedToEquipEnhance");
                } else {
                    return GetString("DialogTextFailedToEquipEnhance");
                }
            } else {
                return GetString("DialogTextErrorEquipEnhance");
            }
        }

        /// <summary>
        /// 장비강화 선택 갯수에 의한 문자열 출력
        /// </summary>
        /// <param name="selected">선택한 슬롯 갯수</param>
        /// <param name="needed">필요한 슬롯 갯수</param>
        public static string GetItemEhnaceDialogHelpText(int selected, int needed) {
            // The localized template receives selected as format argument 0 and needed as argument
            // 1.
            string userSelectedStr = CorgiString.Format(GetString("ItemEhnaceDialogHelpText"), selected, needed);
            return userSelectedStr;
        }
        #endregion

        #region MobileAppStore
        /// <summary>
        /// 다이어 구매 다이얼로그 문자열
        /// </summary>
        public static string GetDialogTextBuyGem(bool isOK, int gemDelta = 0) {
            if (isOK) {
                // gemDelta is formatted only into the success text; the error text is returned
                // with no arguments.
                return CorgiString.Format(GetString("DialogTextSucceedToBuyGem"), gemDelta);
            } else {
                return GetString("DialogTextErrorBuyGem");
            }
        }
        #endregion

        #region GuildSystem
        /// <summary>
        /// Grades 1 to 5 wrap the name in a color start tag and CorgiColor.BBC_COLOR_END; any other
        /// grade returns the name unchanged. For example, grade 3 gives BBC_COLOR_BLUE + name +
        /// BBC_COLOR_END.
        /// </summary>
        public static string GetNameByGrade(int skillGrade, string name) {
            string colorString = name;
            if (skillGrade == 1) {
                colorString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_LIGHT_GREY, colorString, CorgiColor.BBC_COLOR_END);
            } else if (skillGrade == 2) {
                colorString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_GREEN, colorString, CorgiColor.BBC_COLOR_END);
            } else if (skillGrade == 3) {
                colorString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_BLUE, colorString, CorgiColor.BBC_COLOR_END);
            } else if (skillGrade == 4) {
                colorString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_PURPLE, colorString, CorgiColor.BBC_COLOR_END);
            } else if (skillGrade == 5) {
                colorString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_ORANGE, colorString, CorgiColor.BBC_COLOR_END);
            }
            return colorString;
        }
        #endregion

        #region Skill
        public static string GetShortTooltipButtonName(UIShortTopltipButtonType type) {
            // Several button types share one key: ItemEquip and RelicEquip both read
            // ShortTooltipItemEquip, and None and RelicDetail both read ShortTooltipDetailInfo. An
            // unlisted type returns "N/A" without any lookup.
            switch (type) {
                case UIShortTopltipButtonType.None:
                case UIShortTopltipButtonType.RelicDetail:
                    return GetString("ShortTooltipDetailInfo");

                case UIShortTopltipButtonType.EquipEnhance:
                    return GetString("ArtifactEnhance");

                case UIShortTopltipButtonType.EquipEnhanceS2:
                case UIShortTopltipButtonType.RelicUpgrade:
                    return GetString("ShortTooltipEquipEnhance");

                case UIShortTopltipButtonType.ItemFuse:
                    return GetString("ShortTooltipEquipFuse");

                case UIShortTopltipButtonType.SkillAwake:
                    return GetString("SkillAwake");

                case UIShortTopltipButtonType.ItemEquip:
                case UIShortTopltipButtonType.RelicEquip:
                    return GetString("ShortTooltipItemEquip");

                case UIShortTopltipButtonType.EquipRelease:
                    return GetString("ShortTooltipEquipRelease");

                case UIShortTopltipButtonType.ItemSell:
                    return GetString("ShortTooltipSell");

                case UIShortTopltipButtonType.SkillEnhance:
                    return GetString("ShortTooltipSkillEnhance");

                case UIShortTopltipButtonType.SkillEquip:
                    return GetString("ShortTooltipSkillEquip");

                case UIShortTopltipButtonType.SkillGradeUp:
                    return GetString("ShortTooltipSkillGradeUp");

                case UIShortTopltipButtonType.SkillLearn:
                    return GetString("ShortTooltipSkillLearn");

                case UIShortTopltipButtonType.EquipUnbind:
                    return GetString("ShortTooltipEquipUnbind");

                case UIShortTopltipButtonType.ItemLock:
                    return GetString("ShortTooltipItemLock");

                case UIShortTopltipButtonType.ItemUnLock:
                    return GetString("ShortTooltipItemUnLock");

                case UIShortTopltipButtonType.LuxuryFuseS2:
                    return GetString("JewelFusion");

                case UIShortTopltipButtonType.JewelBeckon:
                    // This key already carries the labelString_ prefix, because
                    // GameDataString.GetLabelString adds none.
                    return GetLabelString("labelString_scene0_main_99");

                case UIShortTopltipButtonType.EquipSmelt:
                    return GetString("Smelt");

                case UIShortTopltipButtonType.LuxuryCombine:
                    return GetString("LuxuryAdvanceTitle");

                case UIShortTopltipButtonType.SoulStoneEnhance:
                    return GetString("soulStoneEnhance");
                    
                case UIShortTopltipButtonType.SoulStoneMange:
                    return GetString("soulStoneManagement");

                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// 몬스터 등급 리턴
        /// </summary>
        /// <param name="grade"></param>
        public static string GetMonsterGrade(int grade) {
            // Grades 1 to 5 map to the keys MonsterGrade1 to MonsterGrade5; any other value
            // returns "Unknown" without a lookup.
            switch (grade) {
                case 5:
                    return GetString("MonsterGrade5");
                case 4:
                    return GetString("MonsterGrade4");
                case 3:
                    return GetString("MonsterGrade3");
                case 2:
                    return GetString("MonsterGrade2");
                case 1:
                    return GetString("MonsterGrade1");
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// 소셜 정렬 타입명
        /// </summary>
        public static string GetSocialSortTypeName(SocialSortType sortType) {
            // The enum member name serves as the key, and when the lookup gives null or an empty
            // string, that name itself is returned.
            string key = sortType.ToString();
            string value = GetString(key);
            return !string.IsNullOrEmpty(value) ? value : key;
        }

        public static string GetGuildMemberSortTypeName(GuildMemberSortType sortType) {
            // Guild member sorting follows the same rule: the enum name is both the key and the
            // fallback text.
            string key = sortType.ToString();
            string value = GetString(key);
            return !string.IsNullOrEmpty(value) ? value : key;
        }
        #endregion

        /// <summary>
        /// 캐릭터 종류 이름 반환
        /// </summary>
        /// <param name="charType">캐릭터 종류 인덱스</param>
        public static string GetCharacterTypeName(CharacterType charType) {
            // Looks up category "name" in characterInfo with the character type as code and index
            // 0.
            string value = CorgiStaticStringData.Instance.GetString(LangStringType.characterInfo, "name", (int)charType, 0);

            if (value == null) {
                // Without a name entry, Worker uses the system string "allText", and every other
                // type falls back to its enum name.
                if (charType == CharacterType.Worker) {
                    return CorgiStaticStringData.Instance.GetString(LangStringType.system, "allText");
                }
                return charType.ToString();
            }
            return value;
        }

        #region System
        public static string GetSystemString(string key) {
            // Reads the system table directly and returns null when the key is missing from both
            // the loaded data and the JSON buffer.
            string value = CorgiStaticStringData.Instance.GetString(LangStringType.system, key);

            if (value != null) {
                return value;
            }

            return null;
        }

        /// <summary>
        /// CorgiStaticStringData.GetLabelString와 달리 labelString_ 접두어를 붙이지 않음
        /// </summary>
        public static string GetLabelString(string key) {

            // The key is passed as given, so callers must include the labelString_ prefix
            // themselves.
            string value = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, key);

            if (value != null) {
                return value;
            }

            return null;
        }
        public static string GetString(string key) {
            // With a null default, a missing key returns null to callers of this overload.
            return GetString(key, null);
        }
        public static string GetString(string key, string defaultValue) {
            // Only the gameDataString table is read, and it still goes through
            // CorgiStaticStringData's buffer fallback for the current language.
            string value = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, key);

            if (value != null) {
                return value;
            }

            return defaultValue;
        }
        /// <summary>
        /// Uses the caller's method name as the key. Frame 1 of the stack trace is the calling
        /// method, and a "get_" prefix is removed, so a property getter named X looks up key X. A
        /// missing key gives "N/A".
        /// </summary>
        private static string GetString() {
            var st = new System.Diagnostics.StackTrace();
            var sf = st.GetFrame(1);
            string methodName = sf.GetMethod().Name;
            methodName = methodName.Replace("get_", string.Empty);
            return GetString(methodName, "N/A");
        }

        /// <summary>
        /// LANG에 맞는 Network error text return
        /// </summary>
        public static string GetNetworkConnectionErrorText() {
            string textMsg = null;
            // Chooses by DefaultLanguage.Lang: ko and ja have their own text, and every other
            // language gets the English text.
            if (DefaultLanguage.Lang == LangType.ko) {
                textMsg = TextNetworkConnectionErr_ko;
            } else if (DefaultLanguage.Lang == LangType.ja) {
                textMsg = TextNetworkConnectionErr_ja;
            } else{
                textMsg = TextNetworkConnectionErr_en;
            }
            
            return textMsg;
        }
        #endregion
    }
}
