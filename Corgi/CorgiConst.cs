using System.Text.RegularExpressions;
using Corgi;

namespace Corgi {
    /// <summary>
    /// 코르기 상수 정의처리
    /// </summary>
    public static class CorgiConst {
        #region 이펙트
        /// <summary>
        /// 스킬 이펙트 파일명 접두어
        /// </summary>
        private const string S2_SKILL_EFFECT_NAME_PREFIX = "s2_vfx_l";
        /// <summary>
        /// SCT 출력 딜레이
        /// </summary>
        public static float SCT_DELAY;
        /// <summary>
        /// 무한대, '∞'
        /// </summary>
        public static string INFINITE = "∞";
        /// <summary>
        /// 전투 기본 타임 스케일
        /// </summary>
        public static float DEFAULT_COMBAT_TIME_SCALE = 1.4f;
        /// <summary>
        /// 노멀 글자폰트
        /// </summary>
        public static int FONT_SIZE_NORMAL = 48;
        /// <summary>
        /// 치명타 글자폰트
        /// </summary>
        public static int FONT_SIZE_CRITICAL = 72;
        /// <summary>
        /// Z뎁스 처리
        /// </summary>
        public static float ZDEPTH_SCT = 6f;
        /// <summary>
        /// SCT 출력 간격
        /// </summary>
        public static float SCT_SHOW_INTERVAL = 0.5f;

        public static int ABYSS_MAX_FLOOR = 200;

        /// <summary>
        /// 초당 30프레임 기준
        /// </summary>
        public static float FRAME_TIME = 0.033f;

        /// <summary>
        /// 아틀라스 로딩 타임아웃
        /// </summary>
        public static int LOAD_UI_ATLAS_TIMEOUT = 1800;
        /// <summary>
        /// 로딩 타임 아웃
        /// </summary>
        public static int MAX_CHARACTER_LOADING_COUNT = 1800;


        /// <summary>
        /// 강화의 한도수
        /// </summary>
        public static int MAX_SMELT_COUNT = 15;
        /// <summary>
        /// 유물 사용제한 없는 수치
        /// </summary>
        public static int RELIC_USE_INFINITE = 9999;
        #endregion

        #region 경로

        public static string STORY_CHARACTER = "story_character";
        public static string UNIT_PORTRAIT = "ui_portrait";
        /// <summary>
        ///  클래스 마크 아틀라스 파일 이름.
        /// </summary>
        public static string UI_CLASS_MARK = "ui_class_mark";
        /// <summary>
        /// 길드 마크 아틀라스 파일 속성 이름.
        /// </summary>
        public static string UI_GUILD_MARK = "ui_guild_mark";

        /// <summary>
        /// 통합 아틀라스 파일 이름.
        /// </summary>
        public static string ICON_ATLAS_UNIFIED = "icon_atlas_unified";
        public static string ICON_ATLAS_UNIFIED2 = "icon_atlas_unified2";
        public static string ICON_ATLAS_UNIFIED3 = "icon_atlas_unified3";

        /// <summary>
        /// 스킬, 아이템 아이콘 경로.
        /// </summary>
        public static string ICON_ATLAS_PATH = "Icon/"; // icon atlas

        /// <summary>
        /// UI 오브젝트 경로
        /// </summary>
        public static string UI_ATLAS_PATH = "UIResource/"; // ui

        /// <summary>
        /// 빈 아이콘 이미지 이름.
        /// </summary>
        public static string NULL_SPRITE = "null_sprite";

        /// <summary>
        /// 스킬 타입 접두어
        /// </summary>
        public static string SKILL_TYPE_PREFIX = "ui_skill_type";
        /// <summary>
        /// 스킬 레벨 접두어
        /// </summary>
        public static string SKILL_LEVEL_PREFIX = "LV.";
        /// <summary>
        /// 장비 등급 접두어
        /// 등급에 따른 테두리 명
        /// ui_inven_slot2000 /	 ui_inven_slot2001 /	 ui_inven_slot2002 /	 ui_inven_slot2003 /	 ui_inven_slot2004 / 	ui_inven_slot2005 			
        /// </summary>
        public static string EQUIP_GRADE_PREFIX = "ui_inven_slot";

