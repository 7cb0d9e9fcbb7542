/*
 * Describes one named data set: its revision, checksums, load and A/B flags, local and remote URL,
 * and whether it is encrypted. SetUrl stores the remote URL and takes the revision from its path.
 */
using System;

namespace Corgi
{
    public class DataStatus
    {
        public string name = null;
        /// <summary>
        /// -1 means no revision is known yet; it changes only when SetUrl finds a revision segment.
        /// </summary>
        public int revision = -1;
        public string checkSum = null;
        public string rCheckSum = null;
        public bool isUsed = false;		// A/B Test에 사용되는 리스트인지 체크
        public bool isLoad = false;		// Data가 Load 되었는가?
		public string localUrl = null;
		public bool isEncrypted = false; // Data가 암호화되었는가? - 클라이언트 다운로드 용
        string _url = null;

        public DataStatus(string dataName)
        {
            name = dataName;
            revision = -1;
            checkSum = null;
            rCheckSum = null;
            isLoad = false;
            isUsed = false;
            isEncrypted = false;
        }

        public string url { get { return _url; } }
        /// <summary>
        /// A null or empty URL leaves both the URL and the revision unchanged.
        /// </summary>
        public void SetUrl(String url)
        {
            if (string.IsNullOrEmpty(url))
                return;

            _url = url;
            // Scans the '/'-separated segments and stops at the first one matching "rev" followed
            // by digits: a segment "rev42" gives revision 42. With no match, the revision keeps
            // its earlier value.
            string[] arr = url.Split('/');

            for (int i = 0; i < arr.Length; i++)
            {
                if (CorgiConst.IsRegExpMatch(arr[i], "rev[0-9]+"))
                {
                    string tmp = arr[i];
                    tmp = tmp.Replace("rev", string.Empty);
                    revision = int.Parse(tmp);
                    break;
                }
            }
        }
    }
}
