/*
 * Assigns a UILabel a font from FontManager for the current language and, unless isDisable is
 * true, sets its text from the static string data by key. Awake records the label and, if it has a
 * font, its font size. Start marks the component as started and runs the font and text steps;
 * after that, each OnEnable repeats them. The font step runs at most once per component.
 * OnLocalize returns immediately once isLocalizeOk is true, so the text is not looked up again
 * unless IsLocalizeOk is reset.
 */
using UnityEngine;
using Corgi;
using System;
using Corgi.UI;

/// <summary>
/// Localize the widget on enable, refresh or start.
/// </summary>

public class UILabelLocalize : MonoBehaviour
{
	[SerializeField] protected UILabelType labelType;
	public LangStringType stringType;
	public string key;

	bool mStarted = false;
	private bool isLocalizeOk = false;

	UILabel _label;
	int _origFontSize;
	bool _applyFontComplete = false;
	public bool isDisable = true;
	[SerializeField]bool _adjustFontSize = true;

	public string value
	{
		set
		{
			// A label that belongs to a UIInput gets the text as the input's defaultText rather
			// than as its label text. A null or empty value shows "n/a".
			if (!string.IsNullOrEmpty(value))
			{
				if (_label != null)
				{
					UIInput input = NGUITools.FindInParents<UIInput>(_label.gameObject);

					if (input != null && input.label == _label)
					{
						input.defaultText = value;
					}
					else
					{
						_label.text = value;
					}

				}
			}
			else
			{
				if(_label != null) _label.text = "n/a";
			}
		}
	}

	public bool IsLocalizeOk
	{
		get { return isLocalizeOk; }
		set { isLocalizeOk = value; }
	}
	public bool AdjustFontSize
	{
		set{ _adjustFontSize = value;}
	}
	void Awake()
	{
		_label = GetComponent<UILabel>();

		// The font size is recorded only when a font is present. Otherwise it stays 0, which
		// disables the size adjustment in ApplyFont.
		if(_label != null && _label.ambigiousFont != null)
			_origFontSize = _label.fontSize;
	}

	void OnDestroy()
	{
		_label = null;
	}

	/// <summary>
	/// Localize the widget on enable, refresh or start.
	/// </summary>

	void OnEnable()
	{
		if (mStarted)
		{
            ApplyLocalization();
		}
	}
	/// <summary>
	/// Localize the widget on start.
	/// </summary>

	void Start()
	{
		mStarted = true;

        ApplyLocalization();
	}	

	void ApplyLocalization()
	{
		ApplyFont();

		if(!isDisable)
			OnLocalize();
	}

	void ApplyFont()
	{
		if (_applyFontComplete == true)
			return;

		if (_label != null) 
		{
			// A runtime font replaces the current one only on labels without a bitmap font.
			if(FontManager.instance != null && _label.bitmapFont == null)
			{
				Font font = FontManager.instance.GetFont(DefaultLanguage.Lang);
				if (font != null) 
				{
					_label.trueTypeFont = font;
					_label.fontStyle = FontStyle.Normal;
					_label.applyGradient = false;
				}
			}

			//동적으로 폰트크기를 줄여줌.
			if (_adjustFontSize == true && _label != null && _origFontSize > 0 && _label.ambigiousFont != null) 
			{
				// For languages other than ko, sizes of 16 or more shrink by 2, down to a minimum
				// of 16. For example, 20 becomes 18 and 17 becomes 16; sizes below 16 stay as they
				// are.
				if(DefaultLanguage.Lang != LangType.ko && _origFontSize >= 16)
				{
					_label.fontSize = System.Math.Max(_origFontSize-2, 16);
				}
				else
					_label.fontSize = _origFontSize;
			}
		
			_applyFontComplete = true;
		}
	}

	/// <summary>
	/// Perform the localization.
	/// </summary>

	public void OnLocalize ()
	{
		if (isLocalizeOk) return; //이미 로컬라이주가 완료되었으면, 지나감.	

		if(!Singleton<StaticDataManager>.Instance.IsLoadCompleted)
		{
			// Reschedules itself through Invoke and keeps retrying until the static data report
			// that loading is complete.
			Invoke("OnLocalize", 0f);
			return;
		}

		if (!string.IsNullOrEmpty(key))
		{
			// The flag is set before the lookup, so a null translation leaves the text unchanged
			// and is not retried.
			isLocalizeOk = true;			
			string translation = Singleton<CorgiStaticStringData>.Instance.GetString(stringType,key);	
			if(translation == null) 
				return;			
			value = translation;
		}
		else 
		{
			isLocalizeOk = true;
			Debug.Log("label localize not found key : "+this.name);
		}		
	}
}
