/*
 * Packs build-output files into one or more zip archives and unpacks a zip into the app's
 * persistent data folder. Zip reads each file from a temp copy under the build output but names
 * its entry after the original path relative to Application.dataPath. It starts a new numbered
 * archive once the current one reaches 10 MB. UnZip reports per-entry progress through
 * EventProgress. isDone is false while either method runs and true once it finishes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace Corgi
{
	public static class ResourceCompress
	{
		private const int ZIP_MAX_SIZE = 1024 * 1024 * 10;
		private static bool m_isDone = false;

		/// <summary>
		/// Receives the entry name, its 1-based position and the total number of entries.
		/// </summary>
		public delegate void DelProgress(string i_strFile, int i_nProgress, int i_nTotal);
		public static event DelProgress EventProgress;

		public static bool isDone
		{
			get
			{
				return m_isDone;
			}
		}

		public static string[] Zip(string[] i_listFiles, string i_strOutputPath)
		{
			// Null or empty input returns null and leaves isDone unchanged.
			if (null == i_listFiles || 0 == i_listFiles.Length)
				return null;

			List<string> listZip = new List<string>();
			m_isDone = false;

			Debug.Log("[ResourceCompress] Zip Start");
			FileStream fsZip = new FileStream(i_strOutputPath, FileMode.Create);
			ZipOutputStream zosZip = new ZipOutputStream((Stream)fsZip);
			zosZip.SetComment("assetbundle zip");
			// Level 9 is the strongest Deflate compression.
			zosZip.SetLevel(9);
			listZip.Add(i_strOutputPath);

			int nZipIndex = 0;
			
			foreach (string strFile in i_listFiles)
			{
				string strTempFile = ResourceHelper.BUILD_OUTPUT + "/temp" + strFile;

				// The size is checked before each file is added, so a part closes only after
				// reaching the limit and may exceed it by one file. Example: "res.zip" is followed
				// by "res_01.zip", then "res_02.zip", and the returned array lists them in that
				// order.
				if (zosZip.Length >= ZIP_MAX_SIZE)
				{
					zosZip.Finish();
					zosZip.Close();
					zosZip.Dispose();
					fsZip.Close();
					fsZip.Dispose();

					nZipIndex++;
					int nIndex = i_strOutputPath.LastIndexOf('.');
					string strName = i_strOutputPath.Substring(0, nIndex);
					string strExt = i_strOutputPath.Substring(nIndex);
					string strOutput = CorgiString.Format("{0}_{1:00}{2}", strName, nZipIndex, strExt);

					if (File.Exists(strOutput))
						File.Delete(strOutput);

					fsZip = new FileStream(strOutput, FileMode.Create);
					zosZip = new ZipOutputStream((Stream)fsZip);
					zosZip.SetComment("assetbundle zip");
					zosZip.SetLevel(9);
					listZip.Add(strOutput);
				}

				using (FileStream fsFile = new FileStream(strTempFile, FileMode.Open))
				{
					byte[] bFile = new byte[fsFile.Length];

					fsFile.Read(bFile, 0, (int)fsFile.Length);

					// Dropping the Application.dataPath prefix stores an asset under that folder
					// by its relative path.
					string strOriginalPath = strFile.Replace(Application.dataPath + "/", string.Empty);
					zosZip.PutNextEntry(new ZipEntry(strOriginalPath));
					zosZip.Write(bFile, 0, (int)fsFile.Length);
					zosZip.CloseEntry();

					fsFile.Close();
					fsFile.Dispose();
				}
			}

			zosZip.Finish();
			zosZip.Close();
			zosZip.Dispose();
			fsZip.Close();
			fsZip.Dispose();

			Debug.Log("[ResourceCompress] Zip End");

			m_isDone = true;

			return listZip.ToArray();
		}

		public static void UnZip(string i_strZip)
		{
			m_isDone = false;

			Debug.Log("[ResourceCompress] UnZip Start");
			int nFile = 0;

			// The first pass only counts entries, to get the total that progress events report.
			using (FileStream fsCount = new FileStream(i_strZip, FileMode.Open))
			{
				using (ZipInputStream zisCount = new ZipInputStream(fsCount))
				{
					while (zisCount.GetNextEntry() != null)
						nFile++;

					zisCount.Close();
					zisCount.Dispose();
				}

				fsCount.Close();
				fsCount.Dispose();
			}

			using (FileStream fsZip = new FileStream(i_strZip, FileMode.Open))
			{
				using (ZipInputStream zisZip = new ZipInputStream(fsZip))
				{
					int nFileIndex = 0;
					string strBasePath = Path.GetFullPath(Application.persistentDataPath + "/");
					ZipEntry zeZip = zisZip.GetNextEntry();

					while (zeZip != null)
					{
						nFileIndex++;

						if (null != EventProgress)
							EventProgress(zeZip.Name, nFileIndex, nFile);

						string strFile = Application.persistentDataPath + "/" + zeZip.Name.Replace('\\', '/');

						// An entry whose resolved full path does not begin with the persistent
						// data folder is logged as a warning and not written.
						if (!Path.GetFullPath(strFile).StartsWith(strBasePath, StringComparison.Ordinal))
						{
							Debug.LogWarning("[ResourceCompress] Skip entry outside of base path : " + zeZip.Name);
							zeZip = zisZip.GetNextEntry();
							continue;
						}

						ResourceHelper.CreateDirectory(strFile);

						using (FileStream fsFile = new FileStream(strFile, FileMode.Create))
						{
							// Copies the current entry in 2048-byte chunks; Read returns 0 at the
							// end of the entry.
							while (true)
							{
								byte[] bFile = new byte[2048];
								int nBytes = zisZip.Read(bFile, 0, 2048);

								if (nBytes == 0)
									break;

								fsFile.Write(bFile, 0, nBytes);
							}

							fsFile.Close();
							fsFile.Dispose();
						}

						zeZip = zisZip.GetNextEntry();
					}

					zisZip.Close();
					zisZip.Dispose();
				}

				fsZip.Close();
				fsZip.Dispose();
			}

			Debug.Log("[ResourceCompress] UnZip End");

			m_isDone = true;
		}
	}
}
