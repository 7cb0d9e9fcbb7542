/*
 * A test harness that toggles on each left mouse release between two actions. One action loads a
 * monster prefab through ResourcePool and allocates an instance. The other disposes the "monsters"
 * pool entries and forces asset unloading and garbage collection. A separate coroutine copies a
 * bundle from streaming assets to persistent storage and instantiates its main asset.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Corgi
{
    public class AssetbundleTest : MonoSingleton<AssetbundleTest>
    {
        /// <summary>
        /// Set to the instance returned by each Alloc; the release branch leaves this reference in
        /// place.
        /// </summary>
        GameObject m_obj = null;

        private IEnumerator Start()
        {

            // Start only finishes when Test finishes, and Test loops forever.
            yield return StartCoroutine(Test());

        }

        public IEnumerator Test()
        {
            // True means the next click loads; false means it releases.
            bool toggle = true;

            while (true)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    Debug.Log(toggle);
                    if (toggle)
                    {
                        var cStack = GameLogic.ResourcePool.instance.GetResourcesStack("monsters/monster_KoboldMage0",
                            GameLogic.ResourcePool.eLoadType.E_CREATE_FROM_MEMORY_LOAD);
                        // Alloc is only reached after the stack reports IsDone, polling once per
                        // frame.
                        while (!cStack.IsDone)
                        {
                            yield return 0;
                        }
                        m_obj = cStack.Alloc();

                    }
                    else
                    {
                        // The pool entries are disposed first, so UnloadUnusedAssets can free
                        // assets that are no longer referenced; then GC.Collect reclaims the
                        // managed leftovers.
                        GameLogic.ResourcePool.instance.Dispose("monsters", false);

                        Resources.UnloadUnusedAssets();

                        System.GC.Collect();
                    }

                    toggle = !toggle;
                }

                // Yielding every frame means input is checked exactly once per frame.
                yield return 0;

            }

        }
        private IEnumerator OnTestBuiltinAssetbundle()
        {
            string strFile = "test/char_cleric.prefab";
            string strPath = CorgiString.Format("{0}/test/char_cleric.prefab", Application.streamingAssetsPath);
            // Spaces are escaped because WWW takes the path as a URL.
            strPath = strPath.Replace(" ", "%20");
            Debug.Log(strPath);

            WWW www = new WWW(strPath);
            while (!www.isDone)
            {
                yield return 0;
            }

            Debug.Log(www.error);

            // The bytes are written to the same relative path under persistentDataPath, then
            // loaded back from that file with LoadFromFile.
            string strSetup = Application.persistentDataPath + "/" + strFile;
            Debug.Log(strSetup);

            // Creates the target directory so the FileStream open in Create mode can succeed.
            ResourceHelper.CreateDirectory(strSetup);

            FileStream stream = new FileStream(strSetup, FileMode.Create, FileAccess.Write);
            stream.Write(www.bytes, 0, www.bytes.Length);
            stream.Close();

            AssetBundle assetBundle = AssetBundle.LoadFromFile(strSetup);
            if (null == assetBundle)
            {
                Debug.LogError("Break");
                yield break;
            }
            UnityEngine.Object resource = assetBundle.mainAsset;

            // ShaderRestore runs on the asset before it is instantiated.
            ResourceHelper.ShaderRestore(resource);

            GameObject.Instantiate(resource);

            yield return 0;
        }
    }

}
