/// <summary>
/// Determines if multiple subitems can play at the same time or not. Random/randomnottwice is only evaluated aat the start of a new loop
/// </summary>
public enum AudioPickSubItemMode {
	/// <summary>
	/// Disabled, no Subitems are played
	/// </summary>
	Disabled,
	/// <summary>
	/// Completely random subitem from all entries (note that the number of times each item is played is still limited)
	/// </summary>
	Random,
	/// <summary>
	/// Random except that it avoids playing the same item twice in a row
	/// </summary>
	RandomNotSameTwice,
	/// <summary>
	/// Plays the subitems in oder as listed in the inspector
	/// When it reaches the last entry, it goes back to the first one
	/// </summary>
	Sequence,
	/// <summary>
	/// Like Sequence but the starting point is chosen randomly and all entries are played.
	/// </summary>
	SequenceWithRandomStart,
	/// <summary>
	/// The easy one, play all subitems at once
	/// </summary>
	AllSimultaneously,
	/// <summary>
	/// A random subitem plus another random subitem from the remaining ones will be played
	/// </summary>
	TwoSimultaneously,
	/// <summary>
	/// Will Play the subitems in the order listed in the inspector.
	/// The first subitem, will be played with the loop starting at Start Time to End Time.
	/// Any item after the first will play from it's start to its end (progressing when each item is finished)
	/// With this setting you might want to have the first item set to a high loop count or loop infinetly, while the
	/// rest of the items have a 1 loop count.
	/// </summary>
	StartLoopSequenceWithFirst,
}
