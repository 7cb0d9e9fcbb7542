// --------------------------------------------
// Name : BalloonGuideOwner
// Desc : popup that show help message
// --------------------------------------------
using UnityEngine;
using System.Collections.Generic;
using Corgi.Art;

namespace Corgi.UI
{
    /// <summary>
    /// Shows the shared balloon popup while this object is held down, filling it with one line per
    /// guide key and tinting OwnerLabelList in activeColor. On release, detected by OnPress(false)
    /// or by polling mouse button 0, the popup closes and the saved colors return.
    /// </summary>
    public class BalloonGuideOwner : MonoBehaviour
    {
        /// <summary>
        /// Each non-null key yields at most one line of the balloon, in list order; keys are looked
        /// up as system strings, or passed through GetCustomText when isCustom is set.
        /// </summary>
        public List<string> balloonGuideKeyList = new List<string>();
        /// <summary>
        /// When true, keys are resolved by GetCustomGuideText, which puts live values such as
        /// stats, inventory counts and essence counts into the text and colors it yellow.
        /// </summary>
        [SerializeField]
        protected bool isCustom= false;
        /// <summary>
        /// World position the popup is moved to; Start falls back to this object's own transform
        /// when nothing is assigned.
        /// </summary>
        public Transform anchor;

        /// <summary>
        /// Both stat sources are optional; ShowBalloon fills a null one from the parent hierarchy
        /// before the text is built, and only the status keys of GetCustomGuideText read them.
        /// </summary>
        public CharacterStatBattleInfo statInfo;
        public CharacterStatViewer statViewer;

        public List<UILabel> OwnerLabelList = new List<UILabel>();

        public UIWidget.Pivot pivot = UIWidget.Pivot.Bottom;
        public Vector3 offset = new Vector3(0, 40, 0);
        /// <summary>
        /// Width in pixels given to the popup label; zero or less makes the popup use its own base
        /// width.
        /// </summary>
        public int textWidth = -1;

        /// <summary>
        /// Colors saved at show time, index-aligned with OwnerLabelList so they can be restored on
        /// hide; null labels store white to keep the indices in step.
        /// </summary>
        protected List<Color> OwnerLabelColorList = new List<Color>();

        /// <summary>
        /// Only written by the IsEnabled setter when the object has neither a Collider nor a
        /// Collider2D; the getter also requires it to be true.
        /// </summary>
        protected bool _isEnabled = true;
        protected Color activeColor = CorgiColorInst.COLOR_BALLOON_TARGET;

        protected void Start()
        {
            if (anchor == null)
            {
                anchor = transform;
            }
        }

        /// <summary>
        /// Reads as true only when _isEnabled is true and an enabled Collider, or else an enabled
        /// Collider2D, is present, so an object with no collider never reacts to presses.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (_isEnabled == false) return false;
                Collider col = GetComponent<Collider>();
                if (col && col.enabled)
                {
                    return true;
                }

