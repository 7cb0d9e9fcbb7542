using UnityEngine;

/// <summary>
/// 이동 오브젝트에 따라 UI Text를 업데이트함.
/// </summary>
public class FollowText : MonoBehaviour {

    /// <summary>
    /// 추격할 오브젝트
    /// </summary>
    public GameObject target;

    /// <summary>
    /// The target's viewport position on its own camera is mapped into the camera of this object's
    /// layer. target must be set.
    /// </summary>
    void Update()
    {
        // 추축할 대상이 배치된 카메라
        Camera cam_ngui = NGUITools.FindCameraForLayer(target.layer); 
        // NGUI의 UI Text가 배치된 카메라
        Camera cam_targer = NGUITools.FindCameraForLayer(gameObject.layer);

        // 추격할 대상을 고정시킬 위치를 UI에서 찾아냄
        Vector3 video_texture = cam_targer.ViewportToWorldPoint(
                                                cam_ngui.WorldToViewportPoint(
                                                    target.transform.position)
        );

        // z 좌표를 0으로 만들어 화면에 보이게 함.
        video_texture.z = 0.0f; 

        transform.position = video_texture;
    }
}
