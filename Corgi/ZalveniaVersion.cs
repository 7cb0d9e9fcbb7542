using UnityEngine;
using System.Xml;
using System;
using System.Collections;

namespace Corgi
{
	public static class CorgiVersion
	{
		#region -XML Element-
		private const string ELEMENT_OS = "android";
		private const string ELEMENT_MIN_VERSION = "min";
		private const string ELEMENT_REVIEW_VERSION = "review";
		private const string ELEMENT_DOWNLOAD_URL = "donwload";

		private static bool _isLoadedBuildVersion = false;
		private static bool _isLoadedMarketVersion = false;
		#endregion
		#region -Published Members-

		public static string BuildVersion
		{
			get
			{
				return _buildVersion;
			}
		}

		public static string MarketVersion
		{
			get
			{
				return _marketVersion;
			}
		}

		public static bool hasBuildVersion
		{
			get
			{
				if( 0 < _buildVersion.Length )
					return true;
				return false;
			}
		}

		public static string BuildType
		{
			get
			{
#if ZALVENIA_SERVER
#if ZALVENIA_QA
				return "QA";
#else
				return "DEV";
#endif
#else
				return "LIVE";
#endif
			}
		}

		public enum eVersionType
		{
			E_DEV,
			E_QA,
			E_RELEASE,
			E_REVIEW,
		}

		struct VersionInfo
		{
			int[] m_nReleaseVersion;
			int[] m_nMinVersion;
			int[] m_nReviewVersion;

			string m_strDownloadURL;

			public VersionInfo(XmlNode i_xmlNode)
			{
				XmlNode xmlNodeAdroid = i_xmlNode.Attributes.GetNamedItem(ELEMENT_OS);
				if(xmlNodeAdroid != null)
				{
					m_nReleaseVersion = GetVersions(xmlNodeAdroid.Value);
					m_nReleaseVersion = ConvertCdnVersion3to4(m_nReleaseVersion);
				}
				else
					m_nReleaseVersion = new int[3];

				XmlNode xmlNodeMin = i_xmlNode.Attributes.GetNamedItem(ELEMENT_MIN_VERSION);
				if(xmlNodeMin != null)
				{
					m_nMinVersion = GetVersions(xmlNodeMin.Value);
					m_nMinVersion = ConvertCdnVersion3to4(m_nMinVersion);
				}
				else
					m_nMinVersion = new int[3];

				XmlNode xmlNodeReviewMin = i_xmlNode.Attributes.GetNamedItem(ELEMENT_REVIEW_VERSION);
				if(xmlNodeReviewMin != null)
				{
					m_nReviewVersion = GetVersions(xmlNodeReviewMin.Value);
					m_nReviewVersion = ConvertCdnVersion3to4(m_nReviewVersion);
				}
				else
					m_nReviewVersion = new int[3];

			 	XmlNode xmlNodeDownload = i_xmlNode.Attributes.GetNamedItem(ELEMENT_DOWNLOAD_URL);
				if(xmlNodeDownload != null)
					m_strDownloadURL = xmlNodeDownload.Value;
				else
					m_strDownloadURL = "Not Found URL";

#if (ZALVENIA_QA) || (ZALVENIA_DEV)
				Debug.Log(CorgiString.Format("VersionInfo : {0} / {1} / {2} / {3}",
					xmlNodeAdroid != null ? xmlNodeAdroid.Value : null,
					xmlNodeMin != null ? xmlNodeMin.Value : null,
					xmlNodeReviewMin != null ? xmlNodeReviewMin.Value : null,
					strDownloadURL));
#endif
			}

			public int[] nReleaseVersion	{	get { return m_nReleaseVersion; } }

			public int[] nMinVersion { get { return m_nMinVersion; } }

			public int[] nReviewVersion { get { return m_nReviewVersion; } }

			public string strDownloadURL { get { return m_strDownloadURL; } }
		};

		private static int[] ms_buildVersions;
		private static int[] ms_marketVersions;
		
		private static string BUILD_VERSION_FILE = "build_version";
		private static string MARKET_VERSION_FILE = "market_version";
		private static string _buildVersion = string.Empty;
		private static string _marketVersion = string.Empty;

		private static VersionInfo m_VersionInfo;
		private static eVersionType m_eVersionType;
		private static bool m_isNeedUpdate;
		private static string m_strErr;

		private static string URL { get { return ResourceHelper.CDN_ROOT + "/root/version/version.xml"; } }

