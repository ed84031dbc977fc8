/*
 * Base for components driven by a progress value: Start and Stop set a running flag that
 * subclasses check, and each subclass supplies UpdateProgress. Start is public and also runs as
 * Unity's start message.
 */
using System;
using UnityEngine;

public abstract class Progress : MonoBehaviour
{
	private bool _isRunning = false;
	
	public bool IsRunning
	{
		get { return _isRunning; }	
	}
	
	public void Start()
	{
		_isRunning = true;	
	}
	
	public void Stop()
	{
		_isRunning = false;	
	}
	
	public abstract void UpdateProgress(float progress);
}
