using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.UI {
	/// <summary>
	/// ScrollUnit에 설정될 정보를 저장하는 클래스
	/// </summary>
	public class ScrollUnitInfo {
		protected int	_index;		// 인덱스		
		protected string _text;

		/// <summary>
		/// 생성자
		/// </summary>
		public ScrollUnitInfo() {
			_index = 0;
			_text = null;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		public ScrollUnitInfo(int index, string text) {
			_index = index;
			_text = text;
		}

		// prop
		public int Index {
			get { return _index; }
			set { _index = value; }
		}

		public string Text {
			get { return _text; }
			set { _text = value; }
		}
	}

	/// <summary>
	/// UIScrollView에 내용이 저장되는 기본 단위
	/// </summary>
	public class ScrollUnit : MonoBehaviour	{
		
		/// <summary>
		/// ScrollUnit을 초기화하는 함수
		/// </summary>
		virtual public void Init() { }

		/// <summary>
		/// ScrollUnit을 지정한 정보로 설정하는 함수
		/// </summary>
		/// <param name="info">ScrollUnit 설정값</param>
		virtual public void Set(ScrollUnitInfo info) { }

		/// <summary>
		/// ScrollUnit을 업데이트하는 함수
		/// </summary>
		virtual public void UpdateUnit() { }
	}

	/// <summary>
	/// 스크롤 가능한 창에 정보를 표시하는 다이얼로그
	/// </summary>
	public class ScrollUnitDialog : DialogBase {
		#region inspector variables
		[SerializeField]
		protected UIScrollView scrollView;				// 표시될 ScrollView 객체
		[SerializeField]
		protected UITable contentTable;					// 표시될 Table 객체
		[SerializeField]
		protected UIWrapContent wrapContent;			// 표시될 WrapContent 객체
		[SerializeField]
		protected ScrollUnit baseScrollUnit;			// 컨텐츠로 사용될 스크롤 유닛
		[SerializeField]
		protected Transform scrollUnitContainer;		// 컨텐츠가 들어갈 위치

		[SerializeField]
		protected bool setBottomPosition = true;		// 추가된 정보를 스크롤 뷰의 아래 순서에 표시할지 여부		
		[SerializeField]
		protected bool useWrapContent = true;			// WrapContent 사용 여부
		/// <summary>
		/// Only this many ScrollUnit objects are created; later entries reuse them through
		/// WrapContent.
		/// </summary>
		[SerializeField]
		protected int maxScrollUnitNumber = 15;			// WrapContent 사용시 화면에 보여주는 최대 ScrollUnit 개수		
		/// <summary>
		/// New units are placed with this spacing, while the scroll position math uses
		/// wrapContent.itemSize.
		/// </summary>
		[SerializeField]
		protected int scrollUnitHeight = 80;			// 스크롤 유닛의 높이
		#endregion

		#region properties
		protected List<ScrollUnitInfo> scrollUnitInfoList = new List<ScrollUnitInfo>();		// 표시될 스크롤 유닛 정보 리스트
		protected List<ScrollUnit> scrollUnitList = new List<ScrollUnit>();					// 표시될 스크롤 유닛 리스트
		#endregion

		/// <summary>
		/// 초기화 함수
		/// </summary>
		protected override void Awake() {
			base.Awake();

			if(baseScrollUnit != null) {
				// The template stays inactive and is only cloned.
				baseScrollUnit.gameObject.SetActive(false);
			}

			if(wrapContent != null) {
				// WrapContent calls this when it moves a unit to another slot.
				wrapContent.onInitializeItem = UpdateScrollUnit;
			}
		}

		/// <summary>
		/// 다이얼로그가 열리는 경우 실행되는 함수
		/// </summary>
		protected override void OnOpenComplete() {
			base.OnOpenComplete();

			UpdateScrollUnitInfo();
		}

		#region Virtual Functions
		/// <summary>
		/// 스크롤 유틴 정보 리스트와 스크롤 유닛을 클리어하는 함수
		/// </summary>
		virtual protected void ClearAll() {
			scrollUnitInfoList.Clear();
			ClearScrollUnit();
		}

		/// <summary>
		/// 모든 스크롤 유닛을 할당 해제하는 함수
		/// </summary>
		virtual protected void ClearScrollUnit() {
			foreach(ScrollUnit unit in scrollUnitList) {
				if(unit != null) {
					Singleton<MemoryManager>.Instance.Free(unit.gameObject);
				}
			}
			scrollUnitList.Clear();
		}

		/// <summary>
		/// 스크롤 유틴 정보를 추가하는 함수
		/// </summary>
		/// <typeparam name="T">추가할 정보의 타입(ScrollUnit 클래스 상속)</typeparam>
		/// <param name="info">추가할 정보</param>
		virtual protected void AddScrollUnitInfo<T>(ScrollUnitInfo info) where T : ScrollUnit {
			// The container is resolved on first add: wrapContent first, then contentTable. With
			// neither, the info is dropped.
			if(scrollUnitContainer == null) {
				if(useWrapContent && wrapContent != null) {
					scrollUnitContainer = wrapContent.transform;
				}
				else if(contentTable != null) {
					scrollUnitContainer = contentTable.transform;
				}
				else {
					return;
				}
			}

			scrollUnitInfoList.Add(info);

			AddScrollUnitItemInfo<T>(info);
		}

		/// <summary>
		/// 스크롤에 형식별 스크롤 유틴 정보를 추가하는 함수
		/// </summary>
		/// <typeparam name="T">추가할 정보의 타입(ScrollUnit 클래스 상속)</typeparam>
		/// <param name="info">추가할 정보</param>
		private void AddScrollUnitItemInfo<T>(ScrollUnitInfo info) where T : ScrollUnit {
			int index = scrollUnitInfoList.Count - 1;
			// With WrapContent and maxScrollUnitNumber 15, entries 0 to 14 get their own unit; from
			// the 16th on only the wrap range widens. Without WrapContent every entry gets a unit.
			bool isNewScrollUnit = (index >= 0 && (index < maxScrollUnitNumber || useWrapContent == false || wrapContent == null));

			// 보여줄 갯수 만큼만 새로 Instantiate 하고 새로 생성한 정보로 세팅한다.
			if(isNewScrollUnit) {
				T scrollUnit = AddScrollUnit<T>(index);
				if(scrollUnit != null) {
					scrollUnit.gameObject.SetActive(true);
					scrollUnit.transform.parent = scrollUnitContainer;
					scrollUnit.transform.localScale = Vector3.one;
					scrollUnit.transform.localPosition = Vector3.zero;

					// 새로 생성한 리스트는 순서대로 쌓아 올린다.
					scrollUnit.transform.SetLocalPositionY(index * -1 * scrollUnitHeight);

					scrollUnit.Set(info);

					// WrapContent indices run negative downward, so the range is -index..0.
					// SetWrapMinMax returns false for the first unit.
					if(index > 0 && SetWrapMinMax(-index, 0)) {
						wrapContent.SortAlphabetically();
					}
				}
			}
			// 보여줄 갯수 이상이 생성되었을 때
			else if(SetWrapMinMax(-index, 0)) {
				// Past the unit cap, re-wrap so the recycled units pick up the widened range.
				wrapContent.WrapContent();
			}

			if(useWrapContent == false && contentTable != null) {
				contentTable.Reposition();
			}

			if(isNewScrollUnit == false || scrollView.shouldMoveVertically) {
				// Positioning is run through Invoke rather than called directly.
				Invoke("SetScrollViewPosition", 0);
			}
		}

		/// <summary>
		/// 스크롤 유닛 정보를 업데이트하는 함수
		/// </summary>
		virtual protected void UpdateScrollUnitInfo() {
			foreach(ScrollUnit unit in scrollUnitList) {
				if(unit != null) {
					unit.UpdateUnit();
				}
			}
		}

		/// <summary>
		/// 스크롤 뷰의 위치를 업데이트하는 함수
		/// </summary>
		virtual protected void SetScrollViewPosition() {
			// 스크롤 유닛 갯수가 1 이하인 경우는 스크롤 뷰 위치를 움직이지 않는다.
			if(scrollUnitInfoList.Count <= 1) {
				return;
			}

			if(scrollView != null) {
				if(setBottomPosition == false) {
					scrollView.ResetPosition();
				}
				else
				{
					// 스크롤 유닛의 갯수가 Clipping이 발생하지 않는 한계 갯수보다 작은 경우 Reset 시킨다.
					int scrollUnitCount = scrollUnitInfoList.Count;
					// A -1 result from missing parts fails this test and falls through to the
					// bottom branch.
					if(scrollUnitCount <= GetScrollUnitCountShownWithoutClipping()) {
						scrollView.ResetPosition();
					}
					else if(scrollView.panel != null) {	// Reset 시키지 않는다면 최하단으로 이동한다.
						// With 20 entries, 5 visible and itemSize 80, the height is 1200;
						// offsetting the clip by -1200 and moving the view up by 1200 shows the
						// last rows.
						float totalWrapContentHeight = GetTotalWrapContentHeight();
						Vector3 clipOffset = new Vector2(0, totalWrapContentHeight * -1);

						scrollView.panel.clipOffset = clipOffset;

						scrollView.transform.SetLocalPositionY(totalWrapContentHeight);

						scrollView.ResetBottomPosition();
					}
				}
			}
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// 새로운 스크롤 유닛 정보를 저장하는 함수
		/// </summary>
		/// <typeparam name="T">저장할 스크롤 유닛의 타입(ScrollUnit 클래스 상속)</typeparam>
		/// <param name="index">유닛이 표시될 인덱스</param>
		/// <returns>새로 생성된 스크롤 유닛 정보</returns>
		protected T AddScrollUnit<T>(int index) where T : ScrollUnit {
			GameObject go = Singleton<MemoryManager>.Instance.New(baseScrollUnit.gameObject);
			if(go != null) {
				go.name = CorgiString.Format("scrollUnit{0}", index);
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;

				go.SetActive(false);

				T script = go.GetComponent<T>();
				if(script != null) {
					scrollUnitList.Add(script);
					script.Init();
					return script;
				}
			}

			return null;
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// 스크롤 뷰 클리핑 없이 보여줄 수 있는 유닛의 갯수를 반환하는 함수
		/// </summary>
		/// <returns>스크롤 뷰 클리핑 없이 보여줄 수 있는 유닛의 갯수</returns>
		protected int GetScrollUnitCountShownWithoutClipping() {
			if(wrapContent == null || scrollView == null || scrollView.panel == null) {
				return -1;
			}
			float height = scrollView.panel.baseClipRegion.w;

			// The cast applies to height before dividing: a clip height of 400 with itemSize 80
			// gives 5.
			return (int)height / wrapContent.itemSize;
		}

		/// <summary>
		/// wrapContent 사용중일때 보여줄 전체 내용의 높이를 반환하는 함수
		/// </summary>
		/// <returns>전체 내용의 높이</returns>
		protected int GetTotalWrapContentHeight() {
			if(wrapContent == null) {
				return -1;
			}

			// With 20 entries, 5 visible and itemSize 80 this gives (20 - 5) * 80 = 1200.
			return (scrollUnitInfoList.Count - GetScrollUnitCountShownWithoutClipping()) * wrapContent.itemSize;
		}

		/// <summary>
		/// Wrap Content를 사용할 때 실제 ScrollUnit에 표시될 인덱스 설정을 하는 함수
		/// </summary>
		/// <param name="minIndex">표시될 최소의 인덱스</param>
		/// <param name="maxIndex">표시될 최대의 인덱스</param>
		/// <returns>minIndex, maxIndex가 0이 아니고 useWrapContent가 true이고 wrapContent가 null이 아니면 true 
		///			 그렇지 않으면 false</returns>
		protected bool SetWrapMinMax(int minIndex, int maxIndex) {
			// A 0..0 range means a single entry, so there is nothing to wrap.
			if(minIndex == 0 && maxIndex == 0) {
				return false;
			}

			if(useWrapContent == false || wrapContent == null) {
				return false;
			}

			wrapContent.minIndex = minIndex;
			wrapContent.maxIndex = maxIndex;

			return true;
		}

		/// <summary>
		/// Wrap Content를 사용할 때 각 스크롤 유닛을 업데이트하는 함수
		/// </summary>
		/// <param name="scrollItemGO">업데이트될 GameObject</param>
		/// <param name="wrapIndex">WrapContent를 사용할 때 이동하는 유닛의 인덱스</param>
		/// <param name="realIndex">내용에 있는 실제 유닛의 인덱스</param>
		protected void UpdateScrollUnit(GameObject scrollItemGO, int wrapIndex, int realIndex) {
			if(useWrapContent == false || wrapContent == null) {
				return;
			}

			// Given the -n..0 range, WrapContent indices are zero or negative; Abs maps them to
			// list positions.
			realIndex = Math.Abs(realIndex);

			int maxIndex = scrollUnitInfoList.Count - 1;

			if(realIndex < 0 || realIndex > maxIndex) {
				return;
			}

			ScrollUnit info = scrollItemGO.GetComponent<ScrollUnit>();

			if(info != null) {
				info.gameObject.SetActive(true);
				info.Set(scrollUnitInfoList[realIndex]);
			}
		}
		#endregion
	}
}
