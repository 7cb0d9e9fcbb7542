using UnityEngine;

using Corgi.GameLogic;
namespace Corgi.UI
{
	// 스킬 도감에서 한 아이콘 눌러으로 등급 선택 하는 부분
	public class SkillAlmanacGradeSelect : DialogBase
	{
		[SerializeField]
		private InventorySlot m_uiSlot;
		// 그랜드 마스터 버튼
		public UIButton GrandMasterButton;
	
		///해당 스킬 선택한 버튼에서 인데스 받아옴 스킬 등급 
		public void OnSelectGrade()
		{
			// UIButton.current is only set inside an NGUI button callback, and the pressed button
			// must carry GetterSkillGradeType.
			SkillGradeType currSkillGrade = UIButton.current.GetComponent<GetterSkillGradeType>().Type;
			
			Debug.Log("OnSelectGrade : " + currSkillGrade);
			// A parent object must handle OnOpenDetailSkillUI.
			SendMessageUpwards("OnOpenDetailSkillUI",currSkillGrade);
		}

		public void Open( SkillAlmanacInfo i_info )
		{
			base.Open();
			
			m_uiSlot.SetItem( 0 , i_info , SkillGradeType.GrandMaster );
			CheckGMButton(i_info);
		}
		
		// 그랜드 마스터 버튼 비활성여부 체크 
		void CheckGMButton( SkillAlmanacInfo i_info )
		{
			// Usable only if the skill can awaken to grand master.
			GrandMasterButton.isEnabled = i_info.IsAwakenable(SkillGradeType.GrandMaster );
		}
	}
}
