/*
 * Starts the music playlist on Start and plays or stops named AudioController sounds for gameplay,
 * game over and the awkward moment.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
	bool brianIsPresent = false;
	
	void Start()
	{
		AudioController.PlayMusicPlaylist();
	}

	public void StartGamePlaySounds()
	{
		AudioController.Play("GamePlay");
	}
	
	public void StopGamePlaySounds()
	{
		AudioController.Stop("GamePlay");
	}

	public void PlayAwkwardSound()
	{
		AudioController.Play("Awkward");
	}

	public void PlayGameOverSound()
	{
		AudioController.Play("GameOverMusic");
	}

	/// <summary>
	/// The person's name is used directly as the sound name.
	/// </summary>
	public void GotAkwardWithPerson(string name)
	{
		AudioController.Play(name);
	}
}
