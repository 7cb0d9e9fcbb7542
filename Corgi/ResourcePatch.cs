/*
 * Tracks patch state: a patch code, a last-build patch code and a scene CRC, each saved as text
 * through CorgiFile, plus progress and failure reporting through static events. VERSION combines
 * the CRC and the patch code. Download and unzip progress messages go to EventLog and EventLogSub.
 * A failure runs a countdown before raising EventFailed. The scene methods open the patch download
 * scene and track the asset bundle scene flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Corgi;

namespace Corgi
{
public class ResourcePatch : Singleton<ResourcePatch>
{
    private const string ELEMENT_CODE = "code";
    private const string ELEMENT_PATH = "path";
    private const string ELEMENT_SCENE_CRC = "scene_crc";
    private const string ELEMENT_VERSION = "version";
    private const string ELEMENT_SERVER_OPEN = "server_open";
    private const string ELEMENT_KOREA = "kr";
    private const string ELEMENT_ENGLISH = "en";

	public const string GAME_SCENE_FILE	 			= "scene_game";
	private const string PATCH_CODE_FILE			= "PATCH_CODE_FILE";
	private const string LAST_BUILD_PATCH_CODE_FILE	= "LAST_BUILD_PATCH_CODE_FILE";
	private const string SCENE_CRC_FILE	 			= "SCENE_CRC_FILE";

    private bool m_isDone = false;
    public bool IsDone { get { return m_isDone; } }

    private Dictionary< int, string > m_dicPatch = new Dictionary<int, string>();

	private WWW m_cWWWScene;
	private AssetBundle m_scene;

    private string m_strMessage = string.Empty;
    public string strMessage { get { return m_strMessage; } }

    public string VERSION
    {
		// With a stored CRC of 12345 and a patch code of 7, this reads "12345-7".
		get { return CorgiString.Format( "{0}-{1}", SCENE_CRC, PATCH_CODE ); }
    }



    // 0 : aos    1 : ios
    private int PATCH_CODE
    {
        get
        {
            int code = 0;

			// A file that is missing or cannot be read is first seeded with "0". Text that does
			// not parse as an integer also gives 0.
			if( CorgiFile.CanRead( PATCH_CODE_FILE ) == false )
			{
				CorgiFile.WriteStringToFile( "0", PATCH_CODE_FILE );
			}

			var strPatchCode = CorgiFile.ReadStringFromFile( PATCH_CODE_FILE );

			if( int.TryParse( strPatchCode, out code ))
			{
				code = int.Parse( strPatchCode );
			}

            return code;
        }

		set
		{
			CorgiFile.WriteStringToFile( value.ToString(), PATCH_CODE_FILE );
		}
    }

	private int LAST_BUILD_PATCH_CODE
	{
		get
		{
			int code = 0;

			if( CorgiFile.CanRead( LAST_BUILD_PATCH_CODE_FILE ) == false )
			{
				CorgiFile.WriteStringToFile( "0", LAST_BUILD_PATCH_CODE_FILE );
			}

			var strPatchCode = CorgiFile.ReadStringFromFile( LAST_BUILD_PATCH_CODE_FILE );

			if( int.TryParse( strPatchCode, out code ) )
			{
				code = int.Parse( strPatchCode );
			}

			return code;
		}

		set
		{
			CorgiFile.WriteStringToFile( value.ToString(), LAST_BUILD_PATCH_CODE_FILE );
		}
	}

	public uint SCENE_CRC
	{
		get
		{
			uint crc = 0;

			if( CorgiFile.CanRead( SCENE_CRC_FILE ) == false )
			{
				CorgiFile.WriteStringToFile( "0", SCENE_CRC_FILE );
			}

			var strPatchCRC = CorgiFile.ReadStringFromFile( SCENE_CRC_FILE );

			// Parsed as unsigned, so a stored negative value also gives 0.
			if( uint.TryParse( strPatchCRC, out crc ) )
			{
				crc = uint.Parse( strPatchCRC );
			}

			return crc;
		}

		set
		{
			CorgiFile.WriteStringToFile( value.ToString(), SCENE_CRC_FILE );
		}
	}

    public delegate void DelegateCompleted();
    public static event DelegateCompleted EventCompleted;

    public delegate void DelegateLog( string i_strMessage );
    public static event DelegateLog EventLog;

    public delegate void DelegateLogSub( string i_strMessage );
    public static event DelegateLogSub EventLogSub;

    public delegate void DelegateFailed();
    public static event DelegateFailed EventFailed;

    public ResourcePatch()
    {
        // Subscribed once per instance. Unzip progress is passed on to EventLogSub as "Unzip :
        // n/total".
        ResourceCompress.EventProgress +=  OnUnZipProgress;
    }

    public IEnumerator CrtPatch_TEST( string i_strUrl )
    {
        string strZipFilePath = Application.persistentDataPath + "/temp.zip";

        ResourceCompress.UnZip( strZipFilePath );

        yield return 0;

        m_isDone = true;
        Debug.Log( "[ResourcePatch] Completed!!" );
    }

	private bool m_isLoadedAssetbundleScene = false;
	public bool isLoadedAssetbundleScene { get { return m_isLoadedAssetbundleScene; } }

	public IEnumerator CrtLoadAssetbundleScene()
	{
		Debug.Log( "[ResourcePatch] CrtLoadAssetbundleScene" );

		// Clears the asset bundle cache and forces a garbage collection before marking the scene
		// as loaded. No bundle is loaded here.
		Caching.CleanCache();
		System.GC.Collect();

		yield return 0;

		m_isLoadedAssetbundleScene = true;

		yield return 0;
	}

	public void UnloadAssetbundleScene()
	{
		Debug.Log( "[ResourcePatch] UnloadAssetbundleScene" );

		// Unload(false) frees the bundle's data but keeps objects already loaded from it.
		if( null != m_scene )
		{
			System.GC.Collect();
			m_cWWWScene.Dispose();
			m_scene.Unload( false );
			m_scene = null;
			m_cWWWScene = null;
			System.GC.Collect();
		}

		m_isLoadedAssetbundleScene = false;
	}

    public void OpenDownloadScene()
    {
        m_isDone = false;

        // The scene is loaded asynchronously by name, so it must be in the build's scene list.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scene0_patch");
    }

    private void OnDownloadProgress(float i_fProgress)
    {
        // Truncates rather than rounds: a progress of 0.456 is shown as "45%".
        int iProgress = (int)(i_fProgress * 100f);
        OnMessageSub(CorgiString.Format("{0}%", iProgress));
    }

    private void OnMessage( string i_strMessage)
    {
        if(null != EventLog)
        {
            EventLog(i_strMessage);
        }
    }

    private void OnMessageSub(string i_strMessage)
    {
        if (null != EventLogSub)
        {
            EventLogSub(i_strMessage);
        }
    }

    private void OnUnZipProgress( string i_strFile, int i_nProgress, int i_nTotal)
    {
        OnMessageSub(CorgiString.Format("Unzip : {0}/{1}", i_nProgress, i_nTotal ));
    }

    private void OnFailed(string i_strMessage, string i_strLog)
    {
        // Runs the failure sequence as a coroutine so it can wait between countdown steps.
        StaticCoroutine.DoCoroutine( OnCrtFailed(i_strMessage, i_strLog) );
    }

    private IEnumerator OnCrtFailed(string i_strMessage, string i_strLog)
    {
        if(false == string.IsNullOrEmpty(i_strLog))
        {
            Debug.LogError( i_strLog );
        }

        OnMessage(i_strMessage);
        OnMessageSub(string.Empty);

        int CNT = 10;
        // Counts down from 10 to 0 inclusive, which is eleven one-second steps, so EventFailed
        // fires about eleven seconds after the failure message.
        for ( int i = CNT; i >= 0; --i )
        {
            yield return new WaitForSeconds(1);

            OnMessageSub( i.ToString() );
        }

        if(null != EventFailed)
        {
            EventFailed();
        }

        // Removes the download-page handler after the event has fired, so a later failure does not
        // open the page again unless the handler is subscribed again.
        EventFailed -= OnOpenDownloadPage;
    }

    private void OnOpenDownloadPage()
    {
        Application.OpenURL(ResourceHelper.PROJECT_DOWNLOAD_URL);
    }
}
}
