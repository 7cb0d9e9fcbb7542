/*
 * In Awake, puts a fixed code in the attached label; in Start, replaces it with
 * CommonModuleDelegate.vid once the game-server login flag is set.
 */
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
	public class UILabelCSCode : MonoBehaviour
	{

		#region member variable
		private UILabel m_uiLabel;
		#endregion

		private void Awake()
		{
			m_uiLabel = GetComponent<UILabel>();
			m_uiLabel.text = "CS CODE: 6756289";
		}

		private void Start()
		{
			if (false == CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return;


			m_uiLabel.text = CommonModuleDelegate.vid;
		}
	}
}
