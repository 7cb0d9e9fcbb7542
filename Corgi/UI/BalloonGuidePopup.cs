// --------------------------------------------
// Name : BalloonGuidePopup
// Desc : popup that show help message
// --------------------------------------------

using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Balloon whose Width and Height follow its label plus margins, moved next to an anchor so the
    /// chosen pivot side sits at the given offset.
    /// </summary>
    public class BalloonGuidePopup : DialogBase
    {
        public UILabel guideMessage;

        public Transform balloonGroup;

        /// <summary>
        /// baseWidth is the label width used when no positive width is given; each margin is added
        /// on both sides, so the balloon is the label size plus 80 by 44.
        /// </summary>
        protected int baseWidth = 320;
        protected int xMargin = 40;
        protected int yMargin = 22;

        protected Vector3 pivotVector = Vector3.zero;

        /// <summary>
        /// The widget type and the animation flag are set before base.Awake runs; the initial size
        /// comes from the label as laid out in the scene.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.BalloonGuidePopup;
            _useOpenCloseAnimation = false;

            base.Awake();

            if (guideMessage != null)
            {
                Width = guideMessage.width + xMargin * 2;
                Height = guideMessage.height + yMargin * 2;
            }
        }

        /// <summary>
        /// Text must be set first because SetPosition reads the Width and Height that SetText
        /// computes.
        /// </summary>
        public void SetGuideText(string guideText, int textWidth, Transform anchor, Vector3 relativePosition, UIWidget.Pivot pivot)
        {
            SetText(guideText, textWidth);
            SetPosition(anchor, relativePosition, pivot);
        }

        private void SetText(string text, int textWidth)
        {
            if (text == null)
            {
                return;
            }

            if (guideMessage != null)
            {
                if (textWidth > 0)
                {
                    guideMessage.width = textWidth;
                }
                else
                {
                    guideMessage.width = baseWidth;
                }
                guideMessage.text = text;
                Width = guideMessage.width + xMargin * 2;
                // Label line spacing is taken off the height: a 60-high label with spacingY 4
                // gives 60 - 4 + 44 = 100.
                Height = guideMessage.height - guideMessage.spacingY + yMargin * 2;
            }
        }

        /// <summary>
        /// Moves balloonGroup to the anchor's world position, then adds the offset plus half the
        /// size toward the pivot in local space. With pivot Bottom, Height 100 and offset (0, 40,
        /// 0) it shifts up 90, and a Left pivot with Width 400 shifts it right 200. anchor must not
        /// be null.
        /// </summary>
        private void SetPosition(Transform anchor, Vector3 relativePosition, UIWidget.Pivot pivot)
        {
            if (balloonGroup != null)
            {
                balloonGroup.position = anchor.position;
                pivotVector = relativePosition;
                switch (pivot)
                {
                    case UIWidget.Pivot.TopLeft:
                    case UIWidget.Pivot.Left:
                    case UIWidget.Pivot.BottomLeft:
                        pivotVector.x += Width * 0.5f;
                        break;

                    case UIWidget.Pivot.TopRight:
                    case UIWidget.Pivot.Right:
                    case UIWidget.Pivot.BottomRight:
                        pivotVector.x -= Width * 0.5f;
                        break;
                }

                switch (pivot)
                {
                    case UIWidget.Pivot.TopLeft:
                    case UIWidget.Pivot.Top:
                    case UIWidget.Pivot.TopRight:
                        pivotVector.y -= Height * 0.5f;
                        break;

                    case UIWidget.Pivot.BottomLeft:
                    case UIWidget.Pivot.Bottom:
                    case UIWidget.Pivot.BottomRight:
                        pivotVector.y += Height * 0.5f;
                        break;
                }

                balloonGroup.localPosition += pivotVector;
            }
        }
    }
}
