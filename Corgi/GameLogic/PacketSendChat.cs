/*
 * Builds a chat packet whose "message" field holds at most the first 128 UTF-16 characters of the
 * text, Base64-encoded so that ChatInfo.Load can decode it.
 */
using UnityEngine;

namespace Corgi.GameLogic {
//A Packet Class responsible for sending Text Messages.
public class PacketSendChat : PacketSend {
	public PacketSendChat(string i_strSendMessage) : base("chat") {

		int limit = 128;
		limit = Mathf.Min(i_strSendMessage.Length, limit);
		i_strSendMessage = i_strSendMessage.Substring(0, limit);
		i_strSendMessage = Crypt.EncodeBase64(i_strSendMessage);
		
		m_json.AddField("message", i_strSendMessage);
	}
}
}
