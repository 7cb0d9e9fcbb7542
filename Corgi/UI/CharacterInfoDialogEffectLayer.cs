/*
 * Character info dialog that sets the effect-layer widget type before base Awake runs.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class CharacterInfoDialogEffectLayer : CharacterInfoDialog
    {
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.CharacterInfoEffectLayer;
            base.Awake();
        }
    }
}
