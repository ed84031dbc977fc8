/// <summary>
/// Lets you specify which fit method you want to use with UIStrecth
/// Both - stretches to fit
/// Width - make image width equal to ScreenWidth, or Reference Resolution Width
/// Height - make image height equal to ScreenHeight, or Reference Resolution Height
/// </summary>
public enum StretchMethod {
	/// <summary>
	/// Will strech the background so that it's filled all across the screen, but keeps verticaland horizontal aspect ratio. Not suitable for backgrounds where it's important to see all of the object
	/// </summary>
	Both,
	/// <summary>
	/// Will setch the background so that it's width is screen width. Preserve aspect ratio
	/// </summary>
	Width,
	/// <summary>
	/// Will setch the background so that it's height is screen height. Preserve aspect ratio
	/// </summary>
	Height,
	/// <summary>
	/// Will setch the background so that it exactly fits the screen size. Does not preserve aspect ratio
	/// </summary>
	Fill
}
