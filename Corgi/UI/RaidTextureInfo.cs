/*
 * Holds a raid group's representative texture name and its index, and applies that name as a
 * sprite from the monster banner atlas on request.
 */
using UnityEngine;
using System;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    using SC = CorgiStaticStringData;

    public class RaidTextureInfo : MonoBehaviour
    {
        public UITexture groupTexture;
        public UISprite sprite;
        public int Index;

        string _spriteName;

        /// <summary>
        /// A null group leaves any earlier sprite name in place but still updates Index.
        /// </summary>
        public void SetGroup(SpecGuildRaidGroup _group, int index)
        {
            if (_group != null)
            {
                _spriteName = _group.representTexture;
            }

            this.Index = index;
        }

        public void SetGroupBanner()
        {
            if (!String.IsNullOrEmpty(_spriteName) && sprite!=null)
            {
                UIAtlasManager.Instance.SetUISprite(sprite, "monster_banner", _spriteName);
            }
        }
    }
}
