/*
 * Tracks achievement progress. Load fills a list of server states, and UpdateAchievement adds
 * newly reported states to both that list and a FIFO queue, which NextAccomplishAchievement and
 * CheckDeleteAccomplishAchievement drain. MakeAchievementGroup merges static spec data with the
 * server list into one group per visible achievement code. Steps the server has not reported get
 * blank placeholder states. AchievementGroup then answers status queries from each step's
 * Accomplished and Rewarded flags.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	/// <summary>
	/// stepList follows the order of the spec's stepsList, as built by MakeAchievementGroup.
	/// </summary>
	public class AchievementGroup
	{
		public long achievementCode;
		public List<AchievementState> stepList = new List<AchievementState>();

		/// <summary>
		/// True when any step is accomplished but not yet rewarded, meaning a reward is waiting.
		/// </summary>
		public bool IsAccomplished()
		{
			foreach( AchievementState state in stepList )
			{
				if (state.Accomplished && state.Rewarded == false )
					return true;
			}
			return false;
		}

		/// <summary>
		/// True only when every step is rewarded. An empty stepList also gives true.
		/// </summary>
		public bool IsCompleted()
		{
			foreach( AchievementState state in stepList )
			{
				if( state.Rewarded == false )
					return false;
			}
			return true;
		}

		/// <summary>
		/// True when no reward is waiting and the last step is not rewarded. Requires a non-empty
		/// stepList, because it indexes the last element.
		/// </summary>
		public bool IsProcess()
		{
			bool result = true;
			foreach( AchievementState state in stepList )
			{
				if (state.Accomplished && state.Rewarded == false )
					result = false;
			}

			if (stepList[stepList.Count - 1].Rewarded == true)
				result = false;

			return result;
		}


		/// <summary>
		/// When all steps are rewarded, returns the last step. Otherwise both branches return the
		/// first unrewarded step, whether or not it is accomplished. For flags (rewarded),
		/// (accomplished), (none), the second step is returned. Requires a non-empty stepList.
		/// </summary>
		public AchievementState GetNextAchievement()
		{
			if (IsCompleted() == true)
				return stepList[stepList.Count - 1];

			foreach( AchievementState state in stepList )
			{
				if (state.Rewarded == true)
					continue;

				if (state.Accomplished == false )
					return state;
				else
					return state;
			}
			return null;
		}
	}

	public class AchievementState
	{
		private string _achievementId; // 업적 ID <---- 서버 프로세스
		private long _achievementCode; // 업적 코드 <--- 클라이언트 정보.
		private int _achievementStepCode; // 업적 단계 코드 <--- 클라이언트 정보

		private bool _accomplished;
		private string _accomplishTime;

		private bool _rewarded;
		private string _rewardTime;

		private int _value;
		private int _stackValue;

		public string AchievementId { get { return _achievementId;} }
		public long AchievementCode { get { return _achievementCode;} }
		public int AchievementStepCode { get { return _achievementStepCode;} }

		public int Value { get { return _value;} }
		public int StackValue { get { return _stackValue;} }

		/// <summary>
		/// Has a setter because UpdateAchievement marks an existing entry accomplished in place.
		/// </summary>
		public bool Accomplished
		{ 
			get{ return _accomplished;} 
			set{ _accomplished = value;}
		}

		public bool Rewarded { get { return _rewarded; } }
	

		public AchievementState()
		{
		}

		/// <summary>
		/// Used for placeholder steps: the id stays null, and Accomplished and Rewarded stay false.
		/// </summary>
		public void Init( long code, int stepCode )
		{
			_achievementCode = code;
			_achievementStepCode = stepCode;
		}

		/// <summary>
		/// Always returns true, whatever keys are missing.
		/// </summary>
		public bool Load( JSONObject json )
		{
			_achievementId = CorgiJson.ParseString( json, "achievementId" );
			_achievementCode = CorgiJson.ParseLong( json, "achievementCode" );
			_achievementStepCode = CorgiJson.ParseInt( json, "achievementStepCode" );

			_accomplished = CorgiJson.ParseBool( json, "accomplished" );
			_accomplishTime = CorgiJson.ParseString( json, "accomplishTime" );

			_rewarded = CorgiJson.ParseBool( json, "rewarded" );
			_rewardTime = CorgiJson.ParseString( json, "rewardTime" );

			_value = CorgiJson.ParseInt( json, "value" );
			_stackValue = CorgiJson.ParseInt( json, "stackValue" );

			return true;
		}
	}

    public class Achievement
    {
        /// <summary>
        /// Cleared and refilled on each MakeAchievementGroup call. The same dictionary instance is
        /// returned every time.
        /// </summary>
        private Dictionary<long, AchievementGroup> _achievementGroup;

        private List<AchievementState> _achievementList;
		/// <summary>
		/// FIFO of states reported by UpdateAchievement, waiting to be shown.
		/// </summary>
		private List<AchievementState> _updateAchievementList;

        public List<AchievementState> AchievementList { get { return _achievementList;} }
		
        public Achievement( )
        {
			_achievementGroup = new Dictionary<long, AchievementGroup>();

			_achievementList = new List<AchievementState>();
			_updateAchievementList = new List<AchievementState>();
        }

        /// <summary>
        /// Linear search that returns the first match by id. Placeholder states have null ids.
        /// </summary>
        private AchievementState GetAchievement( string achievementId )
        {
            foreach (AchievementState state in _achievementList)
            {
                if (state.AchievementId == achievementId)
                    return state;
            }
            return null;
        }

		public int GetNextAchievementCount( )
		{
			return _updateAchievementList.Count;
        }

		/// <summary>
		/// Returns the matching entry from _achievementList, not the queued object, and dequeues
		/// the head. When no list entry matches, it returns null and the head stays queued.
		/// </summary>
		public AchievementState NextAccomplishAchievement( )
		{
			if( _updateAchievementList.Count > 0 ) 
			{
				AchievementState state = GetAchievement( _updateAchievementList[0].AchievementId );
				if (state == null)
					return null;

				_updateAchievementList.RemoveAt( 0 );
				return state;
			}

            return null; 
        }

		/// <summary>
		/// The break is required: removing from a list inside foreach makes the next iteration
		/// throw.
		/// </summary>
		public void CheckDeleteAccomplishAchievement( string achievementId )
		{
			foreach (AchievementState state in _updateAchievementList)
			{
				if( state.AchievementId == achievementId )
				{
					_updateAchievementList.Remove( state );
					break;
				}
			}
		}

        /// <summary>
        /// The list is cleared before the array is read, so a null array returns false with the
        /// list left empty. Null elements are skipped, and each state's Load result is ignored.
        /// </summary>
        public bool Load( JSONObject json )
        {
			if( CorgiJson.IsValid( json, "achievementList" ) == false ) return false;

            if (_achievementList == null) return false;

            _achievementList.Clear();

            List<JSONObject> arr = CorgiJson.ParseArray(json, "achievementList");
            if (arr == null) return false;

            for (int c = 0; c < arr.Count; ++c)
            {
                JSONObject obj = arr[c];
                if (obj == null) continue;

                AchievementState state = new AchievementState();
                state.Load(obj);

                _achievementList.Add(state);
            }

            return true;
        }

		/// <summary>
		/// For each visible spec, each step code that resolves to a step spec gets the server state
		/// with a matching code and step code, or a placeholder. A group is created only once one
		/// of its steps resolves. Call after Load so that server states can be matched.
		/// </summary>
		public Dictionary<long, AchievementGroup> MakeAchievementGroup( )
		{
			_achievementGroup.Clear();

			List<Corgi.Spec.StaticSpecData> achievementList = Singleton<CorgiStaticData>.Instance.GetData( "achievementInfo" );
			foreach( Corgi.Spec.StaticSpecData spec in achievementList )
			{
				Corgi.Spec.SpecAchievementInfo info = spec as Corgi.Spec.SpecAchievementInfo;
				if (info == null) continue;

				if (info.visible == false) continue;

				long code = info.Code;

				foreach( int stepCode in info.stepsList )
				{
					Corgi.Spec.SpecAchievementStepInfo step = CorgiLogicHelper.GetSpecAchievementStepInfo( stepCode );
					if (step == null) continue;

					if (_achievementGroup.ContainsKey(code) == false)
					{
						AchievementGroup group = new AchievementGroup();
						group.achievementCode = code;
						_achievementGroup.Add(code, group);
					}

					bool isAlreadyTarget = false;
					foreach (AchievementState state in _achievementList)
					{
						if( state.AchievementCode == code && state.AchievementStepCode == step.Code )
						{
							isAlreadyTarget = true;
							_achievementGroup[code].stepList.Add( state );
							break;
						}
					}

					// 서버 정보 보다 업적 정보가 클 경우.
					foreach (AchievementState state2 in _achievementGroup[code].stepList)
					{
						if( state2.AchievementStepCode == stepCode )
						{
							isAlreadyTarget = true;
							break;
						}
					}
					// 서버 정보 보다 업적 정보가 클 경우.
					if (isAlreadyTarget == false )
					{
						AchievementState state = new AchievementState();
						state.Init( code, stepCode );
						_achievementGroup[code].stepList.Add( state );
					}
				}
			}

			return _achievementGroup;
		}

        /// <summary>
        /// Each reported state is queued. A known id only sets Accomplished on the existing entry,
        /// and its other fields are not refreshed. An unknown id appends the new state, so the list
        /// and the queue share that object. Analytics and tracking are notified for every reported
        /// state.
        /// </summary>
        public bool UpdateAchievement(JSONObject json)
        {
            if (json.HasField("achievements") == false) return false;

            foreach (JSONObject obj in CorgiJson.ParseArray(json, "achievements"))
            {
                AchievementState state = new AchievementState();
                state.Load(obj);

                _updateAchievementList.Add(state);

                AchievementState target = GetAchievement(state.AchievementId);
				if (target == null)
					_achievementList.Add( state );
				else
					target.Accomplished = true;

                CorgiAnalyticsSdkHelper.CheckGameAchievementCompleted(state);
                CorgiTrackingHelper.CheckGameAchievementCompleted(state);
            }
            return true;
        }
	}
}
