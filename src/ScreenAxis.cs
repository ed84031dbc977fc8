/// <summary>
/// Determines which position on the camera corresponds to the second value in Vector2 positions given when using positionOnScreen
/// </summary>
public enum ScreenAxis {
	/// <summary>
	/// X-axis
	/// </summary>
	X,
	/// <summary>
	/// Y-axis
	/// </summary>
	Y
}
