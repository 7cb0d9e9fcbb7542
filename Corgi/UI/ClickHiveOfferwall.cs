/*
 * Deactivates itself in Awake; if reactivated, a click opens the Hive offerwall only when logged
 * in with a non-empty vid.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickHiveOfferwall : MonoBehaviour {
		void Awake()
		{
			gameObject.SetActive(false);
		}
		
		void OnClick()
		{
			Debug.Log("ClickHiveOfferwall : OnClick");
			if(!CommonModuleDelegate.isLogined)
			{
				return;
			}		
			
			
			if(CommonModuleDelegate.vid.Length > 0)
			{
				CorgiHiveHelper.Instance.ShowOfferwall();
			}
		}
	}
}
