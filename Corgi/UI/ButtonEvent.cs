/*
 * Serializable record that ties a target GameObject, a ButtonEventType and a method name together,
 * plus a runtime enable flag. The three-argument constructor and Set assign the same three fields.
 * The parameterless constructor leaves them to be filled by serialization or through the
 * properties.
 */
using System;
using UnityEngine;

namespace Corgi.UI
{

[Serializable]
public class ButtonEvent
{
	[Serializable]
	public enum ButtonEventType {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnPressing,
		OnRelease,
		OnDoubleClick}
	;
	
	[SerializeField]
	private GameObject _target;
	
	[SerializeField]
	private ButtonEventType _buttonEventType;

	[SerializeField]
	private string _methodName;
	
	/// <summary>
	/// This field has no [SerializeField], so unlike the three fields above it is not saved. It
	/// starts as true on every new instance.
	/// </summary>
	private bool  _enable = true;

	public ButtonEvent ()
	{
	}

	public ButtonEvent (GameObject target, ButtonEventType buttonEventType, string methodName)
	{
		this.Set (target, buttonEventType, methodName);
	}

	public GameObject target {
		get { return _target; }
		set { _target = value; }
	}

	public ButtonEventType buttonEventType {
		get { return _buttonEventType; }
		set { _buttonEventType = value; }
	}

	public string methodName {
		get { return _methodName; }
		set { _methodName = value; }
	}
	
	//버튼의 이벤트 수행여부
	public bool IsEnable {
		get { return _enable; }
		set { _enable = value; }
	}

	public void Set (GameObject target, ButtonEventType buttonEventType, string methodName)
	{
		_target = target;
		_buttonEventType = buttonEventType;
		_methodName = methodName;
	}
}

}	// namespace Corgi.UI
