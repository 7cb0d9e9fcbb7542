/*
 * Represents one dungeon marker on the world map: touch and timer effects, a gauge animator, and a
 * row of flag markers with one per exploring character. Awake finds these parts among the children
 * by name and hides the markers and the completion effect. WorldmapBuilder then sets the index,
 * clip name, offsets and group code, and its once-per-second poll calls SetExploreTimeGauge and
 * AddExploreFlag. ResetAllExploreFlag hides every marker and forgets which characters were added,
 * so they can be added again.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;

namespace Corgi
{
	public class WorldmapDungeonFlag : MonoBehaviour
	{
		public GameObject 	dungeonTouchFx;			// 던전 터치에 대한 이펙트
		public GameObject 	exploreTimeFx;			// 던전 아래 시간 테두리에 똑딱이는 이펙트
		public GameObject	exploreCompleteFx;

		public GameObject 	flagBar;
		public Animator 	animExploreTimeGauge;
		public SpriteRenderer 	dungeonText;

		[HideInInspector]
		public float		cameraMoveStart;
		[HideInInspector]
		public float		cameraMoveEnd;

		public int			dungeonIndex;
		public long			dungeonGroupCode;
		public int			worldmapCode;

		public string		enterAnimationName;

		public List<GameObject> exploreFlagList = new List<GameObject>();
		public Vector3 		offsetDungeonListUI = Vector3.zero;
		int 				nameAnimHashExploreTimeGauge;

		/// <summary>
		/// Character types that already have a marker. AddExploreFlag checks this list to avoid a
		/// second marker, and ResetAllExploreFlag empties it.
		/// </summary>
		List<CharacterType> processExploreCharacterList = new List<CharacterType>();

		/// <summary>
		/// Effect objects are matched with Contains, but "flag" and "flag_bar" must match exactly.
		/// Markers come from direct children whose names contain "bg_flag" and from children of the
		/// child named "flag", in hierarchy order; that order decides which marker fills first.
		/// </summary>
		void Awake()
		{
			exploreFlagList.Clear();

			for(int i=0; i<transform.childCount; ++i)
			{
				Transform child = transform.GetChild(i);

				if(child.name.Contains("effect_worldMap_stage_new"))
				{
					animExploreTimeGauge = child.GetComponent<Animator>();

					for(int j=0; j<child.childCount; ++j)
					{
						Transform subchild = child.GetChild(j);

						if( subchild.name.Contains("circle_ring_01") ||
							subchild.name.Contains("fx_dungeon_indicator_d1")) 			// touch fx 는 2종
						{
							dungeonTouchFx = subchild.gameObject;
						}
						else if(subchild.name.Contains("fx_line_circle_01"))
						{
							exploreTimeFx = subchild.gameObject;
						}
					}

				}

				if(child.name.Contains("effect_worldMap_stage_complete"))
				{
					exploreCompleteFx = child.gameObject;
				}

				if(child.name.Contains("bg_flag"))
				{// Direct explore fx
					exploreFlagList.Add(child.gameObject);
				}
				else
				{
					if(child.name == "flag")
					{
						for(int j=0; j<child.childCount; ++j)
						{
							Transform subchild = child.GetChild(j);

							if(subchild.name.Contains("bg_flag"))
							{
								exploreFlagList.Add(subchild.gameObject);
							}
						}
					}

					if(child.name == "flag_bar")
					{
						flagBar = child.gameObject;
					}
				}

			}

			foreach(GameObject flagFx in exploreFlagList)
			{
				flagFx.SetActive(false);
			}

			if(exploreCompleteFx != null)
			{
				exploreCompleteFx.SetActive(false);
			}

			// The gauge animator is frozen at speed 0, so SetExploreTimeGauge can set its pose by
			// normalized time without the animation moving on.
			nameAnimHashExploreTimeGauge = Animator.StringToHash("Base Layer.fx_worldMap_circleLine");
			animExploreTimeGauge.speed = 0f;
		}

		// 탐험구역 폴더 이펙트에 표기 처리
		public void SetActiveDungeon(bool isVisible)
		{
			dungeonTouchFx.SetActive(isVisible);
		}

		public void ResetAllExploreFlag()
		{
			foreach(GameObject flagFx in exploreFlagList)
			{
				flagFx.SetActive(false);
			}
			
			if(flagBar != null)
			{
				flagBar.SetActive(false);
			}

			processExploreCharacterList.Clear();
		}

		public bool IsActiveExploreFlag(CharacterType characterType)
		{
			foreach(var processedExploreChrType in processExploreCharacterList)
			{
				if(processedExploreChrType == characterType)
					return true;
			}
			return false;
		}

		public bool IsActiveExplore()
		{
			if(processExploreCharacterList.Count > 0)
				return true;

			return false;
		}

		public void AddExploreFlag(CharacterType characterType)
		{
			// Nothing is recorded when the builder is missing or when no material entry exists for
			// this type.
			if(MonoSingleton<WorldmapBuilder>.instance == null)
				return;

			if(IsActiveExploreFlag(characterType))
				return;

			WorldmapBuilder.ExploreFlagInfo exploreFlagInfo = MonoSingleton<WorldmapBuilder>.instance.GetExploreFlagInfo(characterType);
			if(exploreFlagInfo == null)
				return;

			Material characterMat = exploreFlagInfo.mat;

			// For Processing Rectagle flag
			int index = 0;
			// Takes the first inactive marker. When all are active, for example a fourth character
			// with 3 markers, no marker is shown, but the bar still turns on and the character is
			// still recorded.
			foreach(var flagFx in exploreFlagList)
			{
				if(flagFx.activeSelf == false)
				{
					break;
				}
				index++;
			}

			if(index < exploreFlagList.Count)
			{
				exploreFlagList[index].SetActive(true);

				SkinnedMeshRenderer skinnedMeshRenderer = exploreFlagList[index].GetComponentInChildren<SkinnedMeshRenderer>();
				if(skinnedMeshRenderer != null)
				{
					skinnedMeshRenderer.material = characterMat;
				}
			}

			if(flagBar != null)
			{
				flagBar.SetActive(true);
			}

			processExploreCharacterList.Add(characterType);
		}

		/// <summary>
		/// fillRatio is used as the normalized time of the gauge state on layer 0, so 0.5 shows the
		/// pose halfway through the clip.
		/// </summary>
		public void SetExploreTimeGauge(float fillRatio)
		{
			animExploreTimeGauge.Play(nameAnimHashExploreTimeGauge, 0, fillRatio);
			exploreTimeFx.SetActive(true);
		}

		/// <summary>
		/// With isFadeout, the text fades to full alpha over 0.3s and then to 0 over 1s after a
		/// 2.5s delay. Cancelling first stops repeated calls from stacking tweens. Without it, the
		/// text is only activated.
		/// </summary>
		public void ShowDungeonNameText(bool isFadeout)
		{
			if(dungeonText == null)
				return;

			dungeonText.gameObject.SetActive(true);

			if(isFadeout)
			{
				LeanTween.cancel(dungeonText.gameObject);
				LeanTween.alpha(dungeonText.gameObject, 1f, 0.3f);
				LeanTween.alpha(dungeonText.gameObject, 0f, 1f).setDelay(2.5f);
			}
		}

	}
}
