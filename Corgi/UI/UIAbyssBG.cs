/*
 * Builds the abyss background and moves it to a given floor. Load reads floor-range part specs
 * from static data, then a coroutine loads the main background prefab, finds its parts root and
 * sorts its Animation components by clip name. Setting a floor swaps in the part prefabs of the
 * range that covers that floor, hides or shows named children, and freezes the sorted animations
 * at times worked out from the floor. m_AbyssBG, m_CurrentParts and m_listLoadedParts are shared
 * by these coroutines. Load has to finish first, or the child toggles and animation seeks find
 * nothing to act on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class UIAbyssBG : MonoBehaviour 
	{
		[SerializeField] CombatCamera	m_CombatCamera;

		[SerializeField] Transform		m_rootParts;
		
		[SerializeField] int 			m_nTestFloor;
		
		/// <summary>
		/// One static-data entry: an inclusive floor range, the part prefab names to create for it,
		/// and dotted child paths to hide or show.
		/// </summary>
		public class FloorParts
		{
			public int						m_nFloorMin				= 1;
			public int						m_nFloorMax				= 1;		
			
			public List<string>				m_listActivePath		= new List<string>();
			public List<string>				m_listDisableGameObjects= new List<string>();
			public List<string>				m_listActiveGameObjects	= new List<string>();
		}
		
		private GameObject 					m_AbyssBG;
		
		private FloorParts 					m_CurrentParts;
		
		private List<FloorParts>			m_listFloorParts		= new List<FloorParts>();

		/// <summary>
		/// Animations grouped by clip name in OnCrtLoad; OnSetFloor seeks each group with its own
		/// formula.
		/// </summary>
		private List<Animation>				m_listPosYData			= new List<Animation>();
		private List<Animation>				m_listPosXData			= new List<Animation>();
		private List<Animation>				m_listNearData			= new List<Animation>();

		/// <summary>
		/// Instances created for the current FloorParts; they go back to the pool before the next
		/// range's parts load.
		/// </summary>
		private List<GameObject> 			m_listLoadedParts		= new List<GameObject>();
		
		/// <summary>
		/// Guards OnCrtTestSetFloor, so a second request during a running fade is dropped.
		/// </summary>
		private bool						m_isSettingFloor		= false;
		
		/// <summary>
		/// True once OnCrtLoad has allocated the background, even if no parts are loaded yet.
		/// </summary>
		public bool IsLoaded
		{get{ return null != m_AbyssBG;}}
		
		void Awake()
		{
		}
		
		/// <summary>
		/// Appends without clearing. If this runs twice, each range is listed twice, and
		/// OnFindParts returns the first copy.
		/// </summary>
		public void InitPartsInfo()
		{
			var abyssBGInfos = CorgiStaticData.Instance.GetAbyssBGInfos();
			foreach (var specAbyssBGInfo in abyssBGInfos)
			{
				var floorParts = new FloorParts();
				
				// stageRange is read as [min, max], both inclusive in OnFindParts; the array needs
				// at least two items.
				floorParts.m_nFloorMin = specAbyssBGInfo.stageRange[0];
				floorParts.m_nFloorMax = specAbyssBGInfo.stageRange[1];
				
				if( null != specAbyssBGInfo.parts)
				{
					foreach( var part in specAbyssBGInfo.parts)
					{
						floorParts.m_listActivePath.Add( part );
					}
				}
				
				// The three active-object lists merge into one list and keep their order.
				if( null != specAbyssBGInfo.activeGameObjects1)
				{
					foreach( var act in specAbyssBGInfo.activeGameObjects1)
					{
						floorParts.m_listActiveGameObjects.Add( act );
					}
				}
				
				if( null != specAbyssBGInfo.activeGameObjects2)
				{
					foreach( var act in specAbyssBGInfo.activeGameObjects2)
					{
						floorParts.m_listActiveGameObjects.Add( act );
					}
				}
				
				if( null != specAbyssBGInfo.activeGameObjects3)
				{
					foreach( var act in specAbyssBGInfo.activeGameObjects3)
					{
						floorParts.m_listActiveGameObjects.Add( act );
					}
				}
				
				if( null != specAbyssBGInfo.disableGameObjects)
				{
					foreach( var dact in specAbyssBGInfo.disableGameObjects)
					{
						floorParts.m_listDisableGameObjects.Add( dact );
					}
				}
				
				m_listFloorParts.Add( floorParts );
			}
		}
		
		public void Load()
		{
			InitPartsInfo();
			// The spec table fills synchronously before the coroutine starts, so range lookups
			// work while the prefab is still loading.
			StartCoroutine(OnCrtLoad());
		}
		
		IEnumerator OnCrtLoad()
		{
			Debug.Log("InfineteBG Load Start");
			var cStack = ResourcePool.instance.GetResourcesStack( "dungeonbg/abyss/InfineteBG.prefab" );
			// Waits one frame at a time until the pool reports the prefab ready.
			while( cStack.IsDone == false)
			{
				yield return 0;
			}
			m_AbyssBG = cStack.Alloc();
			m_AbyssBG.transform.position = Vector3.zero;
			m_AbyssBG.transform.localScale = Vector3.one;
			m_AbyssBG.transform.rotation = Quaternion.identity;
						
			// Parts are parented under child F_A. If it is missing, the error is logged and parts
			// end up at scene root, because OnFindRootPart returns this null.
			m_rootParts = m_AbyssBG.transform.FindChild("F_A");
			if( null == m_rootParts)
			{
				Debug.LogError("Abyss : Can not find Root");
			}
			
			// true includes inactive children, so animations on hidden objects are collected too.
			Animation[] aAni = m_AbyssBG.GetComponentsInChildren<Animation>(true);
			foreach( var a in aAni)
			{
				string clipName = a.clip.name;
				// ColorTemperature and up_and_down both go to the Y list and are enabled; near and
				// X animations keep their current enabled state.
				if( "ColorTemperature" == clipName)
				{
					m_listPosYData.Add( a );
					a.enabled = true;
				}
				else if( "up_and_down" == clipName)
				{
					m_listPosYData.Add( a );
					a.enabled = true;
				}
				else if( "near_Section_ani" == clipName)
				{
					m_listNearData.Add( a );
				}
				else if( "right_and_left" == clipName)
				{
					m_listPosXData.Add( a );
				}
			}
			Debug.Log("InfineteBG Load End");
		}

		void OnClearParts()
		{
			foreach (var part in m_listLoadedParts)
			{
				ResourcePool.instance.Release( part );
			}
			m_listLoadedParts.Clear();
		}
		
		/// <summary>
		/// The first entry whose inclusive range holds the floor wins. It returns null if none
		/// covers it; for example, ranges 1-10 and 11-20 give null for floor 25.
		/// </summary>
		FloorParts OnFindParts( int m_nFloor)
		{			
			foreach (var floorParts in m_listFloorParts)
			{
				if( floorParts.m_nFloorMin <= m_nFloor && m_nFloor <= floorParts.m_nFloorMax)
				{
					return floorParts;
				}
			}
			return null;
		}
				
		/// <summary>
		/// The path is ignored; every part goes under the same root.
		/// </summary>
		Transform OnFindRootPart( string i_path )
		{
			return m_rootParts;
		}
		
		IEnumerator OnCrtLoadParts( int i_nFloor )
		{			
			FloorParts newParts = OnFindParts( i_nFloor );
			// Nothing changes if no range matches or the floor stays in the same range. For
			// example, moving from floor 3 to 4 inside 1-10 keeps the loaded parts.
			if( null != newParts && m_CurrentParts != newParts)
			{
				m_CurrentParts = newParts;
				
				// Old instances are released only after a new range is found, so an uncovered
				// floor leaves the previous parts in place.
				OnClearParts();

				if( null != m_CurrentParts.m_listActivePath)
				{
					foreach( var path in m_CurrentParts.m_listActivePath)
					{
						if(null != path)
						{
							// Parts load one at a time, and each is waited on before the next
							// request.
							var cStack = ResourcePool.instance.GetResourcesStack( "dungeonbg/abyss/parts/" + path + ".prefab");
							while( cStack.IsDone == false)
							{
								yield return 0;
							}
							
							GameObject prefab = cStack.GetResource<GameObject>();
							GameObject 		go = cStack.Alloc();
							go.transform.parent = OnFindRootPart(path);
							// After reparenting, the instance copies the prefab's local transform,
							// so its placement is relative to the root and not kept in world
							// space.
							go.transform.localPosition = prefab.transform.localPosition;
							go.transform.localRotation = prefab.transform.localRotation;
							go.transform.localScale = prefab.transform.localScale;
							
							m_listLoadedParts.Add( go );
						}
					}
				}
				
				if( null != m_AbyssBG)
				{
					if( null != m_CurrentParts.m_listDisableGameObjects)
					{
						foreach( var path in m_CurrentParts.m_listDisableGameObjects)
						{
							if(null != path)
							{
								// Static data writes child paths with dots, but Transform.Find
								// needs slashes, so "a.b" becomes "a/b". Paths that are not found
								// are skipped.
								Transform t = m_AbyssBG.transform.Find( path.Replace(".","/"));
								if( null != t)
									t.gameObject.SetActive(false);
							}
						}
					}
					// Hides run before shows, so a path in both lists ends up active.
					if( null != m_CurrentParts.m_listActiveGameObjects)
					{
						foreach( var path in m_CurrentParts.m_listActiveGameObjects)
						{
							if(null != path)
							{
								Transform t = m_AbyssBG.transform.Find( path.Replace(".","/"));
								if( null != t)
									t.gameObject.SetActive(true);
							}
						}			
					}			
				}				
			}
			
			yield return 0;
		}

		/// <summary>
		/// Sets speed to 0 and seeks each animation, so its clip works as a floor-to-pose table
		/// instead of playing.
		/// </summary>
		void OnSetFloor( int i_nFloor)
		{
			// Floors arrive 1-based. After the decrement, any value at or above ABYSS_MAX_FLOOR is
			// clamped to it, so the Y clips reach their end at floor ABYSS_MAX_FLOOR + 1 and stay
			// there for higher floors.
			i_nFloor--;

			if( CorgiConst.ABYSS_MAX_FLOOR <= i_nFloor) 
            {
                i_nFloor = CorgiConst.ABYSS_MAX_FLOOR;
            }
			foreach( var ani in m_listPosYData)
			{
				foreach (AnimationState state in ani)
			    {
			        state.speed = 0.0f;
			        // Y clips are seeked linearly to (floor - 1) / ABYSS_MAX_FLOOR of their
			        // length, so they sit halfway when floor - 1 is half the maximum.
			        float time = ((float)i_nFloor / (float)CorgiConst.ABYSS_MAX_FLOOR) * state.length;
			        state.time = time;
			    }
			}
			{
				foreach( var ani in m_listPosXData)
				{
					foreach (AnimationState state in ani)
				    {
						const float fDvisor = 5f;
						// X clips are split into five equal slots, and (floor - 1) mod 5 picks the
						// slot, seeking to its middle. For a 10 s clip on floor 8: slot 2 gives 2
						// × 2 s + 1 s = 5 s. Adding 5 before the modulo keeps the slot
						// non-negative for floor - 1 from -5 to -1.
						float timePerState = state.length * (float)( 1f / fDvisor);
				        state.speed = 0.0f;
						float fAddTime = timePerState * 0.5f;
						float fFloorTime = ((i_nFloor+(int)fDvisor) % (int)fDvisor) * timePerState;
				        float time = fFloorTime + fAddTime;
				        state.time = time;
				    }
				}
				
				foreach( var ani in m_listNearData)
				{
					foreach (AnimationState state in ani)
				    {
						const float fDvisor = 5f;
						float timePerState = state.length * (float)( 1f / fDvisor);
				        state.speed = 0.0f;
						float fAddTime = timePerState * 0.5f;
						// Near clips use the same five-slot layout, but CorgiRandom picks the slot
						// instead of the floor, so their pose can change on each call, even for
						// the same floor.
						float fFloorTime = (CorgiRandom.Range(0,5)) * timePerState;
				        float time = fFloorTime + fAddTime;
				        state.time = time;
				    }
				}
			}
		}
		
		/// <summary>
		/// Editor context-menu test. It starts the fading coroutine and also applies the test floor
		/// at once, so OnSetFloor runs again inside the coroutine after the fade-out.
		/// </summary>
		[ContextMenu("Execute")]
		void SetFloor()
		{
			StartCoroutine(OnCrtTestSetFloor(m_nTestFloor));
			OnSetFloor( m_nTestFloor );
		}

		/// <summary>
		/// Loads parts first and then seeks animations, with no fade and no m_isSettingFloor guard;
		/// callers yield on it to wait until the parts are placed.
		/// </summary>
		public IEnumerator CrtSetFloor( int i_nFloor )
		{
			Debug.Log("SetFloor : " + i_nFloor );
			yield return StartCoroutine(OnCrtLoadParts( i_nFloor ));
			OnSetFloor( i_nFloor );
			yield return 0;
		}

		/// <summary>
		/// Fades out, then applies the floor before loading parts (the reverse of CrtSetFloor's
		/// order), waits half a second and fades in. The guard flag is cleared only after the
		/// fade-in finishes.
		/// </summary>
		IEnumerator OnCrtTestSetFloor( int i_nFloor)
		{
			if( m_isSettingFloor == true)
				yield break;

			m_isSettingFloor = true;
				yield return StartCoroutine(m_CombatCamera.PlayAbyssStageFadeOut());
				
			OnSetFloor( i_nFloor );
			yield return StartCoroutine(OnCrtLoadParts( i_nFloor ));	
			
			yield return new WaitForSeconds( 0.5f );
			
			yield return StartCoroutine(m_CombatCamera.PlayAbyssStageFadeIn());
			
			m_isSettingFloor = false;
		}
	}		
}
