/*
 * Forwards the door's finish calls up the object hierarchy as OnNtyCloseDoor and OnNtyOpenDoor
 * messages, ignoring objects that lack a receiver.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class DoorEventListener : MonoBehaviour
	{
		public void OnFinishedCloseDoor()
		{
			SendMessageUpwards("OnNtyCloseDoor", SendMessageOptions.DontRequireReceiver);
		}

		public void OnFinishedOpenDoor()
		{
			SendMessageUpwards("OnNtyOpenDoor", SendMessageOptions.DontRequireReceiver);
		}
	}
}
