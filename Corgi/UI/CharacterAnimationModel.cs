/*
 * Shows one character model at a time. Each serialized pair ties a name to a PrefabLoader, and
 * setting ModelName activates only the loader whose name equals it and deactivates the rest. Start
 * subscribes to every loader's load-complete event, whose handler only logs a warning. If no name
 * has been set by then, Start deactivates every loader.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class CharacterAnimationModel : MonoBehaviour
    {
        public CharacterModelPair[]     CharacterModelPairs;
		public Camera                   modelCamera = null;

		// 캐릭터 id로 본 모델을 찾아서 설정하기 위한 변수.
		public string ModelName {
			get {
				return _mainModel;
			}

			set {
				_mainModel = value;
				SetCharacterModel (_mainModel);
			}
		}


		public CharacterAnimationModel() {
		}
		
		void Start() {
			
			foreach (var charModel in CharacterModelPairs) {
				if( charModel != null &&  charModel.charPrefabLoader != null ) {
					charModel.charPrefabLoader.OnLoadCompleteCallback += this.OnSetCharacterModelComplete;
				}
			}
			
			if(_mainModel == null) {
				SetCharacterModel(null);
			}
		}
		
		private void SetCharacterModel(string mainModel) {
			foreach(var charModel in CharacterModelPairs) {
				if( charModel != null &&  charModel.charPrefabLoader != null ) {
					// The match is exact string equality, so a null name, or one that matches no
					// pair, hides all models.
					charModel.charPrefabLoader.gameObject.SetActive(charModel.modelName == mainModel);
				}
			}
		}
		
		public void OnSetCharacterModelComplete(PrefabLoader prefabLoader) {
			Debug.LogWarning("OnLoadCompleteHandler");
		}


		[System.Serializable]
		public class CharacterModelPair
		{
			[SerializeField]
			public string				modelName;
			[SerializeField]
			public PrefabLoader      charPrefabLoader;
		}
		
		private string _mainModel = null;

	}

}