        /// <summary>
        /// 전투 상태효과 버프 테두리명
        /// </summary>
        public static string COMBAT_BUFF = "ui_slot_buff";

        /// <summary>
        /// 전투 상태효과 디버프 테두리명
        /// </summary>
        public static string COMBAT_DEBUFF = "ui_slot_debuff";
        /// <summary>
        /// 캐릭터 죽은 모델 접미사
        /// </summary>
        public static string CHARACTER_DEAD_MODEL_SUFFIX = "_dead";

        /// <summary>
        /// 버프 스택수 아이콘 이름 : 5개
        /// </summary>
        public static string BUFF_STACK_SPRITE_FIVE = "buff_stack_five";
        /// <summary>
        /// 디 버프 스택수 아이콘 이름 : 5개
        /// </summary>
        public static string DEBUFF_STACK_SPRITE_FIVE = "debuff_stack_five";
        /// <summary>
        /// 버프 스택수 아이콘 이름 : 1개
        /// </summary>
        public static string BUFF_STACK_SPRITE_ONE = "buff_stack_one";
        /// <summary>
        /// 디버프 스택수 아이콘 이름 : 1개
        /// </summary>
        public static string DEBUFF_STACK_SPRITE_ONE = "debuff_stack_one";
        /// <summary>
        /// 버프 해제 안되는 버프 : 버프해제 배경이미지
        /// </summary>
        public static string BUFF_CAN_NOT_DISPEL = "can_not_dispel_buff";
        /// <summary>
        /// 디버프 해제 안되는 버프 : 버프해제 배경이미지
        /// </summary>
        public static string DEBUFF_CAN_NOT_DISPEL = "can_not_dispel_debuff";

        /// <summary>
        /// 쿨타임으로 스킬이 비활성화 된 경우 텍스쳐
        /// </summary>
        public static string SLOT_DISABLE_COOLTIME = "slot_disable_cooltime";
        /// <summary>
        /// 캐릭터가 행동불가 상태로 인하여 스킬이 비활성화 된 경우 텍스쳐
        /// </summary>
        public static string SLOT_DISABLE_CANNOT_ACTION = "slot_disable_cannot_action";

        /// <summary>
        /// 턴 리스트 프레임 이미지명
        /// </summary>
        public static string TURN_LIST_FRAME = "turn_list_frame";

        /// <summary>
        /// 변경된 턴 이미지 이름
        /// </summary>
        public static string UI_BATTLE_TURN_DONE = "ui_battle_turn_done";
        /// <summary>
        /// 변경된 턴 이미지 이름
        /// </summary>
        public static string UI_BATTLE_TURN_DEADLY = "ui_battle_turn_deadly";

        /// <summary>
        /// 캐릭터 진행바 이펙트 이름
        /// </summary>
        public static string EFFECT_LONGKEY_PATH = "Effects/UI/effect_ui_longkey_container";
        #endregion

        /// <summary>
        /// 스킬 슬롯 애니메이션
        /// </summary>
        public static float SKILL_SLOT_REVERSE_TIME = 0.4f;
        /// <summary>
        /// 스킬 슬롯 애니메이션 (Half)
        /// </summary>
        public static float SKILL_SLOT_REVERSE_TIME_HALF = 0.4f;
        /// <summary>
        /// 스킬 슬롯 확대배율
        /// </summary>
        public static float SKILL_SLOT_SCALE_UP_RATIO = 1.2f; // 스킬 슬롯 확대배율
        
        #region 경로
        /// <summary>
        /// 기본 배경 이름
        /// </summary>
        public static string DEFAULT_MAIN_BG_NAME = "dungeonbg_plain"; // 메인 배경 이름
        /// <summary>
        /// 올클리어시 메인 배경 이름
        /// </summary>
        public static string ALL_CLEAR_MAIN_BG_NAME = "dungeonbg_epilogue"; // 메인 배경 이름

