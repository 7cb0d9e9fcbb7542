/*
 * One portrait in the skin shop, standing for either a character's basic model or one of its
 * skins. SetModelInfo caches the model spec, looks up the matching skin spec and sets the lock
 * overlay from what the player owns. OnClick then reports the icon to the owning panel as a
 * character selection or a skin selection.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class SkinShopIcon : MonoBehaviour
    {
        public SkinShopPanel owner;
        public GameObject LockSprite;
        public UISprite Portrait;

        private SpecCharacterModelInfo _cachedModelInfo;
        private SpecSkinInfo _cachedSkinInfo;
        /// <summary>
        /// Set when the model code equals its character code, which marks the character's basic
        /// model rather than a skin.
        /// </summary>
        private bool _isBasic = false;
        private bool _isEmpty = false;

        public bool IsLock
        {
            set
            {
                LockSprite.SetActive(value);
            }
        }

        public void SetPortrait(string iconName)
        {
            Singleton<UIAtlasManager>.Instance.SetUISprite(Portrait, CorgiConst.UNIT_PORTRAIT, iconName, false, 1f);
        }
        public void SetModelInfo(SpecCharacterModelInfo modelInfo)
        {
            _cachedModelInfo = modelInfo;
            SetSkinInfo();

            // For example, characterCode 100 with code 100 is the basic model and unlocks once the
            // player owns character 100. Code 101 for that character is a skin and unlocks only if
            // the player has skin 101. The two conditions exclude each other, so exactly one
            // branch runs.
            if (modelInfo.characterCode == modelInfo.code)
            {
                IsLock = !HasCurrentCharacter();
                _isBasic = true;
            }
            if (modelInfo.characterCode != modelInfo.code)
            {
                IsLock = !Singleton<Player>.Instance.HasSkin(modelInfo.code);
                _isBasic = false;
            }
        }

        private void SetSkinInfo()
        {
            List<StaticSpecData> skinInfoList = Singleton<CorgiStaticData>.Instance.GetData("skinInfo");
            if (skinInfoList == null)
            {
                return;
            }
            // The loop does not stop at a match, so the last entry with this skin code wins. If
            // nothing matches, any skin info cached earlier stays.
            for (int i = 0; i < skinInfoList.Count; i++)
            {
                var specSkinInfo = skinInfoList[i] as SpecSkinInfo;
                if ((specSkinInfo != null) && (specSkinInfo.skinCode == _cachedModelInfo.code))
                {
                    _cachedSkinInfo = specSkinInfo;
                }
            }
        }

        private bool HasCurrentCharacter()
        {
            foreach (var item in Singleton<Player>.Instance.CharList)
            {
                // Null slots in the roster are skipped.
                if (item != null)
                {
                    if (item.Code == _cachedModelInfo.characterCode)
                        return true;
                }
            }
            return false;
        }

        public long GetSkinCode()
        {
            if(_cachedModelInfo  != null)
            {
                return _cachedModelInfo.code;
            }
            // Zero is returned before any model info has been set.
            return 0;
        }

        public SpecSkinInfo GetSkinInfo()
        {
            if (_cachedSkinInfo != null)
            {
                return _cachedSkinInfo;
            }
            return null;
        }
        public void OnClick()
        {
            if (owner == null) return;

            if (_isBasic)
            {
                owner.OnClickCharacterButton();
            }
            else
            {
                // Passes null when no skin spec matched this model's code.
                owner.OnClickSkinButton(GetSkinInfo());
            }
        }
    }
}
