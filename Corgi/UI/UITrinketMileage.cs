/*
 * Mirrors the player's trinket mileage as a progress bar and a percentage label. It subscribes to
 * the player's update event while enabled. It pushes the current values at once, so the view is
 * correct when shown, and unsubscribes on disable.
 */
namespace Corgi.UI
{
using UnityEngine;

public class UITrinketMileage : MonoBehaviour
{
	[SerializeField]
	private UIProgressBar m_pbMileageProgress = null;
	[SerializeField]
	private UILabel m_lbMileageValue = null;

	private void OnEnable()
	{
		Singleton<Corgi.GameLogic.Player>.Instance.UpdateTrinketMileageEvent += OnUpdateTrinketMileage;
		OnUpdateTrinketMileage(Singleton<Corgi.GameLogic.Player>.Instance.trinketMileageInfo.nowMileage, Singleton<Corgi.GameLogic.Player>.Instance.trinketMileageInfo.maxMileage);
	}

	private void OnDisable()
	{
		Singleton<Corgi.GameLogic.Player>.Instance.UpdateTrinketMileageEvent -= OnUpdateTrinketMileage;
	}

	private void OnUpdateTrinketMileage(int nowMileage, int maxMileage)
	{
		// Raises the divisor to at least 1 so zero can't be divided by. Progress is capped at 1
		// but not floored: 150 of 200 gives 0.75, which the P specifier formats as a percentage.
		maxMileage = Mathf.Max(1, maxMileage);

		float progress = (float)nowMileage / (float)maxMileage;
		progress = Mathf.Min(1.0f, progress);
		
		if (null != m_pbMileageProgress) {
			m_pbMileageProgress.value = progress;
		}

		if (null != m_lbMileageValue) {
			m_lbMileageValue.text = CorgiString.Format("{0:P}", progress);
		}
	}
}
}
