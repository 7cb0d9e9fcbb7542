/*
 * Keeps a pool of character model anchors under this widget and decides whether the Main and
 * Friend model cameras render and where the models sit. The decision uses the current game phase
 * and a set of open-dialog flags. Awake creates one anchor per camera entry, each 50 units further
 * along X, and registers OnBeginPhase with the phase manager. SetModel binds a named model to a
 * camera, reusing the anchor that already holds that model or else taking the first anchor with no
 * camera. Every flag setter, phase change and CheckFriendDialogOpen call runs
 * SetCharacterModelEnableAndPosition, which recomputes visibility, position index and camera
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class CharacterModelSet : UIWidgetRegister
	{
		/// <summary>
		/// Horizontal spacing between anchors made by AddModelAnchor: anchor n starts at local X =
		/// n * 50, so the anchor with index 2 sits at 100.
		/// </summary>
		protected const int POS_GAP_X = 50;

		[SerializeField]
        protected CharacterCameraInfo[] characterModelCameras;

        [SerializeField]
		protected CharacterModelAnchor _characterModelAnchorPrefab = null;

		/// <summary>
		/// Anchors are kept in creation order, and every search below returns the first match, so
		/// earlier anchors win.
		/// </summary>
		protected List<CharacterModelAnchor> _characterModelAnchorList = new List<CharacterModelAnchor>();

		/// <summary>
		/// Position slot passed to every anchor's SetAnchorLocalPosition, set to 0, 1, 2 or 3 by
		/// SetModelPositionIndex.
		/// </summary>
		protected int _modelPositionIndex = 0;

		protected bool _isEnabled = true;
		/// <summary>
		/// Starts true so Release returns early before Awake has run; Awake clears it and Release
		/// sets it again, so a second Release call also returns early.
		/// </summary>
		protected bool _isDestroyed = true;

		// dialog states for character model set
		protected bool _isGNBFullScreenDialogOpen = false;
		protected bool _isCharacterInventoryOpen = false;
		protected bool _isCharacterEquipDialogOpen = false;
		protected bool _isCharacterSkillBookOpen = false;
		protected bool _isCharacterShopPageOpen = false;
		protected bool _isCharacterInfoOpen = false;
		protected bool _isCharacterPromotionScene = false;
		protected bool _isSkinShop = false;

		public int CameraInfoCount
		{
			get
			{
				// Zero when no camera array is assigned, in which case Awake creates no anchors.
				return characterModelCameras == null ? 0 : characterModelCameras.Length;
			}
		}

		// dialog state properties for character model set
		public bool IsGNBFullScreenDialogOpen
		{
			// These setters are write-only, and each assignment re-runs the visibility decision at
			// once, so setting several flags in a row recomputes once per flag.
			set
			{
				_isGNBFullScreenDialogOpen = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsCharacterInventoryOpen
		{
			set
			{
				_isCharacterInventoryOpen = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsCharacterEquipDialogOpen
		{
			set
			{
				_isCharacterEquipDialogOpen = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsCharacterSkillBookOpen
		{
			set
			{
				_isCharacterSkillBookOpen = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsCharacterShopPageOpen
		{
			set
			{
				_isCharacterShopPageOpen = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsCharacterInfoOpen
		{
			set
			{
				_isCharacterInfoOpen = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsCharacterPromotionScene
		{
			set
			{
				_isCharacterPromotionScene = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		public bool IsSkinShop
		{
			set
			{
				_isSkinShop = value;
				SetCharacterModelEnableAndPosition();
			}
		}

		#region Unity          

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.CharacterModelSet;
			base.Awake();
			_isDestroyed = false;

			// Each phase change re-runs the visibility decision through OnBeginPhase; Release
			// removes this handler again.
			Singleton<GamePhaseManager>.Instance.SetBeginPhaseHandler(OnBeginPhase);

			// One anchor per camera entry, so each camera can hold a different model on its own
			// anchor.
			for (int i = 0; i < CameraInfoCount; i++)
			{
				AddModelAnchor();
			}
		}

		private void OnDestroy()
		{
			Release();
		}

		#endregion

		/// <summary>
		/// Unhooks the phase handler and the widget registration, detaches each anchor's model and
		/// empties the list; OnDestroy calls this too, and the _isDestroyed guard makes the work
		/// happen once.
		/// </summary>
		public void Release()
		{
			if (_isDestroyed)
			{
				return;
			}
			_isDestroyed = true;

			Singleton<GamePhaseManager>.Instance.DeleteBeginPhaseHandler(OnBeginPhase);
			Singleton<GamePhaseManager>.Instance.UnregisterWidget(this);

			for (int i = 0; i < _characterModelAnchorList.Count; ++i)
			{
				CharacterModelAnchor charModelAnchor = _characterModelAnchorList[i];
				if (charModelAnchor != null)
				{
					charModelAnchor.DetachCharacterModel();
				}
			}

			_characterModelAnchorList.Clear();
		}

		/// <summary>
		/// An unknown camera type does nothing. The model is readied as EVOLUTION_CAM during the
		/// Loading phase and as INVENTORY otherwise.
		/// </summary>
		public void SetModel(CharacterModelCameraType cameraType, string modelName)
		{
			CharacterCameraInfo cameraInfo = GetCameraInfo(cameraType);
			if (cameraInfo != null)
			{
				// Because the camera is detached from all anchors first, it ends up on at most one
				// anchor, and a null or empty name simply leaves it detached.
				DetachCamera(cameraType);

				if (!String.IsNullOrEmpty(modelName))
				{
					CharacterModelType charModelType = Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Loading ? CharacterModelType.EVOLUTION_CAM : CharacterModelType.INVENTORY;
					Singleton<CharacterModelLoadManager>.Instance.ReadifyCharacterModel(charModelType, modelName);

					// Reusing the anchor that already holds this model lets two cameras share it
					// on a single anchor.
					CharacterModelAnchor charModelAnchor = GetCharacterModelAnchor(modelName);
					if (charModelAnchor == null)
					{
						// Otherwise the first anchor with no camera attached is used; if every
						// anchor has one, this stays null and the steps below are skipped.
						charModelAnchor = GetAvailableCharacterModelAnchor();

						if (charModelAnchor != null)
						{
							charModelAnchor.AttachCharacterModel(modelName);
						}
					}

					if (charModelAnchor != null)
					{
						charModelAnchor.AttachCamera(cameraInfo.CameraType, cameraInfo.Camera);
						charModelAnchor.SetParts();

						// The index is recomputed before positioning so the anchor uses the slot
						// for the current phase and dialogs.
						SetModelPositionIndex();

						// Enabled regardless of the visibility rules; the next
						// SetCharacterModelEnableAndPosition call may switch it off again.
						EnableCamera(cameraType, true);

						SetCharacterModelPosition(charModelAnchor);
					}
				}
			}
		}

		/// <summary>
		/// Returns null without adding anything when the prefab is missing or its instance has no
		/// CharacterModelAnchor component.
		/// </summary>
		private CharacterModelAnchor AddModelAnchor()
		{
			if (_characterModelAnchorPrefab == null || _characterModelAnchorList == null)
			{
				return null;
			}

			int index = _characterModelAnchorList.Count;
			GameObject anchorObj = Instantiate(_characterModelAnchorPrefab.gameObject) as GameObject;

			if (anchorObj != null)
			{
				anchorObj.name = "charModelAnchor" + index;
				anchorObj.SetActive(true);
				anchorObj.transform.parent = transform;
				// Position is zeroed before X is set, so anchors differ only along X: index 1 at
				// 50, index 2 at 100.
				anchorObj.transform.localPosition = Vector3.zero;

				anchorObj.transform.SetLocalPositionX(index * CharacterModelSet.POS_GAP_X);

				CharacterModelAnchor charModelAnchor = anchorObj.GetComponent<CharacterModelAnchor>();
				if (charModelAnchor != null)
				{
					_characterModelAnchorList.Add(charModelAnchor);

					return charModelAnchor;
				}
			}

			return null;
		}

		/// <summary>
		/// Friend dialogs and the skin shop force the models on in any phase. INIT, TITLE, LOADING
		/// and the heroes screen leave them on. In LOBBY only the full-screen dialog hides them. In
		/// the inventory and info phases any of five dialogs hides them, except in the promotion
		/// scene. In SHOP they show only on the character shop page with no info or full-screen
		/// dialog open. Any other phase turns them off.
		/// </summary>
		private void SetCharacterModelEnableAndPosition()
		{
			bool isEnabled = true;

			if (IsFriendDialogOpen() == false && _isSkinShop == false)
			{
				bool isDialogOpen = false;

				switch (Singleton<GamePhaseManager>.Instance.GamePhase)
				{
					case EGamePhase.Unknown:
					case EGamePhase.Login:
					case EGamePhase.Loading:
					case EGamePhase.Character:
						break;
					case EGamePhase.MainMenu:
						isDialogOpen = _isGNBFullScreenDialogOpen;
						isEnabled = !isDialogOpen;
						break;
					case EGamePhase.Equipment:
					case EGamePhase.CharacterInfo:
						if (_isCharacterPromotionScene == false)
						{
							isDialogOpen = _isGNBFullScreenDialogOpen || _isCharacterInventoryOpen || _isCharacterEquipDialogOpen || _isCharacterSkillBookOpen || _isCharacterInfoOpen;
							isEnabled = !isDialogOpen;
						}
						break;
					case EGamePhase.Shop:
						if (_isCharacterShopPageOpen == false)
						{
							isEnabled = false;
						}
						else
						{
							isDialogOpen = _isCharacterInfoOpen || _isGNBFullScreenDialogOpen;
							isEnabled = !isDialogOpen;
						}
						break;
					default:
						isEnabled = false;
						break;
				}
			}

			_isEnabled = isEnabled;

			// When visible, every anchor is repositioned and exactly one camera is enabled: Friend
			// while a friend dialog is open, Main otherwise. When hidden, both are off.
			if (isEnabled)
			{
				SetModelPositionIndex();
				SetAllCharacterModelPosition();

				if (IsFriendDialogOpen())
				{
					EnableCamera(CharacterModelCameraType.Main, false);
					EnableCamera(CharacterModelCameraType.Friend, true);
				}
				else
				{
					EnableCamera(CharacterModelCameraType.Main, true);
					EnableCamera(CharacterModelCameraType.Friend, false);
				}
			}
			else
			{
				EnableCamera(CharacterModelCameraType.Main, false);
				EnableCamera(CharacterModelCameraType.Friend, false);
			}
		}

		private CharacterCameraInfo GetCameraInfo(CharacterModelCameraType cameraType)
		{
			// Linear search returning the first entry of the given type, or null, which makes
			// EnableCamera a no-op and IsCameraEnable false for that type.
			for (int i = 0; i < characterModelCameras.Length; ++i)
			{
				CharacterCameraInfo charModelCamera = characterModelCameras[i];
				if (charModelCamera != null && charModelCamera.CameraType == cameraType)
				{
					return charModelCamera;
				}
			}
			return null;
		}

		public bool IsCameraEnable(CharacterModelCameraType cameraType)
		{
			CharacterCameraInfo cameraInfo = GetCameraInfo(cameraType);
			return cameraInfo != null && cameraInfo.IsCameraEnabled;
		}

		public void EnableAllCamera(bool enable)
		{
			// Sets every non-null entry directly, without going through the visibility rules.
			for (int i = 0; i < characterModelCameras.Length; ++i)
			{
				CharacterCameraInfo charModelCamera = characterModelCameras[i];
				if (charModelCamera != null)
				{
					charModelCamera.IsCameraEnabled = enable;
				}
			}
		}

		public void EnableCamera(CharacterModelCameraType cameraType, bool enable)
		{
			CharacterCameraInfo cameraInfo = GetCameraInfo(cameraType);
			if (cameraInfo != null)
			{
				cameraInfo.IsCameraEnabled = enable;
			}
		}

		private void DetachCamera(CharacterModelCameraType cameraType)
		{
			for (int i = 0; i < _characterModelAnchorList.Count; ++i)
			{
				CharacterModelAnchor charModelAnchor = _characterModelAnchorList[i];
				if (charModelAnchor != null)
				{
					charModelAnchor.DetachCamera(cameraType);
				}
			}
		}

		/// <summary>
		/// Free means no camera attached; the check ignores whether a model is still attached.
		/// </summary>
		public CharacterModelAnchor GetAvailableCharacterModelAnchor()
		{
			for (int i = 0; i < _characterModelAnchorList.Count; ++i)
			{
				CharacterModelAnchor charModelAnchor = _characterModelAnchorList[i];
				if (charModelAnchor != null && charModelAnchor.IsAnyCameraAttached() == false)
				{
					return charModelAnchor;
				}
			}
			return null;
		}

		public CharacterModelAnchor GetCharacterModelAnchor(CharacterModelCameraType cameraType)
		{
			// After SetModel, at most one anchor holds a given camera, so the first match is the
			// only one.
			for (int i = 0; i < _characterModelAnchorList.Count; ++i)
			{
				CharacterModelAnchor charModelAnchor = _characterModelAnchorList[i];
				if (charModelAnchor != null && charModelAnchor.IsCameraAttached(cameraType))
				{
					return charModelAnchor;
				}
			}
			return null;
		}

		public CharacterModelAnchor GetCharacterModelAnchor(string modelName)
		{
			for (int i = 0; i < _characterModelAnchorList.Count; ++i)
			{
				CharacterModelAnchor charModelAnchor = _characterModelAnchorList[i];
				if (charModelAnchor != null && charModelAnchor.IsCharacterModelAttached(modelName))
				{
					return charModelAnchor;
				}
			}
			return null;
		}

		private void SetAllCharacterModelPosition()
		{
			for (int i = 0; i < _characterModelAnchorList.Count; ++i)
			{
				SetCharacterModelPosition(_characterModelAnchorList[i]);
			}
		}

		private void SetCharacterModelPosition(CharacterModelAnchor charAnchor)
		{
			if (charAnchor != null)
			{
				charAnchor.SetAnchorLocalPosition(_modelPositionIndex);
				// Shadows are hidden in the promotion scene and shown otherwise.
				charAnchor.SetShadowVisible(!_isCharacterPromotionScene);
			}
		}

		private void SetModelPositionIndex()
		{
			// Checked in priority order: Loading gives 3, an open friend dialog 0, promotion scene
			// or skin shop 2, then Equipment or Shop 1 and any other phase 0. For example, the
			// skin shop during the Shop phase yields 2, because that check comes before the phase
			// switch.
			if (Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Loading)
			{
				_modelPositionIndex = 3;
			}
			else if (IsFriendDialogOpen())
			{
				_modelPositionIndex = 0;
			}
			else if (_isCharacterPromotionScene || _isSkinShop)
			{
				_modelPositionIndex = 2;
			}
			else
			{
				switch (Singleton<GamePhaseManager>.Instance.GamePhase)
				{
					case EGamePhase.Equipment:
					case EGamePhase.Shop:
						_modelPositionIndex = 1;
						break;
					case EGamePhase.MainMenu:
					default:
						_modelPositionIndex = 0;
						break;
				}
			}
		}

		private bool IsFriendDialogOpen()
		{
			// True if either friend dialog returned by the phase manager exists and is open.
			FriendInfoDialog friendInfoDialog = Singleton<GamePhaseManager>.Instance.GetFriendInfoDialog();

			bool isFriendInfoOpen = friendInfoDialog != null && friendInfoDialog.IsOpen;

			FriendHomeDialog friendHomeDialog = Singleton<GamePhaseManager>.Instance.GetFriendHomeDialog();

			bool isFriendHomeOpen = friendHomeDialog != null && friendHomeDialog.IsOpen;

			return isFriendInfoOpen || isFriendHomeOpen;
		}

		/// <summary>
		/// Friend dialog state is polled rather than stored in a flag, so a change is picked up
		/// only when this or another trigger re-runs the decision.
		/// </summary>
		public void CheckFriendDialogOpen()
		{
			SetCharacterModelEnableAndPosition();
		}

		#region EventHandlers

		protected void OnBeginPhase()
		{
			SetCharacterModelEnableAndPosition();
		}

		#endregion
	}
}
