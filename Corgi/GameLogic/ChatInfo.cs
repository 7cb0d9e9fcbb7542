/*
 * Holds one chat line, either parsed from a server JSON object or built locally, and for guild
 * system messages turns a translation template into display text each time msg is read. Load
 * copies each JSON field that is present and decodes the Base64 message. When a ctype field is
 * present, Load records the original sender as fromNickName and relabels the line as SYSTEM. The
 * msg getter then fills the template with raid, mission-step, level or nickname arguments.
 * ChatingSystemMessage copies the sender, target and type fields out of a loaded instance.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic {
public struct ChatInfo
{
	public const string SYSTEM = "System";

	private string m_id;
	private string m_msg;
	private string m_userID;
	private string m_nickName;
	private long m_timeStamp;

	public string id { get { return m_id; } }
	/// <summary>
	/// When the chat type is not Unknown, every read overwrites the stored text with the ctype
	/// template filled with arguments. The raid dungeon spec is tried first, then the mission step
	/// spec, then the level value or the two nicknames.
	/// </summary>
	public string msg 
	{ 
		get 
		{ 
			if (m_ChatingType != eChatingSystemMessageType.Unknown)
			{
				// 채팅 분기점.
				string strChantingMessageType = CorgiStaticStringData.Instance.GetGuildSystemString(m_strChatingType);
	
				//Raid NULL채크 해줘서 병행.
				SpecGuildRaidDungeon pSpecRaid = GuildRaidManager.Instance.GetSpecGuildRaidDungeon(m_raidDungeonCode);
				// A raid spec found for m_raidDungeonCode takes priority even for non-raid types,
				// which then fall through to the two-nickname default.
				if(pSpecRaid != null)
				{
					switch(m_ChatingType)
					{
					case eChatingSystemMessageType.GuildChatStartRaid :
						m_msg = CorgiString.Format(strChantingMessageType, m_fromNickName, pSpecRaid.name);
						break;
					case eChatingSystemMessageType.GuildChatEndRaid :
						m_msg = CorgiString.Format(strChantingMessageType, pSpecRaid.name);
						break;
					case eChatingSystemMessageType.GuildChatGiveupRaid :
						m_msg = CorgiString.Format(strChantingMessageType, m_fromNickName, pSpecRaid.name);
						break;
					default :
						m_msg = CorgiString.Format(strChantingMessageType, m_fromNickName, m_targetNickName);
						break;
					}
				}
				else
				{
					// Reached only when no raid spec matched; a mission step code that maps to a
					// spec decides the next branch.
					SpecGuildMissionStepInfo pSpecMissionStep = GuildManager.Instance.GetSpecGuildMissionStep(m_missionStepCode);
					if(pSpecMissionStep != null)
					{
						switch(m_ChatingType)
						{
						case eChatingSystemMessageType.GuildChatMissionClear :
							m_msg = CorgiString.Format(strChantingMessageType, pSpecMissionStep.name);  // 미션 스탭의 제목.
							break;
						default :
							m_msg = CorgiString.Format(strChantingMessageType, m_fromNickName, m_targetNickName);
							break;
						}
					}
					else
					{
						switch(m_ChatingType)
						{
						// Level-up passes the value read from the "level" field, so a level of 5
						// fills the template's first slot with 5.
						case eChatingSystemMessageType.GuildLevelUp :
							m_msg = CorgiString.Format(strChantingMessageType, m_value);
							break;
						default :
							m_msg = CorgiString.Format(strChantingMessageType, m_fromNickName, m_targetNickName); // 기본.
							break;
						}
					}
				}			
			}		
			return m_msg; 
		} 
	}
	public string userID { get { return m_userID; } }
	public string nickName { get { return m_nickName; } }
	public long timeStamp { get { return m_timeStamp; } }

	private string		m_targetNickName;
	private string		m_fromNickName;
	private string		m_targetUserID;
	private eChatingSystemMessageType	m_ChatingType;
	private long 		m_raidDungeonCode;
	private string		m_guildRaidId;
	private long		m_missionStepCode;

	private long		m_value;


	public string targetNickName { get { return m_targetNickName; } }
	public string fromNickName { get { return m_fromNickName; } }
	public string targetUserID { get { return m_targetUserID; } }
	public eChatingSystemMessageType ChatingType { get { return m_ChatingType; } }
	public long raidDungeonCode { get { return m_raidDungeonCode; } }
	public string guildRaidId { get { return m_guildRaidId; } }
	public long missionStepCode { get { return m_missionStepCode; } }

	public long value { get { return m_value; } }

	private JSONObject m_json;
	private string m_strChatingType;

	public JSONObject json { get { return m_json; } }

	/// <summary>
	/// Fields absent from the JSON keep their current values, and the method always returns true.
	/// </summary>
	public bool Load(JSONObject i_json)
	{
		JSONObject root = i_json;

		if(root.HasField("id"))
			m_id = CorgiJson.ParseString(root, "id");
		
		if(root.HasField("message"))
		{
			try
			{
				// Messages arrive Base64-encoded, matching PacketSendChat; any exception while
				// decoding falls back to the raw field text and logs a warning.
				m_msg = Crypt.DecodeBase64(CorgiJson.ParseString(root, "message"));
			}
			catch
			{
				m_msg = CorgiJson.ParseString(root, "message");
				Debug.LogWarning("Not Base64 Message : " + m_msg);
			}
		}

		if(root.HasField("nickname"))
		{
			m_nickName = CorgiJson.ParseString(root, "nickname");
		}

		if(root.HasField("userId"))
		{
			m_userID = CorgiJson.ParseString(root, "userId");
		}

		if(root.HasField ("timestamp"))
		{
			m_timeStamp = CorgiJson.ParseLong(root, "timestamp");
		}
		
		if(root.HasField ("targetUserNickname"))
		{
			m_targetNickName = CorgiJson.ParseString(root, "targetUserNickname");
		}
		
		if(root.HasField ("targetUserId"))
		{
			m_targetUserID = CorgiJson.ParseString(root, "targetUserId");
		}

		if(root.HasField ("guildRaidId"))
		{
			m_targetUserID = CorgiJson.ParseString(root, "guildRaidId");
		}

		if(root.HasField ("raidDungeonCode"))
		{
			m_raidDungeonCode = CorgiJson.ParseLong(root, "raidDungeonCode");
		}

		// 미션 스탭코드 추가.
		if(root.HasField ("missionStepCode"))
		{
			m_missionStepCode = CorgiJson.ParseLong(root, "missionStepCode");
		}

		// Must come after the nickname parse: the server's nickname is moved into m_fromNickName
		// before nickName becomes SYSTEM, and the msg getter formats with that moved name.
		if (root.HasField("ctype"))
		{
			m_strChatingType = CorgiJson.ParseString(root, "ctype");
			m_ChatingType = (eChatingSystemMessageType)CorgiSpecHelper.ParseEnum(typeof(eChatingSystemMessageType), m_strChatingType);

			// msg는 번역 스트링. 따라서 fromNickName를 넣어준다.
			m_fromNickName = m_nickName;

			m_nickName = SYSTEM;
		}

		// Error lines are shown as SYSTEM with the error type in front, so errorType X and message
		// hi become "X - hi". This relies on message having been parsed above.
		if(root.HasField("errorType"))
		{
			string errorType = CorgiJson.ParseString(root, "errorType");

			m_nickName = SYSTEM;
			m_msg = errorType + " - " + m_msg;
		}

		if(root.HasField("level"))
		{
			m_value = CorgiJson.ParseLong(root, "level");
		}

		//Key, Message Json 
		m_json = i_json;

		return true;
	}
	
	/// <summary>
	/// Builds a local line with no chat type, so msg returns the text unchanged; the line is
	/// stamped with CorgiTime.GetUtcNowMillisOffset().
	/// </summary>
	public bool Load(string nickName, string msg)
	{
		m_nickName = nickName;
		m_msg = msg;

		m_timeStamp = CorgiTime.GetUtcNowMillisOffset();

		return true;
	}
}
}
