using System.Collections.Generic;
using System;
using UnityEngine;
using XEditor;
using Corgi;
using Corgi.GameLogic;
using Corgi.Spec;

/// <summary>
/// Holds the skill effect viewer's state: the loaded units and their UI, the searched and selected
/// skills with their effect parameters, and the editor's field, foldout and style state.
/// </summary>
public class ToolSkillEffectViewer : MonoBehaviour
{
    #region define params
    public enum eLoadSkillMode
    {
        eLoadSerachSkillCode = 0,
        eLoadPlayerSkill = 1,
        eLoadMonsterSkill = 2,
        eLoadSkillFactory = 3,
        /// <summary>
        /// eLoadSkillModeMax equals the number of modes above it, so a new mode goes before it,
        /// with the value raised.
        /// </summary>
        eLoadSkillModeMax = 4,
    }

    static int TAB_SIZE = 20;

    #endregion

    [HideInInspector]
    public List<Character> charList = new List<Character>();
    [HideInInspector]
    public List<Monster>  monsterList = new List<Monster>();
    [HideInInspector]
    public List<Corgi.UI.Monster> monsterUIList = new List<Corgi.UI.Monster>();
    [HideInInspector]
    public List<Corgi.UI.Character> characterUIList = new List<Corgi.UI.Character>();

    Unit<SpecCharacterInfo> dummyUnit = new Unit<SpecCharacterInfo>();

    //스킬 view를 검색할때 필요한 변수.
    [HideInInspector]
    public Skill searchSkill = null;
    [HideInInspector]
    public int searchSkillCode = 1003000;

    GUIExComboBox comboBoxControl = null;

    //스킬 왼쪽에 view를 할 스킬 리스트..
    List<GUIContent> comboBoxList = new List<GUIContent>();
    
    //play할 플레이어 or 몬스터 스킬
    [HideInInspector]
    public int selectSkillCode = 0;
    [HideInInspector]
    public Skill selectSkill = null;
        
    [HideInInspector]
    public List<SpecSkillEffectParam> selectSkillEffectParams = null;
    [HideInInspector]
    public ISkillComp selectSkillComp = null;

    //지속효과용 이펙트 파라미터
    [HideInInspector]
    public List<SpecSkillEffectParam> selectSkillEffectParams_Continuous = null;

    //파라미터 에디터 UI 를 껏다 켰다 하기 위해 필요한 변수.
    private bool initEffectViewer = false;
    private bool showEffectViewer = false;

    //스킬 쓰는 캐릭터
    private int castCharacterIndex = 0;

    Vector2 scrollPos = Vector2.zero;

    //skill 이름으로 찾을것인지 skill전체를 리스팅으로 할 지.
    //scroll Bar 컨트롤 할 때 필요한 변수들..    
    eLoadSkillMode selectLoadSkillMode = eLoadSkillMode.eLoadPlayerSkill;

    //검색 할때 사용하는 색상들
    public Color colorTitle = Color.green;
    public Color colorLabel = Color.white;
    public Color colorTextField = Color.green;


    /// <summary>
    /// These maps are keyed by string and keep field contents as text, not as parsed numbers.
    /// </summary>
    Dictionary<string,string> intFieldList = new Dictionary<string,string>();
    Dictionary<string, string> floatFieldList = new Dictionary<string, string>();
    Dictionary<string, string> vectorFieldList = new Dictionary<string,string>();
    Dictionary<string, string> defaultValueList = new Dictionary<string, string>();
    Dictionary<string, bool> foldStateList = new Dictionary<string, bool>();

    // UI an GUI + 
    // 8/7 : UI Control을 SkillViewer로 옮겨왔습니다.
    //       GUI가 가끔은 필요하기의 판단되어 추가하였습니다.
	//		 Cctv 캡쳐 시 UI가 노출되게 하기 위해 GUI 설정이 필요.
    [NonSerialized]
    private GUIStyle comboListStyle = null;
    /// <summary>
    /// Like comboListStyle, these fields are left out of Unity serialization. After a reload they
    /// fall back to their initializers: null styles and a white color.
    /// </summary>
    [NonSerialized]
    private GUIStyle backgroundBoxStyle = null;
    [NonSerialized]
    private Color saveGUIColor = Color.white;
    private int indentLevel = 0;
    private float testSkillAllDuration = 0.0f;
    private Skill lastPlaySkill = null;
    List<UICamera> ignoredInputNGUICamera = new List<UICamera>();
}
