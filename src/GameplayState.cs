/*
 * Runs one round of the balancing game. A raw progress value in -1..1 is pushed each frame by a
 * sine-shaped pull whose strength, speed and amplitude rise over time, and pushed back by force
 * from left and right touches reported by InputManager. A smoothed copy drives the camera, player
 * and eye controllers, and reaching either end ends the round, updates the high score and changes
 * to the GameOver state after one second. Play starts on a touch or after four seconds, and
 * pausing freezes the simulation while the pause panel is shown.
 */
using System.Collections;
using UnityEngine;

public class GameplayState : ApplicationStateBase
{
	public AnimationCurve forceDificultyProgression;

	public float userInputForce = 0.05f;
	public float userTapForce = 0.3f;
	public float userTapCameraForce = 0.15f;
	
	public float scorePerTick = 1;
	
	public float progressLerp = 10;
	
	
	public float minForceMutipler = 0.01f;
	public float maxForceMutipler = 1f;
	public float forceMutiplerGain = 0.0005f;
	public float forceResetPercent = 0.5f;
	
	public float startSineSpeed = 1;
	public float sineSpeedGain = 0.01f;
	public float sineVallyThreshhold = 0.1f;

	public float userForceDampining = 0.001f;
	
	public float startAmplitude = 1;
	public float amplitudeGain = 0.1f;
	
	public float extraUserForcePerSpeedIncrease = 0.01f;
	
	// Simulator settings.
	public bool useTestProgress = false;
	[Range(-1,1)] public float testProgress = 0;
	
	/// <summary>
	/// Sign of the sine pull, -1 or 1, re-rolled at valleys while the player is applying force.
	/// </summary>
	private float _currentSineSpeed = 1;
	private int _pullDirection = 1;
	
	private float _currentSineAmplitude = 1;
	
	public GameplayPanel gameplayPanel;
	public PausedPanel pausePanel;
	
	/// <summary>
	/// _currentProgress is the raw position; _lastProgress is its smoothed copy, which the view and
	/// the game-over test read.
	/// </summary>
	private float _currentProgress = 0;
	private float _lastProgress = 0;
	private float _userForce = 0;
	private bool _enabled = false;
	private bool _paused = false;
	
	private bool _readyToStart = false;
	private float _startWaitTime;
	
	/// <summary>
	/// Kept between minForceMutipler and maxForceMutipler; _forceProgress is its place in that
	/// range as 0..1.
	/// </summary>
	private float _currentForceMultipler = 0;
	
	/// <summary>
	/// Stays set for every frame inside a valley, so difficulty rises once per valley instead of
	/// once per frame.
	/// </summary>
	private bool _reachedVally = false;
	
	/// <summary>
	/// _startTime is 0 until the first movement frame, and that 0 marks the round's phase as not
	/// yet started.
	/// </summary>
	private float _startTime;
	private float _currentExtraUserForce = 0;
	private float _forceProgress;
	
	protected override void Enter()
	{
		HookEvents();

		// Counted before people are spawned, so this round already counts toward each person's
		// minimumPlaysToSee.
		Data.Instance.persistent.totalPlays++;
		// Reset player position
		_currentProgress = 0;
		_lastProgress = 0;
		_userForce = 0;
		_paused = false;

		ResetMovement();
		Data.Instance.runtime.score = 0;
		gameplayPanel.UpdateScore();
		ReferenceManager.sweatManager.CoolThatShitDown();
		// Setup Game data
		ReferenceManager.personManager.SpawnRandomPeople();

		// Progress.Start marks each controller as running; CameraController only moves while
		// running, and Exit stops the same three.
		ReferenceManager.cameraController.Start();
		ReferenceManager.playerAnimationController.Start();
		ReferenceManager.playerAnimationController.Reset();
		ReferenceManager.eyeController.Start();
		ReferenceManager.eyeController.Reset();

		ReferenceManager.audioManager.StartGamePlaySounds();
		
		StartCoroutine(WaitToStart());
	}
	
