/*
 * Holds one guide step definition: its name, scene type, triggering event parameters, condition
 * parameter lists, command, message, repeat flag, stage code and story flag. Parse fills these
 * from JSON and protobuf serializes them. Optional keys that are absent keep the field
 * initializers. Each condition is an array of strings stored as one inner list of
 * guideConditionParamsList. The read-only properties only expose the parsed fields.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable()]
	[ProtoContract()]
	public class SpecGuideInfo : StaticSpecData
	{
        [ProtoMember(2)]
		public string name = null;
        public string Name
        {
            get
            {
                return name;
            }
        }

        [ProtoMember(3)]
		public GuideSceneType guideSceneType = GuideSceneType.None;
        public GuideSceneType GuideSceneType
        {
            get
            {
                return guideSceneType;
            }
        }

        /// <summary>
        /// Stays null until Parse assigns the list from the "event" key.
        /// </summary>
        [ProtoMember(4)]
        public List<string> guideEventParams = null;

        /// <summary>
        /// Each inner list holds one condition's string parameters, in JSON order.
        /// </summary>
        [ProtoMember(5)]
		public NestedList<string> guideConditionParamsList = new NestedList<string>();

        [ProtoMember(6)]
		public GuideCommandType guideCommand = GuideCommandType.None;
        public GuideCommandType GuideCommandType
        {
            get
            {
                return guideCommand;
            }
        }

        [ProtoMember(7)]
		public string message = null;
        public string Message
        {
            get
            {
                return message;
            }
        }

        [ProtoMember(8)]
		public bool repeat = false;
        public bool Repeat
        {
            get
            {
                return repeat;
            }
        }

        /// <summary>
        /// Starts at -1 and keeps that value when no valid stageCode key is present.
        /// </summary>
        [ProtoMember(9)]
		public long stageCode = -1;
        public long StageCode
        {
            get
            {
                return stageCode;
            }
        }

        [ProtoMember(10)]
		public bool storyGuide = false;
        public bool IsStoryGuide
        {
            get
            {
                return storyGuide;
            }
        }

        public SpecGuideInfo()
		{
			Category = StaticDataCategory.tutorialInfo;
			DataType = StaticDataType.guideInfo;
		}

		public override bool Parse(JSONObject obj)
		{
            guideEventParams = CorgiJson.ParseArrayString(obj, "event");

            List<JSONObject> conditionParamsObjs = CorgiJson.ParseArray(obj, "condition");
            foreach(JSONObject conditionParamsObj in conditionParamsObjs)
            {
                // Entries that are not arrays are skipped without failing the parse, so one bad
                // condition does not stop the others.
                if (conditionParamsObj == null || conditionParamsObj.type != JSONObject.Type.ARRAY)
                {
                    continue;
                }

                List<string> conditionParams = CorgiJson.ParseArrayString(conditionParamsObj);
                guideConditionParamsList.Add(conditionParams);
            }

            if (CorgiJson.IsValid(obj, "name"))
            {
                name = CorgiJson.ParseString(obj, "name");
            }
            if (CorgiJson.IsValid(obj, "sceneType"))
            {
                guideSceneType = (GuideSceneType)CorgiSpecHelper.ParseEnum(typeof(GuideSceneType), CorgiJson.ParseString(obj, "sceneType"));
            }
            if (CorgiJson.IsValid(obj, "command"))
            {
                guideCommand = (GuideCommandType)CorgiSpecHelper.ParseEnum(typeof(GuideCommandType), CorgiJson.ParseString(obj, "command"));
            }
            if (CorgiJson.IsValid(obj, "message"))
            {
                message = CorgiJson.ParseString(obj, "message");
                if (message != null)
                {
                    // Removes every '/' character; for example, "a/b/c" becomes "abc".
                    message = message.Replace("/", "");
                }
            }
            if (CorgiJson.IsValid(obj, "repeat"))
            {
                repeat = CorgiJson.ParseBool(obj, "repeat");
            }
            if (CorgiJson.IsValid(obj, "stageCode"))
            {
                stageCode = CorgiJson.ParseLong(obj, "stageCode");
            }
            if (CorgiJson.IsValid(obj, "storyGuide"))
            {
                storyGuide = CorgiJson.ParseBool(obj, "storyGuide");
            }
            else
            {
                // Resets storyGuide explicitly, so a repeated Parse on the same instance cannot
                // keep an earlier true.
                storyGuide = false;
            }

			return base.Parse(obj);
		}
	}
}
