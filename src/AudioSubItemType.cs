/// <summary>
/// Tell wethter the audio subitem is another audio item or an audio clip
/// </summary>
public enum AudioSubItemType {
	/// <summary>
	/// Indicates an audio clip
	/// </summary>
	Clip,
	/// <summary>
	/// Indicates an audio item
	/// </summary>
	Item
}