        /// <summary>
        /// 캐릭터 폴더
        /// </summary>
        public static string CHARACTER_FOLDER = "Characters/";

        /// <summary>
        /// 몬스터 모델 폴더
        /// </summary>
        public static string MONSTER_MODEL_FOLDER = "Monsters/";

        /// <summary>
        /// 던전배경 폴더
        /// </summary>
        public static string DUNGEON_BG_FOLDER = "DungeonBG/";

        /// <summary>
        /// 이펙트 폴더
        /// </summary>
        public static string EFFECT_FOLDER = "Effects/";

        /// <summary>
        /// 스토리 폴더
        /// </summary>
        public static string STORY_FOLDER = "Story/";

        /// <summary>
        /// 사운드 폴더
        /// </summary>
        public static string SOUND_FOLDER = "Sounds/";

        /// <summary>
        /// 튜토리얼 폴더
        /// </summary>
        public static string TUTORIAL_FOLDER = "TutorialAsset/";
        /// <summary>
        /// 텍스쳐 폴더
        /// </summary>
        public static string TEXTURE_FOLDER = "Texture/";

        /// <summary>
        /// 몬스터 스킬 사운드 prefix
        /// </summary>
        public static string MONSTER_SKILL_SOUND = "sound_effect_skill_mon";

        /// <summary>
        /// 몬스터 스파인 죽음 이펙트 리소스 경로
        /// </summary>
        public static string MONSTER_DEATH_EFFECT_PATH = "Effects/Etc/effect_mon_death_3";

        /// <summary>
        /// 장비 교체 이펙트 리소스 경로
        /// </summary>
        public static string EQUIP_CHANGE_EFFECT_PATH = "Prefabs/effect_ui_equipment_change";

        /// <summary>
        /// 아이콘 획득 이펙트 리소스 경로
        /// </summary>
        public static string ICON_POINT_EFFECT_PATH = "Prefabs/effect_ui_icon_point_flare";

        /// <summary>
        /// 스킬 장착 이펙트 리소스 경로
        /// </summary>
        public static string SKILL_INSTALLATION_EFFECT_PATH = "Prefabs/effect_ui_skillInstallation";

        /// <summary>
        /// 스킬 배움 경로
        /// </summary>
        public static string SKILL_LEARN_EFFECT_PATH = "Prefabs/effect_ui_12_skillStrengthen_status0";
        /// <summary>
        /// 캐릭터 스탯 레벨업시
        /// </summary>
        public static string CHARACTER_STAT_UPGRADE_EFFECT_PATH = "Prefabs/effect_ui_12_skillStrengthen_red";

        /// <summary>
        /// 캐릭터 UP시
        /// </summary>
        public static string CHARACTER_UPGRADE_EFFECT_PATH = "Prefabs/effect_character_upgrade";
        /// <summary>
        /// 캐릭터 슬롯아이템
        /// </summary>
        public static string SLOTITEM_PARTYCHARACTER = "Prefabs/Slots/slotItem_PartyCharacter";

        /// <summary>
        /// 캐릭터 슬롯아이템
        /// </summary>
        public static string SLOTITEM_EXPLORECHARACTER = "Prefabs/Slots/slotItem_ExploreCharacter";
        /// <summary>
        /// 비어있는 스킬 슬롯일때 스킬 버튼에 출력 텍스쳐
        /// </summary>
        public static string ICON_UNLOCKED_BLANK_SKILL = "icon_slot_unlocked";


        /// <summary>
        /// 장비 귀속 아이템(파란걸찍)
        /// </summary>
        public static string ICON_EQUIP_BIND_BLUE = "icon_bind_item_blue";

        /// <summary>
        /// 장비 귀속 아이템(내것걸찍)
        /// </summary>
        public static string ICON_EQUIP_BIND_YELLOW = "icon_bind_item_mine";

        #endregion



