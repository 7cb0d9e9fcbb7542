/*
 * Counts this GameObject plus all its descendants into GameObjectNum.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameObjectCounter : MonoBehaviour
{
    public int GameObjectNum = 0;

    public GameObjectCounter()
    {

    }

    void Start()
    {
        if (Application.isEditor)
        {
            // Only in the editor does it recount every second, so the number follows hierarchy
            // changes.
            InvokeRepeating("ProcessGameObjectCounting", 0, 1.0f);
        }
    }

    void OnEnable()
    {
        ProcessGameObjectCounting();
    }

    void ProcessGameObjectCounting()
    {
        GameObjectNum = 0;
        FindChildCounting(transform);
    }

    void FindChildCounting(Transform child)
    {
        // Counts the node itself before recursing, so a childless object gives 1.
        GameObjectNum++;

        for (int num = 0; num < child.childCount; num++)
        {
            FindChildCounting(child.GetChild(num));
        }
    }
}
