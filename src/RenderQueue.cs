/// <summary>
/// Maps render stages to queue numbers; lower values draw earlier, for example Background at 1000
/// before Overlay at 4000.
/// </summary>
public enum RenderQueue
{
	Geometry = 2000,
	Background = 1000,
	AlphaTest = 2450,
	Transparent = 3000,
	Overlay = 4000
}
