/*
 * Static helpers for the asset bundle pipeline: constants and properties that build output folders
 * and CDN patch URLs, file-system routines that copy, delete and list asset folders, and small
 * path and URL string utilities. The CDN URLs are built from CDN_ROOT, a folder picked by the
 * build's version type, and the OS folder, and the local patch URL also adds the voice language.
 * The file routines recurse through directories and treat Unity's ".meta" files separately.
 * ShaderRestore rebinds the materials of a loaded object to shaders looked up by name at runtime.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using Corgi.UI;
using Corgi;

namespace Corgi
{
public static class ResourceHelper
{
    public const string RESOURCE_EDITOR_ROOT = "Assets/ResourcesAssetbundles";
    public const string ASSETBUNDLE_FOLDER = "assetbundles";
    public const string STREAMING_ASSETS_FOLDER = "StreamingAssets";

    private const string ANDROID = "android";
    private const string IOS = "ios";
    private const string WIN32 = "win32";

    public const string PATCH_XML = "assetbundle_patch.xml";
    public const string BUILD_XML = "assetbundle_build.xml";
    public const string PATCH_BUILD_XML = "assetbundle_patch_build.xml";
    public const string LOCAL_BUILD_XML = "assetbundle_local_build.xml";
    public const string SCENE_CRC_XML = "scene_crc.xml";
    public const string PATCH_LIST_XML = "patch_list.xml";

    public const string RESOURCE_LIST_FILE = "list";

    public static string RESOURCE_PATCH_OUTPUT { get { return BUILD_OUTPUT + "/patch"; } }
    public static string RESOURCE_LOCAL_PATCH_OUTPUT { get { return BUILD_OUTPUT + "/local"; } }
    public static string BUILD_OUTPUT { get { return Application.dataPath + "/../@build"; } }
    public static string PATCH_OUTPUT { get { return BUILD_OUTPUT + "/patch"; } }

    private static bool	ms_IS_FORCE_CDS_DOWNLOAD = false;
    /// <summary>
    /// Read once from the CORGI_CDN_URL environment variable when the class is first used, with a
    /// built-in default if it is unset. The CDN_ROOT setter can replace it at runtime.
    /// </summary>
    private static string ms_strCDN_ROOT = System.Environment.GetEnvironmentVariable("CORGI_CDN_URL") ?? "http://cdn.example";

    public static string CDN_ROOT
    {
        get
        {
            return ms_strCDN_ROOT;
        }

        set
        {
            ms_strCDN_ROOT = value;
            Debug.Log("Set CDN ROOT : " + ms_strCDN_ROOT);
        }
    }

    public static string DEV_CDN_ROOT { get { return "http://dev-cdn.example:80/publist/VOL1/Corgi"; } }

    public static string CDN_ROOT_FOLDER
    {
        get
        {
			// Release builds use /root, review builds use /root_review, and every other version
			// type uses /root_qa_live.
			if( CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_RELEASE )
            {
                return "/root";
            }
            else if (CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_REVIEW )
            {
                return "/root_review";
            }
            else
            {
                return "/root_qa_live";
            }
        }
    }

    public static string STREAMING_ASSETS_ROOT { get { return Application.dataPath + "/StreamingAssets/"; } }
    public static string PATCH_CHECK_FOLDER
    {
        get { return CDN_ROOT + ResourceHelper.CDN_ROOT_FOLDER + "/patch"; }
    }

    public static string LOCAL_PATCH_CHECK_FOLDER
    {
        get
        {
			// The voice language is first mapped to a supported one, and its enum name becomes the
			// last folder, so the path ends in "/local/" followed by that name.
			LangType _langVoiceType = UI.OptionManager.Instance.OptionValues.languageVoice;

			_langVoiceType = UI.OptionConst.GetPossibleLangVoiceType( _langVoiceType );
			string locale = _langVoiceType.ToString();

            return CDN_ROOT + ResourceHelper.CDN_ROOT_FOLDER + "/local/" + locale;
        }
    }

    public static string PATCH_CHECK_XML_URL
    {
        // In a release build this gives CDN_ROOT + "/root/patch/android/patch_list.xml".
        get { return PATCH_CHECK_FOLDER + "/" + OS_FOLDER + "/patch_list.xml"; }
    }

    public static string LOCAL_PATCH_CHECK_XML_URL
    {
        get { return LOCAL_PATCH_CHECK_FOLDER + "/" + OS_FOLDER + "/patch_list.xml"; }
    }

    public static string OS_FOLDER
    {
        get
        {
            // Returns the Android folder on every platform.
            return ANDROID;
        }
    }
    public static string HACKEYAPP_URL = "http://rink.hockeyapp.net";
    public static string JENKINS_URL = "http://192.168.60.232:8080/";
    public static string PROJECT_DOWNLOAD_URL
    {
        get 
        { 
            return HACKEYAPP_URL; 
        }
    }

	public static bool FORCE_CDS_DOWNLOAD
	{
		get { return ms_IS_FORCE_CDS_DOWNLOAD; }
		set
		{
			Debug.Log("Set FORCE_CDS_DOWNLOAD : " + value);
			ms_IS_FORCE_CDS_DOWNLOAD = value;
		}
	}

    public static string ConvertLowQualityURL(string i_strURL)
    {
        // Replaces every occurrence, so "x/assetbundle_ui" becomes "x/low_assetbundle_ui".
        string strURL = i_strURL.Replace("assetbundle_", "low_assetbundle_");
        return strURL;
    }

    /// <summary>
    /// Creates the parent directories of the given path, not the path itself: for "a/b/c.txt" it
    /// makes sure "a/b" exists, recursing upward first. Backslashes are turned into slashes, and
    /// the path must contain at least one slash.
    /// </summary>
    public static void CreateDirectory(string i_strDirectoryPath)
    {
        string strDir = i_strDirectoryPath.Replace("\\", "/");
        string strParent = strDir.Substring(0, strDir.LastIndexOf('/'));

        if (false == Directory.Exists(strParent))
        {
            CreateDirectory(strParent);
            Directory.CreateDirectory(strParent);
        }
    }

    /// <summary>
    /// Deletes a file, or a directory tree together with the ".meta" file beside it. Attributes are
    /// cleared first so read-only files can be removed.
    /// </summary>
    public static void DeleteDirectory(string i_strTargetDir)
    {
        if (true == File.Exists(i_strTargetDir))
        {
            File.SetAttributes(i_strTargetDir, FileAttributes.Normal);
            File.Delete(i_strTargetDir);
            return;
        }
        else
        {
            string strFileMeta = i_strTargetDir + ".meta";

            if (true == File.Exists(strFileMeta))
            {
                File.SetAttributes(strFileMeta, FileAttributes.Normal);
                File.Delete(strFileMeta);
            }
        }


        if (false == Directory.Exists(i_strTargetDir))
        {
            return;
        }

        string[] strFileList = Directory.GetFiles(i_strTargetDir);
        string[] strDirList = Directory.GetDirectories(i_strTargetDir);

        foreach (string strFile in strFileList)
        {
            File.SetAttributes( strFile, FileAttributes.Normal );
            File.Delete(strFile);
        }

        foreach (string dir in strDirList)
        {
            DeleteDirectory(dir);
        }

        // The directory is empty by this point, so the non-recursive delete succeeds.
        Directory.Delete(i_strTargetDir, false);
    }

    /// <summary>
    /// Copies files from the ResourcesAssetbundles tree into the Resources tree, skipping ".meta"
    /// files and writing each destination path in lower case.
    /// </summary>
    public static void CopyToResourcesWithoutMeta( string i_strSrcDir )
    {
        if(i_strSrcDir.Contains(".meta"))
        {
           return;
        }

        var bFileInfo = File.Exists( i_strSrcDir );

        if(!bFileInfo && !Directory.Exists( i_strSrcDir ))
        {
            return;
        }

        var dirs = Directory.GetFiles(i_strSrcDir);
        var subDirs = Directory.GetDirectories(i_strSrcDir);

        foreach(var currentDir in dirs)
        {
            if( currentDir.Contains(".meta"))
            {
                continue;
            }

            // For example, "Assets/ResourcesAssetbundles/UI/Icon.png" maps to
            // "Assets/Resources/UI/Icon.png". The part after "Assets/Resources/" is lowercased
            // when creating directories, and the whole path is lowercased for the copy.
            string strCopyDir = currentDir.Replace( "ResourcesAssetbundles", "Resources" );

            if(false == Directory.Exists(strCopyDir))
            {
                string strPathWithoutFilename = strCopyDir.Replace( "Assets/Resources/", string.Empty );
                strCopyDir = strCopyDir.Replace( strPathWithoutFilename, strPathWithoutFilename.ToLower() );
                CreateDirectory( strCopyDir );
            }
            
            File.Copy(currentDir, strCopyDir.ToLower(), true);
        }

        if(!bFileInfo)
        {
            foreach (var subdir in subDirs)
            {
                CopyToResourcesWithoutMeta(subdir);
            }
        }
    }

    /// <summary>
    /// Recursively deletes every file whose path contains ".meta", leaving other files and all
    /// directories in place.
    /// </summary>
    public static void DeleteMeta(string i_strTargetDir)
    {
        if (false == Directory.Exists(i_strTargetDir))
        {
            return;
        }

        string[] strFileList = Directory.GetFiles(i_strTargetDir);
        string[] strDirList = Directory.GetDirectories(i_strTargetDir);

        foreach (string strFile in strFileList)
        {
            if( strFile.Contains(".meta") )
            {
                File.SetAttributes(strFile, FileAttributes.Normal);
                File.Delete(strFile);
            }
        }

        foreach (var dir in strDirList)
        {
            DeleteMeta(dir);
        }
    }

    /// <summary>
    /// Appends rather than replaces, so o_files must already exist and keeps what it held before.
    /// The files of a folder come before those of its subfolders.
    /// </summary>
    public static void GetFileList( string i_strPath, ref List<string> o_files )
    {
        string[] strFileList = Directory.GetFiles( i_strPath );
        string[] strDirList = Directory.GetDirectories(i_strPath);

        o_files.AddRange( strFileList );

        foreach( var dir in strDirList )
        {
            GetFileList( dir, ref o_files );
        }
    }

    public static void CreateEmptyXml( string i_strDir )
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode root = (XmlNode)xmlDoc.CreateNode( XmlNodeType.Element, "root", string.Empty );
        xmlDoc.AppendChild ( root );

        // CreateNew throws if the file already exists, so an existing XML file is never
        // overwritten. The new file holds a single empty root element.
        FileStream fileStream = new FileStream(i_strDir, FileMode.CreateNew);
        xmlDoc.Save ( fileStream );
        fileStream.Close ();
    }
    
    public static string UrlEncoding(string i_strUrl)
    {
        string strFinal = string.Empty;
        string strEncoding = string.Empty;

        foreach ( char c in i_strUrl )
        {
            switch ( c )
            {
                case '/':
                case ':':
                case '\\':
                    strFinal += c;
                    continue;
            }

            strEncoding = string.Empty + c;
            strFinal += WWW.EscapeURL(strEncoding);
        }

        Debug.Log("UrlEncoding : " + strFinal );

        return strFinal;
    }

    /// <summary>
    /// Returns the extension with its dot, so "ui/icon.png" gives ".png". Null or empty input gives
    /// null, and a path with no dot gives an empty string.
    /// </summary>
    public static string GetExtension(string i_strPath)
    {
        if (string.IsNullOrEmpty(i_strPath))
        {
            return null;
        }

        int nIndex = i_strPath.LastIndexOf('.');
        if (nIndex < 0)
        {
            return string.Empty;
        }

        return i_strPath.Substring(nIndex, i_strPath.Length - nIndex);
    }

    /// <summary>
    /// "ui/icon.png" gives "ui/icon". Only the part after the last dot is removed, and a path with
    /// no dot comes back unchanged.
    /// </summary>
    public static string RemoveExtension(string i_strPath)
    {
        if (string.IsNullOrEmpty(i_strPath))
        {
            return null;
        }

        int nIndex = i_strPath.LastIndexOf('.');
        if (nIndex < 0)
        {
            return i_strPath;
        }

        return i_strPath.Substring(0, nIndex);
    }

    public static void ShaderRestore(Object i_obj)
    {
        var obj = i_obj as GameObject;

        if(null == obj)
        {
            return;
        }

        Renderer[] renders = obj.GetComponentsInChildren<Renderer>(true);

        foreach(var render in renders)
        {
            foreach(var material in render.sharedMaterials)
            {
                if(null == material || null == material.shader)
                {
                    continue;
                }

                var shaderName = material.shader.name;

                // Reassigns each shared material's shader by looking up the same name again, which
                // rebinds it to whatever Shader.Find resolves for that name in the running game.
                // Shared materials are changed, so every user of those materials is affected.
                material.shader = Shader.Find( shaderName );
            }
        }
    }
}
}
