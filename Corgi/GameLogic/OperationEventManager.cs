/*
 * Gathers operation events from server JSON into per-type lists and answers queries for the ones
 * available now. Load walks the JSON tree recursively and turns each object with an "eventType"
 * string into an event through OperationEventFactory. The query methods read those lists through
 * GetOperationEventList and keep the events whose own IsAvailable check passes, with or without a
 * code. Events accumulate across Load calls, since nothing here removes them.
 */
using System.Collections.Generic;
namespace Corgi.GameLogic
{
	public class OperationEventManager : Singleton<OperationEventManager>
	{
        /// <summary>
        /// Lists keep load order, which decides which event GetAvailableEvent returns first.
        /// Entries are filed under the type the created event reports, not under the parsed string.
        /// </summary>
        private Dictionary<OperationEventType, List<IOperationEvent>> operationEventDict = new Dictionary<OperationEventType, List<IOperationEvent>>();

		/// <summary>
		/// Files the events of a sign-in reply part ("operationEvent", "salesEvent") by type. An
		/// event is an object with "eventType"; it may stand alone or in arrays or objects of any
		/// depth. Events that fail to load are skipped.
		/// </summary>
		public void Load(JSONObject json)
		{
			// Objects without a child list, such as plain strings or numbers, end the recursion.
			if (json == null || json.list == null)
				return;

			if (CorgiJson.IsValidString(json, "eventType"))
			{
				OperationEventType eventType = (OperationEventType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(OperationEventType), CorgiJson.ParseString(json, "eventType"));
				IOperationEvent operationEvent = OperationEventFactory.Create(eventType, json);
				// When the factory yields null the object is skipped, and its children are not
				// searched either.
				if (operationEvent == null)
					return;

				if (!operationEventDict.ContainsKey(operationEvent.EventType))
					operationEventDict[operationEvent.EventType] = new List<IOperationEvent>();
				operationEventDict[operationEvent.EventType].Add(operationEvent);
				// Returning here means an event object's own children are never scanned for nested
				// events.
				return;
			}

			// A non-event node recurses into every child. For example,
			// {"salesEvent":[{"eventType":...},{"eventType":...}]} files both array elements.
			foreach (JSONObject node in json.list)
				Load(node);
		}

		public List<IOperationEvent> GetAvailableDungeonEvent(long dungeonCode)
		{
            // Merges three event types in a fixed order (drop item, experience, specific item
            // rate), each filtered by IsAvailable(dungeonCode). The result is never null and is
            // empty when nothing applies.
            List<IOperationEvent> availableEventList = new List<IOperationEvent>();

            // 드랍 아이템 증가 이벤트
            List<IOperationEvent> dropItemEvent = GetOperationEventList(OperationEventType.DROP_ITEM_EVENT);
            if(dropItemEvent != null)
            {
                foreach(IOperationEvent ev in dropItemEvent)
                {
                    if(ev != null && ev.IsAvailable(dungeonCode))
                    {
                        availableEventList.Add(ev);
                    }
                }
            }
            // 경험치 증가 이벤트
            List<IOperationEvent> expEvent = GetOperationEventList(OperationEventType.DungeonRewardExp);
            if(expEvent != null)
            {
                foreach(IOperationEvent ev in expEvent)
                {
                    if(ev != null && ev.IsAvailable(dungeonCode))
                    {
                        availableEventList.Add(ev);
                    }
                }
            }

            // 드랍 특정 아이템 확률 증가 이벤트
            List<IOperationEvent> dropSpecificItemRateEvent = GetOperationEventList(OperationEventType.DROP_SPECIFIC_ITEM_RATE_EVENT);
            if (dropSpecificItemRateEvent != null)
            {
                foreach (IOperationEvent ev in dropSpecificItemRateEvent)
                {
                    if (ev != null && ev.IsAvailable(dungeonCode))
                    {
                        availableEventList.Add(ev);
                    }
                }
            }

            return availableEventList;
		}
	

        // 특정 이벤트
        public IOperationEvent GetAvailableEvent(OperationEventType eventType, int filterCode)
		{
            // Returns the first event in load order that accepts the code, which is widened from
            // int to long. Returns null when none does.
            List<IOperationEvent> eventList = GetOperationEventList(eventType);
            if (eventList != null)
            {
                foreach (IOperationEvent ev in eventList)
                {
                    if (ev != null && ev.IsAvailable((long)filterCode))
                    {
                        return ev;
                    }
                }
            }
            return null;
		}

        // 특정 이벤트 (filterCode없을 시)
        public IOperationEvent GetAvailableEvent(OperationEventType eventType)
        {
            // Builds the full code-free list through IsAvailable() and takes its first element, or
            // returns null when the list is empty.
            List<IOperationEvent> availableEventList = GetAvailableEventList(eventType);
            return availableEventList.Count > 0 ? availableEventList[0] : null;
        }

        // 특정 이벤트 리스트
        public List<IOperationEvent> GetAvailableEventList(OperationEventType eventType, int filterCode)
        {
            // Always returns a list, possibly empty, unlike the type-checked wrappers below.
            List<IOperationEvent> availableEventList = new List<IOperationEvent>();

            List<IOperationEvent> eventList = GetOperationEventList(eventType);
            if (eventList != null)
            {
                foreach (IOperationEvent ev in eventList)
                {
                    if (ev != null && ev.IsAvailable((long)filterCode))
                    {
                        availableEventList.Add(ev);
                    }
                }
            }

            return availableEventList;
        }

        // 특정 이벤트 리스트 (filterCode없을 시)
        public List<IOperationEvent> GetAvailableEventList(OperationEventType eventType)
        {
            List<IOperationEvent> availableEventList = new List<IOperationEvent>();

            List<IOperationEvent> eventList = GetOperationEventList(eventType);
            if (eventList != null)
            {
                foreach (IOperationEvent ev in eventList)
                {
                    if (ev != null && ev.IsAvailable())
                    {
                        availableEventList.Add(ev);
                    }
                }
            }

            return availableEventList;
        }


        // 장비강화 이벤트 (장비 등급으로 필터링)
        public List<IOperationEvent> GetAvailableEquipEnhanceEvent(OperationEventType eventType, int equipGrade)
        {
            // Any type other than the two equip enhance types returns null, not an empty list, so
            // callers must check for null. The equip grade serves as the filter code.
            if (eventType != OperationEventType.EquipEnhanceCost && eventType != OperationEventType.EquipEnhanceReward)
            {
                return null;
            }

            // 읽어들인 데이터 타입으로 분류해서 가져온다
            return GetAvailableEventList(eventType, equipGrade);
        }

        // 스킬강화 이벤트
        public List<IOperationEvent> GetAvailableSkillEnhanceEvent(OperationEventType eventType, int skillCode)
        {
            // Same guard for the two skill grinding types, with the skill code used as the filter
            // code.
            if (eventType != OperationEventType.SkillGrindingCost && eventType != OperationEventType.SkillGrindingReward)
            {
                return null;
            }

            // 읽어들인 데이터 타입으로 분류해서 가져온다
            return GetAvailableEventList(eventType, skillCode);
        }

        // 이벤트타입으로 이벤트 리스트 가져오기
        private List<IOperationEvent> GetOperationEventList(OperationEventType eventType)
        {
            // Returns null for a type that was never loaded, which is why every caller checks the
            // result for null.
            if (operationEventDict.ContainsKey(eventType))
            {
                return operationEventDict[eventType];
            }

            return null;
        }	
	}

}
