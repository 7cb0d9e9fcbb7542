using UnityEngine;

namespace Corgi {
/// <summary>
/// Has no fields or behaviour of its own.
/// </summary>
public class BitmapFontSet : MonoBehaviour {

}

} // end of Corgi namespace
