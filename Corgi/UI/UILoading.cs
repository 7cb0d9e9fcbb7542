/*
 * Loading popup with a gauge, a percent label, a tip and a step description. Each widget is
 * optional and skipped when unassigned. Opening and closing also show and hide the thumb object,
 * and Awake resets progress, tip and description.
 */
using UnityEngine;

using System;


namespace Corgi.UI
{
	public class UILoading : PopupBase
	{
		[SerializeField]
		private UISlider m_uiLoadingGage;

		[SerializeField]
		private UILabel m_uiLoadingPercent;

		[SerializeField]
		private UILabel m_uiLoadingTip;

		[SerializeField]
		private UILabel m_uiLoadingProgressDesc;

		[SerializeField]
		private GameObject m_goThumb;

		protected override void Awake()
		{
			base.Awake();
			Clear();
		}

		public override void Open()
		{
			base.Open();

			if (null != m_goThumb)
				m_goThumb.SetActive(true);
		}

		public override void Close()
		{
			base.Close();

			if (null != m_goThumb)
				m_goThumb.SetActive(false);
		}

		/// <summary>
		/// Fills the tip from a random entry in the loadingTip string set.
		/// </summary>
		public void SetRandomTooltip()
		{
			String tip = CorgiStaticStringData.Instance.GetRandomString(LangStringType.loadingTip);
			this.SetTip(tip);
		}

		public void Clear()
		{
			SetLoadingProgress(0.0f);
			SetTip(string.Empty);
			SetProgressDesc(string.Empty);
		}

		public void SetTip(string tipDesc)
		{
			if (null != m_uiLoadingTip)
			{
				m_uiLoadingTip.text = tipDesc;
			}
		}

		public void SetProgressDesc(string progressDesc)
		{
			if (null != m_uiLoadingProgressDesc)
			{
				m_uiLoadingProgressDesc.text = progressDesc;
			}
		}

		/// <summary>
		/// A value of exactly 0 hides both the gauge and the percent text, and any other value
		/// shows them. The P specifier multiplies by 100, so 0.5 is shown as about 50 with a
		/// percent sign.
		/// </summary>
		public void SetLoadingProgress(float value)
		{
			if (null != m_uiLoadingGage)
			{
				m_uiLoadingGage.value = value;

				if (value == 0.0f)
					m_uiLoadingGage.alpha = 0.0f;
				else
					m_uiLoadingGage.alpha = 1.0f;
			}

			if (null != m_uiLoadingPercent)
			{
				m_uiLoadingPercent.text = CorgiString.Format("{0:P}", value);

				if (value == 0.0f)
					m_uiLoadingPercent.alpha = 0.0f;
				else
					m_uiLoadingPercent.alpha = 1.0f;
			}
		}
	}
}
