using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// Text compression for the replay log sent to the server and the cached sheet text:
/// UTF-8, gzip, then Base64 so the result stays a JSON string.
/// </summary>
public static class Zipper
{
	public static string CompressString(string text)
	{
		byte[] input = Encoding.UTF8.GetBytes(text);
		using (MemoryStream output = new MemoryStream())
		{
			using (GZipOutputStream gzip = new GZipOutputStream(output))
			{
				gzip.Write(input, 0, input.Length);
			}
			return Convert.ToBase64String(output.ToArray());
		}
	}

	public static string DecompressString(string compressedText)
	{
		byte[] input = Convert.FromBase64String(compressedText);
		using (GZipInputStream gzip = new GZipInputStream(new MemoryStream(input)))
		using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
		{
			return reader.ReadToEnd();
		}
	}
}
