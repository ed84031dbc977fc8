/// <summary>
/// Names the two horizontal facing directions, left and right, as enum values.
/// </summary>
public enum LookDirection
{
	Left,
	Right
}
