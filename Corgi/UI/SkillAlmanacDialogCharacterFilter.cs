namespace Corgi.UI
{
    using System;
    using System.Collections.Generic;

    public partial class SkillAlmanacDialog : DialogBase
    {
        /// <summary>
        /// Character types in the order of the class popup's items: All first, then every class.
        /// </summary>
        private List<CharacterType> _characterFilterTypeList = new List<CharacterType>();

        /// <summary>
        /// Fills the class popup with All and each class name. The current choice is kept when it
        /// is still listed, else All is chosen.
        /// </summary>
        private void SetCharacterTypeFilterList()
        {
            if (m_uiClassTypePopupList == null)
            {
                return;
            }

            CharacterType current = GetCharacterFilterType();

            _characterFilterTypeList.Clear();
            m_uiClassTypePopupList.items.Clear();

            _characterFilterTypeList.Add(CharacterType.All);
            foreach (CharacterType charType in Enum.GetValues(typeof(CharacterType)))
            {
                if (charType == CharacterType.None || charType == CharacterType.All)
                {
                    continue;
                }
                _characterFilterTypeList.Add(charType);
            }

            foreach (CharacterType charType in _characterFilterTypeList)
            {
                m_uiClassTypePopupList.items.Add(GameDataString.GetCharacterTypeName(charType));
            }

            int index = _characterFilterTypeList.IndexOf(current);
            m_uiClassTypePopupList.value = m_uiClassTypePopupList.items[index < 0 ? 0 : index];
        }

        /// <summary>
        /// The class chosen in the popup; All when the popup is missing or holds no known item.
        /// </summary>
        private CharacterType GetCharacterFilterType()
        {
            if (m_uiClassTypePopupList == null || m_uiClassTypePopupList.items == null)
            {
                return CharacterType.All;
            }

            int index = m_uiClassTypePopupList.items.IndexOf(m_uiClassTypePopupList.value);
            if (index < 0 || index >= _characterFilterTypeList.Count)
            {
                return CharacterType.All;
            }
            return _characterFilterTypeList[index];
        }
    }
}
