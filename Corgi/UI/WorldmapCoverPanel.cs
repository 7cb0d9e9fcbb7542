/*
 * Dims the world map with a cover sprite. ShowWorldmapCover fades its alpha from 0 to 0.5 over one
 * second, or from 0.5 back to 0 over half a second, and Start fades it out. The special dungeon
 * button forwards to the world map scene manager when one exists.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI {
	public class WorldmapCoverPanel : UIWidgetRegister {

		public UISprite                    spriteCover;
		public UIButton                   specialDungeonButton;
        public UIButton raidButton;

		protected override void Awake() {
			CorgiWidgetType	= UIWidgetType.WorldmapCover;
			base.Awake();
		}

		void Start() {
			ShowWorldmapCover (false);
		}


		public void ShowWorldmapCover(bool isShow) {
			// Running tweens are cancelled first, so an earlier fade cannot keep driving the alpha
			// against the new one.
			LeanTween.cancel (spriteCover.gameObject);
			LeanTween.cancel (gameObject);
			if (isShow) {
				LeanTween.value(gameObject, SetAlpha, 0 , 0.5f, 1f);
			} else {
				LeanTween.value(gameObject, SetAlpha, 0.5f , 0, 0.5f);
			}
		}

		void SetAlpha(float alpha) {
			if (spriteCover != null) {
				spriteCover.alpha = alpha;
			}
		}


		public void OnClickSpecialDungeonButton() {
			NewWorldmapSceneManager worldSceneManager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
			if (worldSceneManager != null) {
				worldSceneManager.OnClickSpecialDungeonButton();
			}
		}
	}
}
