/*
 * Shows exactly one state object for a passive skill tab, with a separate highlight object for
 * selection.
 */
namespace Corgi.UI
{
	using UnityEngine;

	public class UITabPassiveSkill : MonoBehaviour
	{  
		// 가지고 있는 상태들
		public enum eState
		{
			E_ABLE = 0,
			E_PASS_LEVEL_SKILL,
			E_PASS_LEVEL,
			E_LOCK,
			E_COUNT
		}
		[SerializeField]
		private GameObject					m_goSelect;		// 선택 이펙트

		private eState						m_eState;
		[SerializeField]
		private GameObject[]				m_aGoState = new GameObject[(int)eState.E_COUNT];

		public void				SetState(eState i_eState)
		{
			m_eState	= i_eState;

			// Activates only the slot whose index equals the enum value, e.g. E_LOCK turns on
			// element 3, and skips null slots; the array needs at least E_COUNT (4) entries.
			for( int i = 0; i < (int)eState.E_COUNT; ++i )
			{
				GameObject go = m_aGoState[ i ];
				if ( null == go )
					continue;

				go.SetActive( i == (int)i_eState );
			}
		}

		public eState		GetState() { return m_eState; }

		// 선택상태 표시.
		public void				Select(bool i_flag)
		{
			if ( null != m_goSelect )
				m_goSelect.SetActive( i_flag );
		}
	}
}
