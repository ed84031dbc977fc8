using UnityEngine;

/// <summary>
/// Pixel stretch.
/// 
/// 2D Usage: Use as a scaling component to enable scaling relevent to Pixel size in your scene.
/// 3D Usage: Set this script up as an orthographic camera for easy 2D integration into your 3D scene.
/// 
/// Particularly useful for GUI elements or pixel specific background UI elements in a 3D scene.
/// 
/// Usage: Automatically works as a stretch mechanism for GUIElements on Awake, but can be assigned to
/// any object with rexegards to world space units based off the smalest orthographic screen view either in game/editor modes.
/// </summary>
[AddComponentMenu("Pixelplacement/PixelStretch")]
[ExecuteInEditMode()]
public class PixelStretch : MonoBehaviour 
{
	#region Public Variables
	////////////////////////////////////

	///Stretch Method:
	public StretchMethod stretchMethod;
	
	////////////////////////////////////
	#endregion
	
	#region Private Variables
	////////////////////////////////////
	
	///Stretch Method:
	private Transform cachedTransform;
	private Vector3 cachedScale;
	
	////////////////////////////////////
	#endregion
	
	#region Init
	////////////////////////////////////

	void Awake ()
	{
		cachedTransform = transform;
		// Stretching only replaces the stretched axes, and the others keep this scale from Awake,
		// so later edits to those axes are overwritten.
		cachedScale = cachedTransform.localScale;
		Calculate();

	}
	
	////////////////////////////////////
	#endregion
	#region Update
	////////////////////////////////////
	
	void Update ()
	{
		// Recalculate every tenth frame, so a screen resize shows up within ten frames without
		// rewriting the scale each frame.
		if(Time.frameCount % 10 != 0)
			return;
		Calculate();
	}
	
	////////////////////////////////////
	#endregion
	#region Calculations
	////////////////////////////////////

	void Calculate ()
	{
		//stretch according to method:
		switch(stretchMethod)
		{
			case StretchMethod.Width:
				// Scale is in pixels: a 1024-pixel-wide screen gives an x scale of 1024, while y
				// and z keep their Awake values.
				cachedTransform.localScale = new Vector3(Screen.width, cachedScale.y, cachedScale.z);
			break;
			
			case StretchMethod.Height:
				cachedTransform.localScale = new Vector3(cachedScale.x, Screen.height, cachedScale.z);
			break;
			
			case StretchMethod.Both:
				// Both axes follow the screen, e.g. 1024x768 gives a scale of (1024, 768, original
				// z).
				cachedTransform.localScale = new Vector3(Screen.width, Screen.height, cachedScale.z);
			break;
			
			case StretchMethod.Fill:
				Vector3 transformScale;
				transformScale.z = cachedScale.z;
				float screenAspect = (float)Screen.width/Screen.height;
				if(screenAspect <= 1)
				{
					transformScale.x = Screen.width;
					transformScale.y = Screen.width * screenAspect;
				}
				else
				{
					transformScale.x = Screen.width*((float)Screen.height/Screen.width);
					transformScale.y = Screen.height;
				}
				cachedTransform.localScale = transformScale;
			break;
		}
	}
	
	////////////////////////////////////
	#endregion
}
