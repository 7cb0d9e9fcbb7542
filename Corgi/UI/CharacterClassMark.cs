/*
 * Shows a character's class emblem on this object's UISprite and fades it in. SetClassMark looks
 * up the model info, loads the emblem from the class-mark atlas, and places it at a fixed base
 * position plus the model's offset. It then tweens alpha from 0 to 1 over half a second.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI  {
	public class CharacterClassMark : MonoBehaviour {
		UISprite classMarkBG = null;
		Vector3 originPos = new Vector3(0f, 0f, 10f);

		void Awake() {
			classMarkBG = gameObject.GetComponent<UISprite>();
		}
		public void SetClassMark(long charCode, float size = 4f) {
			if (classMarkBG == null) {
				return;
			}
			var modelInfo = CorgiLogicHelper.GetCharacterModelInfo(charCode);
			if (modelInfo == null) {
				return;
			}
			string classMarkImage = modelInfo.classMark;
			Vector3 classMarkOffset = CorgiTools.ConvertToVector(modelInfo.classMarkOffset);
			var isSetSprite = Singleton<UIAtlasManager>.Instance.SetUISprite(classMarkBG, CorgiConst.UI_CLASS_MARK, classMarkImage, true, size);
			if (isSetSprite) {
				classMarkBG.transform.localPosition = originPos + classMarkOffset;
				classMarkBG.alpha = 0f;
				// Cancelling first stops an earlier fade from still writing alpha when the mark is
				// set again quickly.
				LeanTween.cancel(classMarkBG.gameObject);
				LeanTween.value(classMarkBG.gameObject, FadeInClassMark, 0f, 1f, 0.5f);
			}
		}
		void FadeInClassMark(float alpha) {
			if (classMarkBG != null) {
				classMarkBG.alpha = alpha;
			}
		}
	}	
}
