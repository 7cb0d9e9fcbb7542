/*
 * Maps an atlas key and a sprite name to the atlas that holds the sprite. Init reads the
 * atlasMatchInfo spec once and builds, for each key, an ordered list of pattern and atlas pairs
 * that ends with a default entry that has no pattern. GetAtlasName walks that list and returns the
 * first atlas whose pattern matches the sprite name, so the default catches anything left
 * unmatched. Clear drops the table and lets Init run again.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    /// <summary>
    /// AtlasAsset 획득에 사용하는 정보
    /// </summary>
    public struct UIAtlasAssetMatchInfo
    {
        /// <summary>
        /// 매칭 정보
        /// null일 경우 언제든 매칭
        /// </summary>
        string _regExpMatch;
        /// <summary>
        /// Null or empty means the entry matches any sprite name; GetAtlasName treats it as a
        /// catch-all.
        /// </summary>
        public string RegExpMatch { get { return _regExpMatch; } }

        /// <summary>
        /// 리소스명
        /// </summary>
        string _atlasName;
        public string AtlasName { get { return _atlasName; } }

        public UIAtlasAssetMatchInfo(string atlasName, string regExpMatch)
        {
            _regExpMatch = regExpMatch;
            _atlasName = atlasName;
        }
    }

    /// <summary>
    /// AtlasAsset 매칭
    /// </summary>
    public class UIAtlasAssetMatcher
    {
        protected bool _init = false;
        // 매칭 정보
        protected Dictionary<string, List<UIAtlasAssetMatchInfo>> _atlasAssetMatchInfoDict =
                        new Dictionary<string, List<UIAtlasAssetMatchInfo>>();

        /// <summary>
        /// 초기화
        /// 각 System에서 명시적으로 Init 해줘야 스팩이 로드돼있기 때문에 별도로 Init()을 호출한다.
        /// </summary>
        public void Init()
        {
            // Runs only once until Clear. If the spec data is not loaded yet, it returns without
            // setting _init, so a later call can try again.
            if (_init)
                return;

            List<StaticSpecData> atlasMatchInfoList = CorgiStaticData.Instance.GetData("atlasMatchInfo");
            if (atlasMatchInfoList == null)
                return;

            // Clear sets the dictionary to null, so it is rebuilt here when Init runs after Clear.
            if (_atlasAssetMatchInfoDict == null)
                _atlasAssetMatchInfoDict = new Dictionary<string, List<UIAtlasAssetMatchInfo>>();

            for (int i = 0; i < atlasMatchInfoList.Count; ++i)
            {
                SpecAtlasMatchInfo data = atlasMatchInfoList[i] as SpecAtlasMatchInfo;
                if (data == null)
                    continue;

                AddAtlasAssetMatchInfo(data.atlasKey, data.defaultAtlasName, data.atlasMatchSet);
            }
            

            _init = true;
        }

        /// <summary>
        /// 정리
        /// </summary>
        public void Clear()
        {
            if (_atlasAssetMatchInfoDict == null)
                return;
            foreach (var kvp in _atlasAssetMatchInfoDict)
            {
                if (kvp.Value != null)
                {
                    kvp.Value.Clear();
                }
            }

            _atlasAssetMatchInfoDict.Clear();
            // While the dictionary is null, AddAtlasAssetMatchInfo returns false and GetAtlasName
            // returns null until Init runs again.
            _atlasAssetMatchInfoDict = null;

            _init = false;
        }


        /// <summary>
        /// 매칭 정보 추가
        /// </summary>
        /// <param name="atlasKey">매칭 Key</param>
        /// <param name="defaultAtlasName">기본 AtlasName</param>
        /// <param name="atlasMatchSet">매칭 정보</param>
        /// <returns>성공 여부</returns>
        public bool AddAtlasAssetMatchInfo(string atlasKey, string defaultAtlasName, NestedList<string> atlasMatchSet)
        {
            if (string.IsNullOrEmpty(atlasKey) || string.IsNullOrEmpty(defaultAtlasName))
                return false;

            if (_atlasAssetMatchInfoDict == null)
                return false;

            // 찾아보기, 없으면 새로 만들기
            List<UIAtlasAssetMatchInfo> list = null;
            // A key that appears twice appends to its existing list, so the first spec row's
            // entries, including its default, stay ahead of the second row's.
            if (_atlasAssetMatchInfoDict.ContainsKey(atlasKey) == true)
            {
                list = _atlasAssetMatchInfoDict[atlasKey];
            }
            else
            {
                list = new List<UIAtlasAssetMatchInfo>();
                _atlasAssetMatchInfoDict.Add(atlasKey, list);
            }

            if (list == null)
                return false;

            // List 제작
            // 먼저 추가된것이 우선.
            // Default는 항상 제일 나중에
            if (atlasMatchSet != null && atlasMatchSet.Count > 0)
            {
                for (int i = 0; i < atlasMatchSet.Count; ++i)
                {
                    List<string> set = atlasMatchSet[i];
                    // Each set must hold exactly two strings, atlas name then pattern; sets of any
                    // other size are skipped silently.
                    if (set == null || set.Count != 2)
                    {
                        continue;
                    }

                    UIAtlasAssetMatchInfo info = new UIAtlasAssetMatchInfo(set[0], set[1]);
                    list.Add(info);
                }
            }

            // Default
            UIAtlasAssetMatchInfo defaultInfo = new UIAtlasAssetMatchInfo(defaultAtlasName, null);
            // Added last so that earlier patterns are tried first; because its pattern is null, it
            // matches everything in GetAtlasName.
            list.Add(defaultInfo);

            return true;
        }

        /// <summary>
        /// AtlasName 획득
        /// </summary>
        /// <param name="atlasKey">Atlas 매칭 Key</param>
        /// <param name="spriteName">Sprite 이름</param>
        /// <returns>AtlasName</returns>
        public string GetAtlasName(string atlasKey, string spriteName)
        {
            if (_atlasAssetMatchInfoDict == null)
            {
                return null;
            }
            
            if (_atlasAssetMatchInfoDict.ContainsKey(atlasKey))
            {
                List<UIAtlasAssetMatchInfo> list = _atlasAssetMatchInfoDict[atlasKey];
                if (list != null)
                {
                    for (int i = 0; i < list.Count; ++i)
                    {
                        UIAtlasAssetMatchInfo info = list[i];

                        // Example: with the list [(A, p1), (B, p2), (Def, null)], a sprite
                        // matching only p2 returns B, and a sprite matching neither reaches Def.
                        // An unknown key returns null.
                        if (string.IsNullOrEmpty(info.RegExpMatch) == true ||
                            CorgiConst.IsRegExpMatch(spriteName, info.RegExpMatch))
                        {
                            return info.AtlasName;
                        }
                    }
                }
            }

            return null;
        }
    }
}
