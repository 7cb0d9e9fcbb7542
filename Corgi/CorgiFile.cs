using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Files of the documents folder (Application.persistentDataPath). Names are relative to it; a
/// rooted path is used as it is. Missing folders are made on write.
/// </summary>
public static class CorgiFile
{
	/// <summary>
	/// One of the three parts joined by CorgiAES.GetKey.
	/// </summary>
	public static string GetPartialKey()
	{
		return "PARTIAL_KEY_PLACEHOLDER_1";
	}

	public static string PathForDocuments(string path)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, path).TrimEnd('/', '\\');
		Directory.CreateDirectory(fullPath);
		return fullPath;
	}

	public static string PathForDocumentsFile(string fileName)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, fileName);
		string folder = Path.GetDirectoryName(fullPath);
		if (!string.IsNullOrEmpty(folder))
			Directory.CreateDirectory(folder);
		return fullPath;
	}

	/// <summary>
	/// True for a file or a folder that exists.
	/// </summary>
	public static bool CanRead(string fileName)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, fileName);
		return File.Exists(fullPath) || Directory.Exists(fullPath);
	}

	/// <summary>
	/// Null when the file is missing or can't be read.
	/// </summary>
	public static string ReadStringFromFile(string fileName)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(fullPath))
			return null;
		try
		{
			return File.ReadAllText(fullPath);
		}
		catch (IOException e)
		{
			Debug.LogError("[CorgiFile] " + e.Message);
			return null;
		}
	}

	public static string ReadStringToEndFromFile(string fileName)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(fullPath))
			return null;
		using (StreamReader reader = new StreamReader(fullPath))
		{
			return reader.ReadToEnd();
		}
	}

	public static void WriteStringToFile(string str, string fileName)
	{
		File.WriteAllText(PathForDocumentsFile(fileName), str);
	}

	public static void DeleteFile(string fileName)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, fileName);
		if (File.Exists(fullPath))
			File.Delete(fullPath);
	}

	public static void CopyFile(string srcFileName, string destFileName, bool overwrite)
	{
		File.Copy(Path.Combine(Application.persistentDataPath, srcFileName), PathForDocumentsFile(destFileName), overwrite);
	}

	/// <summary>
	/// The files directly in a folder; empty when the folder is missing.
	/// </summary>
	public static List<FileInfo> GetFileList(string path)
	{
		DirectoryInfo dir = new DirectoryInfo(Path.Combine(Application.persistentDataPath, path));
		if (!dir.Exists)
			return new List<FileInfo>();
		return new List<FileInfo>(dir.GetFiles());
	}

	/// <summary>
	/// Writes a [Serializable] object graph (the combat save) to a file.
	/// </summary>
	public static void Serialize<T>(string fileName, T obj)
	{
		using (Stream stream = File.Open(PathForDocumentsFile(fileName), FileMode.Create))
		{
#pragma warning disable SYSLIB0011
			new BinaryFormatter().Serialize(stream, obj);
#pragma warning restore SYSLIB0011
		}
	}

	public static T DeSerialize<T>(string fileName)
	{
		using (Stream stream = File.Open(Path.Combine(Application.persistentDataPath, fileName), FileMode.Open))
		{
#pragma warning disable SYSLIB0011
			return (T)new BinaryFormatter().Deserialize(stream);
#pragma warning restore SYSLIB0011
		}
	}
}
