/*
 * Wraps SoundManager with game-level rules for choosing, naming and limiting sounds. BGM is picked
 * from the game phase, from a stage's dungeon background spec, or from a combat result, and the
 * last dungeon stage is remembered so its music can be restarted later. Voice clip names are built
 * from a model name, an index and the voice language that OptionConst reports as usable. Skill
 * effect sounds are counted per frame in shared static dictionaries so that bursts of identical
 * sounds are limited. Every method that plays, stops or fades a sound returns at once when
 * SoundManager.isInited is false.
 */
using Corgi;
using System;
using System.Collections.Generic;
using Corgi.UI;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

public class SoundHelper
{
    /// <summary>
    /// Every track chosen here loops. Phases with no case of their own fall back to the lobby
    /// track.
    /// </summary>
    public static void SetSceneBgmPlay(EGamePhase gamePhase)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        switch (gamePhase)
        {
            case EGamePhase.PostLogin:
            case EGamePhase.MainMenu:
                //bgm_lobby
                SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_main_lobby_01", true);
                break;
            // Nothing is played or stopped here, so whatever BGM is already running keeps playing.
            case EGamePhase.WaitForServer:
                {

                }
                break;
            case EGamePhase.Login:
                SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_title", true);
                break;
            case EGamePhase.WaitIntroMovie:
            case EGamePhase.Prologue:
                //bgm_prologue
                SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_prologue", true);
                break;
            case EGamePhase.LoadWorldMap:
            case EGamePhase.WorldMap:
                //bgm_worldmap
                SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_main_worldmap_01", true);
                break;
            default:
                SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_main_lobby_01", true);
                break;
        }
    }

    #region BGM PLAY

    /// <summary>
    /// Stage code whose dungeon BGM was last started, or -1 if none has been. It is set only after
    /// a clip name has been found.
    /// </summary>
    private static long LastPlayDungeonBgm = -1;
    /// <summary>
    /// LastPlayDungeonBgm is left as it is, so LastDunngeonBgmPlay can bring the dungeon music back
    /// after this stop.
    /// </summary>
    public static void StopCombatResultBgm()
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        SoundManager.instance.StopAllSound(SoundType.BGM, true);
    }
    /// <summary>
    /// Resolves the stage code to a dungeon background info code and plays that spec's BGM. If the
    /// code is not found, or if the spec has no clip name, nothing changes.
    /// </summary>
    public static void SetDungeonBgmPlay(long stageCode)
    {
        if (!SoundManager.isInited)
        {
            return;
        }

        long dungeonBGInfoCode = -1;

        SpecStageInfo stageInfo = CorgiLogicHelper.GetSpecStageInfo(stageCode);
        if (stageInfo != null)
        {
            dungeonBGInfoCode = stageInfo.dungeonBGInfoCode;
        }

        // The guild raid table is tried only when the regular stage lookup fails. A regular stage
        // whose code is 0 never reaches it.
        if (stageInfo == null)
        {
            SpecGuildRaidStageInfo guildRaidStageInfo = Singleton<CorgiStaticData>.Instance.GetData("guildRaidStageInfo", stageCode) as SpecGuildRaidStageInfo;
            if (guildRaidStageInfo != null)
            {
                dungeonBGInfoCode = guildRaidStageInfo.dungeonBGInfoCode;
            }
        }

        // Codes of 0 or below are skipped, including the -1 left when neither table knows the
        // stage. In that case the current BGM and LastPlayDungeonBgm stay unchanged.
        if (dungeonBGInfoCode > 0)
        {
            SpecDungeonBGInfo specDungeonBGInfo = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, dungeonBGInfoCode) as SpecDungeonBGInfo;
            if (specDungeonBGInfo == null)
            {
                Debug.LogWarning("specDungeonBGInfo == null");
                return;
            }

            string bgmSoundName = specDungeonBGInfo.bgm;
            {
                if (bgmSoundName == null)
                {
                    return;
                }

                // The stage code is recorded before playback is requested, so a later replay can
                // look the spec up again.
                LastPlayDungeonBgm = stageCode;

                SoundManager.instance.PlaySound(SoundType.BGM, bgmSoundName, true);
            }
        }
    }
    public static void LastDunngeonBgmPlay()
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        
        // -1 means no dungeon BGM has been started yet. A replay repeats the full spec lookup in
        // SetDungeonBgmPlay.
        if (LastPlayDungeonBgm != -1)
            SetDungeonBgmPlay(LastPlayDungeonBgm);
    }
    /// <summary>
    /// Only Finish and GameOver choose a track. Any other state leaves the current BGM alone.
    /// </summary>
    public static void PlayCombatResultBgm(DungeonState state)
    {
        if (!SoundManager.isInited)
        {
            return;
        }

        if (state == DungeonState.Finish)
        {
            //combat_bgm_result_01
            SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_combat_result_01", true);
        }
        else if (state == DungeonState.GameOver)
        {
            //combat_bgm_result_02
            SoundManager.instance.PlaySound(SoundType.BGM, "sound_bgm_combat_result_02", true);
        }
    }
    #endregion

    #region FX_SOUND_COMMON
    /// <summary>
    /// Names without "voice" are returned unchanged. A voice name is read as a comma-separated list
    /// of candidates, and one candidate is chosen at random. That candidate is split on '_', and
    /// its third and fourth parts become the model and index. For example, "sound_voice_abc_3" with
    /// the language en gives "abc/sound_voice_abc_3_en". A candidate with fewer than four parts
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static string GetPathSkillEffectSound(string soundName)
    {
        if (soundName.Contains("voice"))
        {
            // The two-character separator "/," is turned into a single comma first, so it splits
            // the list the same way a comma does.
            if (soundName.Contains("/,"))
                soundName = soundName.Replace("/,", ",");

            string[] arrSoundName = soundName.Split(',');
            int length = arrSoundName.Length;
            if (length > 0)
            {
                // The int overload of Random.Range excludes its upper bound, so the result is a
                // valid index from 0 to length-1.
                int random = UnityEngine.Random.Range(0, length);
                string path = arrSoundName[random];
                string[] dir = path.Split('_');

                LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
                voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);

                string modelName = dir[2];
                string index = dir[3];
                soundName = CorgiString.Format("{0}/sound_voice_{0}_{1}_{2}", modelName, index, voiceLang.ToString());
            }
        }
        return soundName;
    }
    /// <summary>
    /// Returns how many times this raw name has been counted in the current frame. The counts are
    /// cleared by the first PlaySkillEffectSound call of each new frame.
    /// </summary>
    public static int GetPlayingCountSkillSound(string soundName)
    {
        if (playingFxSoundList.ContainsKey(soundName))
        {
            return playingFxSoundList[soundName];
        }
        return 0;
    }
    /// <summary>
    /// Frame number of the last time the two tables below were cleared.
    /// </summary>
    static int prevFrameCount = -1;
    /// <summary>
    /// Maps each raw sound name to the number of calls recorded for it during prevFrameCount.
    /// </summary>
    static Dictionary<string, int> playingFxSoundList = new Dictionary<string, int>();
    /// <summary>
    /// Maps each raw sound name to the start delays recorded for it this frame. At most two
    /// identical delays are kept for a name.
    /// </summary>
    static Dictionary<string, List<float>> playingFxSoundStartDelayList = new Dictionary<string, List<float>>();
    public static void PlaySkillEffectSound(string soundName, float startDelay)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        if (soundName == null)
        {
            return;
        }
        // The first call in a new frame only clears the tables and plays without being recorded.
        // Later calls in the same frame are counted. For a name first seen mid-frame, a third call
        // with the same startDelay is dropped, and so is its tenth call overall. The counter is
        // raised even when the delay rule drops the call.
        int curFrameCount = Time.frameCount;
        if (curFrameCount == prevFrameCount)
        {
            if (!playingFxSoundList.ContainsKey(soundName))
            {
                playingFxSoundList.Add(soundName, 1);
            }
            else
            {
                playingFxSoundList[soundName] = playingFxSoundList[soundName] + 1;
            }

            if (!playingFxSoundStartDelayList.ContainsKey(soundName))
            {
                List<float> list = new List<float>();
                list.Add(startDelay);
                playingFxSoundStartDelayList.Add(soundName, list);
            }
            else
            {
                int startDelayCount = 0;
                foreach (float item in playingFxSoundStartDelayList[soundName])
                {
                    if (startDelay == item)
                    {
                        ++startDelayCount;
                    }
                }
                if (startDelayCount < 2)
                {
                    playingFxSoundStartDelayList[soundName].Add(startDelay);
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            prevFrameCount = Time.frameCount;
            playingFxSoundList.Clear();
            playingFxSoundStartDelayList.Clear();
        }

        if (playingFxSoundList.ContainsKey(soundName) && playingFxSoundList[soundName] >= 10)
        {
            return;
        }

        // Throttling uses the raw name, so the counts ignore which random candidate and which
        // language are picked here.
        soundName = GetPathSkillEffectSound(soundName);
        // The resolved name decides the channel: names containing "voice" go to VOICE, and all
        // others go to SE.
        if (soundName.Contains("voice"))
        {
            SoundManager.instance.PlaySound(SoundType.VOICE, soundName, false, startDelay);
        }
        else
        {
            SoundManager.instance.PlaySound(SoundType.SE, soundName, false, startDelay);
        }
    }
    #endregion

    #region FX_SOUND_MONSTER
    public static void PlayMonsterDeathSound(float startDelay = 0f)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        SoundManager.instance.PlaySoundOneShot("sound_fx_mon_death", SoundType.SE, SoundManager.instance.SeVolume, startDelay);
    }
    /// <summary>
    /// Korean uses the base name "sound_{monster}". Other languages first try a suffixed clip such
    /// as "sound_x_en" in the SPECIAL_ACTION set, and fall back to "sound_x" if that clip is not
    /// found.
    /// </summary>
    public static string GetPathMonsterSpecialSound(string monsterName)
    {
        LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
        voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);

        string soundName = string.Empty;
        if (voiceLang == LangType.ko)
        {
            soundName = CorgiString.Format("sound_{0}", monsterName);
        }
        else
        {
            soundName = CorgiString.Format("sound_{0}_{1}", monsterName, voiceLang.ToString());
            if (!SoundManager.instance.IsExitSoundClip(SoundType.SPECIAL_ACTION, soundName))
            {
                soundName = CorgiString.Format("sound_{0}", monsterName);
            }
        }
        return soundName;
    }
    public static void PlayMonsterSpecialSound(string monsterName, float startDelay = 0f)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        if (monsterName == null)
        {
            return;
        }
        LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
        voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);

        // The language-specific name and its fallback are worked out entirely inside
        // GetPathMonsterSpecialSound.
        string soundName = GetPathMonsterSpecialSound(monsterName);
        SoundManager.instance.PlaySoundOneShot(soundName, SoundType.SPECIAL_ACTION, SoundManager.instance.SeVolume, startDelay);
    }
    /// <summary>
    /// The start delay is the spec delay plus the caller's delay, using the combat field when
    /// inCombat is set. For example, a specialSoundDelay of 0.5 with delay 0.2 gives 0.7 seconds.
    /// </summary>
    public static void PlayCharacterSpecialSound(long code, float delay, bool inCombat = false)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        SpecCharacterSoundInfo info = CorgiLogicHelper.GetCharacterSoundInfo(code);
        if (info == null) return;

        string soundName = info.specialSoundName;
        if (string.IsNullOrEmpty(soundName))
        {
            return;
        }

        float startDelay;
        if (!inCombat)
            startDelay = (float)info.specialSoundDelay + delay;
        else
            startDelay = (float)info.specialSoundCombatDelay + delay;

        SoundManager.instance.PlaySound(SoundType.SPECIAL_ACTION, soundName, false, startDelay);
    }

    /// <summary>
    /// Fades the same spec clip that PlayCharacterSpecialSound plays. PlayCharacterVoice calls it
    /// when it cuts off an earlier voice.
    /// </summary>
    public static void FadeOutCharacterSpecialSound(long code)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        SpecCharacterSoundInfo info = CorgiLogicHelper.GetCharacterSoundInfo(code);
        if (info == null) return;

        string soundName = info.specialSoundName;
        if (string.IsNullOrEmpty(soundName))
        {
            return;
        }

        SoundManager.instance.FadeOutSound(SoundType.SPECIAL_ACTION, soundName);
    }

    /// <summary>
    /// A model with no skin code (-1) plays nothing. Otherwise the code overload runs with zero
    /// delay.
    /// </summary>
    public static void PlayCharacterVoice(string modelName, CharacterVoiceType type)
    {
        Debug.LogWarning("*** PlayCharacterVoice : " + modelName + " / " + type);
        long code = CorgiLogicHelper.GetCharacterSkinCodeByModelName(modelName);
        if (code != -1)
        {
            PlayCharacterVoice(code, type, 0);
        }
    }

    /// <summary>
    /// The VOICE folder includes the language, for example "Sounds/voice_en/". Any type without a
    /// folder gets null rather than an empty string.
    /// </summary>
    public static string GetSoundFilePath(SoundType soundType)
    {
        string filePath = string.Empty;
        if (soundType == SoundType.BGM)
            filePath = "Sounds/bgm/";
        else if (soundType == SoundType.SE)
            filePath = "Sounds/fx/";
        else if (soundType == SoundType.UI)
            filePath = "Sounds/ui/";
        else if (soundType == SoundType.SPECIAL_ACTION)
            filePath = "Sounds/special/";
        else if (soundType == SoundType.VOICE)
        {
            LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
            voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);
            filePath = CorgiString.Format("{0}{1}/", "Sounds/voice_", voiceLang);
        }

        if (filePath.Length > 0)
            return filePath;
        else
            return null;
    }

    public static void PlayCharacterVoice(long code, CharacterVoiceType type, float delay = 0f)
    {
        Debug.LogWarning("PlayCharacterVoiceWithCode : " + code + " / " + type + " / " + delay);
        if (!SoundManager.isInited)
        {
            return;
        }
        SpecCharacterSoundInfo info = CorgiLogicHelper.GetCharacterSoundInfo(code);
        if (info == null) return;

        LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
        voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);
        string modelName = info.name;
        int index = info.GetRandomSound(type);
        string soundName = CorgiString.Format("{0}/sound_voice_{0}_{1}_{2}", modelName, index, voiceLang.ToString());
        // The duplicate check uses only the lowercased file part after the last '/'. For example,
        // "abc/sound_voice_abc_2_en" becomes "sound_voice_abc_2_en".
        if (SoundManager.instance.CheckAreadyPlaying(soundName.Substring(soundName.LastIndexOf('/') + 1).ToLower(), SoundType.VOICE))
            return;

        {
            // For birth, death and attack voices, any voice matching the model's
            // "sound_voice_{model}" clip name is faded out. If a fade happened, the new voice
            // starts 0.2 seconds later and the character's special sound is faded as well.
            if (type == CharacterVoiceType.COMBAT_BIRTH || type == CharacterVoiceType.Dead || type == CharacterVoiceType.COMBAT_ATTACK)
            {
                string clipName = CorgiString.Format("sound_voice_{0}", modelName);
                bool ret = SoundManager.instance.FadeOutSound(SoundType.VOICE, clipName);
                if (ret)
                {
                    delay += 0.2f;
                    FadeOutCharacterSpecialSound(code);
                }
            }
        }

        SoundManager.instance.PlaySound(SoundType.VOICE, soundName, false, delay);

        // The special sound gets the delay that may already include the extra 0.2 seconds. Because
        // inCombat is left false, the non-combat spec delay is used.
        if (type == CharacterVoiceType.COMBAT_BIRTH || type == CharacterVoiceType.Dead || type == CharacterVoiceType.COMBAT_ATTACK)
        {
            PlayCharacterSpecialSound(code, delay);
        }
    }

    /// <summary>
    /// The model is the text before the first '_'. Pending "story" sounds are cancelled first, so
    /// only the new story line plays. For example, "abc_01" becomes
    /// "abc/sound_voice_story_abc_01_en".
    /// </summary>
    public static void PlayCharacterStoryVoice(string voiceName)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        if (voiceName == null)
        {
            return;
        }

        string[] arrVoiceName = voiceName.Split('_');
        string modelName = arrVoiceName[0];
        SoundManager.instance.CancelPlaySound("story");

        LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
        voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);
        string soundName = CorgiString.Format("{0}/sound_voice_story_{1}_{2}", modelName, voiceName, voiceLang.ToString());

        SoundManager.instance.PlaySound(SoundType.VOICE, soundName);
    }

    /// <summary>
    /// The key serves as both the folder and the model part of the name. For example, key "p" with
    /// index 2 gives "p/sound_voice_p_2_en".
    /// </summary>
    public static void PlayPrologueVoice(string key, int index)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        LangType voiceLang = Singleton<OptionManager>.Instance.OptionValues.languageVoice;
        voiceLang = OptionConst.GetPossibleLangVoiceType(voiceLang);
        string soundName = CorgiString.Format("{0}/sound_voice_{0}_{1}_{2}", key, index, voiceLang.ToString());

        SoundManager.instance.PlaySound(SoundType.VOICE, soundName);
    }
    #endregion

    #region UI_SOUND
    /// <summary>
    /// Null or empty names are ignored. The volume is the SE volume scaled by the ratio, so 0.8 ×
    /// 0.5 plays at 0.4.
    /// </summary>
    public static void PlayUISound(string soundName, float volumeRatio)
    {
        if (!SoundManager.isInited)
        {
            return;
        }
        if (soundName == null || soundName.Length == 0)
        {
            return;
        }
        float volume = SoundManager.instance.SeVolume * volumeRatio;
        SoundManager.instance.PlaySoundOneShot(soundName, SoundType.UI, volume);
    }

    /// <summary>
    /// Plays at the full SE volume, with a ratio of 1.
    /// </summary>
    public static void PlayUISound(string soundName)
    {
        PlayUISound(soundName, 1.0f);
    }
    #endregion
}
