// Stand-in for the iOS force-touch input plugin (InputManager, NativeTouch, ForceTouchState): this machine has no
// pressure-sensing screen, so there is no plugin instance and no touches.
using System.Collections.Generic;

public enum ForceTouchState
{
	Unsupported,
	Supported,
}

/// <summary>One touch with its pressure.</summary>
public class NativeTouch
{
	public float force;
	public float maxforce;
}

public class InputManager
{
	/// <summary>The plugin instance; null, as no force-touch device is present.</summary>
	public static InputManager instance;

	public List<NativeTouch> touches = new List<NativeTouch>();
	public ForceTouchState forceTouchState = ForceTouchState.Unsupported;
}
