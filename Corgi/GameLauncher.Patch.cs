using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi
{
	/// <summary>
	/// The launcher's patch steps: the resources in the documents folder are brought up to the
	/// CDN's patch list, the common one (patch/&lt;os&gt;) and the one of the voice language
	/// (local/&lt;lang&gt;/&lt;os&gt;). patch_list.xml:
	/// &lt;root&gt;&lt;patch code="N" type="Download|Delete|Clean" path="..."/&gt;...&lt;/root&gt;.
	/// Entries whose code is above the installed patch code are applied in code order (Download:
	/// a zip beside the list, unzipped into the documents folder; Delete: a folder there; Clean:
	/// every asset bundle folder), and the installed code follows each one.
	/// </summary>
	public partial class GameLauncher
	{
		private IEnumerator OnCrtResourcePatch()
		{
			OnDesc( "Checking Patch" );
			OnProgress( 0 );
			yield return 0;

			// Resources patched for another build are cleaned once; this build's patches start anew.
			if ( !CorgiFile.CanRead( RESOURCE_SETUP_INDEX ) || !CorgiVersion.BuildVersion.Contains( CorgiFile.ReadStringFromFile( RESOURCE_SETUP_INDEX ) ) )
			{
				yield return StartCoroutine( OnCrtResourceCleanBySetupIndex() );
				PATCH_CODE = 0;
			}

			string folder = ResourceHelper.PATCH_CHECK_FOLDER + "/" + ResourceHelper.OS_FOLDER;
			yield return StartCoroutine( OnCrtApplyPatchList( folder, PATCH_CODE, code => PATCH_CODE = code ) );
		}

		private IEnumerator OnCrtResourceLocalPatch()
		{
			OnDesc( "Checking Local Patch" );
			OnProgress( 0 );
			yield return 0;

			string folder = ResourceHelper.LOCAL_PATCH_CHECK_FOLDER + "/" + ResourceHelper.OS_FOLDER;
			yield return StartCoroutine( OnCrtApplyPatchList( folder, LOCAL_PATCH_CODE, code => LOCAL_PATCH_CODE = code ) );
		}

		private IEnumerator OnCrtApplyPatchList( string i_strFolder, int i_nInstalledCode, System.Action<int> i_onApplied )
		{
			string strUrl = i_strFolder + "/" + ResourceHelper.PATCH_LIST_XML;
			OnLog( "Patch list : " + strUrl );

			WWW www = new WWW( strUrl );
			yield return www;

			if ( !string.IsNullOrEmpty( www.error ) )
			{
				OnFailed( "Patch list download failed : " + www.error );
				yield break;
			}

			List<KeyValuePair<int, ResourcesPatchInfo>> listPatch = new List<KeyValuePair<int, ResourcesPatchInfo>>();
			try
			{
				System.Xml.XmlDocument cDoc = new System.Xml.XmlDocument();
				cDoc.XmlResolver = null;
				cDoc.LoadXml( www.text.Trim() );

				foreach ( System.Xml.XmlNode cNode in cDoc.SelectSingleNode( "root" ).ChildNodes )
				{
					int nCode = int.Parse( cNode.Attributes["code"].Value );
					if ( nCode <= i_nInstalledCode )
						continue;

					ResourcesPatchInfo info = new ResourcesPatchInfo();
					info.type = (ResourcesPatchInfo.eType)System.Enum.Parse( typeof(ResourcesPatchInfo.eType), cNode.Attributes["type"].Value );
					if ( cNode.Attributes["path"] != null )
						info.path = cNode.Attributes["path"].Value;
					listPatch.Add( new KeyValuePair<int, ResourcesPatchInfo>( nCode, info ) );
				}
			}
			catch ( System.Exception e )
			{
				www.Dispose();
				OnFailed( "Patch list failed : " + e.Message );
				yield break;
			}
			www.Dispose();

			listPatch.Sort( ( a, b ) => a.Key.CompareTo( b.Key ) );
			OnLog( CorgiString.Format( "Patch : {0} new after {1}", listPatch.Count, i_nInstalledCode ) );

			for ( int i = 0; i < listPatch.Count; i++ )
			{
				ResourcesPatchInfo info = listPatch[i].Value;
				OnTip( CorgiString.Format( "{0}/{1}", i + 1, listPatch.Count ) );

				switch ( info.type )
				{
				case ResourcesPatchInfo.eType.Download:
					yield return StartCoroutine( OnCrtDownloadResource( i_strFolder + "/" + info.path ) );
					break;
				case ResourcesPatchInfo.eType.Delete:
					yield return StartCoroutine( OnCrtDeleteResource( info.path ) );
					break;
				case ResourcesPatchInfo.eType.Clean:
					yield return StartCoroutine( OnCrtResourceClean() );
					break;
				}

				i_onApplied( listPatch[i].Key );
			}

			OnProgress( 1 );
		}
	}
}
