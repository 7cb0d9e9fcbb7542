/*
 * On click, opens the Hive terms screen, same as ClickPrivateInfo.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickUserTerm : MonoBehaviour {
		
		void OnClick()
		{
			Debug.Log("ClickUserTerm : OnClick");
		
			CorgiHiveHelper.Instance.ShowTerms();
		}		
	}
}
