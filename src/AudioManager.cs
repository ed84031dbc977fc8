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
	}
	
	public void StopGamePlaySounds()
	{
	}

	public void PlayAwkwardSound()
	{
	}

	public void PlayGameOverSound()
	{
	}

	public void GotAkwardWithPerson(string name)
	{
	}
}
