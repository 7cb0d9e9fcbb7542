/*
 * Shows or hides the three optional damage sprites as one group, starting hidden from Awake and
 * skipping any sprite left unassigned in the inspector.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterDamageSprite : MonoBehaviour {
		#region 인스펙터에 연결되는 멤버들
		[SerializeField] private UISprite _basicSprite;
		[SerializeField] private UISprite _bloodSprite;
		[SerializeField] private UISprite _gradientSprite;
		#endregion

		#region override 메서드
		private void Awake() {
			SetVisible(false);
		}

		protected void OnDestroy() { }
		#endregion

		/// <summary>
		/// Switches each sprite's GameObject rather than the UISprite component, so anything
		/// parented under a sprite appears and disappears with it.
		/// </summary>
		public void SetVisible(bool visible) {
			if(_basicSprite != null) {
				_basicSprite.gameObject.SetActive(visible);
			}

			if(_bloodSprite != null) {
				_bloodSprite.gameObject.SetActive(visible);
			}

			if(_gradientSprite != null) {
				_gradientSprite.gameObject.SetActive(visible);
			}
		}

		void Test() {
			SetVisible(true);
		}
	}
}
