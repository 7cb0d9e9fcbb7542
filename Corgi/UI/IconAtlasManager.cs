/*
 * Hands out icon atlases by icon or atlas name and keeps one shared asset per lower-cased atlas
 * name. The first request for a name creates the asset, caches it and starts its load coroutine.
 * That request and every later one get the same instance, possibly before loading has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.UI;

namespace Corgi.UI
{
    public class IconAtlasManager : Singleton<IconAtlasManager>
    {
        protected Dictionary<string, UIAtlasAsset> _atlasDict;

        public IconAtlasManager ()
        {
            _atlasDict = new Dictionary<string, UIAtlasAsset> ();
        }

        /// <summary>
        /// Routes by the icon's numeric pattern. For example, "icon_61234" goes to UNIFIED2,
        /// "icon_81234" to UNIFIED3 and "icon_11234" to UNIFIED. Empty names give null.
        /// </summary>
        public UIAtlasAsset GetIconAtlasWithIconName (string iconName)
        {
            if (string.IsNullOrEmpty (iconName))
                return null;
			
            if (CorgiConst.IsRegExpMatch (iconName, "icon_6[0-9]{4}"))
                return GetIconAtlas (CorgiConst.ICON_ATLAS_UNIFIED2);
            else if (CorgiConst.IsRegExpMatch (iconName, "icon_[7-9][0-9]{4}"))
                return GetIconAtlas (CorgiConst.ICON_ATLAS_UNIFIED3);
            else
                return GetIconAtlas (CorgiConst.ICON_ATLAS_UNIFIED);
        }

        public UIAtlasAsset GetIconAtlas (string atlasName)
        {
            UIAtlasAsset atlasAsset = null;
            // The key is lower-cased, so names differing only in case share one entry and one
            // load.
            atlasName = atlasName.ToLower ();

            if (_atlasDict.ContainsKey (atlasName))
            {
                atlasAsset = _atlasDict [atlasName];
                return atlasAsset;
            }

            atlasAsset = new UIAtlasAsset ();
            // The asset is cached before loading starts, so repeat requests during the load return
            // it instead of starting a second load.
            _atlasDict.Add (atlasName, atlasAsset);

            StaticCoroutine.DoCoroutine (atlasAsset.CrtLoad (CorgiConst.ICON_ATLAS_PATH, atlasName));
			
            return atlasAsset;
        }
    }
}
