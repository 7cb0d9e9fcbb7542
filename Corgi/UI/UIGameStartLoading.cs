/*
 * Maps the game-start loading steps onto one UILoading bar. SetState records the step and resets
 * its progress, then either opens the bar with that step's label or, at E_FINISHED, closes it.
 * SetLoadingProgress spreads a step's 0..1 progress over that step's share of the bar. Progress
 * events from StaticDataManager skip this split and write their message and value straight to the
 * bar; the subscription is added in Awake and removed in OnDestroy.
 */
using UnityEngine;


namespace Corgi.UI
{
	public class UIGameStartLoading : MonoSingleton<UIGameStartLoading>
	{
		public enum eState
		{
			E_LOAD_SCENE = 0,
			E_LOAD_CHARACTER = 1,
			E_LOAD_WORLDMAP = 2,
			E_FINISHED = 3,

			/// <summary>
			/// Alias of E_LOAD_SCENE, so both values compare equal.
			/// </summary>
			E_START = E_LOAD_SCENE,
		}


		[SerializeField]
		private UILoading m_uiLoading;

		private eState m_State = eState.E_FINISHED;

		public UILoading LoadingBar
		{
			get { return m_uiLoading; }
		}


		void Awake()
		{
			StaticDataManager.Instance.EventProgress += this.SetProgressForce;
		}

		void OnDestroy()
		{
			StaticDataManager.Instance.EventProgress -= this.SetProgressForce;
		}

		public void SetState(eState i_state)
		{
			Debug.Log("[UIGameStartLoading]" + i_state);

			m_State = i_state;
			// Runs before the switch, so E_FINISHED first writes its own start point, 1.0, to the
			// bar and only then closes it.
			SetLoadingProgress(0.0f);

			switch (m_State)
			{
				case eState.E_LOAD_SCENE:
					{
						m_uiLoading.Open();
						m_uiLoading.SetProgressDesc(GameDataString.GetLabelString("labelString_scene0_main_241"));
					}
					break;
				case eState.E_LOAD_CHARACTER:
					{
						m_uiLoading.Open();
						m_uiLoading.SetProgressDesc(GameDataString.GetLabelString("labelString_scene0_main_227"));
					}
					break;

				case eState.E_LOAD_WORLDMAP:
					{
						m_uiLoading.Open();
						m_uiLoading.SetProgressDesc(GameDataString.GetLabelString("labelString_scene0_main_226"));
					}
					break;

				case eState.E_FINISHED:
					{
						m_uiLoading.SetProgressDesc(GameDataString.GetLabelString("labelString_scene0_main_229"));
						m_uiLoading.Close();

					}
					break;
			}
		}

		public void SetProgressForce(string i_strMsg, float value)
		{
			m_uiLoading.Open();
			m_uiLoading.SetProgressDesc(i_strMsg);
			m_uiLoading.SetLoadingProgress(value);
		}

		public void SetLoadingProgress(float value)
		{
			value = Mathf.Max(value, 0.0f);
			value = Mathf.Min(value, 1.0f);

			// Three loading steps come before E_FINISHED, so each step owns a third of the bar.
			// For example, E_LOAD_WORLDMAP (2) with value 0.5 gives 2/3 + 1/3 × 0.5 ≈ 0.833.
			int totalStateCnt = (int)eState.E_FINISHED;
			if (totalStateCnt <= 0)
				return;

			int curStateIndex = (int)m_State;

			float segment_percent = (1.0f / totalStateCnt);
			float state_percent = curStateIndex <= 0 ? 0.0f : ((float)curStateIndex / (float)totalStateCnt);

			float sum_percent = 0.0f;
			sum_percent = state_percent + segment_percent * value;
			sum_percent = Mathf.Min(sum_percent, 1.0f);

			m_uiLoading.SetLoadingProgress(sum_percent);
		}

		/// <summary>
		/// Sets the Android spinner style, then starts the handheld activity indicator.
		/// </summary>
		public static void StartPlatformActivityIndicator()
		{
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
		}

		public static void StopPlatformActivityIndicator()
		{
			Handheld.StopActivityIndicator();
		}
	}
}
