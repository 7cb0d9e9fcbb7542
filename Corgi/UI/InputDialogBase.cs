/*
 * Base dialog that wraps a text input and its title label in properties that do nothing when the
 * widget is not assigned.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class InputDialogBase : DialogBase
	{
		public UIInput DialogInput;
		public UILabel InputTitleLabel;

		public string InputValue
		{
			get
			{
				// Reads are trimmed of surrounding whitespace, but writes are stored as given.
				// With no input assigned, this returns null.
				return DialogInput != null ? DialogInput.value.Trim() : null;
			}

			set
			{
				if (DialogInput != null)
				{
					DialogInput.value = value;
				}
			}
		}

		public string InputTitle
		{
			get
			{
				return InputTitleLabel != null ? InputTitleLabel.text : null;
			}

			set
			{
				if (InputTitleLabel != null)
				{
					InputTitleLabel.text = value;
				}
			}
		}
		

		public bool InputFocus
		{
			get
			{
				return DialogInput != null ? DialogInput.isSelected : false;
			}

			set
			{
				if (DialogInput != null)
				{
					DialogInput.isSelected = value;
				}
			}
		}
	}

}
