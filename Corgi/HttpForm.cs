/*
 * Builds a multipart/form-data body by hand and sends it with HttpWebRequest. SetValue and
 * AttachFile queue values and files; Submit then writes all text parts first, then each file, then
 * the closing boundary, and returns the response.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// A multipart/form-data upload: text fields and files (read from Path + file path), sent by
/// Submit. Used by the sheet exporter to push the binary sheets.
/// </summary>
public class HttpForm
{
	private readonly string m_url;
	private readonly List<KeyValuePair<string, string>> m_values = new List<KeyValuePair<string, string>>();
	private readonly List<KeyValuePair<string, string>> m_files = new List<KeyValuePair<string, string>>();

	/// <summary>
	/// Path is joined to each attached path as plain text before it goes to
	/// CorgiFile.PathForDocumentsFile, so it needs its own trailing separator. For example, "out/"
	/// and "a.bytes" give "out/a.bytes".
	/// </summary>
	public string Path = string.Empty;
	public string Method = "POST";

	public HttpForm(string url)
	{
		m_url = url;
	}

	public void SetValue(string name, string value)
	{
		m_values.Add(new KeyValuePair<string, string>(name, value));
	}

	public void AttachFile(string name, string filePath)
	{
		m_files.Add(new KeyValuePair<string, string>(name, filePath));
	}

	/// <summary>
	/// The server's response, or null when the request failed before an answer.
	/// </summary>
	public HttpWebResponse Submit()
	{
		// The boundary ends in the current tick count written in hex, so it changes from one
		// submit to the next.
		string boundary = "----CorgiFormBoundary" + System.DateTime.Now.Ticks.ToString("x");
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_url);
		request.Method = Method;
		request.ContentType = "multipart/form-data; boundary=" + boundary;

		using (Stream stream = request.GetRequestStream())
		{
			foreach (KeyValuePair<string, string> value in m_values)
			{
				Write(stream, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + value.Key + "\"\r\n\r\n" + value.Value + "\r\n");
			}
			foreach (KeyValuePair<string, string> file in m_files)
			{
				// The whole file is read into memory, and the part's filename header keeps only
				// the file name, without folders.
				string fullPath = CorgiFile.PathForDocumentsFile(Path + file.Value);
				Write(stream, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Key + "\"; filename=\"" + System.IO.Path.GetFileName(file.Value) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
				byte[] bytes = File.ReadAllBytes(fullPath);
				stream.Write(bytes, 0, bytes.Length);
				Write(stream, "\r\n");
			}
			Write(stream, "--" + boundary + "--\r\n");
		}

		// Only the response call is guarded. An error status still raises WebException, whose
		// Response is returned so the server's answer can be read. Failures while writing the body
		// are not caught and leave Submit as exceptions.
		try
		{
			return (HttpWebResponse)request.GetResponse();
		}
		catch (WebException e)
		{
			return e.Response as HttpWebResponse;
		}
	}

	private static void Write(Stream stream, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
	}
}
