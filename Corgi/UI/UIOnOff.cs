/*
 * Switches between two sets of GameObjects: m_aOnObjects are active while the state is on and
 * m_aOffObjects while it is off. A click flips the state and runs the onChange delegates, with the
 * static current pointing at this toggle during the call; the bIsOn setter and Awake, which starts
 * it on, apply the state without running them.
 */
namespace Corgi.UI
{
	using System.Collections.Generic;
	using UnityEngine;

	public class UIOnOff : MonoBehaviour
	{
		[SerializeField]
		GameObject[]		m_aOnObjects;
		[SerializeField]
		GameObject[]		m_aOffObjects;

		static UIOnOff		m_cCurrent;
		public static UIOnOff current { get { return m_cCurrent; } }

		bool	m_bInitialized;
		bool	m_bIsOn = false;
		public bool bIsOn
		{
			get { return m_bIsOn; }
			set { OnSet(value, false); }
		}

		public bool bIsEnable
		{
			set
			{
				var buttonEx = GetComponent<UIButtonIDEx>();
				if ( null != buttonEx )
				{
					buttonEx.IsEnabled = value;
				}
			}
		}

		[SerializeField]
		List<EventDelegate>		onChange = new List<EventDelegate>();

		void OnSet(bool i_bIsOn, bool sendTrigger = true)
		{
			// The first call always applies, so both arrays start consistent; after that, an
			// unchanged value does nothing.
			if (m_bInitialized && (m_bIsOn == i_bIsOn))
				return;

			m_bIsOn = i_bIsOn;

			if ( null != m_aOnObjects )
			{
				foreach( var go in m_aOnObjects )
				{
					if ( null != go )
						go.SetActive( m_bIsOn );
				}
			}

			if ( null != m_aOffObjects )
			{
				foreach ( var go in m_aOffObjects )
				{
					if ( null != go )
						go.SetActive( !m_bIsOn );
				}
			}
			
			if (EventDelegate.IsValid(onChange))
			{
				if(sendTrigger)
				{
					m_cCurrent = this;
					EventDelegate.Execute(onChange);
					m_cCurrent = null;
				}
			}

			m_bInitialized = true;
		}

		void OnClick()
		{
			OnSet(!m_bIsOn);
		}

		void Awake()
		{
			if (!m_bInitialized)
				OnSet(true, false);
		}
	}
}
