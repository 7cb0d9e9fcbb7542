/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;


namespace Corgi.UI
{
    public class CorgiHUDTextEntry : MonoBehaviour
    {
    }
}
