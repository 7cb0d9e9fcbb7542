/*
 * Wraps an NGUI label object to read and set its text, horizontal local position, measured width
 * and active state; text access is skipped when no label is assigned.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class LabelUnit : MonoBehaviour 
	{
		public UILabel label;

		public string Label
		{
			get
			{
				return label != null ? label.text : null;
			}
			set
			{
				if (label != null)
					label.text = value;
			}
		}

		public float LocalX
		{
			get
			{
				return this.transform.localPosition.x;
			}
			set
			{
				var pos = this.transform.localPosition;
				pos.x = value;
				this.transform.localPosition = pos;
			}
		}

		public float Width
		{
			get
			{
				float width = 0;
				if (label != null)
				{
					// Resizes the label to its content before lineWidth is read, then adds a fixed
					// 35; without a label the width is 0.
					label.AssumeNaturalSize();
					width = label.lineWidth + 35f;
				}

				return width;
			}
		}

		public bool GetVisible()
		{
			return this.gameObject.activeSelf;
		}
		
		public void SetVisible(bool visible)
		{
			this.gameObject.SetActive(visible);
		}
	}
}
