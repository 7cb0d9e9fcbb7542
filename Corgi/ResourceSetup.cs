/*
 * Downloads an XML list from streaming assets and collects each child node's path attribute into
 * an array. Run CrtLoadResourceListFile as a coroutine to its end before calling GetFilePaths,
 * which returns null until then or after a failed download. On failure the WWW error goes to
 * strError and GamePhaseManager shows a permission error dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi
{
    public class ResourceSetup
    {
        private string[] m_aFilePaths = null;
        private string m_strError = null;

        public ResourceSetup()
        {

        }

        public string strError
        {
            get{ return m_strError; }
        }

	public IEnumerator CrtLoadResourceListFile()
        {
            string strPath = string.Format("{0}/{1}", UnityEngine.Application.streamingAssetsPath, "list");
            strPath = strPath.Replace(" ", "%20");
            var cWWW = new WWW(strPath);
            yield return cWWW;

            if (!string.IsNullOrEmpty(cWWW.error))
            {
                m_strError = cWWW.error;
                UnityEngine.Debug.Log(cWWW.error);
                UnityEngine.Debug.Log("failed resource list : " + strPath);
                Singleton<Corgi.UI.GamePhaseManager>.Instance.ShowAndroidPermissionErrDialog();
                yield break;                
            }

	    System.Xml.XmlDocument cDoc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while parsing.
            cDoc.XmlResolver = null;
            cDoc.LoadXml(cWWW.text.Trim());

	    var listTemp = new List<string>();
            // FirstChild is the document's first node, so a leading XML declaration or comment
            // would be taken as the root.
            var cRoot = cDoc.FirstChild;
	    foreach (System.Xml.XmlNode cNode in cRoot.ChildNodes)
	    {
		// A child without a path attribute throws here.
		var strKey = cNode.Attributes["path"].Value;
	 	listTemp.Add(strKey);
	    }

	    m_aFilePaths = listTemp.ToArray();
        }

        public string[] GetFilePaths()
        {
            return m_aFilePaths;
        }
    }
}
