/*
 * Carries the type and participants of a guild system chat line, copied from a loaded ChatInfo.
 * The sender name comes from fromNickName, which ChatInfo.Load fills from the original nickname
 * when ctype is present. The IDs come from userID and targetUserID.
 */
namespace Corgi.GameLogic {
public struct ChatingSystemMessage
{
	private eChatingSystemMessageType m_eChatingSystemMessageType;
	private string	m_fromName;
	private string m_toName;
	private string m_fromID;
	private string m_toID;
	private long m_code;

	public eChatingSystemMessageType chatingSystemMessageType { get { return m_eChatingSystemMessageType; } }
	public string fromName { get { return m_fromName; } }
	public string toName { get { return m_toName; } }
	public string fromID { get { return m_fromID; } }
	public string toID { get { return m_toID; } }
	public long code { get { return m_code; } }

	public bool IsHistory { get; set; }

	public bool Load(ChatInfo i_info)
	{
		m_eChatingSystemMessageType = i_info.ChatingType;
		m_fromName = i_info.fromNickName;
		m_toName = i_info.targetNickName;
		m_fromID = i_info.userID;
		m_toID = i_info.targetUserID;

		return true;
	}
}
}
