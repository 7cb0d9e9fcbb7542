/*
 * An empty singleton component; everything it does comes from MonoSingleton.
 */
using UnityEngine;

namespace Corgi.UI
{
public class SideLetterBox : MonoSingleton<SideLetterBox>
{
}
}
