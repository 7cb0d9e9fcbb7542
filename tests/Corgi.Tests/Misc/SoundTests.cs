/*
 * Plays music, voices and UI sounds through SoundHelper on a SoundManager made in the test. Clips
 * are taken from Resources at the asset path SoundHelper builds, and each is given a length. The
 * test checks that the login music plays, that moving to the world map fades the title track out
 * and releases it, and that a voice line asked for twice while playing has only one player.
 */
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>Music, voices and UI sounds: SoundHelper over the SoundManager pool.</summary>
	[Collection("engine")]
	public class SoundTests : MiscFixture
	{
		/// <summary>A clip the game's resources hold (what the sound's asset path loads).</summary>
		static AudioClip Clip(SoundType type, string name, float length)
		{
			AudioClip clip = Resources.Load<AudioClip>((SoundHelper.GetSoundFilePath(type) + name).ToLower());
			// Lengths outlast the frames run, so no clip ends on its own during the test.
			clip.length = length;
			return clip;
		}

		static SoundObject[] Playing(string clipName)
		{
			return Object.FindObjectsOfType<SoundObject>().Where(s => !s.IsEmpty && s.soundName == clipName).ToArray();
		}

		[Fact]
		public void PhaseMusicCrossfades_AndAVoiceLineIsNotStartedAgainWhilePlaying()
		{
			Clip(SoundType.BGM, "sound_bgm_title", 60f);
			Clip(SoundType.BGM, "sound_bgm_main_worldmap_01", 60f);
			string lang = OptionConst.GetPossibleLangVoiceType(OptionManager.Instance.OptionValues.languageVoice).ToString();
			// The "_2_" file is the touch voice, since the sheet's touch list is [2].
			Clip(SoundType.VOICE, "guardian/sound_voice_guardian_2_" + lang, 5f);
			Sheet("characterSoundInfo", "[{\"code\": 1, \"name\": \"guardian\", \"flagship\": [1], \"touch\": [2], \"touchRepeat\": [3], \"dead\": [4], \"noPower\": [5], \"cooldown\": [6], \"activeLuck\": [7]}]");
			new GameObject("SoundManager", typeof(SoundManager));

			SoundHelper.SetSceneBgmPlay(EGamePhase.Login);
			EngineLoop.RunFrames(5);
			SoundObject title = Playing("sound_bgm_title").Single();
			Assert.True(title.GetComponent<AudioSource>().isPlaying);

			// The next phase's music fades the old track out and releases it.
			SoundHelper.SetSceneBgmPlay(EGamePhase.WorldMap);
			// 60 frames give the crossfade time to finish and release the old track.
			EngineLoop.RunFrames(60);
			Assert.Empty(Playing("sound_bgm_title"));
			Assert.True(Playing("sound_bgm_main_worldmap_01").Single().GetComponent<AudioSource>().isPlaying);

			SoundHelper.PlayCharacterVoice(1, CharacterVoiceType.Touch);
			EngineLoop.RunFrames(5);
			SoundHelper.PlayCharacterVoice(1, CharacterVoiceType.Touch);
			EngineLoop.RunFrames(5);
			// The clip name is lowercased because Clip loads the lowercased path.
			Assert.Single(Playing("sound_voice_guardian_2_" + lang.ToLower()));
		}
	}
}
