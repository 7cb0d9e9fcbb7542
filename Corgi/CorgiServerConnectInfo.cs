/*
 * Downloads an XML list of game servers, turns each child of its root into an Element, and stores
 * the chosen server index and an ID in small files through CorgiFile. CrtLoadConnectInfo has to
 * run as a coroutine and succeed before FindUrl, FindElement, HasElement or GetElements are used,
 * because those read m_aElements directly. isReady and strErr report how the last load ended. The
 * file holding the saved index is named after the build's version type, and ConvertOldServerFile
 * moves an older unversioned file to the release-named path.
 */
namespace Corgi 
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using System.Xml;

    public class CorgiServerConnectInfo
    {
        /// <summary>
        /// Base name of the saved-index file: CURRENT_SERVER_FILE adds the version type to it, and
        /// ConvertOldServerFile treats the bare name as the older layout.
        /// </summary>
        private const string STR_CURRENT_SERVER_FILE = "CURRENT_SERVER_FILE_NEW";
        private const string CURRENT_ID_FILE = "CURRENT_ID_FILE";

        /// <summary>
        /// Null until the first successful load. A failed parse keeps the previous array.
        /// </summary>
        private Element[] m_aElements;
        private bool      m_isReady;
        /// <summary>
        /// Cleared once each download completes, then set to the download error or to the parse
        /// exception message.
        /// </summary>
        private string    m_strErr;

	    /// <summary> 로깅 메시지 </summary>
	    public delegate void LogDelegate(string i_strMessage);
        /// <summary>
        /// Static, so every instance and the Element constructor log to the same subscribers.
        /// </summary>
        static private LogDelegate s_callback;
        static public event LogDelegate LogCallback
        {
            add { s_callback += value; }
            remove { s_callback -= value; }
        }
        public bool isReady { get { return m_isReady; } }
        public int  COUNT   { get { return null != m_aElements ? m_aElements.Length : 0; } }
        private string CURRENT_SERVER_FILE 
        { 
            get
            {
                // Example: with version type E_RELEASE the path is
                // CURRENT_SERVER_FILE_NEW_E_RELEASE, so each version type keeps its own saved
                // index.
                string versionName = CorgiVersion.GetVersionType().ToString();

                return STR_CURRENT_SERVER_FILE + "_" + versionName;
            }
        }

        /// <summary>
        /// Does nothing when the release-named file already exists or the old file can't be read.
        /// Otherwise it copies the old file and then deletes it, so a second call finds nothing to
        /// move.
        /// </summary>
        public static void ConvertOldServerFile()
        {
            string oldServerFile = STR_CURRENT_SERVER_FILE;
            string release = CorgiVersion.eVersionType.E_RELEASE.ToString();
            string currentVersionServerFile = STR_CURRENT_SERVER_FILE + "_" + release;

            if (CorgiFile.CanRead(currentVersionServerFile) == false)
            {
                if (CorgiFile.CanRead(oldServerFile) == true)
                {
                    CorgiFile.CopyFile(oldServerFile, currentVersionServerFile, false);
                    CorgiFile.DeleteFile(oldServerFile);
                }
            }
        }

        public int CURRENT_SERVER_INDEX
        {
            get
            {
                int nCurrentIndex = -1;

                // A missing file is first created holding -1, which marks that no server has been
                // chosen.
                if (false == CorgiFile.CanRead(CURRENT_SERVER_FILE))
                {
                    CorgiFile.WriteStringToFile(nCurrentIndex.ToString(), CURRENT_SERVER_FILE);
                }

                string strCurrentIndex = CorgiFile.ReadStringFromFile(CURRENT_SERVER_FILE);
                // On failure TryParse sets nCurrentIndex to 0, so unreadable content yields 0
                // rather than -1. Example: "3" yields 3 and "abc" yields 0.
                if (int.TryParse(strCurrentIndex, out nCurrentIndex) == true)
                {
                    nCurrentIndex = int.Parse(strCurrentIndex);
                }

                return nCurrentIndex;
            }
            set
            {
                OnLog("Set CURRENT_SERVER_INDEX : " + value);
                // The bounds check only guards the extra log line. The value is written to the
                // file whether or not it is a valid index.
                if (m_aElements != null && 0 <= value && m_aElements.Length > value)
                {
                    OnLog("Set CURRENT_SERVER_INDEX : " + m_aElements[value].strURL);
                }
                CorgiFile.WriteStringToFile(value.ToString(), CURRENT_SERVER_FILE);
            }
        }
        public string CURRENT_ID
        {
            get
            {
                // A missing ID file is created empty, so the first read returns an empty string.
                if (false == CorgiFile.CanRead(CURRENT_ID_FILE))
                {
                    CorgiFile.WriteStringToFile(string.Empty, CURRENT_ID_FILE);
                }

                string strCurrentID = CorgiFile.ReadStringFromFile(CURRENT_ID_FILE);
                return strCurrentID;
            }
            set
            {
                CorgiFile.WriteStringToFile(value, CURRENT_ID_FILE);    
            }
        }
        /// <summary>
        /// Returns the URL of the first element whose Korean or English name equals the argument
        /// exactly, which is case-sensitive. Returns an empty string for a null, empty or unmatched
        /// name.
        /// </summary>
        public string FindUrl(string i_strServerName)
        {
            if (string.IsNullOrEmpty(i_strServerName) == true)
            {
                return string.Empty;
            }

            for(int i=0; i<m_aElements.Length; ++i)
            {
                Element e = m_aElements[i];

                if (i_strServerName.Equals(e.strNameKorea) == true)
                {
                    return e.strURL;
                }
                else
                if (i_strServerName.Equals(e.strNameEnglish) == true)
                {
                    return e.strURL;
                }
            }

            return string.Empty;
        }
        public Element FindElement(string i_strURL)
        {
            string strIP = i_strURL;
            int nPortIndex = i_strURL.LastIndexOf(':');
            if (0 <= nPortIndex)
            {
                strIP = i_strURL.Substring(0, nPortIndex);
            }

            int nIndex = 0;
            for (int i = 0; i < m_aElements.Length; ++i)
            {
                Element e = m_aElements[i];
                if (e.strURL.Contains(strIP) == true)
                {
                    nIndex = i;
                    break;
                }
            }

            return m_aElements[nIndex];
        }
        /// <summary>
        /// Uses the same port stripping and substring test as FindElement, but only reports whether
        /// any element matched.
        /// </summary>
        public bool HasElement(string i_strURL)
        {
            string strIP = i_strURL;
            int nPortIndex = i_strURL.LastIndexOf(':');
            if (0 <= nPortIndex)
            {
                strIP = i_strURL.Substring(0, nPortIndex);
            }

            int nIndex = 0;
            for (int i = 0; i < m_aElements.Length; ++i)
            {
                Element e = m_aElements[i];
                if (e.strURL.Contains(strIP) == true)
                {
                    return true;
                }
            }

            return false;
        }
        public string strErr { get { return m_strErr; } }

        #region coroutine 
        /// <summary>
        /// Yielding the WWW object resumes this method when the download ends. On a download error
        /// it records strErr and stops, leaving the elements and isReady untouched.
        /// </summary>
        public IEnumerator CrtLoadConnectInfo(string i_strUrl)
        {
            UnityEngine.WWW www = new UnityEngine.WWW(i_strUrl);
            yield return www;
            m_strErr = null;
            if (string.IsNullOrEmpty(www.error) == false)
            {
                m_strErr = www.error;
                yield break;
            }

            try
            {
                List<Element> listElements = new List<Element>();

                OnLog(i_strUrl);
                XmlDocument cDoc = new XmlDocument();
                cDoc.LoadXml(www.text.Trim());

                int nIndex = 0;
                // Expects a top-level element named root. If it is absent the result is null, the
                // loop throws, and the catch below handles it.
                XmlNode cRoot = cDoc.SelectSingleNode("root");
                foreach (XmlNode cNode in cRoot.ChildNodes)
                {
                    // Indexes count up from 0 in document order, so an Element's nIndex equals its
                    // position in m_aElements.
                    Element cElement = new Element(nIndex++, cNode);
                    listElements.Add(cElement);
                }
                // The array is replaced only after every child has parsed, so a failure partway
                // through keeps the earlier list.
                m_aElements = listElements.ToArray();
                m_isReady = true;
            }
            catch (Exception e)
            {
                m_strErr = e.Message;
                OnLog("Failed" + e.Message);
            }

            yield return 0;
        }
        #endregion coroutine

        /// <summary>
        /// Returns the internal array itself, so changes made through it are visible here. It is
        /// null before the first successful load.
        /// </summary>
        public Element[] GetElements()
        {
            return m_aElements;
        }

        static private void OnLog(string i_strMessage)
        {
            if (null != s_callback) s_callback(string.Concat("[CorgiServerConnectInfo]", i_strMessage));
        }

        #region struct
        public struct Element 
        {
            const string ELEMENT_URL = "url";
            const string ELEMENT_NAME_KOREA = "name_ko";
            const string ELEMENT_NAME_ENGLISH = "name_en";
            const string ELEMENT_NAME_JAPAN = "name_ja";
            const string ELEMENT_NAME_CHINA = "name_zh";
            const string ELEMENT_NAME_CHINA_TW = "name_tw";
            const string ELEMENT_NAME_SPAIN = "name_es";
            const string ELEMENT_NAME_GERMANY = "name_de";
            const string ELEMENT_NAME_ITALY = "name_it";
            const string ELEMENT_NAME_FRANCE = "name_fr";
            const string ELEMENT_NAME_RUSSIA = "name_ru";
            const string ELEMENT_NAME_PORTUGAL = "name_pt";


            private int m_nIndex;

            private string m_strURL;

            private string m_strNameKorea;
            private string m_strNameEnglish;
            private string m_strNameJapan;
            private string m_strNameChina;
            private string m_strNameChinaTw;
            private string m_strNameSpanish;
            private string m_strNameGerman;
            private string m_strNameItalian;
            private string m_strNameFrench;
            private string m_strNameRussian;
            private string m_strNamePortuguese;

            /// <summary>
            /// The url, name_ko and name_en attributes are read without a check, so a missing one
            /// makes .Value throw and aborts the whole load in CrtLoadConnectInfo. Example: a node
            /// with only those three attributes gets its English name for every other language.
            /// </summary>
            public Element(int nIndex, XmlNode i_XmlNode)
            {
                m_nIndex = nIndex;

                m_strURL = i_XmlNode.Attributes[ELEMENT_URL].Value;

                m_strNameKorea = i_XmlNode.Attributes[ELEMENT_NAME_KOREA].Value;
                m_strNameEnglish = i_XmlNode.Attributes[ELEMENT_NAME_ENGLISH].Value;

                if (null != i_XmlNode.Attributes.GetNamedItem(ELEMENT_NAME_JAPAN))
                {
                    m_strNameJapan = i_XmlNode.Attributes[ELEMENT_NAME_JAPAN].Value;
                }
                else
                {
                    m_strNameJapan = m_strNameEnglish;
                }

                if (null != i_XmlNode.Attributes.GetNamedItem(ELEMENT_NAME_CHINA))
                {
                    m_strNameChina = i_XmlNode.Attributes[ELEMENT_NAME_CHINA].Value;
                }
                else
                {
                    m_strNameChina = m_strNameEnglish;
                }

                if (null != i_XmlNode.Attributes.GetNamedItem(ELEMENT_NAME_CHINA_TW))
                {
                    m_strNameChinaTw = i_XmlNode.Attributes[ELEMENT_NAME_CHINA_TW].Value;
                }
                else
                {
                    // Falls back to the Chinese name rather than English, so a node that has
                    // name_zh but no name_tw shows the Chinese text for both.
                    m_strNameChinaTw = m_strNameChina;
                }

                m_strNameSpanish = GetServerName(i_XmlNode, ELEMENT_NAME_SPAIN, m_strNameEnglish);
                m_strNameGerman = GetServerName(i_XmlNode, ELEMENT_NAME_GERMANY, m_strNameEnglish);
                m_strNameFrench = GetServerName(i_XmlNode, ELEMENT_NAME_FRANCE, m_strNameEnglish);
                m_strNameItalian = GetServerName(i_XmlNode, ELEMENT_NAME_ITALY, m_strNameEnglish);
                m_strNameRussian = GetServerName(i_XmlNode, ELEMENT_NAME_RUSSIA, m_strNameEnglish);
                m_strNamePortuguese = GetServerName(i_XmlNode, ELEMENT_NAME_PORTUGAL, m_strNameEnglish);

				OnLog(CorgiString.Format("{0}: {1},{2},{3},{4},{5},{6}", m_nIndex, m_strURL, m_strNameKorea, m_strNameEnglish, m_strNameJapan, m_strNameChina, m_strNameSpanish));
            }

            public int nIndex { get { return m_nIndex; } }
            public string strURL { get { return m_strURL; } }
            public string strNameKorea { get { return m_strNameKorea; } }
            public string strNameEnglish { get { return m_strNameEnglish; } }
            public string strNameJapan { get { return m_strNameJapan; } }
            public string strNameChina { get { return m_strNameChina; } }
            public string strNameChinaTw { get { return m_strNameChinaTw; } }
            public string strNameSpanish { get { return m_strNameSpanish; } }
            public string strNameGerman { get { return m_strNameGerman; } }
            public string strNameItalian { get { return m_strNameItalian; } }
            public string strNameFrench { get { return m_strNameFrench; } }
            public string strNameRussian { get { return m_strNameRussian; } }
            public string strNamePortuguese { get { return m_strNamePortuguese; } }

            /// <summary>
            /// Returns defaultName when the node, its attribute collection or the named attribute
            /// is null.
            /// </summary>
            private static string GetServerName(XmlNode xmlNode, string elementName, string defaultName)
            {
                if (null != xmlNode && null != xmlNode.Attributes && null != xmlNode.Attributes.GetNamedItem(elementName))
                {
                    return xmlNode.Attributes[elementName].Value;
                }

                return defaultName;
            }
        }
        #endregion struct
    }
}
