/*
 * Unity component holding a serialized back-cover sprite; its Start does nothing.
 */
namespace Corgi.UI
{
    public class BackCover : UnityEngine.MonoBehaviour
    {
		[UnityEngine.SerializeField]
		protected UISprite backCoverSprite;
		
		// Use this for initialization
		protected virtual void Start ()
		{
		}
    }
}
