using System.Collections;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi
{
	/// <summary>
	/// Finishes a store purchase that the store restored (bought, but never granted): its receipt
	/// goes to the game server as the purchase of the product whose store id it names, the store
	/// is told the purchase is finished, and this helper object goes away.
	/// </summary>
	public class HiveInappRestore : MonoBehaviour
	{
		private bool m_isAnswered = false;

		public void StartInappRestore()
		{
			StartCoroutine( CrtInappRestore() );
		}

		private IEnumerator CrtInappRestore()
		{
			string receipt = Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt;
			string pid = CommonModuleDelegate._cachedInAppPid;
			Debug.Log( "[HiveInappRestore] pid : " + pid );

			var productCodes = Singleton<CorgiHiveHelper>.Instance.FindProductCodeByPid( pid );
			if ( string.IsNullOrEmpty( receipt ) || productCodes.Count == 0 )
			{
				Debug.Log( "[HiveInappRestore] no product for : " + pid );
				Destroy( gameObject );
				yield break;
			}

			int productCode = productCodes[0];
			bool isGem = CorgiLogicHelper.GetShopProductGemInfoList().Exists( info => info.productCode == productCode );

			m_isAnswered = false;
			if ( isGem )
				Singleton<CorgiClient>.Instance.Request( new Corgi.Protocol.ShopBuyGemProduct( productCode, receipt, OnRestoreCallback ) );
			else
				Singleton<CorgiClient>.Instance.Request( new Corgi.Protocol.ShopBuyPackageProduct( productCode, receipt, OnRestoreCallback ) );

			while ( !m_isAnswered )
				yield return 0;

			Singleton<CorgiHiveHelper>.Instance.InAppFinish();
			Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt = string.Empty;
			Destroy( gameObject );
		}

		private void OnRestoreCallback( CorgiRequest req )
		{
			Debug.Log( "[HiveInappRestore] restored : " + req.IsOk );
			m_isAnswered = true;
		}
	}
}