	IEnumerator WaitToStart()
	{
		// _readyToStart is cleared only after one frame, so a touch in the entry frame does not
		// count; the loop ends after 4 seconds or on the next left or right touch.
		yield return null;
		_readyToStart = false;
		_startWaitTime = Time.time;
		while((Time.time - _startWaitTime) < 4 && !_readyToStart)
		{
			yield return null;
		}
		
		
		_enabled = true;
		GuiManager.ShowPanel(gameplayPanel);
	}
	
	protected override void Exit ()
	{
		Debug.Log("Exit");
		UnhookEvents();
		_enabled = false;
		
		GuiManager.HidePanel(gameplayPanel);
		GuiManager.HidePanel(pausePanel);
		
		ReferenceManager.cameraController.Stop();
		ReferenceManager.playerAnimationController.Stop();
		ReferenceManager.eyeController.Stop();
	}
	
	void HookEvents()
	{
		// Input Manager events
		ReferenceManager.inputManager.OnLeftDown += HandleOnLeftDown;
		ReferenceManager.inputManager.OnRightDown += HandleOnRightDown;
		
		// Gameplay Panel Events
		gameplayPanel.pauseButton.OnPressed += HandlePauseClicked;
		
		// Pause Panel Events
		pausePanel.closeButton.OnReleased += HandlePauseCloseClicked;
		pausePanel.mainMenuButton.OnClicked += HandlePauseMainMenuClicked;
		pausePanel.OnMuteClicked += HandleMuteClicked;
	}
	
	void UnhookEvents()
	{
		// Input Manager events
		ReferenceManager.inputManager.OnLeftDown -= HandleOnLeftDown;
		ReferenceManager.inputManager.OnRightDown -= HandleOnRightDown;
		
		// Gameplay Panel Events
		gameplayPanel.pauseButton.OnPressed -= HandlePauseClicked;
		
		// Pause Panel Events
		pausePanel.closeButton.OnReleased -= HandlePauseCloseClicked;
		pausePanel.mainMenuButton.OnClicked -= HandlePauseMainMenuClicked;
		pausePanel.OnMuteClicked -= HandleMuteClicked;
	}

	void HandleMuteClicked ()
	{
		// Mute is stored in persisted data and applied as a global volume of 0 or 1.
		Data.Instance.persistent.muted = !Data.Instance.persistent.muted;
		float vol = Data.Instance.persistent.muted ? 0 : 1;
		AudioController.SetGlobalVolume(vol);
	}
	
	void HandlePauseClicked (GuiButton button)
	{
		Debug.Log("HandlePauseClicked");
		AudioController.Play("ButtonPress");
		ReferenceManager.adManager.ShowAd();
		GuiManager.HidePanel(gameplayPanel);
		GuiManager.ShowPanel(pausePanel);
		// Update and both input handlers do nothing while _paused is set.
		_paused = true;
	}
	
	void HandlePauseCloseClicked (GuiButton button)
	{
		Debug.Log("HandlePauseClicked");
		AudioController.Play("ButtonPress");
		ReferenceManager.adManager.HideAds();
		GuiManager.HidePanel(pausePanel);
		GuiManager.ShowPanel(gameplayPanel);

		// Unpausing waits one frame, so the simulation resumes on the frame after the close button
		// is released.
		StartCoroutine(WaitToUnpause());
	}
	
	void HandlePauseMainMenuClicked (GuiButton button)
	{
		AudioController.Play("ButtonPress");
		stateMachine.ChangeState("MainMenu", true);
	}
	