                Collider2D col2 = GetComponent<Collider2D>();
                return (col2 && col2.enabled);
            }
            set
            {
                // Writes to the first collider kind found, 3D before 2D, and does nothing when the
                // value already matches the getter.
                if (IsEnabled != value)
                {
                    Collider col = GetComponent<Collider>();
                    if (col != null)
                    {
                        col.enabled = value;
                    }
                    else
                    {
                        Collider2D col2 = GetComponent<Collider2D>();
                        if (col2 != null)
                        {
                            col2.enabled = value;
                        }
                        else
                        {
                            _isEnabled = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no balloon popup is registered. The stat components are looked up
        /// before GetGuideText runs because the status keys read them, and the text is set and
        /// positioned before the popup opens so it opens at its final size.
        /// </summary>
        private void ShowBalloon()
        {
            BalloonGuidePopup balloonPopup = GetBalloonGuidePopup();
            if (balloonPopup != null)
            {
                if (statViewer == null)
                {
                    statViewer = GetComponentInParent<CharacterStatViewer>();
                }

                if (statInfo == null)
                {
                    statInfo = GetComponentInParent<CharacterStatBattleInfo>();
                }

                string guideText = GetGuideText();
                balloonPopup.SetGuideText(guideText, textWidth, anchor, offset, pivot);
                balloonPopup.DelayedOpen(0f);
                ActivateOwnerLabels(true);

                // Cancelling first keeps repeated presses from stacking polls; the poll starts
                // after 0.5 s and repeats every 0.5 s, closing the balloon once mouse button 0 is
                // up even if no release event arrives.
                CancelInvoke("OnCheckRelease");
                InvokeRepeating("OnCheckRelease", 0.5f, 0.5f);
            }
        }

        /// <summary>
        /// Acts only on an open popup, so label colors are restored only when this call actually
        /// closes it.
        /// </summary>
        private void HideBalloon()
        {
            BalloonGuidePopup balloonPopup = GetBalloonGuidePopup();
            if (balloonPopup != null && balloonPopup.IsOpen == true)
            {
                CancelInvoke("OnCheckRelease");
                balloonPopup.Close();
                ActivateOwnerLabels(false);
            }
        }

        private void OnCheckRelease()
        {
            if (Input.GetMouseButton(0) == false)
            {
                CancelInvoke("OnCheckRelease");
                HideBalloon();
            }
        }

        public void OnDragStart()
        {
        }

        /// <summary>
        /// NGUI press callback: a press shows the balloon and a release hides it, in both cases
        /// only when the popup exists.
        /// </summary>
        protected void OnPress(bool isPressed)
        {
            if (IsEnabled) // 꺼진 경우는 처리하지 않는다.
            {
                BalloonGuidePopup balloonPopup = GetBalloonGuidePopup();
                if (balloonPopup != null)
                {
                    if (isPressed)
                    {
                        ShowBalloon();
                    }
                    else
                    {
                        HideBalloon();
                    }
                }
            }
        }

        /// <summary>
        /// Colors are captured only while fewer are saved than there are labels, so a second show
        /// without a hide does not overwrite the originals with activeColor; with 3 labels the
        /// first show saves 3 colors and a repeat show saves none.
        /// </summary>
        private void ActivateOwnerLabels(bool active)
        {
            if (active && OwnerLabelColorList.Count < OwnerLabelList.Count)
            {
                foreach (UILabel label in OwnerLabelList)
                {
                    if (label != null)
                    {
                        OwnerLabelColorList.Add(label.color);
                    }
                    else
                    {
                        OwnerLabelColorList.Add(Color.white);
                    }
                }
            }

            if (active)
            {
                foreach (UILabel label in OwnerLabelList)
                {
                    if (label != null)
                    {
                        label.color = activeColor;
                    }
                }
            }
            else
            {
                // Restores up to the shorter of the two lists, then clears the saved colors so the
                // next show captures fresh ones.
                for (int i = 0; i < Mathf.Min(OwnerLabelList.Count, OwnerLabelColorList.Count); i++)
                {
                    UILabel label = OwnerLabelList[i];
                    if (label != null)
                    {
                        label.color = OwnerLabelColorList[i];
                    }
                }
                OwnerLabelColorList.Clear();
            }
        }

        /// <summary>
        /// Appends each resolved text followed by a newline, and Trim removes the final one.
        /// Returns null when no key produced text, in which case the popup's SetText leaves the
        /// previous label text and size in place.
        /// </summary>
        private string GetGuideText()
        {
            string guideText = null;
            foreach(var guideKey in balloonGuideKeyList)
            {
                if (guideKey == null)
                    continue;
                string text = isCustom == false ? Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey) : GetCustomText(guideKey);
                if ( text != null)
                {
                    guideText = CorgiString.Format("{0}{1}\n", guideText, text);
                }
            }
            return guideText == null ? null : guideText.Trim();
        }

        /// <summary>
        /// Trims non-empty text and wraps it in the yellow color tag; null or empty text is
        /// returned unchanged.
        /// </summary>
        private string GetCustomText(string guideKey)
        {
            string text = GetCustomGuideText(guideKey);
            if (string.IsNullOrEmpty(text) == false)
            {
                text = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_YELLOW, text.Trim());
            }
            return text;
        }

        /// <summary>
        /// Builds text for keys that need live values. A key not matched here, or a case that
        /// leaves text null, falls back to the plain system string, and when that is null or empty
        /// a diagnostic line naming the key is returned.
        /// </summary>
        private string GetCustomGuideText(string guideKey)
        {
            string text = null;
            switch (guideKey)
            {
                case "INVENTORY_COUNT":
                    {
                        text = Singleton<Corgi.GameLogic.Player>.Instance.InventoryMaxCountDetailInfo;
                    }
                    break;

                case "ALV_EXP_BAR":
                    {
                        // Without an AdditionalLevelExpBar among the parents the count shown is 0.
                        int earnEssenceCount = 0;
                        string guide = GameDataString.GetString("additionalGrindingGuide");
                        AdditionalLevelExpBar alvExpBar = GetComponentInParent<AdditionalLevelExpBar>();
                        if (alvExpBar != null)
                        {
                            earnEssenceCount = alvExpBar.GetCurrentEarningEssenceCount();
                        }

                        text = CorgiString.Format(guide, earnEssenceCount);
                    }
                    break;

                case "status_initiative":
                    {
                        text = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey);
                    }
                    break;

                // The key minus its status_ prefix is parsed case-insensitively as a StatType, so
                // each key here needs a matching enum member or Enum.Parse throws. The {0}
                // placeholder becomes {0:F2} and the probability is scaled to a percentage, so
                // 0.1234 shows as 12.34; without a stat viewer character the value shown is 0.00.
                case "status_physicalPenetrate":
                case "status_magicalPenetrate":
                case "status_parryRating":
                case "status_bitterRating":
                case "status_counterRating":
                case "status_powerConsumption":
                case "status_toughness":
                case "status_mezResist":

                case "status_physicalMastery":
                case "status_elementalMastery":
                case "status_marksmanshipMastery":
                case "status_natureMastery":
                case "status_shadowMastery":
                case "status_holyMastery":
                case "status_primalMastery":
                case "status_spritMastery":
                    {
                        if (statViewer != null && statViewer.CharacterInst != null)
                        {
                            float value = 0;
                            string key = guideKey.Replace("status_", string.Empty);
                            StatType statType = (StatType)System.Enum.Parse(typeof(StatType), key, true);
                            value = statViewer.CharacterInst.GetStatProb(statType);

                            string textFormat = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey);
                            if (textFormat != null)
                            {
                                textFormat = textFormat.Replace("{0}", "{0:F2}");
                                text = CorgiString.Format(textFormat, value * 100);
                            }
                        }
                        else
                        {
                            string textFormat = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey);
                            if (textFormat != null)
                            {
                                textFormat = textFormat.Replace("{0}", "{0:F2}");
                                text = CorgiString.Format(textFormat, 0.0f);
                            }
                        }
                    }
                    break;

                // statViewer is read after statInfo, so it wins when both are present, and when
                // the viewer has no character its own CritProb is used. The fraction is scaled by
                // 100, so 0.25 becomes 25, and the format string is used as stored.
                case "statusCriticalGuide":
                case "status_critical":
                    {
                        float value = 0.0f;

                        if (statInfo != null)
                        {
                            value = statInfo.CharacterInst.CritProb;
                        }

                        if (statViewer != null)
                        {
                            if (statViewer.CharacterInst != null)
                            {
                                value = statViewer.CharacterInst.CritProb;
                            }
                            else
                            {
                                value = statViewer.CritProb;
                            }
                        }

                        string textFormat = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey);
                        text = CorgiString.Format(textFormat, value * 100);
                    }
                    break;

                // Same precedence and scaling as the critical case, using LuckProb.
                case "statusLuckGuide":
                case "status_luck":
                    {
                        float value = 0.0f;

                        if (statInfo != null)
                        {
                            value = statInfo.CharacterInst.LuckProb;
                        }

                        if (statViewer != null)
                        {
                            if (statViewer.CharacterInst != null)
                            {
                                value = statViewer.CharacterInst.LuckProb;
                            }
                            else
                            {
                                value = statViewer.LuckProb;
                            }
                        }

                        string textFormat = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey);
                        text = CorgiString.Format(textFormat, value * 100);
                    }
                    break;
            }

            if (text == null)
            {
                text = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.system, guideKey);

                if (string.IsNullOrEmpty(text))
                {
                    text = string.Format("No custom balloonGuide text for <{0}>", guideKey);
                }
            }

            return text;
        }

        /// <summary>
        /// Looks the popup up in the GamePhaseManager widget registry by type; BalloonGuidePopup
        /// sets that same type in its Awake. A missing or differently typed widget gives null.
        /// </summary>
        private BalloonGuidePopup GetBalloonGuidePopup()
        {
            return Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.BalloonGuidePopup) as BalloonGuidePopup;
        }
    }
}
