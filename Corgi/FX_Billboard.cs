/*
 * Turns this object every frame to face the main camera, optionally only around the vertical axis.
 */
using UnityEngine;

public class FX_Billboard : MonoBehaviour
{

    public bool FixedY = false;

    // Update is called once per frame
    void Update()
    {
        if (FixedY == true)
        {
            var tV = Camera.main.transform.position - transform.position;
            // The look target becomes the camera's x and z at this object's height.
            tV.x = tV.z = 0.0f; 

            transform.LookAt(Camera.main.transform.position - tV);
        }
        else
        {
            transform.LookAt(Camera.main.transform.position);
        }

    }
}
