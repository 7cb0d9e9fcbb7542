/*
 * Registers itself as the DungeonBGOverlay widget and exposes the tint of one serialized
 * SpriteRenderer as a color and as an alpha, starting fully transparent. With no renderer
 * assigned, reads return clear or zero and writes do nothing.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class DungeonBGOverlay : UIWidgetRegister
    {
        [SerializeField]
        private SpriteRenderer spriteRenderer;
        
        public Color OverlayColor 
        {
            get
            {
                return null != spriteRenderer ? spriteRenderer.color : Color.clear;
            }
            set
            {
                if(null != spriteRenderer)
                {
                    spriteRenderer.color = value;
                }
            }
        }
        
        public float OverlayAlpha 
        {
            get
            {
                return null != spriteRenderer ? spriteRenderer.color.a : 0f;
            }
            set
            {
                if(null != spriteRenderer)
                {
                    // Color is a struct, so the whole color is copied out, its alpha changed, and
                    // written back; assigning .a on spriteRenderer.color directly would only
                    // change a copy.
                    _currentColor = spriteRenderer.color;
                    _currentColor.a = value;
                    spriteRenderer.color = _currentColor;
                }
            }
        }
        
        private Color _currentColor;
        
        protected override void Awake()
        {
            // Assigned before base.Awake runs so the widget type is already in place when it
            // executes.
            CorgiWidgetType = UIWidgetType.DungeonBGOverlay;
            
            base.Awake();
            
            OverlayColor = Color.clear;
        }
    }
}
