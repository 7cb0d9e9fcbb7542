using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
	/// <summary>
	/// SellResultDialog
	/// </summary>
	public class SellResultDialog : DialogBase
	{
		/// <summary>
		/// 설명
		/// </summary>
		public UILabel labelDesc;

		/// <summary>
		/// 에테르양
		/// </summary>
		public UILabel labelGold;

		/// <summary>
		/// 초기화
		/// </summary>
		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.SellResultDialog;
			base.Awake();
		}

	
		/// <summary>
		/// 닫기
		/// </summary>
		public override void Close()
		{
			// Achievement and feat checks run only after the base close.
			base.Close();
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
            GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
		}

		/// <summary>
		/// 설정
		/// </summary>
		/// <param name='sellCount'>
		/// 판매수량
		/// </param>
		/// <param name='gold'>
		/// 획득한 양
		/// </param>
		public void Set(int sellCount, int gold)
		{
			// sellCount fills the localized format; gold is shown as a plain number.
			labelDesc.text = CorgiString.Format(GameDataString.GetString("DialogTextSellResult"), sellCount);
			labelGold.text = gold.ToString();
		}
	}
}