		private static string CONNECT_URL { get { return ResourceHelper.CDN_ROOT + "/root/connect/connect.xml"; } }
		private static string CONNECT_URL_BRALEZA { get { return ResourceHelper.CDN_ROOT + "/root/connect/connect_zh.xml"; } }
		private static string CONNECT_URL_QA { get { return ResourceHelper.CDN_ROOT + "/root/connect/connect_qa.xml"; } }
		private static string CONNECT_URL_DEV { get { return ResourceHelper.CDN_ROOT + "/root/connect/connect_dev.xml"; } }
		private static string CONNECT_URL_REVIEW { get { return ResourceHelper.CDN_ROOT + "/root/connect/connect_review.xml"; } }	
		private static string CONNECT_URL_REVIEW2 { get { return ResourceHelper.CDN_ROOT + "/root/connect/connect_review2.xml"; } }
		#endregion
		#region -Privated Function-

		private static eVersionType VersionType { set {m_eVersionType = value; Debug.Log("m_eVersionType : " + m_eVersionType); } }
		private static bool isNeedUpdate { set { m_isNeedUpdate = value; Debug.Log("m_isNeedUpdate : " + m_isNeedUpdate); } }

		public static bool LoadMarketVersion()
		{
			if(_isLoadedMarketVersion)
				return true;

			TextAsset txtAsset = Resources.Load<TextAsset>(MARKET_VERSION_FILE);
			if(txtAsset == null)
			{
				Debug.Log("not found market version file : " + MARKET_VERSION_FILE);
				return false;
			}
			_isLoadedMarketVersion = true;
			_marketVersion = txtAsset.text;
			//맨 줄끝에 개행문자 제거
			_marketVersion = _marketVersion.Replace("\n", string.Empty);
			Resources.UnloadAsset(txtAsset);
			
			ms_marketVersions = GetVersions(_marketVersion);
			Debug.Log("Loaded Market Version : " + _marketVersion);

			return true;
		}

		public static bool LoadBuildVersion()
		{
			return LoadBuildVersion(false);
		}

		public static bool LoadBuildVersion(bool force)
		{
			if(!force && _isLoadedBuildVersion)
				return true;

			TextAsset txtAsset = Resources.Load<TextAsset>(BUILD_VERSION_FILE);
			if(txtAsset == null)
			{
				Debug.Log("not found build version file : " + BUILD_VERSION_FILE);

				//AppInfo에 있는 버전을 읽어온다.
				string strVersion = CorgiMobileNativeHelper.GetAppVersion();
				Debug.Log(strVersion);
				if(!string.IsNullOrEmpty(strVersion))
				{
					_isLoadedBuildVersion = true;
					_buildVersion = strVersion;
					
					ms_buildVersions = GetVersions(_buildVersion);
					Debug.Log("Appinfo Loaded Build Version : " + _buildVersion);

					return true;
				}

				return false;
			}
			_isLoadedBuildVersion = true;
			_buildVersion = txtAsset.text;
			//맨 줄끝에 개행문자 제거
			_buildVersion = _buildVersion.Replace("\n", string.Empty);
			Resources.UnloadAsset(txtAsset);
			
			ms_buildVersions = GetVersions(_buildVersion);
			Debug.Log("Loaded Build Version : " + _buildVersion);

			return true;
		}

		public static string strErr { get { return m_strErr; } }

		public static IEnumerator CrtLoadVersionInfo()
		{
			m_strErr = null;

			if(!LoadBuildVersion())
			{
				VersionType = eVersionType.E_DEV;
				yield break;
			}

			Debug.Log("Loaded VersionInfo XML : " + URL);
			WWW www = new WWW(URL);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				m_strErr = www.error;
				yield break;
			}

