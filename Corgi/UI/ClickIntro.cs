/*
 * On click, only writes a log line; no other action follows.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickIntro : MonoBehaviour {
		
		void OnClick()
		{
			Debug.Log("ClickIntro : OnClick");
		}
	}
}
