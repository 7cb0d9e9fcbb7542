/*
 * Holds the listed transforms frozen for a delay after each enable, then lets physics drop them.
 * On every enable, InitTransformList stores each transform's local pose the first time it sees it
 * and restores that pose on later enables. It also makes the Rigidbody kinematic without gravity
 * and disables the Collider. SetEnable, invoked enableTimer seconds later, turns gravity and
 * collisions back on. The two dictionaries share keys and persist across enable cycles, so a
 * re-enabled object replays from its first-recorded pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class FX_CollisionGravity : MonoBehaviour
{
    [SerializeField]
    private float enableTimer;
    [SerializeField]
    private List<Transform> transformList = new List<Transform>();

    private Dictionary<Transform, Vector3> transformPositionDict = new Dictionary<Transform, Vector3>();
    private Dictionary<Transform, Quaternion> transformRotationDict = new Dictionary<Transform, Quaternion>();

    private void OnEnable()
    {
        // InitTransformList returns false only when the list is null, and then no SetEnable is
        // scheduled.
        if (InitTransformList() == true)
        {
            // Cancelling first keeps a rapid disable/enable from queuing two SetEnable calls.
            CancelInvoke("SetEnable");
            Invoke("SetEnable", enableTimer);
        }
    }

    void OnDestroy()
    {
        if (transformPositionDict != null)
        {
            transformPositionDict.Clear();
        }

        if (transformRotationDict != null)
        {
            transformRotationDict.Clear();
        }
    }

    void SetEnable()
    {
        Debug.LogWarning("SetEnable");

        if (transformList == null)
        {
            return;
        }

        for (int i = 0, max = transformList.Count; i < max; i++)
        {
            Transform trans = transformList[i];

            if (trans != null)
            {
                if (trans.GetComponent<Rigidbody>() != null)
                {
                    // Turning off isKinematic hands the body to physics, so it falls from the
                    // restored pose.
                    trans.GetComponent<Rigidbody>().useGravity = true;
                    trans.GetComponent<Rigidbody>().isKinematic = false;
                }

                if (trans.GetComponent<Collider>() != null)
                {
                    trans.GetComponent<Collider>().enabled = true;
                }
            }
        }
    }

    bool InitTransformList()
    {
        Debug.LogWarning("InitTransformList");

        if (transformList == null)
        {
            return false;
        }

        for (int i = 0, max = transformList.Count; i < max; i++)
        {
            Transform trans = transformList[i];

            if (trans != null)
            {
                // Both dictionaries are filled together, so checking one key covers the other.
                // Later passes restore the stored pose, undoing where physics moved the object.
                if (!transformPositionDict.ContainsKey(trans))
                {
                    transformPositionDict.Add(trans, trans.localPosition);
                    transformRotationDict.Add(trans, trans.localRotation);
                }
                else
                {
                    trans.localPosition = transformPositionDict[trans];
                    trans.localRotation = transformRotationDict[trans];
                }

                if (trans.GetComponent<Rigidbody>() != null)
                {
                    trans.GetComponent<Rigidbody>().useGravity = false;
                    trans.GetComponent<Rigidbody>().isKinematic = true;
                }

                if (trans.GetComponent<Collider>() != null)
                {
                    trans.GetComponent<Collider>().enabled = false;
                }
            }
        }

        return true;
    }
}
