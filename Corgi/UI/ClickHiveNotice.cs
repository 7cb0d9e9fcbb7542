/*
 * On click, shows Hive's custom web view, only when Hive and game-server login succeeded.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickHiveNotice : MonoBehaviour {
		void OnClick()
		{
			Debug.Log("ClickHiveEvent : OnClick");
			if(CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
			{
				CorgiHiveHelper.Instance.ShowCustomWebView();
			}			
		}
	}
}
