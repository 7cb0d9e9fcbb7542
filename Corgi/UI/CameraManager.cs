/*
 * Turns cameras "off" by zeroing or trimming their culling masks, not by disabling them, and
 * remembers the original masks so EnableCamera can restore them. Cameras are matched by name,
 * case-insensitive and trimmed, among Unity's Camera.allCameras. The saved masks live in
 * disabledCameraList until EnableCamera restores them or Clear drops them.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Corgi.UI
{
	/// <summary>
	/// Pairs a camera with the culling mask it had before it was disabled.
	/// </summary>
	public class CameraInfo
	{
		private Camera _camera;
		private int    _cullingMask;


		public CameraInfo(Camera cam, int cullingMask)
		{
			_camera = cam;
			_cullingMask = cullingMask;
		}

		public Camera Camera
		{
			get { return _camera; }
			set { _camera = value; }
		}

		public int CullingMask
		{
			get { return _cullingMask; }
			set { _cullingMask = value; }
		}
	}
	
	/**
	 * 카메라 사용 현황 관리
	 */
	public class CameraManager : Singleton<CameraManager>
	{
		protected List<CameraInfo> disabledCameraList = new List<CameraInfo>();
		
		
		//------------------------------------------------------------------------------
		public void Clear()
		{
			ClearCameraInfo();
		}
		
		public void EnableCamera(string cameraName)
		{
			// Walks backwards so that RemoveAt does not shift entries that have not been visited
			// yet. Each saved camera with a matching name gets its mask back and is dropped from
			// the list.
			for(int i = disabledCameraList.Count-1; 0 <= i; i--)
			{
				CameraInfo camInfo = disabledCameraList[i];
                if (camInfo != null && camInfo.Camera != null && IsIdenticalName(camInfo.Camera, cameraName))
                {
					camInfo.Camera.cullingMask = camInfo.CullingMask;
					RemoveCameraInfo(i);
				}
			}
		}
		
		/// <summary>
		/// 카메라 끄기
		/// </summary>
		/// <param name='cameraName'>
		/// Camera name.
		/// </param>
		public void DisableCamera(string cameraName)
		{
			// Hides everything on the matching cameras. The mask is saved before it is set to 0.
			foreach(Camera cam in Camera.allCameras)
			{
				if(IsIdenticalName(cam, cameraName))
				{
					//현재 값을 저장해 두었다가, 활성화 시킬 때 재대입한다
					AddCameraInfo(cam);
					cam.cullingMask = 0;
				}
			}
		}

		public void DisableCamera( string cameraName , List<CorgiLayer> disableLayerList )
		{
			foreach(Camera cam in Camera.allCameras)
			{
				if(IsIdenticalName(cam, cameraName))
				{
					//현재 값을 저장해 두었다가, 활성화 시킬 때 재대입한다
					AddCameraInfo(cam);
					
					foreach( CorgiLayer layer in disableLayerList ) {
						// Turns a layer index into its bit. For example, layer 5 gives 2^5 = 32.
						int cl = (int)System.Math.Pow(2, (int)layer);
						Debug.LogWarning("DisableCamera.layerMask : " + cam.cullingMask + " / " + cl + " / " + ((cam.cullingMask & cl) == cl ).ToString() );
						// Subtracts only when the bit is set, so other bits are not disturbed by
						// removing a layer that is already off.
						if((cam.cullingMask & cl) == cl ) {
							cam.cullingMask -= cl;
						}
					}
					
				}
			}
		}
		
		
		//------------------------------------------------------------------------------
		public bool SetCameraDepth( string cameraName , float cameraDepth ) {
			// Changes the first camera that matches by name. Returns false when none is found.
			Camera cam = GetCamera(cameraName);
			if(cam != null) {
				cam.depth = cameraDepth;
				return true;
			}
			return false;
		}
		
		//------------------------------------------------------------------------------
		private bool IsIdenticalName(Camera cam, string camName)
		{
			if(cam == null || camName == null) 
				return false;

			if(cam.name.Trim().ToLower() != camName.Trim().ToLower())
			{
				return false;
			}
			return true;
		}
		
		private void AddCameraInfo( Camera cam )
		{
			if(cam == null) return;
			// Keeps only the first saved mask per name. Disabling twice therefore does not
			// overwrite the original with the already-reduced mask.
			if(HaveCameraInfo(cam.name)) return;

			CameraInfo camInfo = new CameraInfo(cam, cam.cullingMask);
			disabledCameraList.Add( camInfo );
		}
		
		private void RemoveCameraInfo(int index)
		{
			if(index < 0 || disabledCameraList.Count <= index) 
				return;
			
			disabledCameraList.RemoveAt(index);
		}
		
		private bool HaveCameraInfo(string camName)
		{
			foreach(CameraInfo camInfo in disabledCameraList)
			{
				if(camInfo != null && IsIdenticalName(camInfo.Camera, camName))
					return true;
			}
			return false;
		}
		
		//----------------------------------------------------------------------------------------------
		// 카메라 가져오기.
		//----------------------------------------------------------------------------------------------
		private Camera GetCamera( string camName ) {
			foreach(Camera cam in Camera.allCameras)
			{
				if(IsIdenticalName(cam, camName))
				{
					return cam;
				}
			}
			return null;
		}
		
		private void ClearCameraInfo()
		{
			disabledCameraList.Clear();
		}
	}
}
