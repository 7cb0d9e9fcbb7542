using System;
using UnityEngine;

namespace Corgi.Art {
	/// <summary>
	/// CharacterParts 는 캐릭터의 파츠 정보를 제어하는 클래스 입니다.
	/// </summary>
	[Serializable]
	public class CharacterParts : ModelParts {

		//=constructor.=================================================================================
		/// <summary>
		/// CharacterParts 는 생성자 입니다.
		/// </summary>
		public CharacterParts() : base() 
		{
		}
		//=constructor.=================================================================================




	}
}
