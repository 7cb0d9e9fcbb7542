/*
 * Moves this object across world maps in step with a scroll guide. Each frame, SetPosition takes
 * the guide's x times 100 and maps it to a position by interpolating between paired entries of
 * scrollGuidePosX and worldmapPosition. InitWorldmapPosition sets the scroll view's drag amount
 * for the active map. SetFixPosition snaps the guide itself to a map's stored x.
 */
using UnityEngine;
using Corgi.UI;

namespace Corgi
{
	public class WorldmapScroller : MonoBehaviour {
	
		public Transform					scrollGuide;			// 스크롤 기준점
		public Vector3[]					worldmapPosition;		// 각 월드맵별 이동 좌표
		public float[]						scrollGuidePosX;		// 스크롤 기준점의 x 좌표
	
		public void InitWorldmapPosition() {
			// Map codes start at 1, so this is a zero-based map index. The first map, index 0,
			// leaves the scroll untouched.
			long iWorldmapCode = GamePhaseManager.Instance.ActiveMapCode - 1;
			int dataLength = System.Math.Min(worldmapPosition.Length, scrollGuidePosX.Length);
			
			
			// map이 1개이거나 scroll이 없을 때는 이동하지 않음.
			if( iWorldmapCode < dataLength &&  iWorldmapCode != 0 && scrollGuide != null) {
				UIScrollView uiScrollView = scrollGuide.GetComponent<UIScrollView>();
				if( uiScrollView != null ) {
					Vector3 movedScrollGuidePos	= new Vector3(scrollGuidePosX[iWorldmapCode] * 1440f / 225f, scrollGuide.position.y, scrollGuide.position.z);
					// The drag amount is the index over the last index, so with four maps, map
					// index 2 gives 2/3.
					uiScrollView.SetDragAmount((float)iWorldmapCode/(float)(dataLength-1) , 0f, false);
					
					SetPosition();
				}
			}
	
		}
		
	
		void Update() {
			SetPosition();
		}
	
		private void SetPosition() {
			if(scrollGuide != null) {
				// Only indices present in both arrays are used.
				int iScrollGuidePosX = System.Math.Min(worldmapPosition.Length,scrollGuidePosX.Length);
				if(iScrollGuidePosX <= 0 ) {
					return;
				}
				
				Vector3 newPos 		= this.transform.localPosition;
				float cameraPosX 	= scrollGuide.position.x * 100;
				// The guide values are read as decreasing. A value at or right of the first entry
				// clamps to the first position, and a value left of the last entry clamps to the
				// last.
				if(cameraPosX >= scrollGuidePosX[0]) {
					newPos.x 		= worldmapPosition[0].x;
					newPos.y 		= worldmapPosition[0].y;
					newPos.z 		= worldmapPosition[0].z;
					this.transform.localPosition = newPos;
				} else if(cameraPosX < scrollGuidePosX[iScrollGuidePosX - 1]) {
					newPos.x 		= worldmapPosition[iScrollGuidePosX - 1].x;
					newPos.y 		= worldmapPosition[iScrollGuidePosX - 1].y;
					newPos.z 		= worldmapPosition[iScrollGuidePosX - 1].z;
					this.transform.localPosition = newPos;
				} else {
					// Finds the first entry at or below the guide value and interpolates from the
					// previous entry. With entries 0 and -100 mapped to x 0 and 50, a value of -40
					// gives 50 - (-60 * 50 / -100) = 20.
					for(int i = 1; i < iScrollGuidePosX; i++) {
						if(cameraPosX >= scrollGuidePosX[i]) {
							newPos.x 		= worldmapPosition[i].x - (scrollGuidePosX[i] - cameraPosX) * (worldmapPosition[i].x - worldmapPosition[i-1].x) / (scrollGuidePosX[i] - scrollGuidePosX[i-1]);
							newPos.y 		= worldmapPosition[i].y - (scrollGuidePosX[i] - cameraPosX) * (worldmapPosition[i].y - worldmapPosition[i-1].y) / (scrollGuidePosX[i] - scrollGuidePosX[i-1]);
							newPos.z 		= worldmapPosition[i].z - (scrollGuidePosX[i] - cameraPosX) * (worldmapPosition[i].z - worldmapPosition[i-1].z) / (scrollGuidePosX[i] - scrollGuidePosX[i-1]);
							this.transform.localPosition    = newPos;
							break;
						}
					}
				}
			} 
		}

		public void SetFixPosition(long worldmapCode) {
			// Only codes from 1 to worldmapPosition.Length are accepted. Any other code returns
			// without moving.
			if (worldmapCode > worldmapPosition.Length || worldmapCode <= 0) {
				return;
			}
			try {
				// Dividing by 100 undoes the scaling in SetPosition, and clipOffset is set to the
				// negated local x. Any exception, such as a missing UIPanel or a too-short
				// scrollGuidePosX, is only logged.
				float newPos 	= scrollGuidePosX[worldmapCode - 1] * 0.01f;
				scrollGuide.position = new Vector3(newPos, 0, 0);
				scrollGuide.GetComponent<UIPanel>().clipOffset = new Vector2(-scrollGuide.localPosition.x, 0);
			} catch {
				Debug.LogError("SetFixPosition");
			}
		}
		
	}

}
