// Stand-in for the game's server: the guild chat socket. One compact JSON object a line, ended
// by "\r\n". Up: {"type":"join",userId,nickname,guildId,auth,lastId} and {"type":"chat",message}.
// Down: {"type":"chat list","chatList":[chat...]} after a join, {"type":"chat",...chat} to every
// member of the guild, {"type":"error","errorType":...} for a chat before a join.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public partial class Server
	{
		private const int CHAT_HISTORY = 50;

		private class ChatMember
		{
			public TcpClient Client;
			public Stream Stream;
			public string UserId, Nickname, GuildId;
		}

		private int m_chatPort;
		private TcpListener m_chatListener;
		private readonly List<ChatMember> m_chatMembers = new List<ChatMember>();
		private readonly Dictionary<string, List<JsonObject>> m_chatHistory = new Dictionary<string, List<JsonObject>>();
		private long m_chatId = 0;

		public int ChatPort { get { return m_chatPort; } }

		private void StartChat()
		{
			m_chatListener = new TcpListener(IPAddress.Loopback, m_chatPort);
			m_chatListener.Start();
			new Thread(ChatAccept) { IsBackground = true, Name = "GameServer chat" }.Start();
		}

		private void StopChat()
		{
			try { m_chatListener.Stop(); } catch (SocketException) { }
			lock (m_chatMembers)
				foreach (ChatMember m in m_chatMembers) m.Client.Close();
		}

		private void ChatAccept()
		{
			while (true)
			{
				TcpClient client;
				try { client = m_chatListener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				ChatMember member = new ChatMember { Client = client, Stream = client.GetStream() };
				new Thread(() => ChatRead(member)) { IsBackground = true }.Start();
			}
		}

		private void ChatRead(ChatMember member)
		{
			StreamReader reader = new StreamReader(member.Stream, new UTF8Encoding(false));
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Length == 0) continue;
					Log("chat <- " + Cut(line));
					JsonObject msg = JsonNode.Parse(line) as JsonObject;
					string type = msg == null ? null : (string)msg["type"];
					if (type == "join") ChatJoin(member, msg);
					else if (type == "chat") ChatSay(member, msg);
				}
			}
			catch (IOException) { }
			catch (System.Text.Json.JsonException e) { Log("chat !! " + e.Message); }
			lock (m_chatMembers) m_chatMembers.Remove(member);
			member.Client.Close();
		}

		private void ChatJoin(ChatMember member, JsonObject msg)
		{
			member.UserId = (string)msg["userId"];
			member.Nickname = (string)msg["nickname"];
			member.GuildId = (string)msg["guildId"];
			string lastId = (string)msg["lastId"];
			JsonArray list = new JsonArray();
			lock (m_chatMembers)
			{
				if (!m_chatMembers.Contains(member)) m_chatMembers.Add(member);
				List<JsonObject> history = ChatHistory(member.GuildId);
				int from = history.FindIndex(c => (string)c["id"] == lastId) + 1;
				foreach (JsonObject chat in history.Skip(from)) list.Add(chat.DeepClone());
			}
			ChatSend(member, new JsonObject { ["type"] = "chat list", ["chatList"] = list });
		}

		private void ChatSay(ChatMember member, JsonObject msg)
		{
			List<ChatMember> to;
			JsonObject chat;
			lock (m_chatMembers)
			{
				if (!m_chatMembers.Contains(member))
				{
					ChatSend(member, new JsonObject { ["type"] = "error", ["errorType"] = "notJoined" });
					return;
				}
				chat = new JsonObject
				{
					["type"] = "chat",
					["id"] = (++m_chatId).ToString(),
					["userId"] = member.UserId,
					["nickname"] = member.Nickname,
					["message"] = (string)msg["message"],
					["timestamp"] = NowMillis(),
				};
				List<JsonObject> history = ChatHistory(member.GuildId);
				history.Add(chat);
				if (history.Count > CHAT_HISTORY) history.RemoveAt(0);
				to = m_chatMembers.Where(m => m.GuildId == member.GuildId).ToList();
			}
			foreach (ChatMember m in to) ChatSend(m, chat);
		}

		/// <summary>
		/// A system line (ctype) into a guild's chat, as the server posts for guild events.
		/// </summary>
		public void ChatSystem(string guildId, JsonObject chat)
		{
			List<ChatMember> to;
			lock (m_chatMembers)
			{
				chat["type"] = "chat";
				chat["id"] = (++m_chatId).ToString();
				chat["timestamp"] = NowMillis();
				ChatHistory(guildId).Add(chat);
				to = m_chatMembers.Where(m => m.GuildId == guildId).ToList();
			}
			foreach (ChatMember m in to) ChatSend(m, chat);
		}

		private List<JsonObject> ChatHistory(string guildId)
		{
			List<JsonObject> history;
			if (!m_chatHistory.TryGetValue(guildId ?? "", out history))
				m_chatHistory[guildId ?? ""] = history = new List<JsonObject>();
			return history;
		}

		private static void ChatSend(ChatMember member, JsonObject msg)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(Json(msg) + "\r\n");
			try
			{
				lock (member) member.Stream.Write(bytes, 0, bytes.Length);
				Log("chat -> " + Cut(Json(msg)));
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}
	}
}
