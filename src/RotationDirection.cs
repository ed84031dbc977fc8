/// <summary>
/// Names four rotation directions, up, down, left and right, as enum values.
/// </summary>
public enum RotationDirection
{
	Up,
	Down,
	Left,
	Right,
}
