using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
    /// <summary>
    /// 튜토리얼 정보
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class SpecTutorialInfo : StaticSpecData
    {
        /// <summary>
        /// 이름
        /// </summary>
        [ProtoMember(2)]
        public string name = null;
        
        /// <summary>
        /// 챕터 번호
        /// </summary>
        [ProtoMember(3)]
        public int chapter;
        
        /// <summary>
        /// 스텝 번호
        /// </summary>
        [ProtoMember(4)]
        public int step;

        /// <summary>
        /// 튜토리얼 유예 시간 내 접속을 하지 않아 재시작 해야 할 때의 챕터 번호
        /// </summary>
        [ProtoMember(5)]
        public int startChapterWhenInterrupted;
        
        /// <summary>
        /// 튜토리얼 씬타입
        /// </summary>
        [ProtoMember(6)]
        public TutorialSceneType sceneType = TutorialSceneType.None;

        /// <summary>
        /// 튜토리얼 실행 명령
        /// </summary>
        [ProtoMember(7)]
        public TutorialCommandType commandType = TutorialCommandType.None;

        /// <summary>
        /// 튜토리얼 진행 조건
        /// Element = (Bool) 다음 스텝으로 넘어가기 전에 씬 변경 없이 Command를 반복 실행할지, (TutorialConditionType) 넘어가는 조건 타입, (List) 실제 조건 값
        /// 여러 조건 중 하나만 만족해도 넘어감
        /// </summary>
        [ProtoMember(8)]
        public NestedList<string> tutorialConditionParamList = new NestedList<string>();

        /// <summary>
        /// 명령에 따라 필요한 정보
        /// </summary>
        [ProtoMember(9)]
        public string param0 = null;

        /// <summary>
        /// 명령에 따라 필요한 정보
        /// </summary>
        [ProtoMember(10)]
        public string param1 = null;

        /// <summary>
        /// 명령에 따라 필요한 정보
        /// </summary>
        [ProtoMember(11)]
        public string param2 = null;

        /// <summary>
        /// 명령에 따라 필요한 정보
        /// </summary>
        [ProtoMember(12)]
        public string param3 = null;

        /// <summary>
        /// 명령에 따라 필요한 정보
        /// </summary>
        [ProtoMember(13)]
        public string param4 = null;

        /// <summary>
        /// 명령에 따라 필요한 정보
        /// </summary>
        [ProtoMember(14)]
        public string param5 = null;

        /// <summary>
        /// 건너뛰기 버튼 표시 여부
        /// </summary>
        [ProtoMember(15)]
        public bool showSkipButton = false;

        /// <summary>
        /// 코드를 말하는 character의 전용 tts의 코드
        /// </summary>
        [ProtoMember(16)]
        public string voice = null;

        /// <summary>
        /// 코드를 말하는 character의 표정 원본
        /// </summary>
        [ProtoMember(17)]
        public string face = null;


        /// <summary>
        /// 생성자
        /// </summary>
        public SpecTutorialInfo() : base()
        {
            // Tutorial rows are filed under their own category, not dungeonInfo.
            Category = StaticDataCategory.tutorialInfo;
            DataType = StaticDataType.tutorialInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            this.name = CorgiJson.ParseString(obj, "name");
            this.chapter = CorgiJson.ParseInt(obj, "chapter");
            this.step = CorgiJson.ParseInt(obj, "step");
            this.startChapterWhenInterrupted = CorgiJson.ParseInt(obj, "startChapterWhenInterrupted");
            // The enum name comes from the sheet text; a name not in TutorialSceneType is handled
            // by ParseEnum.
            this.sceneType = (TutorialSceneType)CorgiSpecHelper.ParseEnum(typeof(TutorialSceneType), CorgiJson.ParseString(obj, "sceneType"));
            // The sheet column is command, not commandType.
            this.commandType = (TutorialCommandType)CorgiSpecHelper.ParseEnum(typeof(TutorialCommandType), CorgiJson.ParseString(obj, "command"));
            
            if (CorgiJson.IsValidBool(obj, "showSkipButton"))
            {
                this.showSkipButton = CorgiJson.ParseBool(obj, "showSkipButton");
            }

            // Each element of condition is itself an array; non-array or null elements are skipped
            // rather than failing the row.
            List<JSONObject> conditionList = CorgiJson.ParseArray(obj, "condition");
            foreach (var conditionObj in conditionList)
            {
                if (conditionObj == null || conditionObj.type != JSONObject.Type.ARRAY)
                    continue;

                List<string> conditionParamList = CorgiJson.ParseArrayString(conditionObj);
                // Entries are appended, so calling Parse twice on one object would double the
                // conditions.
                this.tutorialConditionParamList.Add(conditionParamList);
            }
            
            this.param0 = CorgiJson.ParseString(obj, "param0");
            this.param1 = CorgiJson.ParseString(obj, "param1");
            this.param2 = CorgiJson.ParseString(obj, "param2");
            this.param3 = CorgiJson.ParseString(obj, "param3");
            this.param4 = CorgiJson.ParseString(obj, "param4");
            this.param5 = CorgiJson.ParseString(obj, "param5");

            // face and voice are read from the sheet here.
            this.voice = CorgiJson.ParseString(obj, "voice");
            this.face = CorgiJson.ParseString(obj, "face");

            return base.Parse(obj);
        }
    }
}
