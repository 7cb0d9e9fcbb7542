using UnityEngine;

namespace Corgi.GameLogic {
// A Packet Class responsible to 'join' request to the server.
public class PacketJoinChat : PacketSend {
    /// <summary>
    /// Sent as the "join" command. lastChatId goes out under the key "lastId".
    /// </summary>
    public PacketJoinChat(string userId, string nickname, string guildId, string auth, string lastChatId) : base("join") {
        m_json.AddField("userId", userId);
        m_json.AddField("nickname", nickname);
        m_json.AddField("guildId", guildId);
        m_json.AddField("auth", auth);
        m_json.AddField("lastId", lastChatId);
    }
}
}
