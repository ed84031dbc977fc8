using UnityEngine;

/// <summary>
/// AnimationStateController base class that children animation states are derived from.
/// <see cref="UpdateProgress(float)"/> should call back to this base class method first.
/// </summary>
public class AnimationStateController : Progress
{
	protected int STATE_LOOK_LEFT = 0;
	protected int STATE_LOOK_RIGHT = 0;
	protected int STATE_IDLE = 0;

	[Range(0,1)]
	public float idleRange = 1f;
	public Animator animator;
	public AnimationCurve animationCurves;
	
	public 	string stateLookLeft 		= "Base.LookLeft";
	public 	string stateLookRight	 	= "Base.LookRight";
	public 	string stateIdle 			= "Base.Idle";

	private void Start()
	{
		STATE_LOOK_LEFT = Animator.StringToHash(stateLookLeft);
		STATE_LOOK_RIGHT = Animator.StringToHash(stateLookRight);
		STATE_IDLE = Animator.StringToHash(stateIdle);
	}

	/// <summary>
	/// This updates the animation state based on a normalized input between -1 and 1.
	/// -1 going all the way left | 0 being in the middle | 1 being all the way right
	/// Derived classes should call back to this <see cref="UpdateProgress(float)"/> first before doing its own update.
	/// </summary>
	public override void UpdateProgress (float progress)
	{
		// Clamp the value to a safe range
		progress = Mathf.Clamp(progress, -1, 1);
		
		// Determine the current animation state.
		int currentState = animator.GetCurrentAnimatorStateInfo(0).nameHash;

		// Evaluate the normalized input to find the correct value along the animation curves
		float curveValue = animationCurves.Evaluate(progress);

		// Test to see if the input is within the allowed idle range
		if(curveValue >= idleRange)
		{
			// If so, and we aren't already playing the idle state, switch to it.
			if(currentState != STATE_IDLE)
			{
				// Play the animation normally
				animator.speed = 1;
				animator.CrossFade(STATE_IDLE, 0);
			}
			return;
		}

		// Test to see if the normalized input less than 0. we need to play the 'look left' animation
		if(progress < 0)
		{
			// We aren't already playing the looking left animaion, pause the animator.
			if(currentState != STATE_LOOK_LEFT)
			{
				// Pause the animator so we can control it manually.
				animator.speed = 0;
			}

			// Drive the animations normalized time based on normalized input.
			animator.CrossFade(STATE_LOOK_LEFT, 0, 0, 1-curveValue);
		}
		// Test to see if the normalized input greater than 0. we need to play the 'look right' animation
		else if(progress > 0)
		{
			// We aren't already playing the looking right animaion, pause the animator.
			if(currentState != STATE_LOOK_RIGHT)
			{
				// Pause the animator so we can control it manually.
				animator.speed = 0;
			}
			
			// Drive the animations normalized time based on normalized input.
			animator.CrossFade(STATE_LOOK_RIGHT, 0, 0, 1-curveValue);
		}
	}
}
