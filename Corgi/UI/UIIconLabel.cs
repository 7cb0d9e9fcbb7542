/*
 * Lays out a label, an icon sprite and a second label in a row from left to right, each followed
 * by m_spacingX, then shifts the whole object so the row centres on m_offsetX. Setting either text
 * reruns the layout at once, and so does enabling the object. When the row is wider than a
 * positive m_maxWidth, both labels switch to shrink-to-fit and give up width in proportion to
 * their sizes. Texts left empty are taken from the label's localization entry or from its current
 * text.
 */
using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Corgi.UI
{
	public class UIIconLabel : MonoBehaviour
	{
		[SerializeField]
		protected UILabel m_lbFormer;

		[SerializeField]
		protected UISprite m_spIcon;

		[SerializeField]
		protected UILabel m_lbLatter;

		[SerializeField]
		protected float m_spacingX;

		[SerializeField]
		protected float m_maxWidth;

		[SerializeField]
		protected float m_offsetX;

		protected string m_strFormer = string.Empty;
		protected string m_strLatter = string.Empty;

		#region property accessor

		public string FormerText
		{
			set
			{
				m_strFormer = value;
				Invalidate();
			}
		}
		public string LatterText
		{
			set
			{
				m_strLatter = value;
				Invalidate();
			}
		}
		#endregion


		#region public method

		private void OnEnable()
		{
			InvalidateNow();
		}

		protected void Invalidate()
		{
			InvalidateNow();
		}

		public void InvalidateNow()
		{
			float localPosX = 0.0f;

			if (null != m_lbFormer)
			{
				m_lbFormer.overflowMethod = UILabel.Overflow.ResizeFreely;
				// An empty stored text is refilled from the label itself, and the result is kept,
				// so later layouts reuse it.
				m_strFormer = !String.IsNullOrEmpty(m_strFormer) ? m_strFormer : GetTextFromUILabel(m_lbFormer);
				SetLabelTransform(m_lbFormer, m_strFormer, ref localPosX);
			}

			SetSpriteTransform(m_spIcon, ref localPosX);

			if (null != m_lbLatter)
			{
				m_lbLatter.overflowMethod = UILabel.Overflow.ResizeFreely;
				m_strLatter = !String.IsNullOrEmpty(m_strLatter) ? m_strLatter : GetTextFromUILabel(m_lbLatter);
				SetLabelTransform(m_lbLatter, m_strLatter, ref localPosX);
			}

			// remove last spacing for left - right offset
			float diff = localPosX - m_spacingX;
			if (m_maxWidth > 0 && diff > m_maxWidth)
			{
				// ShrinkContents receives the overflow and returns the new row width, which is
				// then centred the same way.
				diff = ShrinkContents(diff - m_maxWidth);
			}

			if (null != transform)
				transform.SetLocalPositionX(m_offsetX - diff * 0.5f);
		}

		/// <summary>
		/// Cuts each label's width by the same fraction, overflow/(former + latter), rounds it up,
		/// and re-places all three widgets from zero. For example, widths 100 and 50 with an
		/// overflow of 30 keep 80%, giving 80 and 40. The returned width has no trailing spacing.
		/// </summary>
		protected float ShrinkContents(float diff)
		{
			float localPosX = 0f;
			float formerWidth = (null != m_lbFormer) ? (float)m_lbFormer.width : 0f;
			float latterWidth = (null != m_lbLatter) ? (float)m_lbLatter.width : 0f;
			if (null != m_lbFormer)
			{
				m_lbFormer.overflowMethod = UILabel.Overflow.ShrinkContent;
				m_lbFormer.width = (int)Mathf.Ceil((float)formerWidth * (1 - diff / (formerWidth + latterWidth)));
				m_lbFormer.transform.SetLocalPositionX(localPosX);

				localPosX = m_lbFormer.width + m_spacingX;
			}

			if (null != m_spIcon)
			{
				m_spIcon.transform.SetLocalPositionX(localPosX);

				localPosX += m_spIcon.width + m_spacingX;
			}

			if (null != m_lbLatter)
			{
				m_lbLatter.overflowMethod = UILabel.Overflow.ShrinkContent;
				m_lbLatter.width = (int)Mathf.Ceil((float)latterWidth * (1 - diff / (formerWidth + latterWidth)));
				m_lbLatter.transform.SetLocalPositionX(localPosX);

				localPosX += m_lbLatter.width;
			}

			return localPosX;
		}

		/// <summary>
		/// With a UILabelLocalize component, the string is read once from the loaded string table
		/// and the component is then disabled. Later calls, or calls made while the table is not
		/// loaded, return null. Without that component, label text beginning with '$' is treated as
		/// absent.
		/// </summary>
		private string GetTextFromUILabel(UILabel label)
		{
			if (label == null)
				return null;

			string labelText = null;
			UILabelLocalize labelLocalize = label.GetComponent<UILabelLocalize>();
			if (labelLocalize != null)
			{
				if (!labelLocalize.isDisable && CorgiStaticStringData.Instance.IsLoaded())
				{
					labelText = CorgiStaticStringData.Instance.GetString(labelLocalize.stringType, labelLocalize.key);
					labelLocalize.isDisable = true;
				}
			}
			else
			{
				labelText = label.text;
				if (!String.IsNullOrEmpty(labelText) && labelText.StartsWith("$"))
					labelText = null;
			}

			return labelText;
		}

		protected void SetLabelTransform(UILabel uiLabel, string labelText, ref float localPosX)
		{
			if (null != uiLabel)
			{
				// Empty text clears the label and leaves localPosX unchanged, so the label
				// reserves no space in the row.
				if (!string.IsNullOrEmpty(labelText))
				{
					uiLabel.pivot = UIWidget.Pivot.Left;
					uiLabel.transform.SetLocalPositionX(localPosX);
					uiLabel.text = labelText;

					localPosX = localPosX + uiLabel.width + m_spacingX;
				}
				else
				{
					uiLabel.text = null;
				}
			}
		}

		protected void SetSpriteTransform(UISprite uiSprite, ref float localPosX)
		{
			if (null != uiSprite)
			{
				m_spIcon.pivot = UIWidget.Pivot.Left;
				uiSprite.transform.SetLocalPositionX(localPosX);
				// Pixel-perfect sizing runs before the sprite's width is added to localPosX.
				uiSprite.MakePixelPerfect();

				localPosX = localPosX + uiSprite.width + m_spacingX;
			}
		}
		#endregion
	}
}
