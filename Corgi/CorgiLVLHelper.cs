using System;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Text;
using Corgi;

namespace Corgi
{
	public class CorgiLVLHelper : Singleton<CorgiLVLHelper>
	{
		#region Singleton instance
		public CorgiLVLHelper() { }
		#endregion

		#region Private members

		static String TAG = "[CorgiLVLHelper] ";

		// for verification
		String m_integratedHash = String.Empty;
		String m_seed = String.Empty;
		String m_checksum = String.Empty;
		CorgiGetChecksumCallback Callback;
		bool m_checksumReady;
		bool m_RunningOnAndroid;
		private AndroidJavaObject m_Activity;
		private String m_PackageName;
		private string fileLibUnity = "libunity.so";
		#endregion

		#region Public property
		public bool ChecksumReady {
			get {
				return m_checksumReady;
			}
		}
		public String Checksum {
			get {
				return m_checksum;
			}
		}
		#endregion

		#region Public methods

		public void Init()
		{
			checkAndroidRunning();
			if (m_RunningOnAndroid == false)
				return;
			LoadServiceBinder();

			SHA1CryptoServiceProvider md5 = new SHA1CryptoServiceProvider();
		}

		public void Invalidate()
		{
			m_checksumReady = false;
		}
		#endregion

		#region Private methods

		[Conditional("UNITY_ANDROID")]
		private void checkAndroidRunning()
		{
			AndroidJavaObject ver = new AndroidJavaClass("android.os.Build");
			m_RunningOnAndroid = !ver.GetRawClass().Equals(System.IntPtr.Zero);
		}

		[Conditional("UNITY_ANDROID")]
		private void LoadServiceBinder()
		{
			// Get the UnityPlayer class
			try {
				m_Activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject> ("currentActivity");
				if (m_Activity == null) {
					ErrorOut ("Cannot retrieve m_Activity");
					return;
				}
				m_PackageName = m_Activity.Call<String> ("getPackageName");
				if (m_PackageName == null) {
					ErrorOut ("Cannot retrieve m_PackageName");
					return;
				}
			} catch (Exception e) {
				ErrorOut (e.Message);
			}
		}

		void OnTestChecksumCallback(CorgiRequest req)
		{
			if (!req.IsOk) {
				ErrorOut ("Checksum test fail");
				return;
			}
			ErrorOut ("Checksum test success");
		}

		void OnUserGetSeedCallback(CorgiRequest req)
		{
			if (!req.IsOk) {
				ErrorOut ("error receiving seed");
				CheckSignatureFailure ();
				return;
			}

			Corgi.Protocol.UserGetSeed reply = req as Corgi.Protocol.UserGetSeed;
			m_seed = reply.seed;

			m_checksum = JavaHashSignature (m_seed, m_integratedHash);
			m_checksumReady = true;
			if (Callback != null)
				Callback (m_checksum);
		}

		private void CheckSignatureFailure()
		{
			#if !UNITY_ANDROID && !UNITY_IPHONE
			return;
			#endif

			ErrorOut ("CheckSignatureFailure : Application.Quit()");
			Application.Quit();
		}

		public void CheckSignature(CorgiGetChecksumCallback callback = null)
		{
			#if !UNITY_ANDROID && !UNITY_IPHONE
			if(callback != null)
				callback (string.Empty);
			return;
			#endif

			Callback = callback;
			m_checksumReady = false;

			m_integratedHash = GenerateSignature ();
			if (m_integratedHash == null)
			{
				if(m_RunningOnAndroid)
					CheckSignatureFailure ();
				else if(callback != null)
				{
					callback (string.Empty);
				}
				return;
			}
			CorgiClient.Instance.Request (new Corgi.Protocol.UserGetSeed (OnUserGetSeedCallback));
		}

