/*
 * On click, opens the Hive terms screen through CorgiHiveHelper.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickPrivateInfo : MonoBehaviour {
		
		void OnClick()
		{
			Debug.Log("ClickPrivateInfo : OnClick");
			CorgiHiveHelper.Instance.ShowTerms();
		}		
	}
}
