/// <summary>
/// Two-state enum that marks whether something is shown or hidden.
/// </summary>
public enum Visibility
{
	Shown,
	Hidden
}