        /// <summary>
        /// 스킬 효과 아이디에 따른 파일경로(리졸트경로+이펙트명)
        /// </summary>
        /// <param name="effectName">효과 리소스 파일명</param>
        /// <returns>이펙트 파일 경로</returns>
        public static string GetEffectPath(string effectName) {
            // Null or empty gives null, not a folder path.
            if (string.IsNullOrEmpty(effectName)) {
                return null;
            }
            // Lowercased only for matching; the returned path keeps the caller's casing of
            // effectName.
            string fileName = effectName.ToLower();

            // Used when no branch below matches, including "effect_skill_" names whose category is
            // not listed.
            string folderName = "Effects/Skill/";
            // Branch order matters because the prefixes overlap. "effect_skill_mon_vari_" must be
            // tested before "effect_skill_mon_", and both before "effect_skill_". Reordering would
            // send variant monster effects to a less specific folder.
            if (fileName.StartsWith(S2_SKILL_EFFECT_NAME_PREFIX)) {
                // The two characters after "s2_vfx_l" pick the folder, so "s2_vfx_l03_fire" gives
                // "03" and "Effects/S2_Skill_L03/". A name with fewer than two characters after
                // the prefix throws ArgumentOutOfRangeException.
                string folderNO = fileName.Substring(S2_SKILL_EFFECT_NAME_PREFIX.Length, 2);
                folderName = CorgiString.Format("Effects/S2_Skill_L{0}/", folderNO);
            } else if (fileName.StartsWith("effect_usualhit_")) {
                folderName = "Effects/UsualHit/";
            } else if (fileName.StartsWith("effect_skill_mon_vari_")) {//변화된 몹 스킬이펙트(일단 봄의서 2번째 보스몹 이펙트 대상)
                folderName = "Effects/SkillMonVari/";
            } else if (fileName.StartsWith("effect_skill_mon_")) { //발라리안 스킬 2개뿐이지만 폴더명은 나중을 위해 기존처럼 유지함. 하지만 안쓸듯.
                folderName = "Effects/SkillMon/";
            } else if (fileName.StartsWith("fx_bossstage")) { //보스 스테이지(사우나석상) 보스 이펙트
                folderName = "Effects/FxBossStage/";
            } else if (fileName.StartsWith("effect_skill_")) {
                // Category patterns need digits between "effect_skill_" and the category word.
                // "effect_skill_12_holy_burst" goes to "Effects/Skill_Holy/", while
                // "effect_skill_holy_burst" matches none and stays in "Effects/Skill/". The first
                // matching pattern wins.
                if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_physical_.*")) {
                    folderName = "Effects/Skill_Physical/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_marksmanship_.*")) {
                    folderName = "Effects/Skill_Marksmanship/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_spirit_.*")) {
                    folderName = "Effects/Skill_Spirit/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_elemental_.*")) {
                    folderName = "Effects/Skill_Elemental/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_nature_.*")) {
                    folderName = "Effects/Skill_Nature/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_shadow_.*")) {
                    folderName = "Effects/Skill_Shadow/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_holy_.*")) {
                    folderName = "Effects/Skill_Holy/";
                } else if (IsRegExpMatch(fileName, "effect_skill_[0-9]+_prime_.*")) {
                    folderName = "Effects/Skill_Prime/";
                } 
            }

            // Folder plus the unmodified name, with no extension added.
            // "Effect_Skill_12_Holy_Burst" gives "Effects/Skill_Holy/Effect_Skill_12_Holy_Burst".
            return CorgiString.Format("{0}{1}", folderName, effectName);
        }
        /// <summary>
        /// Case-insensitive and unanchored: the pattern may match anywhere in str, not only at its
        /// start. Callers that need a prefix match must anchor the pattern or test the prefix
        /// first, as GetEffectPath does with StartsWith.
        /// </summary>
        public static bool IsRegExpMatch(string str, string pattern) {
            if (Regex.IsMatch(str, pattern, RegexOptions.IgnoreCase)) {
                return true;
            } else {
                return false;
            }
        }
    }
}
