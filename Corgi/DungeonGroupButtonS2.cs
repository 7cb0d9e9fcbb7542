using UnityEngine;
using Corgi.GameLogic;

namespace Corgi
{
	/// <summary>
	/// 2020스테이지 던전 그룹버튼
	/// </summary>
	public class DungeonGroupButtonS2 : MonoBehaviour
	{
		//프로퍼티 구분코드
		public int index{	get{ return m_index; }	}
		//던전 그룹코드
		public long dungeonGroupCode {	get{ return m_dungeonGroupCode; }		set{ m_dungeonGroupCode = value; }	}
		public long mapCode{	get{ return m_mapCode; }		set{ m_mapCode = value; }	}
	
		//던전 그룹스텍
		[SerializeField]
		int m_index;			//프로퍼터 구분인덱스
		/// <summary>
		/// Unlike m_index, these are not serialized. They start at zero and must be set through the
		/// properties at runtime.
		/// </summary>
		long m_dungeonGroupCode; 	//그룹코드
		long m_mapCode;			//전지지도 코드
	}
}