			try
			{
				XmlDocument cDoc = new XmlDocument();
				cDoc.LoadXml(www.text.Trim());

				XmlNode cRoot = cDoc.SelectSingleNode("root");
				foreach (XmlNode cNode in cRoot.ChildNodes)
				{
					XmlNode cNodeReleaseVersion = cNode.Attributes.GetNamedItem(ELEMENT_OS);
					if(cNodeReleaseVersion != null)
					{
						m_VersionInfo = new VersionInfo(cNode);

						Debug.Log("Check ReviewVersion");
						if( CheckEqualsClientVersionAndCDN(ms_buildVersions, m_VersionInfo.nReviewVersion) )
						{
							VersionType = eVersionType.E_REVIEW;
							break;
						}

						Debug.Log("Check ReleaseVersion");
						if( CheckQADevClientVersionAndCDN(ms_buildVersions, m_VersionInfo.nReleaseVersion) )
						{
							VersionType = eVersionType.E_QA;
							break;
						}

						VersionType = eVersionType.E_RELEASE;
						break;
					}
				}

				int[] checkMinVersion = m_VersionInfo.nMinVersion;
				// The minimum was converted to four parts: a three-part build is compared the same way.
				int[] buildVersions = ConvertCdnVersion3to4(ms_buildVersions);
				Debug.Log("Check Update");
				for (int i = 0; i < buildVersions.Length; i++)
				{
					int nNow = buildVersions[i];
					int nCheck = checkMinVersion[i];
					if (nCheck > nNow)
					{
						isNeedUpdate = true;
						break;
					}
					else if(nCheck < nNow)
					{
						break;
					}
				}
			}
			catch (Exception e)
			{
				m_strErr = e.Message;
				Debug.LogError("[ZalveniaVersion]" + e.Message);
				Debug.LogError("[ZalveniaVersion]" + e.Source);
				Debug.LogError("[ZalveniaVersion]" + e.StackTrace);
			}
		}

		public static eVersionType GetVersionType()
		{
			return m_eVersionType;
		}

		public static bool NeedApplicationUpdate()
		{
			return m_isNeedUpdate;
		}

		public static void OpenDownloadURL()
		{
			Debug.Log("OpenDownloadURL " + m_VersionInfo.strDownloadURL);
			Application.OpenURL(m_VersionInfo.strDownloadURL);
		}

		public static string GetConnectXmlUrlByVersion()
		{
			switch(m_eVersionType)
			{			
				case eVersionType.E_DEV:		return CONNECT_URL_DEV;
				case eVersionType.E_QA:			return CONNECT_URL_QA;
				case eVersionType.E_REVIEW: 	return CONNECT_URL_REVIEW;
				case eVersionType.E_RELEASE:	return CONNECT_URL;
			}

			return "Not Found";
		}

		public static int[] GetVersions(string i_version)
		{
			string[] aVersions = i_version.Split('.');

			int[] aint = new int[aVersions.Length];
			for(int i = 0; i < aVersions.Length; i++)
			{
				string str = aVersions[i];
				if(int.TryParse(str, out aint[i]))
					aint[i] = int.Parse(str);
			}

			return aint;
		}

		public static int ReleaseBundleVersionCode
		{
			get
			{
				return CalcBundleVersionCode(m_VersionInfo.nReleaseVersion);
			}
		}

		public static int CalcBundleVersionCode(string i_version)
		{
			int[] version = GetVersions(i_version);
			return CalcBundleVersionCode(version);
		}

		public static int CalcBundleVersionCode(int[] i_version)
		{
			int code = 0;
			if (i_version.Length == 3)
			{
				code = (i_version[0] * 100) + (i_version[1]);
			}
			else if (i_version.Length == 4)
			{
				code = (i_version[0] * 100) + (i_version[1] * 10) + (i_version[2]);
			}
			else
			{
				Debug.LogWarning("i_version.Length < 3");
			}

			return code;
		}
		//NGUI,XML 설정에 따라 3,4 버전 호환해주기...-QA 계
		public static int[] ConvertCdnVersion3to4(int[] cdnVersion)
		{
			if (cdnVersion.Length == 3)
			{
				System.Collections.Generic.List<int> tempList = new System.Collections.Generic.List<int>();
				tempList.Add(cdnVersion[0]);
				tempList.Add(0);
				tempList.Add(cdnVersion[1]);
				tempList.Add(cdnVersion[2]);

				return tempList.ToArray();
			}
			return cdnVersion;
		}
		
		private static bool CheckEqualsClientVersionAndCDN(int[] clientVersion, int[] cdnVersion)
		{
			if (clientVersion.Length == 4 && cdnVersion.Length == 4 &&
				clientVersion[0] == cdnVersion[0] &&
				clientVersion[1] == cdnVersion[1] &&
				clientVersion[2] == cdnVersion[2] &&
				clientVersion[3] == cdnVersion[3])
				return true;

			return false;
		}

		private static bool CheckQADevClientVersionAndCDN(int[] clientVersion, int[] cdnVersion)
		{
			if (clientVersion.Length == 4 && cdnVersion.Length == 4)
			{
				for (int i = 0; i < 4; i++)
					if (clientVersion[i] != cdnVersion[i])
						return clientVersion[i] > cdnVersion[i];
			}				

			return false;
		}

		#endregion
	}
}
