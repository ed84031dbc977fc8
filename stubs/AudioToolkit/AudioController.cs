// Stand-in for ClockStone's Audio Toolkit (sound is a device): AudioController logs what would sound,
// at the global volume.
using UnityEngine;

public static class AudioController
{
	static float globalVolume = 1;

	public static void Play(string audioID) { Debug.Log("AudioController: play " + audioID + " at volume " + globalVolume); }
	public static void Stop(string audioID) { Debug.Log("AudioController: stop " + audioID); }
	public static void PlayMusicPlaylist() { Debug.Log("AudioController: play the music playlist at volume " + globalVolume); }

	public static void SetGlobalVolume(float volume)
	{
		globalVolume = volume;
		Debug.Log("AudioController: global volume " + volume);
	}

	internal static void Reset() { globalVolume = 1; }
}
