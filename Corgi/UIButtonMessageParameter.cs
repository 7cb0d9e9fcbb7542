/*
 * Forwards one chosen NGUI input event on this object to a named method through Unity's
 * SendMessage, passing a float, bool or string parameter selected by Type. Each event handler
 * checks enabled and the configured trigger before calling Send.
 */
using UnityEngine;

public class UIButtonMessageParameter : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public enum ParameType
	{
		FLOAT,
		BOOL,
		STRING,
	}

	public GameObject target;
	public ParameType Type;
	public string functionName;
	public float Parameter			= 0.0f;
	public bool bParam				= false;
	public string strParam;
	public Trigger trigger;
	
	public bool includeChildren = false;

	/// <summary>
	/// mStarted and mHighlighted let OnEnable replay the hover state when the component is
	/// re-enabled after Start while it was highlighted.
	/// </summary>
	bool mStarted = false;
	bool mHighlighted = false;

	void Start () { mStarted = true; }

	void OnEnable ()
	{
		if (mStarted && mHighlighted)
			OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) ||
				(!isOver && trigger == Trigger.OnMouseOut))
			{
				Send();
			}
			mHighlighted = isOver;
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if ((isPressed && trigger == Trigger.OnPress) ||
				(!isPressed && trigger == Trigger.OnRelease))
			{
				Send();
			}
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Send();
		}
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
		{
			Send();
		}
	}

	void Send ()
	{	
		if (string.IsNullOrEmpty(functionName)) return;
		// A missing target falls back to this object, and the assignment persists for later sends.
		if (target == null) target = gameObject;
		
		if (includeChildren)
		{
			// GetComponentsInChildren includes the target's own transform; in this branch each
			// object receives this GameObject as the argument instead of the typed parameter, and
			// objects without the method are ignored.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			
			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// Without an options argument SendMessage requires a receiver, so Unity logs an error
			// if the target has no such method.
			switch( Type )
			{
				case ParameType.FLOAT:
					target.SendMessage(functionName, Parameter);
					break;
				case ParameType.BOOL:
					target.SendMessage(functionName, bParam);
					break;
				case ParameType.STRING:
					target.SendMessage(functionName, strParam);
					break;
			}
		}
	}


}
