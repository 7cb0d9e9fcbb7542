/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class ResourcePoolInfoViewer : MonoBehaviour
	{

	}
}
