/*
 * Removes its own GameObject once _destroyTime seconds have passed since Start, by waiting in a
 * coroutine and then calling Destroy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 时间到时。Destory
/// </summary>
public class FX_DestroyTime : MonoBehaviour {

    /// <summary>
    /// 时间
    /// </summary>
    public float _destroyTime = 1.0f;

    void Start() {
        StartCoroutine(DestroyTarget());
    }

    IEnumerator DestroyTarget() {
        yield return new WaitForSeconds(_destroyTime);
        GameObject.Destroy(gameObject);
    }
	
}
