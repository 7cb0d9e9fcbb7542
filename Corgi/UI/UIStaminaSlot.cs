/*
 * One row of the stamina dialog. The first Set overload shows a potion from shop spec data with
 * the plain UIButton. The second shows a cost-based entry from Info with the ResourceButton.
 * UseStamina publishes the row's potion spec in a static field that all slots share, then runs the
 * callback passed to Set, so that callback can read which potion was picked.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class UIStaminaSlot : MonoBehaviour
	{
		[SerializeField]
		private UIButton m_uiButton;
		[SerializeField]
		private ResourceButton m_uiResourceButton;

		[SerializeField]
		private UILabel m_lbName;
		[SerializeField]
		private UILabel m_lbDesc;
		[SerializeField]
		private UISprite m_spIcon;
		[SerializeField]
		private UILabel m_lbCount;
		[SerializeField]
		private UILabel m_lbBtn;

		[SerializeField]
		private UISprite m_spDisable;

		[SerializeField]
		private GameObject m_goAll;

		private string m_targetText;



		/// <summary>
		/// Display data for the ResourceButton variant; a null string leaves the matching label or
		/// sprite unchanged.
		/// </summary>
		public class Info
		{
			public int code;
			public string icon;
			public string name;
			public string desc;
			public int count;

			public int requiredResource;
			public string latterText;
			public string targetText;
		}

		private SpecShopStaminaPotionInfo m_specShopStaminaPotionInfo;

		public delegate void CallbackUse();

		private event CallbackUse handlerUse;

		/// <summary>
		/// Static, so it holds the potion chosen last in any slot; OnUse resets it to null.
		/// </summary>
		private static SpecShopStaminaPotionInfo ms_cashedSpecShopStaminaPotionInfo = null;

		public static SpecShopStaminaPotionInfo cashedSpecShopStaminaPotionInfo
		{
			get
			{
				return ms_cashedSpecShopStaminaPotionInfo;
			}
		}

		private void Awake()
		{
			m_lbCount.gameObject.SetActive(false);
		}

		public void UseStamina()
		{
			// Stored before the handler runs, because the handler reads
			// cashedSpecShopStaminaPotionInfo.
			ms_cashedSpecShopStaminaPotionInfo = m_specShopStaminaPotionInfo;

			if (handlerUse != null)
				handlerUse();
		}

		
		public void Set(SpecShopStaminaPotionInfo info, int count, CallbackUse callback)
		{
			SetEnbale(true);
			m_specShopStaminaPotionInfo = info;
			handlerUse = callback;

			m_uiButton.gameObject.SetActive(true);
			m_uiResourceButton.gameObject.SetActive(false);

			Singleton<UIAtlasManager>.Instance.SetIconSprite(m_spIcon, info.icon);
			m_lbName.text = info.label;
			m_lbDesc.text = info.desc;
			m_targetText = info.label;

			// A zero or negative count leaves the count label empty instead of showing 0.
			if (count > 0) {
				m_lbCount.text = count.ToString();
			} else {
				m_lbCount.text = string.Empty;
			}

			m_lbBtn.text = CorgiString.Format(GameDataString.GetLabelString("labelString_btn_use"), count);

			if(null != m_goAll)
			{
				// Shows the marker only for potions whose effectRange is exactly "all".
				m_goAll.SetActive("all" == info.effectRange);
			}
			
		}

		public void Set(UIStaminaSlot.Info info, CallbackUse callback)
		{
			SetEnbale(true);
			handlerUse = callback;

			m_uiButton.gameObject.SetActive(false);
			m_uiResourceButton.gameObject.SetActive(true);

			m_uiResourceButton.RequiredResource = info.requiredResource;
			// Null fields keep whatever the labels and sprite showed before, for example from the
			// prefab or an earlier Set.
			if (info.latterText != null) m_uiResourceButton.LatterText = info.latterText;
			if (info.name != null) m_lbName.text = info.name;
			if (info.desc != null) m_lbDesc.text = info.desc;
			if (info.targetText != null) m_targetText = info.targetText;
			if (info.icon != null) m_spIcon.spriteName = info.icon;

			if (info.count > 0) {
				m_lbCount.text = info.count.ToString();
			} else {
				m_lbCount.text = string.Empty;
			}
		}

		private void OnUse(DialogAnswerType type)
		{
			Debug.Log("UIStaminaSlot.UseStamina()");
			if (type == DialogAnswerType.Yes && handlerUse != null)
				handlerUse();

			ms_cashedSpecShopStaminaPotionInfo = null;
		}

		/// <summary>
		/// Only m_uiButton is disabled here; the overlay sprite appears when isEnable is false.
		/// </summary>
		public void SetEnbale(bool isEnable)
		{
			m_spDisable.enabled = !isEnable;
			m_uiButton.isEnabled = isEnable;
		}
	}
}