		private String GenerateSignature()
		{
			if (!m_RunningOnAndroid)
				return null;

			// get signature jar file from android java code
			String signatureJava = JavaSignatureCheck ();
			if (signatureJava == null) {
				ErrorOut ("Cannot retrieve sign key");
				return null;
			}

			// get custom lib file key
			String libFileCRC = DetectChangesOfNativeLibs (fileLibUnity);
			if (libFileCRC == null) {
				ErrorOut ("Cannot retrieve native file hash");
				return null;
			}

			String retVal = null;

			String value = libFileCRC + signatureJava;
			byte[] stringSrc = System.Text.Encoding.UTF8.GetBytes (value);
			SHA1CryptoServiceProvider hashProvider = new SHA1CryptoServiceProvider ();
			byte[] hashSrc = hashProvider.ComputeHash(stringSrc);
			if (hashSrc != null) {
				retVal = byteToString (hashSrc);
			} else {
				ErrorOut ("Fail to hash string : " + value);
			}

			return retVal;
		}

		private String byteToString(byte[] bytes)
		{
			if (bytes != null) {
				StringBuilder stringBuilder = new StringBuilder ();
				for (int i = 0; i < bytes.Length; ++i) {
					stringBuilder.Append (bytes [i].ToString ("x2"));
				}
				return stringBuilder.ToString ();
			}
			return null;
		}

		private String JavaHashSignature(String seed, String signature)
		{
			if (!m_RunningOnAndroid)
				return null;

			String ret = m_Activity.Call<String>("hashSignature", seed, signature);
			if (ret == null) {
				ErrorOut ("Cannot retrieve signature hash");
				return null;
			}
			return ret;
		}

		private String JavaSignatureCheck()
		{
			if (!m_RunningOnAndroid)
				return null;

			string[] signatures = m_Activity.Call<string[]>("getSignatures", m_PackageName);
			if (signatures == null) {
				ErrorOut ("Cannot retrieve signatures");
				return null;
			}
			if (signatures.Length < 1) {
				ErrorOut ("There is no available signatures");
				return null;
			}

			string document = signatures[0];
			if (document != null) {
				char[] src = new char[document.ToCharArray().Length];
				src = document.ToCharArray ();
				byte[] dest = new byte[src.Length];
				for (int idx = 0; idx < src.Length; idx++)
					dest [idx] = (byte)src [idx];

				string data = System.Convert.ToBase64String (dest);
				if (data.Length > 20)
					data = data.Substring (0, 20);

				return data;
			}
			return null;
		}

		private String DetectChangesOfClassesDex()
		{
			if (!m_RunningOnAndroid)
				return null;

			String url =
				"jar:file://" +
				Application.dataPath + "!/" +
				"classes.dex";

			WWW reader = new WWW (url);
			while (!reader.isDone);

			MD5 md5 = new MD5CryptoServiceProvider();
			Byte[] retVal = md5.ComputeHash(reader.bytes);
			String str2 = byteToString (retVal);

			return str2;
		}

		private String DetectChangesOfNativeLibs(String filename)
		{
			if (!m_RunningOnAndroid)
				return null;

			AndroidJavaObject ai = m_Activity.Call<AndroidJavaObject>("getApplicationInfo");
			if (ai == null) {
				ErrorOut ("Cannot retrieve call application info");
				return null;
			}

			String path = ai.Get<String>("nativeLibraryDir");
			if (path == null) {
				ErrorOut ("Cannot retrieve nativeLibraryDir");
				return null;
			}

			String url = path + "/" + filename;
			if (File.Exists (url)) {
				var aa = new FileStream (url, FileMode.Open, FileAccess.Read);
				SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider ();
				byte[] data = provider.ComputeHash (aa);
				aa.Close ();

				if (data != null) {
					StringBuilder sBuilder = new StringBuilder ();
					for (int i = 0; i < data.Length; ++i) {
						sBuilder.Append (data [i].ToString ("x2"));
					}
					String ret = sBuilder.ToString ();
					return ret;
				}
				else {
					ErrorOut ("Cannot read file : " + url);
				}
			} else {
				ErrorOut ("Cannot find file : " + url);
			}
			return null;
		}
		#endregion


		#region Log
		[Conditional("QA_DEV")]
		static void LogOut(string msg)
		{
			Debug.Log(TAG + msg);
		}

		static void ErrorOut(string msg)
		{
			Debug.LogError(TAG + "[ERROR] " + msg);
		}
		#endregion

	}
}
