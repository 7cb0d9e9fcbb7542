/*
 * Drags the object with the mouse so it follows the cursor. The object keeps the screen depth it
 * had when clicked.
 */
using UnityEngine;
using System.Collections;

public class DragGameObject : MonoBehaviour 
{
    /// <summary>
    /// Runs as a coroutine started by the click. The offset keeps the grabbed point under the
    /// cursor, not the object's pivot.
    /// </summary>
    IEnumerator OnMouseDown()
    {
        //转换为屏幕坐标

        Vector3 scrSpace = UnityEngine.Camera.main.WorldToScreenPoint(transform.position);

        //偏移量
        
        Vector3 offset = transform.position -UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3( Input.mousePosition.x, Input.mousePosition.y, scrSpace.z ));
        
        while ( Input.GetMouseButton( 0 ) )
        {
            //获取屏幕下坐标,一定要有Z上的坐标,是屏幕坐标转世界坐标三个参数都得要啦

            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x,Input.mousePosition.y, scrSpace.z);
            
            //转化为世界坐标并且考虑偏移量

            Vector3 curPosition = UnityEngine.Camera.main.ScreenToWorldPoint(curScreenSpace)+offset;
            
            //(拖动)改变世界坐标中对象的位置

            transform.position = curPosition;
            
            // Waits one frame per step and ends when the left button is released.
            yield return 0;
        }
    }
}