	void HandleOnRightDown (bool start)
	{
		// Any touch in the area counts as ready, even before play is enabled, which ends
		// WaitToStart's wait.
		_readyToStart = true;
		if(!_enabled || _paused)
			return;
		
		// dir is the sign of userTapForce, so the extra difficulty force adds to the tap's size;
		// userTapForce must be non-zero.
		float dir = Mathf.Abs(userTapForce) / userTapForce;
		if(start)
		{
			// A new touch adds the tap force, scaled by frame time, to _userForce and also moves
			// the raw position right at once by userTapCameraForce; a held touch adds only
			// userInputForce each frame. Example: userTapForce 0.3 at 60 fps adds 0.005.
			_userForce += (userTapForce + (dir*_currentExtraUserForce)) * Time.deltaTime;
			_currentProgress += userTapCameraForce;
		}
		else
		{	
			_userForce += (userInputForce + (dir*_currentExtraUserForce)) * Time.deltaTime;
		}
	}
	
	void HandleOnLeftDown (bool start)
	{
		_readyToStart = true;
		if(!_enabled || _paused)
			return;
		
		// Mirror of HandleOnRightDown with every push negated, moving progress toward -1.
		float dir = Mathf.Abs(userTapForce) / userTapForce;
		if(start)
		{
			_userForce -= (userTapForce + (dir*_currentExtraUserForce)) * Time.deltaTime;
			_currentProgress -= userTapCameraForce;
		}
		else
		{
			_userForce -= (userInputForce + (dir*_currentExtraUserForce)) * Time.deltaTime;
		}
	}
	
	
	void Update()
	{		
		if(!_enabled || _paused)
			return;
		
		
		gameplayPanel.UpdateProgress(_currentProgress);
		gameplayPanel.UpdateScore();

		MovementUpdate();
		
		// When enabled, the inspector test value overrides the raw position after movement has
		// run.
		if(useTestProgress)
			_currentProgress = testProgress;
		// Each frame _lastProgress covers progressLerp * deltaTime of the gap to the raw value,
		// for example 10 * 0.016 = 16% at 60 fps; Lerp caps that factor at 1 on long frames.
		_lastProgress = Mathf.Lerp(_lastProgress, _currentProgress, progressLerp*Time.deltaTime);
		
		ReferenceManager.cameraController.UpdateProgress(_lastProgress);
		ReferenceManager.playerAnimationController.UpdateProgress(_lastProgress);
		ReferenceManager.eyeController.UpdateProgress(_lastProgress);
		
		// The end test uses the smoothed value, so the round ends only once the displayed position
		// reaches -1 or 1.
		if(Mathf.Abs(_lastProgress) >= 1)
			GameOver();
	}
	
	private void ResetMovement()
	{
		_currentForceMultipler = minForceMutipler;
		_currentSineSpeed = startSineSpeed;
		_currentSineAmplitude = startAmplitude;
		_currentExtraUserForce = 0;
		_startTime = 0;
	}
	
