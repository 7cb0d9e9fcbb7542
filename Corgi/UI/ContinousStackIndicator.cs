/*
 * Shows a stack count that is blank for stacks of 1 or less, so 3 shows "3" and 1 or 0 shows
 * nothing.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
	public class ContinousStackIndicator : MonoBehaviour
	{
		public UILabel stackLabel;

		private int _stack;

		public int Stack
		{
			get
			{
				return _stack;
			}

			set
			{
				_stack = value;
				if (stackLabel != null)
				{
					stackLabel.text = _stack > 1 ? _stack.ToString() : string.Empty;
				}
			}
		}
	}
}
