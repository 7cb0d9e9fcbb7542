// Stand-in for the game's server: the design tables. The data set is the folder given by --data
// (one JSON array per sheet, see the README: Design data); the admin tool reads it (adminData/get)
// and uploads the binary tables it makes (adminData/pushBinary); the client asks which tables
// there are (data/checkBinary) and downloads them (binData/<name>).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class State
	{
		/// <summary>The uploaded binary tables by name.</summary>
		public readonly SortedDictionary<string, byte[]> Binaries = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
	}

	public partial class Server
	{
		private void RegisterDataEndpoints()
		{
			Game("adminData/get", call =>
			{
				JsonArray staticData = new JsonArray();
				if (DataDir != null)
				{
					foreach (string file in Directory.GetFiles(DataDir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
					{
						staticData.Add(new JsonObject
						{
							["name"] = Path.GetFileNameWithoutExtension(file),
							["data"] = JsonNode.Parse(System.IO.File.ReadAllText(file)),
						});
					}
				}
				return new JsonObject { ["staticData"] = staticData };
			}, auth: false);

			File("adminData/pushBinary", call =>
			{
				int count = 0;
				foreach (KeyValuePair<string, byte[]> part in MultipartFiles(call))
				{
					State.Binaries[part.Key] = part.Value;
					count++;
				}
				Log("  stored " + count + " binary tables");
				return FileReply.Text(Json(new JsonObject { ["count"] = count }), "application/json; charset=utf-8");
			});

			Game("data/checkBinary", call =>
			{
				JsonArray list = new JsonArray();
				foreach (KeyValuePair<string, byte[]> table in State.Binaries)
				{
					list.Add(new JsonObject
					{
						["name"] = table.Key,
						["checkSum"] = Convert.ToHexString(SHA1.HashData(table.Value)),
						["url"] = BaseUrl + "binData/" + Uri.EscapeDataString(table.Key),
					});
				}
				return new JsonObject { ["binaryInfo"] = list };
			}, auth: false);

			File(path => path.StartsWith("binData/"), call =>
			{
				byte[] bytes;
				return State.Binaries.TryGetValue(Uri.UnescapeDataString(call.Path.Substring("binData/".Length)), out bytes)
					? new FileReply { Body = bytes } : FileReply.NotFound();
			});
		}

		/// <summary>The file parts (part name, bytes) of a multipart/form-data body.</summary>
		private static IEnumerable<KeyValuePair<string, byte[]>> MultipartFiles(Call call)
		{
			string contentType = call.ContentType ?? "";
			int at = contentType.IndexOf("boundary=", StringComparison.Ordinal);
			if (at < 0) yield break;
			byte[] boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(at + 9).Trim('"'));
			byte[] body = call.RawBytes;
			int pos = IndexOf(body, boundary, 0);
			while (pos >= 0)
			{
				int headStart = pos + boundary.Length + 2;
				int headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headStart);
				if (headEnd < 0) yield break;
				int next = IndexOf(body, boundary, headEnd);
				if (next < 0) yield break;
				string head = Encoding.UTF8.GetString(body, headStart, headEnd - headStart);
				int dataStart = headEnd + 4, dataEnd = next - 2;
				if (head.Contains("filename="))
				{
					string name = head.Split(new[] { "name=\"" }, StringSplitOptions.None)[1].Split('"')[0];
					yield return new KeyValuePair<string, byte[]>(name, body.Skip(dataStart).Take(dataEnd - dataStart).ToArray());
				}
				pos = next;
			}
		}

		private static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j]) j++;
				if (j == pattern.Length) return i;
			}
			return -1;
		}
	}
}
