/*
 * Shows or hides level-up effect objects by their index in an inspector-filled array; all start
 * hidden, and an out-of-range index or empty slot is ignored.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterEffectViewer : MonoBehaviour {
		#region Inspector에서 연결되는 멤버 변수들.
		public GameObject[] levelUpEffectList;
		#endregion
		
		void Start () {
			for(int i = 0; i < levelUpEffectList.Length; ++i) {
				ShowLevelUpEffect(i, false);
			}
		}
		
	#region Effect 조작 함수
		/// <summary>
		/// 경험치 레벨업 이펙트 보이기/숨기기
		/// </summary>
		public void ShowLevelUpEffect(int index, bool visible) {
			if(index >= 0 && index < levelUpEffectList.Length
					&& levelUpEffectList[index] != null) {
				levelUpEffectList[index].SetActive(visible);
			}
		}
	#endregion
	}
}
