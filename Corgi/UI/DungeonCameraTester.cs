/*
 * Test helper that moves this component's own GameObject like a camera container.
 * StageChangeCameraTest uses the object as the container and starts a coroutine that only waits
 * one frame. StageFadeOut and StageFadeIn slide the container out to x = 25 or in from x = -25
 * over one second with cubic easing, yielding until the tween ends.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class DungeonCameraTester : MonoBehaviour {
		GameObject dynamicCameraTopContainer = null;
		public void EnterDungeonCameraTest()
        {

        }
		public void StageChangeCameraTest() {
			dynamicCameraTopContainer = this.gameObject;
			if (dynamicCameraTopContainer == null) {
				return;
			}

			StartCoroutine(StageChangeCameraTestCoroutine());
		}

		IEnumerator StageChangeCameraTestCoroutine() {
            yield return 0;
		}

		IEnumerator StageFadeOut() {
			if (dynamicCameraTopContainer == null) {
				yield break;
			}
			LeanTween.cancel(dynamicCameraTopContainer);
			LeanTween.moveLocal(dynamicCameraTopContainer, new Vector3(25f, 0f, 0f), 1f).setEase(LeanTweenType.easeInCubic);
			while (LeanTween.isTweening(dynamicCameraTopContainer)) {
				yield return 0;
			}
		}

		IEnumerator StageFadeIn() {
			if (dynamicCameraTopContainer == null) {
				yield break;
			}			
			LeanTween.cancel(dynamicCameraTopContainer);
			// Position and rotation are reset before the object is placed at x = -25, so the slide
			// starts from a known pose wherever a fade-out left it.
			dynamicCameraTopContainer.transform.localPosition = Vector3.zero;
			dynamicCameraTopContainer.transform.rotation = Quaternion.identity;
			dynamicCameraTopContainer.transform.SetLocalPositionX(-25f);
			LeanTween.moveLocalX(dynamicCameraTopContainer, 0f, 1f).setEase(LeanTweenType.easeOutCubic);
			while (LeanTween.isTweening(dynamicCameraTopContainer)) {
				yield return 0;
			}
		}
	}
}
