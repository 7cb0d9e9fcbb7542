using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
	// 스킬 도감의 스킬 정보를 보여주는  다이얼로그
	public class SkillalmanacDetail : DialogBase 
	{
		[SerializeField]
		private InventorySlot 		m_uiSlot;			// 슬롯
	   // 01 스킬명
		[SerializeField]
		private UILabel				m_uiName;			// 스킬명
		// 스킬레벨 텍스트 
		[SerializeField]
		private UILabel				m_uiMaxLevel;		// 최고 단계
		[SerializeField]
		private UILabel				m_uiDesc;			// 스킬설명
		
		
		// 스킬 쿨타임(초)
		[SerializeField]
		private UILabel 			m_uiCooltime;

		// 스킬 사용에 필요한 파워 
		[SerializeField]
		private UILabel				m_uiCostPower;
		
		// 액티브 스킬 낭비 여부
		[SerializeField]
		private GameObject			m_uiActiveWaste;
		
		// 스킬 등급 이미지 
		[SerializeField]
		private UISprite 			m_uiSkillGrade;
		
		// 스킬 등급(예 : 평범한, 희귀한 등급)
		[SerializeField]
		private UILabel 			m_uiSkillGradeText;
		
		// 스킬 타입(액티브, 패시브)
		[SerializeField]
		private UILabel 			m_uiSkillType;
		
		// 스킬 계열(검, 도끼, 창, 컨트롤)
		[SerializeField]
		private UILabel 			m_uiSkillSchool;
		
		// 사용 가능 캐릭터 
		[SerializeField]
		private CharacterIconList	m_EnableChar;
		
		
		[SerializeField]
		private UIButton m_LeftButton;
		
		[SerializeField]
		private UIButton m_RightButton;
		
		
		// 필요한 정보 
		SkillAlmanacInfo m_Info;
		// 최대 등급 
		SkillGradeType m_CurrentSkillGrade;
		/// <summary>
		/// The highest grade the arrows reach: ULTIMATE if the skill awakens to GRAND_MASTER,
		/// otherwise GRAND_MASTER. The comparisons and the ±1 steps rely on the enum order NORMAL,
		/// RARE, HERO, GRAND_MASTER, ULTIMATE.
		/// </summary>
		SkillGradeType MaxGrade;
		
		private void OnDestroy()
		{
			// Drops the info reference when the dialog is destroyed.
			m_Info = null;	
		}
		
		// 스킬 등급을 확인하여 칼라코드를 리턴해줌 
		private string OnGetColorStr( SkillGradeType i_SkillGrade )
		{
			string Result = string.Empty;
			// Grades not listed get an empty prefix, so the text keeps its default colour.
			switch ( m_CurrentSkillGrade )
			{
				case SkillGradeType.Apprentice:
					Result = CorgiColor.BBC_COLOR_WHITE;
					break;
					
				case SkillGradeType.Adept:
					Result = CorgiColor.BBC_COLOR_GREEN;
					break;
					
				case SkillGradeType.Expert:
					Result = CorgiColor.BBC_COLOR_BLUE;
					break;
					
				case SkillGradeType.GrandMaster:
					Result = CorgiColor.BBC_COLOR_LIGHT_PURPLE;
					break;
				
				case SkillGradeType.Awaken:
					Result = CorgiColor.BBC_COLOR_ORANGE;
					break;
			}
			
			return Result;
		}
		
		// 정보 넘김 
		// 정보 , 등급 
		public void Open( SkillAlmanacInfo i_info , SkillGradeType i_eGrade  )
		{
			// OnLeft and OnRight call Open again, so every field is rewritten each time the grade
			// changes.
			base.Open();
			m_Info = i_info;
			m_CurrentSkillGrade = i_eGrade;
			// Built at the max level of this grade; the description, cooldown and power cost are
			// all read from it.
			SkillBook sb = m_Info.CreateMaxLevelSkillBook(i_eGrade);
			
			if ( i_info.IsAwakenable( SkillGradeType.GrandMaster ) )
				MaxGrade = SkillGradeType.Awaken;
			else
				MaxGrade = SkillGradeType.GrandMaster;
			
			// 해당 등급이 1단계라면 좌측 화살표  호출,   해당 등급이 마스터 등급 보다 낮다면(마스터 , 얼티멋 두개 다못뽑았다면)  우측화살표 호출 
			m_LeftButton.gameObject.SetActive( m_CurrentSkillGrade > SkillGradeType.Apprentice );
			// The right arrow is hidden at MaxGrade and the left at NORMAL, so the clamps in
			// OnRight and OnLeft only guard against calls made without the arrows.
			m_RightButton.gameObject.SetActive( m_CurrentSkillGrade < MaxGrade );						
			
			// 스킬 슬롯에 해당등급 세팅 
			m_uiSlot.SetItem( 0 , i_info, i_eGrade );
			// 스킬명 세팅 
			string name = OnGetColorStr( m_CurrentSkillGrade ) + i_info.GetSkillName( m_CurrentSkillGrade);
				// 각인 개수 로마자로  스페이스 한칸 공백 추가 
			name += " ";
			// Grade numeral suffix: a HERO skill named X reads "X III" followed by the max text in
			// brackets.
			switch ( m_CurrentSkillGrade )
			{
				case SkillGradeType.Apprentice:
					name += "I";
					break;
					
				case SkillGradeType.Adept:
					name += "II";
					break;
					
				case SkillGradeType.Expert:
					name += "III";
					break;
					
				case SkillGradeType.GrandMaster:
					name += "IV";
					break;
				
				case SkillGradeType.Awaken:
					name += "V";
					break;
				
			}
			// MAX 레벨 표시 
			string MaxStr = GameDataString.GetString("maxSkillLvText");
			name += CorgiString.Format("({0})" , MaxStr );
			m_uiName.text = name;
			
			// 최고 단계  등급 레벨 
			m_uiMaxLevel.text = CorgiString.Format("{0}{1}",MaxStr ,i_info.GetSkillMaxLevel( m_CurrentSkillGrade ) );
			
			// 스킬 설명 
			if ( null != sb )
				m_uiDesc.text = sb.GetTooltipDesc();
			
			// 쿨타임 
			if ( null != sb )
				m_uiCooltime.text = sb.CoolTime.ToString();
						
			// 파워 소모 
			if ( null != sb )
				m_uiCostPower.text = sb.PowerCost.ToString();
			
			// 액티브 낭비 여부 
			m_uiActiveWaste.SetActive( !i_info.GetSkillActiveWaste(m_CurrentSkillGrade ) );
			
			// 스킬 등급 
			if ( null != m_uiSkillGradeText )
				m_uiSkillGradeText.text = OnGetColorStr( m_CurrentSkillGrade ) + i_info.GetSkillGradeStr( m_CurrentSkillGrade ) ;
			
			// 스킬 등급 아이콘 
			if ( m_uiSkillGrade != null)
			{
				// The sprite is picked by the grade's integer value.
				m_uiSkillGrade.spriteName = SpriteNameStringHelper.SkillGradeType((int)m_CurrentSkillGrade) ;
				m_uiSkillGrade.enabled = true;
			}
			
			// 스킬 종류 
			m_uiSkillType.text = i_info.GetSkillTypeStr( m_CurrentSkillGrade );
			
			// 스킬 계열 
			m_uiSkillSchool.text = i_info.GetSkillSchoolStr( m_CurrentSkillGrade );
			
			// 사용 가능 캐릭터
			m_EnableChar.Init();
			m_EnableChar.SetCharacterIcon( i_info.GetSkillEnableChar( m_CurrentSkillGrade ) );
		}
		
		public void OnOk()
		{
			Close();
		}
		
		public void OnRight()
		{
			// 다음 등급 보여줌 
			m_CurrentSkillGrade = (SkillGradeType)( (int)m_CurrentSkillGrade + 1 );
			
			// 얼티멋 보다 높아진다면 얼티멋 보여줌(안보여줌?) 
			if ( m_CurrentSkillGrade > MaxGrade )
				m_CurrentSkillGrade = MaxGrade;
			
			// Clamped to MaxGrade above, then the whole dialog is redrawn.
			Open( m_Info , m_CurrentSkillGrade );
		}
		
		public void OnLeft()
		{
			// 전등급 보여줌 
			m_CurrentSkillGrade = (SkillGradeType)( (int)m_CurrentSkillGrade - 1 );
			
			// 일반 보다 낮아진다면 일반 보여줌
			if ( m_CurrentSkillGrade < SkillGradeType.Apprentice )
				m_CurrentSkillGrade = SkillGradeType.Apprentice;
			
			// Clamped to NORMAL above, then the whole dialog is redrawn.
			Open( m_Info ,	m_CurrentSkillGrade );
		}
		
		// 상세 스킬 보유 유저 목록 
		public void OnClickUserCommentButton()
		{
			// 스킬 코드 
			long code = m_Info.pBaseCode;
			
			// The code is read before Close; the board is keyed by "skill" plus the skill's base
			// code.
			Close();
			
			// 코멘트 보드 다이얼로그 시작 
			CommentBoardDialog comment =  Singleton<GamePhaseManager>.Instance.GetCommentBoardDialog();
			if ( null != comment )
			{
				comment.SetBoard( "skill" , code  );
				comment.Open();
			}
		}
	}
}
