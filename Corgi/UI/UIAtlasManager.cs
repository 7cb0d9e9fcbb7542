/*
 * Keeps a cache of UI atlases keyed by lower-cased atlas name and hands them to NGUI sprites.
 * Asking for an atlas that is not cached creates an entry and starts its load in a coroutine, so
 * callers may get an asset that is not usable yet. The matcher turns an atlas key plus sprite name
 * into an atlas name. Init preloads the atlases that static data flags for preload. The combat
 * enter and exit methods drop the atlases flagged for those moments. Reset clears everything, so
 * lookups return null until Init runs again.
 */
using System.Collections;
using System.Collections.Generic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class UIAtlasManager : Singleton<UIAtlasManager>
    {
        /// <summary>
        /// Counted in frames, because the retry coroutine yields once per frame; at 60 fps that is
        /// about 30 seconds.
        /// </summary>
        private const int LOAD_UI_ATLAS_TIMEOUT = 1800;
        private const string ICON_ATLAS_KEY = "icon_atlas_unified";

        /// <summary>
        /// Keys are lower-cased before every lookup, add or remove, so "Common" and "common" share
        /// one entry.
        /// </summary>
        protected Dictionary<string, UIAtlasAsset> _atlasDict;
        protected UIAtlasAssetMatcher _atlasAssetMatcher;
        protected bool _init;

        public UIAtlasManager()
        {
            _atlasDict = new Dictionary<string, UIAtlasAsset>();
            _atlasAssetMatcher = new UIAtlasAssetMatcher();
        }

        /// <summary>
        /// _init is set only after a full pass. If static data has no "atlasInfo" list, Init
        /// returns early and can run again later.
        /// </summary>
        public void Init()
        {
            if (_init)
            {
                return;
            }
            if (_atlasAssetMatcher == null)
            {
                _atlasAssetMatcher = new UIAtlasAssetMatcher();
            }
            _atlasAssetMatcher.Init();

            List<StaticSpecData> atlasInfoList = Singleton<CorgiStaticData>.Instance.GetData("atlasInfo");
            if (atlasInfoList == null)
            {
                return;
            }
            // After Reset the dictionary is null, and it is rebuilt only here, so GetUIAtlasAsset
            // returns null until Init succeeds.
            if (_atlasDict == null)
            {
                _atlasDict = new Dictionary<string, UIAtlasAsset>();
            }
            for (int i = 0; i < atlasInfoList.Count; i++)
            {
                SpecAtlasInfo atlasInfo = atlasInfoList[i] as SpecAtlasInfo;
                if (atlasInfo != null && atlasInfo.preload)
                {
                    // Asking for the atlas is what starts its load; the flags from static data are
                    // then stored on the asset.
                    UIAtlasAsset atlasAsset = GetUIAtlasAsset(atlasInfo.atlasName);
                    if (atlasAsset != null)
                    {
                        atlasAsset.SetAtlasAssetInfo(atlasInfo.disposeWhenCombatEnter, atlasInfo.disposeWhenCombatExit, atlasInfo.guaranteedSetIcon);
                    }
                }
            }
            _init = true;
        }

        /// <summary>
        /// Fields are nulled, not just cleared, which also puts GetUIAtlasWithKey and
        /// GetAtlasDictInfo into their null-returning paths.
        /// </summary>
        public void Reset()
        {
            if (_atlasDict != null)
            {
                _atlasDict.Clear();
            }
            if (_atlasAssetMatcher != null)
            {
                _atlasAssetMatcher.Clear();
            }
            _atlasDict = null;
            _atlasAssetMatcher = null;
            _init = false;
        }

        private void DisposeAllAtlantes()
        {
            if (_atlasDict == null)
            {
                return;
            }
            // Any exception thrown while disposing is swallowed, and the clear is skipped if one
            // is thrown.
            try
            {
                foreach (KeyValuePair<string, UIAtlasAsset> pair in _atlasDict)
                {
                    if (pair.Value != null)
                    {
                        pair.Value.Dispose();
                    }
                }
                _atlasDict.Clear();
            }
            catch
            {
            }
        }

        private void DisposeAtlas(string atlasName)
        {
            if (_atlasDict == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(atlasName))
            {
                return;
            }
            // Lower-cased to match how GetUIAtlasAsset stores keys.
            atlasName = atlasName.ToLower();
            try
            {
                if (_atlasDict.ContainsKey(atlasName))
                {
                    UIAtlasAsset atlasAsset = _atlasDict[atlasName];
                    if (atlasAsset != null)
                    {
                        atlasAsset.Dispose();
                    }
                    _atlasDict.Remove(atlasName);
                }
            }
            catch
            {
            }
        }

        public List<string> GetAtlasDictInfo()
        {
            if (_atlasDict == null)
            {
                return null;
            }
            List<string> infoList = new List<string>();
            foreach (KeyValuePair<string, UIAtlasAsset> pair in _atlasDict)
            {
                string atlasName = pair.Key;
                UIAtlasAsset atlasAsset = pair.Value;
                if (string.IsNullOrEmpty(atlasName))
                {
                    continue;
                }
                // Each line reads "name | texture size | CanUse | HasError", or "name | <null>"
                // for an empty entry.
                string info = atlasName + " | ";
                if (atlasAsset != null)
                {
                    info = string.Concat(info, atlasAsset.GetTextureSizeInfo(), " | ", atlasAsset.CanUse, " | ", atlasAsset.HasError);
                }
                else
                {
                    info += "<null>";
                }
                infoList.Add(info);
            }
            return infoList;
        }

        public bool SetIconSprite(UISprite sprite, string iconName)
        {
            return SetUISprite(sprite, CorgiConst.ICON_ATLAS_UNIFIED, iconName, false, 1f);
        }

        /// <summary>
        /// Returns false for a null sprite or an empty key, and true for a null or empty sprite
        /// name after showing the placeholder sprite.
        /// </summary>
        public bool SetUISprite(UISprite sprite, string atlasKey, string spriteName, bool makePixelPerfect = false, float size = 1f)
        {
            if (sprite == null || string.IsNullOrEmpty(atlasKey))
            {
                return false;
            }
            if (string.IsNullOrEmpty(spriteName) || spriteName == CorgiConst.NULL_SPRITE)
            {
                sprite.spriteName = CorgiConst.NULL_SPRITE;
                return true;
            }
            // This lookup may create the atlas and start its load, so a first request usually
            // finds it not yet usable.
            UIAtlasAsset atlasAsset = GetUIAtlasWithKey(atlasKey, spriteName);
            // Returns false while the atlas is still loading or has failed. A retry is scheduled
            // in that case only for guaranteed atlases.
            if (atlasAsset != null && atlasAsset.CanUse)
            {
                bool isSet = SetSprite(sprite, atlasAsset.Atlas, spriteName, makePixelPerfect, size);
                if (!isSet && atlasAsset.GuaranteedSetIcon)
                {
                    StaticCoroutine.DoCoroutine(CrtSetUISprite(sprite, atlasKey, spriteName, makePixelPerfect, size));
                }
                // Returns true once the atlas is usable, even when SetSprite reports failure, for
                // example when Atlas is null.
                return true;
            }
            if (atlasAsset != null && atlasAsset.GuaranteedSetIcon)
            {
                StaticCoroutine.DoCoroutine(CrtSetUISprite(sprite, atlasKey, spriteName, makePixelPerfect, size));
            }
            return false;
        }

        /// <summary>
        /// Looks the atlas up again rather than reusing the caller's asset, so an entry that had an
        /// error in the meantime is replaced by a fresh load.
        /// </summary>
        private IEnumerator CrtSetUISprite(UISprite sprite, string atlasKey, string spriteName, bool makePixelPerfect = false, float size = 1f)
        {
            int crtCount = 0;
            UIAtlasAsset atlasAsset = GetUIAtlasWithKey(atlasKey, spriteName);
            if (sprite == null || atlasAsset == null)
            {
                yield break;
            }
            if (string.IsNullOrEmpty(spriteName))
            {
                sprite.spriteName = CorgiConst.NULL_SPRITE;
                yield break;
            }
            // The counter is raised before the check. With a limit of 1800, the loop gives up when
            // it reaches 1801, or at once on a load error.
            while (!atlasAsset.CanUse)
            {
                crtCount++;
                if (atlasAsset.HasError || crtCount > LOAD_UI_ATLAS_TIMEOUT)
                {
                    yield break;
                }
                yield return 0;
            }
            SetSprite(sprite, atlasAsset.Atlas, spriteName, makePixelPerfect, size);
        }

        private bool SetSprite(UISprite sprite, UIAtlas atlas, string spriteName, bool makePixelPerfect = false, float size = 1f)
        {
            if (atlas == null || sprite == null)
            {
                return false;
            }
            // The atlas is reassigned only when it differs from the sprite's current one.
            if (sprite.atlas != atlas)
            {
                sprite.atlas = atlas;
            }
            sprite.spriteName = spriteName;
            if (makePixelPerfect)
            {
                sprite.MakePixelPerfect();
                // Scaling applies only together with makePixelPerfect. For example, a size of 2
                // gives a localScale of (2, 2, 0), so z is set to zero.
                if (size != 1f)
                {
                    sprite.transform.localScale = new Vector3(size, size, 0f);
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing before Init or outside the Combat phase. Atlases flagged
        /// disposeWhenCombatEnter are first collected from static data, then disposed and removed
        /// from the cache one by one.
        /// </summary>
        public void DisposeWhenCombatEnter()
        {
            if (!_init)
            {
                return;
            }
            if (Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.Combat)
            {
                return;
            }
            Debug.LogWarning(">>>>> UIAtlasManager.OnBeginPhaseHandler()");
            List<StaticSpecData> atlasInfoList = Singleton<CorgiStaticData>.Instance.GetData("atlasInfo");
            if (atlasInfoList == null)
            {
                return;
            }
            List<SpecAtlasInfo> disposeList = new List<SpecAtlasInfo>();
            for (int i = 0; i < atlasInfoList.Count; i++)
            {
                SpecAtlasInfo atlasInfo = atlasInfoList[i] as SpecAtlasInfo;
                if (atlasInfo != null && atlasInfo.disposeWhenCombatEnter)
                {
                    disposeList.Add(atlasInfo);
                }
            }
            for (int i = 0; i < disposeList.Count; i++)
            {
                DisposeAtlas(disposeList[i].atlasName);
            }
        }

        /// <summary>
        /// Works the same way as DisposeWhenCombatEnter, but uses the disposeWhenCombatExit flag.
        /// It also requires the current phase to still be Combat.
        /// </summary>
        public void DisposeWhenCombatExit()
        {
            if (!_init)
            {
                return;
            }
            if (Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.Combat)
            {
                return;
            }
            Debug.LogWarning(">>>>> UIAtlasManager.OnEndPhaseHandler()");
            List<StaticSpecData> atlasInfoList = Singleton<CorgiStaticData>.Instance.GetData("atlasInfo");
            if (atlasInfoList == null)
            {
                return;
            }
            List<SpecAtlasInfo> disposeList = new List<SpecAtlasInfo>();
            for (int i = 0; i < atlasInfoList.Count; i++)
            {
                SpecAtlasInfo atlasInfo = atlasInfoList[i] as SpecAtlasInfo;
                if (atlasInfo != null && atlasInfo.disposeWhenCombatExit)
                {
                    disposeList.Add(atlasInfo);
                }
            }
            for (int i = 0; i < disposeList.Count; i++)
            {
                DisposeAtlas(disposeList[i].atlasName);
            }
        }

        public UIAtlasAsset GetUIAtlasWithKey(string atlasKey, string spriteName)
        {
            if (_atlasAssetMatcher == null)
            {
                return null;
            }
            // The matcher chooses the atlas name from the key and sprite name. A null result makes
            // GetUIAtlasAsset return null.
            string atlasName = _atlasAssetMatcher.GetAtlasName(atlasKey, spriteName);
            return GetUIAtlasAsset(atlasName);
        }

        public UIAtlasAsset GetUIAtlasAsset(string atlasName)
        {
            if (atlasName == null)
            {
                return null;
            }
            return GetUIAtlasAsset(CorgiConst.UI_ATLAS_PATH, atlasName);
        }

        private UIAtlasAsset GetUIAtlasAsset(string path, string atlasName)
        {
            if (_atlasDict == null)
            {
                return null;
            }
            // A null name reaching this overload would throw here; the public overload filters
            // null first.
            atlasName = atlasName.ToLower();
            UIAtlasAsset atlasAsset;
            if (_atlasDict.TryGetValue(atlasName, out atlasAsset))
            {
                // A cached asset is reused only if it is non-null and has no error. Otherwise it
                // is removed, so the Add below never meets a duplicate key.
                if (atlasAsset != null && !atlasAsset.HasError)
                {
                    return atlasAsset;
                }
                _atlasDict.Remove(atlasName);
            }
            atlasAsset = new UIAtlasAsset();
            _atlasDict.Add(atlasName, atlasAsset);
            // The load runs as a coroutine, so the caller gets the asset before CanUse becomes
            // true.
            StaticCoroutine.DoCoroutine(atlasAsset.CrtLoad(path, atlasName));
            return atlasAsset;
        }
    }
}
