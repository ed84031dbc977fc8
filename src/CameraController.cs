/*
 * Places the camera from a progress value in -1..1 that GameplayState sends each frame.
 * UpdateProgress only stores the target, Update applies it while the controller is running, and
 * Reset applies zero immediately.
 */
using System;
using UnityEngine;

public class CameraController : Progress
{
	[HideInInspector]
	public Vector3[] positions;
	
	public AnimationCurve panCurve;
	public AnimationCurve zoomCurve;
	private float _currentProgress = 0;
	private float _targetProgress = 0;
	private bool _enabled = false;
	
	public void Reset()
	{
		_targetProgress = 0;
		UpdatePos();
	}

	public override void UpdateProgress (float progress)
	{
		_targetProgress = progress;
	}
	
	public void Update()
	{
		if(!IsRunning)
			return;
		
		UpdatePos();
	}
	
	private void UpdatePos()
	{
		// No smoothing happens here; the position jumps to the target, so any smoothing must come
		// from the caller.
		_currentProgress = _targetProgress;
		
		float panT = panCurve.Evaluate(_currentProgress);
		Vector3 panPos = Vector3.zero;
		// Negative progress blends from positions[0] toward the middle positions[1], otherwise
		// from positions[2]; a curve value of 0 gives the end point and 1 the middle. The pan
		// result supplies x and y and the zoom result only z, so positions needs at least three
		// entries.
		if(_currentProgress < 0)
			panPos = Vector3.Lerp(positions[0], positions[1], panT);
		else
			panPos = Vector3.Lerp(positions[2], positions[1], panT);
			
		float zoomT = zoomCurve.Evaluate(_currentProgress);
		Vector3 zoomPos = Vector3.zero;
		if(_currentProgress < 0)
			zoomPos = Vector3.Lerp(positions[0], positions[1], zoomT);
		else
			zoomPos = Vector3.Lerp(positions[2], positions[1], zoomT);
			
		Vector3 camPos = panPos;
		camPos.z = zoomPos.z;
		transform.position = camPos;
	}
}
