//
//  CLASS
//  - AbyssPartySelectPopup
//
//  NOTES:
//  - 계곡 전용 파티 선택 팝업
//
using UnityEngine;

namespace Corgi.UI
{
    public class AbyssPartySelectPopup : NewPartySelectPopup
    {
        void Awake()
        {
            // The widget type is assigned before base.Awake runs so the base sees it, while the
            // party type is set afterwards and replaces anything base.Awake left there.
            CorgiWidgetType = UIWidgetType.AbyssPartySelectDialog;
            base.Awake();
            currentPartyType = ePartySelectType.eParty_Abyss;
        }

        public override void Open()
        {
            base.Open();
        }
    }
}
