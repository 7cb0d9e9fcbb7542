/*
 * Keeps one character's sound table: lists of int sound indices for each voice situation, plus
 * optional special-sound settings. Parse fills them from JSON. GetRandomSound uses GetSoundList to
 * map a CharacterVoiceType to one list and returns a random entry from it, or -1 when there is
 * nothing to pick.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecCharacterSoundInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public string name;
		[ProtoMember(3)]
		public List<int> flagship;
		[ProtoMember(4)]
		public List<int> touch;
		[ProtoMember(5)]
		public List<int> touchRepeat;
		[ProtoMember(6)]
		public List<int> dead;
		[ProtoMember(7)]
		public List<int> noPower;
		[ProtoMember(8)]
		public List<int> cooldown;
		[ProtoMember(9)]
		public List<int> activeLuck;
		[ProtoMember(10)]
		public List<int> guildRaidBuff;
		[ProtoMember(11)]
		public string specialSoundName;
		[ProtoMember(12)]
		public double specialSoundDelay;
		[ProtoMember(13)]
		public double specialSoundCombatDelay;

		public SpecCharacterSoundInfo()
		{
			Category = StaticDataCategory.artInfo;
			DataType = StaticDataType.characterSoundInfo;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{

			// name and the first seven lists are read with no validity check.
			name = CorgiJson.ParseString(obj, "name");
			flagship = CorgiJson.ParseArrayInt(obj, "flagship");

			touch = CorgiJson.ParseArrayInt(obj, "touch");
			touchRepeat = CorgiJson.ParseArrayInt(obj, "touchRepeat");
			dead = CorgiJson.ParseArrayInt(obj, "dead");
			noPower = CorgiJson.ParseArrayInt(obj, "noPower");
			cooldown = CorgiJson.ParseArrayInt(obj, "cooldown");
			activeLuck = CorgiJson.ParseArrayInt(obj, "activeLuck");
			// These four keys are optional. Absent ones leave guildRaidBuff and specialSoundName
			// null and the two delays 0.0 on a new object.
			if (CorgiJson.IsValid(obj, "guildRaidBuff"))		guildRaidBuff = CorgiJson.ParseArrayInt(obj, "guildRaidBuff");
			if (CorgiJson.IsValidString(obj, "specialSoundName"))			specialSoundName = CorgiJson.ParseString(obj, "specialSoundName");
			if (CorgiJson.IsValidDouble(obj, "specialSoundDelay"))			specialSoundDelay = CorgiJson.ParseDouble(obj, "specialSoundDelay");
			if (CorgiJson.IsValidDouble(obj, "specialSoundCombatDelay"))	specialSoundCombatDelay = CorgiJson.ParseDouble(obj, "specialSoundCombatDelay");
			return base.Parse(obj);
		}

		/// <summary>
		/// Maps each handled voice type to its list. Any type not listed in the switch falls
		/// through to null.
		/// </summary>
		private List<int> GetSoundList(CharacterVoiceType type)
		{
			switch (type)
			{
				case CharacterVoiceType.ActiveLuck:
					return activeLuck;

				case CharacterVoiceType.CoolDown:
					return cooldown;

				case CharacterVoiceType.Dead:
					return dead;

				case CharacterVoiceType.Flagship:
					return flagship;

				case CharacterVoiceType.NoPower:
					return noPower;

				case CharacterVoiceType.Touch:
					return touch;

				case CharacterVoiceType.TouchRepeat:
					return touchRepeat;

				case CharacterVoiceType.guildRaidBuff:
					return guildRaidBuff;

			}

			return null;
		}

		/// <summary>
		/// Returns -1 for an unmapped type, a list that was never parsed (null), or an empty list.
		/// Otherwise it returns one element chosen uniformly. Example: list [12, 40, 7] gives
		/// Next(0, 3), an index from 0 to 2; index 1 returns 40.
		/// </summary>
		public int GetRandomSound(CharacterVoiceType type)
		{
			List<int> soundList = GetSoundList(type);
			if (soundList == null || soundList.Count == 0)
			{
				return -1;
			}
		
			// A new Random is created on every call. Its upper bound is exclusive, so every index
			// stays inside the list.
			Random random = new Random();
			int listIndex = random.Next(0, soundList.Count);
			int soundIndex = soundList[listIndex];

			return soundIndex;
		}
	}
}
