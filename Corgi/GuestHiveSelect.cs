using System.Collections;
using UnityEngine;

namespace Corgi
{
	/// <summary>
	/// The Hive "select" sign-in: this device's guest account (currentVid) and the Hive account's
	/// earlier one (usedVid) both exist. For each the game server says whether it holds a game
	/// account there; the store SDK then lets the player choose with that data (LoginSelect),
	/// and this helper object goes away.
	/// </summary>
	public class GuestHiveSelect : MonoBehaviour
	{
		private int m_nAnswer = 0;
		private bool m_isCurrentExists = false;
		private bool m_isUsedExists = false;

		public void StartHiveSelect()
		{
			StartCoroutine( CrtHiveSelect() );
		}

		private IEnumerator CrtHiveSelect()
		{
			m_nAnswer = 0;
			Singleton<CorgiClient>.Instance.Request( new Corgi.Protocol.UserCheckExitsInHive( string.Empty, CommonModuleDelegate.currentVid, req => { m_isCurrentExists = req.IsOk && ( (Corgi.Protocol.UserCheckExitsInHive)req ).isExists; m_nAnswer++; } ) );
			Singleton<CorgiClient>.Instance.Request( new Corgi.Protocol.UserCheckExitsInHive( string.Empty, CommonModuleDelegate.usedVid, req => { m_isUsedExists = req.IsOk && ( (Corgi.Protocol.UserCheckExitsInHive)req ).isExists; m_nAnswer++; } ) );

			while ( m_nAnswer < 2 )
				yield return 0;

			Singleton<CorgiHiveHelper>.Instance.LoginSelect(
				new VelraRia.Parameter() { { "isExists", m_isCurrentExists } },
				new VelraRia.Parameter() { { "isExists", m_isUsedExists } } );

			Destroy( gameObject );
		}
	}
}
