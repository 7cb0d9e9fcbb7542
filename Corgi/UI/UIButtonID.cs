/*
 * Forwards one chosen NGUI event as a SendMessage named functionName, with buttonID as its
 * argument. The event can be a click, double-click, hover in or out, press or release. The message
 * goes to target, or with includeChildren to every object under it. An unset target falls back to
 * this object, and an empty functionName sends nothing.
 */
using UnityEngine;


namespace Corgi.UI 
{
	public class UIButtonID : MonoBehaviour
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
		
		public GameObject target;
		public string functionName;
		public Trigger trigger;
		public bool includeChildren = false;
		public int buttonID = 0;
		
		/// <summary>
		/// mHighlighted keeps the last hover state so OnEnable can re-deliver hover after
		/// re-enabling; mStarted prevents that before Start has run.
		/// </summary>
		bool mStarted = false;
		bool mHighlighted = false;
		
		void Start() { mStarted = true; }
		
		void OnEnable () {
			if (mStarted && mHighlighted)
				OnHover(UICamera.IsHighlighted(gameObject)); 
		}
		
		void OnHover (bool isOver)
		{
			if (enabled)
			{
				if ((isOver && trigger == Trigger.OnMouseOver) ||
					(!isOver && trigger == Trigger.OnMouseOut))
					Send();
				mHighlighted = isOver;
			}
		}
		
		void OnPress (bool isPressed)
		{
			if (enabled)
			{
				if ((isPressed && trigger == Trigger.OnPress) ||
					(!isPressed && trigger == Trigger.OnRelease))
					Send();
			}
		}
		
		void OnClick ()				{ if (enabled && trigger == Trigger.OnClick) Send(); }
		void OnDoubleClick ()		{ if (enabled && trigger == Trigger.OnDoubleClick) Send(); }
		
		void Send ()
		{
			if (string.IsNullOrEmpty(functionName))
				return;
			
			if (target == null)
				target = gameObject;
			
			if (includeChildren)
			{
				Transform[] transforms = target.GetComponentsInChildren<Transform>();
				for (int i = 0, imax = transforms.Length; i < imax; ++i)
				{
					Transform t = transforms[i];
					// DontRequireReceiver lets objects without a matching method be skipped
					// silently; the loop covers target itself as well as its children.
					t.gameObject.SendMessage(functionName, buttonID, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				target.SendMessage(functionName, buttonID, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
