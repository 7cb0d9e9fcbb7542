/*
 * Declares a MonoBehaviour with no fields, methods or Unity callbacks of its own.
 */
using UnityEngine;

public class EffectRendererLayerSetting : MonoBehaviour
{

}
