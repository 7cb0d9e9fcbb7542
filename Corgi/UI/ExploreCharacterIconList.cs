/*
 * Shows one portrait sprite per character type from a fixed array of icons. SetCharacterIcon hides
 * every icon, then shows the icon at index (int)type - 1 for each listed type and loads its sprite
 * from the unit portrait atlas.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 현재 캐릭터 같은 탐험 중인 파견 정보 
    /// </summary>
    public class ExploreCharacterIconList : MonoBehaviour
    {
        #region serializefield
        /// <summary>
        /// Indexed by character type value minus one; types outside the array are ignored.
        /// </summary>
        [SerializeField]
        private UISprite[] m_aIcons = new UISprite[16];
        #endregion // serializeField

        #region method
        public void SetCharacterIcon(List<CharacterType> chrTypeList)
        {
            // Every icon is hidden first, so types missing from the new list do not stay visible;
            // a null list leaves all icons hidden.
            for(int i = 0; i < m_aIcons.Length; ++i)
            {
                UISprite icon = m_aIcons[i];
                if(null != icon)
                {
                    icon.gameObject.SetActive(false);
                }
            }

            if(null != chrTypeList)
            {
                for (int i = 0; i < chrTypeList.Count; ++i)
                {
                    CharacterType chrType = chrTypeList[i];
                    // For example, type value 1 maps to icon 0. Value 0 gives -1 and is skipped,
                    // and with 16 icons value 17 is also skipped. A type listed twice simply sets
                    // the same icon again.
                    int iconIndex = (int)chrType - 1;
                    if (iconIndex < 0 || m_aIcons.Length <= iconIndex)
                    {
                        continue;
                    }

                    UISprite icon = m_aIcons[iconIndex];
                    if(null == icon)
                    {
                        continue;
                    }

                    string iconName = SpriteNameStringHelper.CharacterTypeIcon(chrType);
                    icon.gameObject.SetActive(true);
                    UIAtlasManager.Instance.SetUISprite(icon, CorgiConst.UNIT_PORTRAIT, iconName, true, 1f);
                }
            }
        }
        #endregion // method
    }
}
