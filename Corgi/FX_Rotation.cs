using UnityEngine;

public class FX_Rotation : MonoBehaviour
{
    /// <summary>
    /// 旋转X轴
    /// </summary>
    public bool rotateX = false;
    /// <summary>
    /// 旋转Y轴
    /// </summary>
	public bool rotateY = false;
    /// <summary>
    /// 旋转Z轴
    /// </summary>
	public bool rotateZ = false;
    /// <summary>
    /// 速度X轴
    /// </summary>
	public float speedX;
    /// <summary>
    /// 速度Y轴
    /// </summary>
	public float speedY;
    /// <summary>
    /// 速度Z轴
    /// </summary>
	public float speedZ;
	
	// Update is called once per frame
	void Update ()
	{
		// Speeds are degrees per second in local space. X turns about Vector3.left, so a positive
		// speedX turns about the negative X axis.
		if (rotateX)
		{
			transform.Rotate(Vector3.left * speedX * Time.deltaTime);
		}
		
		if (rotateY)
		{
			transform.Rotate(Vector3.up * speedY * Time.deltaTime);
		}
		
		if (rotateZ)
		{
			transform.Rotate(Vector3.forward * speedZ * Time.deltaTime);
		}
	}
}
