/*
 * On click, opens the Hive home, but only after Hive and game-server login succeeded.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickHive : MonoBehaviour {
		
		void OnClick()
		{
			Debug.Log("ClickHive : OnClick");
			if(CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
			{
				CorgiHiveHelper.Instance.HiveHome();
			}
		}
	}
}
