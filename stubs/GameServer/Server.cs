// Stand-in for the game's server: the HTTP side. Routes each request to the endpoint registered
// under its path and wraps the answer in the envelope the client requires.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// A game endpoint's error: sent as HTTP 200 with status.code = Code.
	/// </summary>
	public class GameError : Exception
	{
		public readonly string Code;
		public GameError(string code, string msg = "") : base(msg) { Code = code; }
	}

	/// <summary>
	/// One HTTP answer that is no game envelope (CDS, CDN files).
	/// </summary>
	public class FileReply
	{
		public int Status = 200;
		public string ContentType = "application/octet-stream";
		public byte[] Body = new byte[0];

		public static FileReply Text(string text, string contentType = "text/xml; charset=utf-8")
		{
			return new FileReply { ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
		}
		public static FileReply NotFound() { return new FileReply { Status = 404 }; }
	}

	/// <summary>
	/// The request as an endpoint sees it. Body is the JSON object the client posted; User is the
	/// signed-in user for endpoints registered with auth (null otherwise).
	/// </summary>
	public class Call
	{
		public Server Server;
		public string Path;
		public string RawBody;
		public byte[] RawBytes;
		public string ContentType;
		public JsonObject Body = new JsonObject();
		public System.Collections.Specialized.NameValueCollection Query;
		public User User;

		public string Str(string key) { JsonNode n = Body[key]; return n == null ? null : (n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString()); }
		public long Long(string key) { JsonNode n = Body[key]; return n == null ? 0 : (n.GetValueKind() == JsonValueKind.String ? long.Parse(n.GetValue<string>()) : n.GetValue<long>()); }
		public int Int(string key) { return (int)Long(key); }
		public bool Bool(string key) { JsonNode n = Body[key]; return n != null && n.GetValueKind() == JsonValueKind.True; }
	}

	public partial class Server
	{
		public delegate JsonObject Handler(Call call);
		public delegate FileReply FileHandler(Call call);

		private const string SIGNING_KEY = "SIGNING_KEY_PLACEHOLDER";

		private readonly Dictionary<string, Handler> m_game = new Dictionary<string, Handler>();
		private readonly HashSet<string> m_noAuth = new HashSet<string>();
		private readonly Dictionary<string, FileHandler> m_files = new Dictionary<string, FileHandler>();
		private readonly List<KeyValuePair<Func<string, bool>, FileHandler>> m_filePatterns = new List<KeyValuePair<Func<string, bool>, FileHandler>>();
		private readonly HttpListener m_listener = new HttpListener();
		private readonly object m_lock = new object();
		private Thread m_thread;

		public readonly State State = new State();
		public int Port { get; private set; }
		public string DataDir { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

		/// <summary>
		/// Every endpoint part registers itself: each method "Register...Endpoints()" of this
		/// partial class is called once here.
		/// </summary>
		public Server(int port, int chatPort, string dataDir)
		{
			Port = port == 0 ? FreePort() : port;
			DataDir = dataDir ?? (Directory.Exists("data/spec") ? Path.GetFullPath("data/spec") : null);
			m_chatPort = chatPort == 0 ? FreePort() : chatPort;
			foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.Where(m => m.Name.StartsWith("Register") && m.Name.EndsWith("Endpoints") && m.GetParameters().Length == 0)
				.OrderBy(m => m.Name))
			{
				m.Invoke(this, null);
			}
		}

		/// <summary>A game endpoint (POST, JSON envelope). Leading slashes of the path don't count.</summary>
		public void Game(string path, Handler handler, bool auth = true)
		{
			path = path.TrimStart('/');
			m_game[path] = handler;
			if (!auth) m_noAuth.Add(path);
		}

		/// <summary>A plain endpoint (a GET file such as the CDN's XML, or a form POST), no envelope.</summary>
		public void File(string path, FileHandler handler)
		{
			m_files[path.TrimStart('/')] = handler;
		}

		/// <summary>
		/// Compact JSON as the client reads it: no escapes for '+', '/', '&lt;' or non-ASCII text.
		/// </summary>
		public static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		public static string Json(JsonNode node) { return node.ToJsonString(JsonOut); }

		/// <summary>Plain endpoints for every path the test accepts (when no exact path matches).</summary>
		public void File(Func<string, bool> pathTest, FileHandler handler)
		{
			m_filePatterns.Add(new KeyValuePair<Func<string, bool>, FileHandler>(pathTest, handler));
		}

		public static long NowMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

		public static int FreePort()
		{
			var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Start()
		{
			m_listener.Prefixes.Add(BaseUrl);
			m_listener.Start();
			StartChat();
			m_thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			m_thread.Start();
		}

		public void Stop()
		{
			StopChat();
			try { m_listener.Stop(); m_listener.Close(); } catch (ObjectDisposedException) { }
		}

		private void Loop()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = m_listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		private void Handle(HttpListenerContext ctx)
		{
			try
			{
				string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
				MemoryStream bytes = new MemoryStream();
				ctx.Request.InputStream.CopyTo(bytes);
				string body = Encoding.UTF8.GetString(bytes.ToArray());
				Log(ctx.Request.HttpMethod + " /" + path + (body.Length > 0 ? " " + Cut(body) : ""));
				Call call = new Call { Server = this, Path = path, RawBody = body, RawBytes = bytes.ToArray(), ContentType = ctx.Request.ContentType, Query = ctx.Request.QueryString };

				FileHandler fileHandler;
				Handler handler;
				if (!m_files.TryGetValue(path, out fileHandler))
					fileHandler = m_filePatterns.Where(p => p.Key(path)).Select(p => p.Value).FirstOrDefault();
				if (fileHandler != null)
				{
					FileReply reply;
					lock (m_lock) reply = fileHandler(call);
					Send(ctx, reply.Status, reply.ContentType, reply.Body);
				}
				else if (m_game.TryGetValue(path, out handler))
				{
					string answer = Answer(call, handler, body, ctx.Request.Headers["Authentication"]);
					Log("  -> " + Cut(answer));
					Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(answer));
				}
				else
				{
					Log("  -> 404");
					Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				}
			}
			catch (Exception e)
			{
				Log("  !! " + e);
				try { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
			}
		}

		private string Answer(Call call, Handler handler, string body, string authHeader)
		{
			JsonObject reply = new JsonObject();
			JsonObject status = new JsonObject { ["code"] = "ok", ["msg"] = "" };
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(string.IsNullOrEmpty(body) ? "{}" : body))
				{
					call.Body = JsonNode.Parse(doc.RootElement.GetRawText()) as JsonObject ?? new JsonObject();
					lock (m_lock)
					{
						if (!m_noAuth.Contains(call.Path))
						{
							call.User = Authenticate(authHeader, doc.RootElement);
							call.User.LastConnect = NowMillis();
						}
						reply["result"] = handler(call) ?? new JsonObject();
					}
				}
			}
			catch (GameError e)
			{
				status["code"] = e.Code;
				status["msg"] = e.Message;
				reply.Remove("result");
			}
			catch (JsonException e)
			{
				status["code"] = "invalidParameter";
				status["msg"] = e.Message;
			}
			status["timestamp"] = NowMillis();
			reply["status"] = status;
			return Json(reply);
		}

		/// <summary>
		/// Checks the Authentication header as the client builds it: the four Corgi fields and
		/// every top-level parameter (but keys holding "liver" or "studio"), sorted without case,
		/// "key=value" joined by "&amp;", non-ASCII as \uXXXX, HMAC-SHA1 keyed by the signing key
		/// and the user's token.
		/// </summary>
		private User Authenticate(string header, JsonElement body)
		{
			if (string.IsNullOrEmpty(header) || !header.StartsWith("CorgiAuth "))
				throw new GameError("noAuthToken", "no Authentication header");

			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(header, "(\\w+)=\"([^\"]*)\""))
				fields[m.Groups[1].Value] = m.Groups[2].Value;

			string userId, signature;
			fields.TryGetValue("CorgiUserId", out userId);
			fields.TryGetValue("signature", out signature);
			User user = userId == null ? null : State.FindUser(userId);
			if (user == null)
				throw new GameError("invalidAuth", "unknown user");

			System.Collections.SortedList signed = new System.Collections.SortedList(new System.Collections.CaseInsensitiveComparer());
			foreach (string key in new[] { "CorgiGameId", "CorgiNonce", "CorgiTimestamp", "CorgiUserId" })
				signed.Add(key, fields.ContainsKey(key) ? fields[key] : "");
			if (body.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty p in body.EnumerateObject())
				{
					if (p.Name.Contains("liver") || p.Name.Contains("studio"))
						continue;
					signed[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
				}
			}
			string[] pairs = new string[signed.Count];
			for (int i = 0; i < signed.Count; i++)
				pairs[i] = Escape(signed.GetKey(i) + "=" + signed.GetByIndex(i));
			string message = string.Join("&", pairs);
			string expected;
			using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(SIGNING_KEY + user.AuthToken)))
				expected = string.Concat(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)).Select(b => b.ToString("x2")));
			if (expected != signature)
				throw new GameError("signatureError", "signature mismatch");
			return user;
		}

		private static string Escape(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
				sb.Append(c > 127 ? "\\u" + ((int)c).ToString("x4") : c.ToString());
			return sb.ToString().Replace("%257E", "~");
		}

		private static void Send(HttpListenerContext ctx, int status, string contentType, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = contentType;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.OutputStream.Close();
		}

		public static bool Quiet = false;
		public static void Log(string line)
		{
			if (!Quiet) Console.WriteLine("[GameServer] " + line);
		}

		private static string Cut(string text) { return text.Length > 300 ? text.Substring(0, 300) + "..." : text; }
	}
}
