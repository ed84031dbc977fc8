/*
 * Registers itself as the singleton on wake and exposes the scene's manager components through
 * static properties, so any script can reach them without holding its own reference. Each property
 * returns the matching field assigned in the inspector on the registered instance, so every field
 * must be filled for the states that use it.
 */
using UnityEngine;

public class ReferenceManager : Singleton<ReferenceManager>
{
	public CameraController _cameraController;
	public InputManager _inputManager;
	public PlayerAnimationController _playerAnimationController;
	public EyeController _eyeController;
	public AdManager _adManager;
	public PersonManager _personManager;
	public SweatManager _sweatManager;
    public AudioManager _audioManager;
	
	void Awake()
	{
		// The static properties below go through Instance, so they are meant for use after this
		// registration has run.
		RegisterSingleton(this);	
	}
	
	public static CameraController cameraController		{ get { return Instance._cameraController; } }
	public static InputManager inputManager 			{ get { return Instance._inputManager; } }
	public static PlayerAnimationController playerAnimationController 	{ get { return Instance._playerAnimationController; } }
	public static EyeController eyeController 	{ get { return Instance._eyeController; } }
	public static AdManager adManager 					{ get { return Instance._adManager; } }
	public static PersonManager personManager 			{ get { return Instance._personManager; } }
    public static SweatManager sweatManager { get { return Instance._sweatManager; } }
	public static AudioManager audioManager { get { return Instance._audioManager; } }
}
