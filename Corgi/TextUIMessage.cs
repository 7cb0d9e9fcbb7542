/*
 * Message for a text UI, holding a type, the message body, and an optional sender and extra note.
 * The four-argument constructor formats the sender as "name : " and the note as "(note)". Either
 * one is stored as null when its input is null or empty, and the two-argument constructor leaves
 * both null.
 */
using UnityEngine;

namespace Corgi
{
	public struct TextUIMessage
	{
		private TextUIType m_TextUIType;
		private string m_strMessage;
		private string m_strFrom;
		private string m_strAddition;

		public TextUIMessage( TextUIType i_TextUIType, string i_strMssage, string i_strFrom, string i_strAddition )
		{
			m_TextUIType = i_TextUIType;
			m_strMessage = i_strMssage;
			// A sender "Guide" is stored as "Guide : " and a note "event" as "(event)".
			m_strFrom = !string.IsNullOrEmpty( i_strFrom ) ? CorgiString.Format( "{0} : ", i_strFrom ) : null;
			m_strAddition = !string.IsNullOrEmpty( i_strAddition ) ? CorgiString.Format( "({0})", i_strAddition ) : null;
		}

		public TextUIMessage( TextUIType i_TextUIType, string i_strMssage )
		{
			m_TextUIType = i_TextUIType;
			m_strMessage = i_strMssage;
			m_strFrom = null;
			m_strAddition = null;
		}

		/// <summary>
		/// Text 타입
		/// </summary>
		public TextUIType TextUIType
		{
			get { return m_TextUIType; }
		}

		/// <summary>
		/// 메시지 내용
		/// </summary>
		public string strMessage
		{
			get { return m_strMessage; }
		}

		/// <summary>
		/// 누가
		/// </summary>
		public string strFrom
		{
			get { return m_strFrom; }
		}

		/// <summary>
		/// 부가 정보 ( 출처 등 )
		/// </summary>
		public string strAddition
		{
			get { return m_strAddition; }
		}
	}
}
