/*
 * Raises a static event when the required number of touches has stayed down for holdTime seconds.
 * New touches raise a counter. Once it reaches requiredFingersCount, a timer starts via Invoke.
 * Lifting any finger during the wait cancels the timer. When the timer fires, the event is raised
 * only if exactly the required number of touches is still present.
 */
using UnityEngine;
using System;

public class HeldFingersDetector : MonoBehaviour 
{
	public static event Action<int> OnFingersHeld;

	public int requiredFingersCount;
	public float holdTime;

	private State _currentState;
	private int _fingerCount = 0;

	void Awake()
	{
		_currentState = State.LookingForFingers;
	}

	void Update()
	{
		foreach ( Touch touch in Input.touches )
		{
			switch (touch.phase)
			{
				case (TouchPhase.Began):
					TouchFound();
					break;

				case (TouchPhase.Ended):
				case (TouchPhase.Canceled):
					TouchLost();
					break;
			}
		}

		// Pulls the count back down when touches vanished without an Ended or Canceled phase; a
		// touch count of zero is not used for this.
		if( _fingerCount > Input.touchCount && Input.touchCount > 0 )
			_fingerCount = Input.touchCount;

	}

	private void TouchFound()
	{
		if( _currentState != State.LookingForFingers )
			return;

		// Only counted while idle, so touches added during the wait do not restart the timer.
		_fingerCount++;

		if( _fingerCount >= requiredFingersCount )
			StartTimer();

	}

	private void TouchLost()
	{
		// Held between 0 and 5, so extra end events cannot drive it negative. For example, a count
		// of 0 stays at 0.
		_fingerCount = Mathf.Clamp( _fingerCount - 1, 0, 5 );

		if ( _currentState == State.WaitingForTimeOut )
			CancelTimer();

	}

	private void StartTimer()
	{
		_currentState = State.WaitingForTimeOut;
		Invoke( "TimerComplete", holdTime );

	}

	private void CancelTimer()
	{
		_currentState = State.LookingForFingers;
		CancelInvoke("TimerComplete");

	}

	private void TimerComplete()
	{
		_currentState = State.LookingForFingers;

		// Compares against the live touch count; with 2 required and 3 fingers down, no event is
		// raised.
		if( Input.touchCount == requiredFingersCount )
		{
			if( OnFingersHeld != null )
				OnFingersHeld( requiredFingersCount );
		}
	}

	private enum State
	{
		LookingForFingers,
		WaitingForTimeOut
	}
}