	private void MovementUpdate()
	{
		// User force shrinks toward 0 by userForceDampining * deltaTime of itself per frame, about
		// 0.0016% at 60 fps with the defaults, so a push keeps acting for a long time; it is added
		// to progress per frame, not scaled by time.
		_userForce = Mathf.Lerp(_userForce, 0, userForceDampining * Time.deltaTime);
		_currentProgress += _userForce;
		
		if(_startTime == 0)
			_startTime = Time.time;
		
		// Seconds since the first movement frame; the sine's phase comes from this, and paused
		// time still counts.
		float dt = Time.time - _startTime;
		
		// The multiplier grows by forceMutiplerGain per second; with the defaults it climbs from
		// 0.01 to 1 in 0.99 / 0.0005 = 1980 seconds.
		_currentForceMultipler += forceMutiplerGain * Time.deltaTime;
		_currentForceMultipler = Mathf.Clamp(_currentForceMultipler, minForceMutipler, maxForceMutipler);
		// maxForceMutipler must be greater than minForceMutipler, or the next line divides by
		// zero.
		float forceDif = (maxForceMutipler - minForceMutipler);
		
		_forceProgress = (_currentForceMultipler - minForceMutipler) / forceDif;
		
		// At the top of the range difficulty steps up and the multiplier drops to
		// forceResetPercent of the range: with the defaults 0.99 * 0.5 + 0.01 = 0.505, and the
		// next step then takes 0.495 / 0.0005 = 990 seconds.
		if(_forceProgress >= 1)
		{
			// You got harder! make the game more difficult by adding more user force.
			IncreaseUserForce();
			IncreaseAmplitude();
			IncreaseSpeed();
			_currentForceMultipler = forceDif * forceResetPercent + minForceMutipler;
			_forceProgress = forceResetPercent;
		}

		// The curve maps _forceProgress back into the multiplier range; a curve value of 0 gives
		// minForceMutipler and 1 gives maxForceMutipler.
		float curvedForce = forceDif * forceDificultyProgression.Evaluate(_forceProgress) + minForceMutipler;

		// The pull's size follows |sin|, so it fades to 0 twice per period, and its sign comes
		// only from _pullDirection; it is added per frame, not scaled by time.
		float curve = Mathf.Sin(dt * _currentSineSpeed) * _currentSineAmplitude;
		float sinForce = Mathf.Abs(curve) * curvedForce * _pullDirection;
		
		_currentProgress += sinForce;
		
		
		// A valley is where |sin(dt * speed) * amplitude| is within the threshold; it recurs every
		// π / speed seconds, about 3.14 s at speed 1, and only the first frame of each valley
		// calls IncreaseDifficulty.
		if(Mathf.Abs(curve) <= sineVallyThreshhold)
		{
			if(!_reachedVally)
				IncreaseDifficulty();
			_reachedVally = true;
		}
		else
		{
			_reachedVally = false;
		}
	}
	
	private void IncreaseDifficulty()
	{
		// Nothing is scored while _userForce is exactly 0, as it is from Enter until the round's
		// first touch; otherwise the pull side is picked at random with even odds.
		if(_userForce != 0)
		{
			_pullDirection = Random.Range(0, 100) < 50 ? -1 : 1;
			Data.Instance.runtime.score += scorePerTick;
            
            ReferenceManager.sweatManager.IncreaseTheHeat();
		}
	}
	
	private void IncreaseUserForce()
	{
		_currentExtraUserForce += extraUserForcePerSpeedIncrease;
	}
	
	private void IncreaseSpeed()
	{
		_currentSineSpeed += sineSpeedGain;
	}
	
	private void IncreaseAmplitude()
	{
		_currentSineAmplitude += amplitudeGain;
	}

	IEnumerator WaitToUnpause()
	{
		yield return null;
		_paused = false;
	}
	
	private void GameOver()
	{
		Debug.Log("GAME OVER");
        Handheld.Vibrate();
        
		// Clearing _enabled stops Update and input handling during the one second before the state
		// changes.
		_enabled = false;
		if(Data.Instance.runtime.score > Data.Instance.persistent.highScore)
		{
			Debug.Log("New high Score!");
			Data.Instance.persistent.highScore = Data.Instance.runtime.score;
			Data.Instance.runtime.newHighScore = true;
		}
		else
		{
			Debug.Log("Loser!!");
			Data.Instance.runtime.newHighScore = false;
		}

		// The raw position's sign picks the person who reacts: negative means the left one,
		// otherwise the right one.
		ReferenceManager.personManager.GameOverFired(_currentProgress);
		ReferenceManager.audioManager.StopGamePlaySounds();
		AudioController.Play("GameOver");
		ReferenceManager.audioManager.PlayAwkwardSound();
		StartCoroutine(WaitForAwkwardNess());
	}

	IEnumerator WaitForAwkwardNess()
	{
		yield return new WaitForSeconds(1.0f);
		ReferenceManager.audioManager.PlayGameOverSound();
		stateMachine.ChangeState("GameOver", true);
	}
}
