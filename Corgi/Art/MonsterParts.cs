using System;
using UnityEngine;

namespace Corgi.Art {
	/// <summary>
	/// MonsterParts 는 몬스터의 파츠 정보를 제어하는 클래스 입니다.
	/// </summary>
	[Serializable]
	public class MonsterParts : ModelParts {
		//=constructor.=================================================================================
		/// <summary>
		/// MonsterParts 는 생성자 입니다.
		/// </summary>
		public MonsterParts() : base() 
		{
		}
		//=constructor.=================================================================================
	}
}
